/*
 * Shows an Android interstitial ad by calling a static showInterstitial method on a Java plugin
 * class, passing Unity's current activity, which is fetched again on each call.
 */
using UnityEngine;

public class GoodAdHelper {
    private static AndroidJavaClass plugin;
    private static AndroidJavaClass unityPlayer;
    private static AndroidJavaObject activity;

    public static void LoadShowGoodAd() {
        unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        activity = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
        
        plugin = new AndroidJavaClass("com.revolabinc.goodad.goodADSDK");
        plugin.CallStatic("showInterstitial", new object[]{activity});
    }
    
}
