/*
 * Drives the ad, notification, game-service and helper components through the test engine and
 * checks them by the lines they print, the GUI labels they draw and the values they return. Each
 * test adds components with Add, moves time on with Engine.Frame or Engine.Run, and then reads
 * Printed, Lines or Gone. Application.systemLanguage and ReleaseController.Kindle are switched
 * partway through a test, so components added after a switch take the other language or store
 * branch.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 19, 22, 23 and 25: ads, notifications, game services and the helpers.
public class ServiceTests : GameTest
{
    [Fact]
    public void AdsShowByLanguageAndPlatformAndReportConversions()
    {
        Add<AdmobBanner>();
        var measure = Add<ZucksMeasureImpl>();
        var imobile = Add<IMobileOnClick>();
        Add<ZucksController>();
        Engine.Frame();
        imobile.SendMessage("OnClick");
        Engine.Run(0.5f);
        imobile.SendMessage("OnClick");
        measure.SendMessage("OnApplicationPause", true);
        measure.SendMessage("OnApplicationPause", false);
        Engine.Run(2);
        // The count is read after 2.5 s of game time and again 0.2 s later; equal counts mean no
        // show happened in that last stretch, and the total is only held to a band of 40 to 80.
        int shown = Lines("IMobileSdkAdsUnityPlugin.show YOUR_SPOT_ID_ANDROID");
        Engine.Run(0.2f);
        Assert.Equal(shown, Lines("IMobileSdkAdsUnityPlugin.show YOUR_SPOT_ID_ANDROID"));
        Assert.InRange(shown, 40, 80);
        Assert.Contains("IMobileSdkAdsUnityPlugin.registerFullScreen YOUR_PUBLISHER_ID YOUR_MEDIA_ID_ANDROID YOUR_SPOT_ID_ANDROID", Printed);
        // Exactly two conversion reports are expected after the two clicks and one
        // pause-and-resume round trip.
        Assert.Equal(2, Lines("ZucksMeasurePlugin.setConversionWithcode YOUR_ANDROID_PROGRAM_ID"));
        Assert.Contains("BannerView YOUR_ADMOB_BANNER_UNIT_ANDROID Banner Bottom", Printed);

        GoodAdHelper.LoadShowGoodAd();
        Assert.Contains("com.revolabinc.goodad.goodADSDK.showInterstitial(com.unity3d.player.UnityPlayer.currentActivity)", Printed);

        // Both switches are set before the next three ad components are added, and all three exist
        // before the level load below.
        Application.systemLanguage = SystemLanguage.Japanese;
        ReleaseController.Kindle = true;
        var admob = Add<AdmobBanner>();
        var relative = Add<ZucksAdStartShowRelativeBanner>();
        var banner = Add<ZucksAdStartShowBanner>();
        Engine.Frame();
        Application.LoadLevel("next");
        Engine.Frame();
        // After LoadLevel only the relative banner survives, while the AdmobBanner and the plain
        // banner go with the old scene.
        Assert.True(Gone(admob) && Gone(banner) && !Gone(relative));
        // The two SetMediaId lines must be printed back to back, with the Android id first.
        Assert.Contains("ZucksAdNetworkPlugin.SetMediaId YOUR_ANDROID_MEDIA_ID\nZucksAdNetworkPlugin.SetMediaId YOUR_KINDLE_MEDIA_ID", Printed);
        Assert.Contains("ZucksAdNetworkBanner.ShowRelative ZucksAdStartShowRelativeBanner", Printed);
        Assert.Contains("ZucksAdNetworkBanner.Hide ZucksAdStartShowBanner", Printed);
        Assert.NotNull(Named("ZucksController"));
    }

    [Fact]
    public void InterstitialsFollowTheLanguageAndKindleAndReloadAfterClosing()
    {
        var ad = Add<OnClickAds>();
        Engine.Frame();
        ad.SendMessage("OnClick");
        // One click with the default switches gives exactly two LoadAd lines for the Android unit.
        Assert.Equal(2, Lines("InterstitialAd.LoadAd YOUR_ADMOB_UNIT_ID_ANDROID"));
        Assert.Contains("InterstitialAd.Show YOUR_ADMOB_UNIT_ID_ANDROID", Printed);

        // Kindle stays true for the rest of this test, so the Japanese case below runs with both
        // switches set.
        ReleaseController.Kindle = true;
        ad = Add<OnClickAds>();
        Engine.Frame();
        ad.SendMessage("OnClick");
        Assert.Contains("InterstitialAd.Show YOUR_ADMOB_UNIT_ID_KINDLE", Printed);

        Application.systemLanguage = SystemLanguage.Japanese;
        ad = Add<OnClickAds>();
        Engine.Frame();
        ad.SendMessage("OnClick");
        Assert.Contains("ShowInterstitial OnClickAds YOUR_ZUCKS_MEDIA_ID_ANDROID\nZucksAdNetworkInterstitial.ShowInterstitial OnClickAds YOUR_ZUCKS_MEDIA_ID_KINDLE", Printed);
    }

    [Fact]
    public void NotificationsAreScheduledOnPauseClearedOnResumeAndReceivedOnesShown()
    {
        var g = new GameObject("Notifications");
        // Kept inactive while wiring, so PluginAndroid is assigned before Unity runs Awake and
        // OnEnable on activation.
        g.SetActive(false);
        var android = g.AddComponent<PushNotificationsAndroid>();
        g.AddComponent<NotificationHelper>().PluginAndroid = android;
        g.SetActive(true);
        Host.Execute("pause");
        Host.Execute("resume");
        // The expected text fixes the order: the mode is set and the notification scheduled on
        // pause, then cleared on resume.
        Assert.Contains("PushNotificationsAndroid.setMultiNotificationMode\nPushNotificationsAndroid.scheduleLocalNotification test 10 aaa\nPushNotificationsAndroid.clearLocalNotifications", Printed);
        g.SendMessage("onPushNotificationsReceived", "hello");
        Engine.Frame();
        Assert.Contains("hello", GUI.labels);
    }

    [Fact]
    public void GameServicesSignInOnceReportAndShowBoards()
    {
        GameServiceHelper.init();
        GameServiceHelper.init();
        // The second init must not sign in again.
        Assert.Equal(1, Lines("PlayGamesPlatform.Authenticate"));
        Assert.True(GameServiceHelper._connected);
        GameServiceHelper.SubmitLeaderboard("board", 42);
        GameServiceHelper.SubmitAchive("days", 86400);
        GameServiceHelper.ShowLeaderboard();
        GameServiceHelper.ShowAchive("days");
        Assert.Contains("PlayGamesPlatform.ReportScore board 42\nSubmitLeaderboard successful.", Printed);
        Assert.Contains("PlayGamesPlatform.ReportProgress days 86400\nSubmitAchive successful.", Printed);
        Assert.Contains("PlayGamesPlatform.ShowLeaderboardUI\nPlayGamesPlatform.ShowAchievementsUI", Printed);
    }

    [Fact]
    public void HelpersHashEncodePackAndShowDialogs()
    {
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", StringHelper.MD5("abc"));
        Assert.Equal("猫", StringHelper.FromBase64(StringHelper.ToBase64("猫")));
        // TickSec counts whole seconds from DateTime.MinValue, so one second past it gives 1.
        Assert.Equal(1, TimeHelper.TickSec(new System.DateTime(1, 1, 1, 0, 0, 1)));

        MsgPackHelper.Save("packed", new UserData.StoredData { Scene = 4, Name = "Tama" });
        var back = (UserData.StoredData)MsgPackHelper.Load("packed", typeof(UserData.StoredData));
        Assert.Equal(4, back.Scene);
        Assert.Equal("Tama", back.Name);
        // Loading a key that was never saved returns null rather than throwing.
        Assert.Null(MsgPackHelper.Load("missing", typeof(UserData.StoredData)));

        var target = Add<PanelBase>();
        // The dialog is given ClosePanel as the method to send to the target, and Gone(target)
        // after one frame shows that message arrived.
        DialogHelper.YesNo("Close?", "Panel", target.gameObject, "ClosePanel", "Yes", "No");
        DialogHelper.Show("Saved", "Info");
        Engine.Frame();
        Assert.True(Gone(target));
        Assert.Contains("Dialog Panel: Close? [Yes] [No]\nDialog Info: Saved [OK]", Printed);
    }

    [Fact]
    public void ShortTimesFallIntoMinuteHourAndDayBands()
    {
        // ShortTime floors into bands: anything under 60 s, negatives included, gives <1m, 3599 s
        // gives 59m, 86399 s gives 23h and 86400 s gives 1d.
        var bands = new long[] { -5, 59, 60, 3599, 3600, 86399, 86400 }.Select(TimeHelper.ShortTime);
        Assert.Equal(new[] { "<1m", "<1m", "1m", "59m", "1h", "23h", "1d" }, bands);
    }
}
