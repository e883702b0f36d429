/*
 * Chooses an interstitial ad network by the system language. Japanese uses
 * ZucksAdNetworkInterstitial, and any other language uses a GoogleMobileAds InterstitialAd that is
 * requested in Start. OnClick shows an ad from whichever network was set up. When an AdMob ad
 * closes, loadAdmob builds and requests a new ad, so a later click can find a loaded one. The
 * event handlers only log, except for the one on close.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

public class OnClickAds : MonoBehaviour
{
		// ここに作成した広告ユニットのIDを入力する
		private const string ADMOB_UNIT_A = "YOUR_ADMOB_UNIT_ID_ANDROID";
		private const string ADMOB_UNIT_I = "YOUR_ADMOB_UNIT_ID_IOS";
		private const string ADMOB_UNIT_K = "YOUR_ADMOB_UNIT_ID_KINDLE";
		private const string ZUCKS_MEDIA_A = "YOUR_ZUCKS_MEDIA_ID_ANDROID";
		private const string ZUCKS_MEDIA_I = "YOUR_ZUCKS_MEDIA_ID_IOS";
		private const string ZUCKS_MEDIA_K = "YOUR_ZUCKS_MEDIA_ID_KINDLE";

		/// <summary>
		/// Set only on the non-Japanese path; the Japanese path leaves it null.
		/// </summary>
		private InterstitialAd admobAd;
		/// <summary>
		/// Set only on the Japanese path.
		/// </summary>
		private ZucksAdNetworkInterstitial zucksAd;

		// Use this for initialization
		void Start ()
		{
				if (Application.systemLanguage == SystemLanguage.Japanese) {
						loadZucks ();
				} else {
						loadAdmob ();
				}
		}

		// Update is called once per frame
		void Update ()
		{
	
		}

		void OnClick ()
		{
				Debug.Log ("******** OnClickAd ********");
				// The language is read again here, so the object used matches the one Start
				// created for the same language.
				if (Application.systemLanguage == SystemLanguage.Japanese) {
						zucksAd.ShowInterstitial ("OnClickAds", ZUCKS_MEDIA_A);
						// On Android with ReleaseController.Kindle, ShowInterstitial is called
						// twice: first with the Android media ID and then with the Kindle one.
						if (Application.platform == RuntimePlatform.Android && ReleaseController.Kindle) {
								zucksAd.ShowInterstitial ("OnClickAds", ZUCKS_MEDIA_K);
						}
				} else {
						// A click that comes before the ad has loaded shows nothing.
						if (admobAd.IsLoaded ()) {
								admobAd.Show ();
						}
				}
		}


		private void loadZucks ()
		{
				zucksAd = new ZucksAdNetworkInterstitial ();
		}

		private void loadAdmob ()
		{
				admobAd = new InterstitialAd (ADMOB_UNIT_A);
				// The Android unit is replaced by the Kindle unit when ReleaseController.Kindle is
				// set on Android.
				if (Application.platform == RuntimePlatform.Android && ReleaseController.Kindle) {
						admobAd = new InterstitialAd (ADMOB_UNIT_K);
				}

				// Add Event Handlers
				admobAd.AdLoaded += HandleInterstitialLoaded;
				admobAd.AdFailedToLoad += HandleInterstitialFailedToLoad;
				admobAd.AdOpened += HandleInterstitialOpened;
				admobAd.AdClosing += HandleInterstitialClosing;
				admobAd.AdClosed += HandleInterstitialClosed;
				admobAd.AdLeftApplication += HandleInterstitialLeftApplication;

				// LoadAd starts the request and returns; completion is reported through AdLoaded
				// or AdFailedToLoad.
				var request = new AdRequest.Builder ().Build ();
				admobAd.LoadAd (request);
		}

		public void HandleInterstitialLoaded (object sender, EventArgs args)
		{
				MonoBehaviour.print ("HandleInterstitialLoaded event received.");
		}
	
		public void HandleInterstitialFailedToLoad (object sender, AdFailedToLoadEventArgs args)
		{
				MonoBehaviour.print ("HandleInterstitialFailedToLoad event received with message: " + args.Message);
		}
	
		public void HandleInterstitialOpened (object sender, EventArgs args)
		{
				MonoBehaviour.print ("HandleInterstitialOpened event received");
		}
	
		void HandleInterstitialClosing (object sender, EventArgs args)
		{
				MonoBehaviour.print ("HandleInterstitialClosing event received");
		}
	
		public void HandleInterstitialClosed (object sender, EventArgs args)
		{
				MonoBehaviour.print ("HandleInterstitialClosed event received");
				// This builds a new ad with fresh handlers and requests it, ready for the next
				// click.
				loadAdmob ();
		}
	
		public void HandleInterstitialLeftApplication (object sender, EventArgs args)
		{
				MonoBehaviour.print ("HandleInterstitialLeftApplication event received");
		}


}
