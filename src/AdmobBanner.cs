/*
 * For system languages other than Japanese, shows a bottom banner ad and keeps it alive across
 * scene loads. ReleaseController's Kindle flag picks the ad unit on Android.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdmobBanner : MonoBehaviour {
	private const string UNIT_A = "YOUR_ADMOB_BANNER_UNIT_ANDROID";
    private const string UNIT_I = "YOUR_ADMOB_BANNER_UNIT_IOS";
    private const string UNIT_K = "YOUR_ADMOB_BANNER_UNIT_KINDLE";

	BannerView bannerView;

	void Start () {
        if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            Destroy(gameObject);
            return;
        }

		DontDestroyOnLoad (this);
		Debug.Log ("Admob Banner Start");

		bannerView = new BannerView(UNIT_A, AdSize.Banner, AdPosition.Bottom);

        // The Android-unit view is always built first and is replaced with the Kindle unit only
        // when the Kindle flag is set on Android.
        if (Application.platform == RuntimePlatform.Android && ReleaseController.Kindle)
        {
            bannerView = new BannerView(UNIT_K, AdSize.Banner, AdPosition.Bottom);
        }

		AdRequest request = new AdRequest.Builder().Build();
		bannerView.LoadAd(request);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
