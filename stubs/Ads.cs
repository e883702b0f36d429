// Plain stand-ins for the ad plugins (Google Mobile Ads, Zucks Ad Network and Zucks Measure,
// i-mobile). The ad services are not rebuilt: each call prints one line with its arguments. An
// interstitial is loaded after LoadAd; Show opens and closes it with its events.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
        public override string ToString() { return "Banner"; }
    }

    public enum AdPosition { Top, Bottom }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs { public string Message; }

    public class BannerView
    {
        readonly string unit;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            unit = adUnitId;
            Console.WriteLine("BannerView " + adUnitId + " " + adSize + " " + position);
        }

        public void LoadAd(AdRequest request) { Console.WriteLine("BannerView.LoadAd " + unit); }
    }

    public class InterstitialAd
    {
        readonly string unit;
        bool loaded;
        public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosing, AdClosed, AdLeftApplication;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

        public InterstitialAd(string adUnitId) { unit = adUnitId; }

        public void LoadAd(AdRequest request)
        {
            Console.WriteLine("InterstitialAd.LoadAd " + unit);
            loaded = true;
            if (AdLoaded != null) AdLoaded(this, EventArgs.Empty);
        }

        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            Console.WriteLine("InterstitialAd.Show " + unit);
            loaded = false;
            foreach (var e in new[] { AdOpened, AdClosing, AdClosed })
                if (e != null) e(this, EventArgs.Empty);
        }
    }
}

public class ZucksAdNetworkBanner : MonoBehaviour
{
    public void Show() { Console.WriteLine("ZucksAdNetworkBanner.Show " + name); }
    public void ShowRelative() { Console.WriteLine("ZucksAdNetworkBanner.ShowRelative " + name); }
    public void Hide() { Console.WriteLine("ZucksAdNetworkBanner.Hide " + name); }
}

public class ZucksAdNetworkInterstitial
{
    public void ShowInterstitial(string callback, string mediaId) { Console.WriteLine("ZucksAdNetworkInterstitial.ShowInterstitial " + callback + " " + mediaId); }
}

public static class ZucksAdNetworkPlugin
{
    public static void SetMediaId(string mediaId) { Console.WriteLine("ZucksAdNetworkPlugin.SetMediaId " + mediaId); }
}

public static class ZucksMeasurePlugin
{
    public static void setConversionWithcode(string programId, string securityKey) { Console.WriteLine("ZucksMeasurePlugin.setConversionWithcode " + programId); }
}

public static class IMobileSdkAdsUnityPlugin
{
    public static void registerFullScreen(string publisherId, string mediaId, string spotId) { Console.WriteLine("IMobileSdkAdsUnityPlugin.registerFullScreen " + publisherId + " " + mediaId + " " + spotId); }
    public static void start(string spotId) { Console.WriteLine("IMobileSdkAdsUnityPlugin.start " + spotId); }
    public static void show(string spotId) { Console.WriteLine("IMobileSdkAdsUnityPlugin.show " + spotId); }
}
