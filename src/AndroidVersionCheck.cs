/*
 * Reads the installed app's versionName on Android by calling through JNI from Unity's current
 * activity to the PackageManager's PackageInfo.
 */
using UnityEngine;

public class AndroidVersionCheck {
    //アプリバージョンバージョンを取得_Android
    public string GetAppVersionName_Android() {
        return GetPackageInfo().Get<string>("versionName");
    }

    private AndroidJavaObject GetPackageInfo() {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject context = activity.Call<AndroidJavaObject>("getApplicationContext");
        AndroidJavaObject pm = context.Call<AndroidJavaObject>("getPackageManager");
        // Looks up PackageInfo for this app's own package name, passing the GET_ACTIVITIES flag
        // read from PackageManager.
        return pm.Call<AndroidJavaObject>("getPackageInfo",context.Call<string>("getPackageName"),pm.GetStatic<int>("GET_ACTIVITIES"));
    }
}
