/*
 * Japanese-only banner: for other system languages the object destroys itself at start. Otherwise
 * it persists across scenes, sets the media id and shows a relative banner, which OnDestroy hides.
 */
using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ZucksAdStartShowRelativeBanner
/// </summary>
/// <remarks>
/// バナー広告を表示するクラス
/// </remarks>
public class ZucksAdStartShowRelativeBanner : ZucksAdNetworkBanner {
	//こちらはクロス広告用のmediaId
	private const string MEDIA_A = "YOUR_ANDROID_MEDIA_ID";
	private const string MEDIA_I = "YOUR_IOS_MEDIA_ID";
	private const string MEDIA_K = "YOUR_KINDLE_MEDIA_ID";

	void Awake () {
		
	}

	void Start () {
		if (Application.systemLanguage != SystemLanguage.Japanese){
			GameObject.Destroy(this.gameObject);
			return;
		}else{
			DontDestroyOnLoad(this);
		}
		
		// The Android id is set first and is replaced only on Android Kindle builds.
		ZucksAdNetworkPlugin.SetMediaId(MEDIA_A);
		if(Application.platform == RuntimePlatform.Android && ReleaseController.Kindle){
			ZucksAdNetworkPlugin.SetMediaId(MEDIA_K);
		}

		UnityEngine.Debug.Log("************ start Show Zucks Ads ***************");
		base.ShowRelative();
	}
	
	void OnDestroy() {
		base.Hide();
	}

}
