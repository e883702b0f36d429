using System.IO;
using System.Net;
using System.Net.Http;
using UnityEngine;
using Xunit;

// Jobs 6, 8, 20 and 21: what the scripts download from the studio's server stand-in.
public class ServerTests : GameTest
{
    /// <summary>
    /// The exact line printed when the share uses the server's text; counting it tells which source
    /// each share took.
    /// </summary>
    const string Fetched = "SocialConnector.Share I am spending my days with a cat. #catdiary";

    static void Offline() { HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:1"); }

    [Fact]
    public void ShareSendsTheServersTextThenTheCachedOneAndOnErrorTheDefault()
    {
        // The waits give the download and the game's frames time to finish before the printed
        // lines are counted.
        Play("", "wait 0.2", "click ShareButton", "wait 0.3");
        Assert.Equal(1, Lines(Fetched));

        // With the server unreachable the same text is still shared, so the count rises from 1 to
        // 2 only if a copy from the first fetch was kept.
        Offline();
        Do("click ShareButton", "wait 0.3");
        Assert.Equal(2, Lines(Fetched));

        // The prefs stub keeps its values in this file, so deleting it drops that copy; with no
        // server and no copy the share falls back, here with the image path set just before.
        File.Delete(Path.Combine(data, "PlayerPrefs.json"));
        SocialSend.instance.SetImage("/tmp/cat.png");
        Do("click ShareButton", "wait 0.3");
        Assert.Equal(1, Lines("SocialConnector.Share I am spending my days with a cat.  /tmp/cat.png"));
    }

    [Fact]
    public void TheNewButtonShowsOnlyForThisAndroidVersionWithDispadOneAndNeverInJapanese()
    {
        // With default arguments all conditions hold and the button shows; each later Play changes
        // one (language, either version, platform, or no server) and each must hide it.
        Play("", "wait 0.5", "click DiaryButton", "wait 0.1");
        Assert.True(Main.instance.newButton.activeSelf);
        Assert.True(Named("CMButton").activeSelf);

        Play("--lang Japanese", "wait 0.5");
        Assert.False(Main.instance.newButton.activeSelf);
        Play("--version 1.0.1", "wait 0.5");
        Assert.False(Main.instance.newButton.activeSelf);
        Play("--version 9.9.9", "wait 0.5");
        Assert.False(Main.instance.newButton.activeSelf);
        Play("--platform IPhonePlayer", "wait 0.5");
        Assert.False(Main.instance.newButton.activeSelf);
        Offline();
        Play("", "wait 0.5");
        Assert.False(Main.instance.newButton.activeSelf);
    }

    // The banner as a scene holds it: both GUITextures held disabled until the downloads end.
    static LoadPR Banner(string data)
    {
        // The $$ raw string makes {{data}} the interpolation and keeps single braces literal;
        // index 2 is the LoadPR object, built after the PR and Back objects it names.
        return Engine.Build($$"""
            [{"name": "PR", "components": [{"type": "GUITexture", "enabled": false}, {"type": "PRTexture"}]},
             {"name": "Back", "components": [{"type": "GUITexture", "enabled": false}]},
             {"name": "LoadPR", "components": [{"type": "LoadPR", "target": "PR", "blackback": "Back",
               "DataURL": "http://app.studio.example/res/{{data}}", "ImageURL": "http://app.studio.example/res/pr.png"}]}]
            """)[2].GetComponent<LoadPR>();
    }

    [Fact]
    public void ThePRBannerShowsAfterBothDownloadsAndOpensThePlatformsLink()
    {
        var pr = Banner("missing.txt");
        Engine.Run(0.5f);
        Assert.False(pr.target.enabled || pr.blackback.enabled);

        pr = Banner("prdata.txt");
        Engine.Run(0.5f);
        Assert.True(pr.target.enabled && pr.blackback.enabled);
        // The width comes from the PNG header the texture stub reads.
        Assert.Equal(540, pr.target.texture.width);
        Assert.Equal(2, pr.target.transform.localScale.y);
        // Simulates a tap on the banner; the link comes from the downloaded data.
        pr.target.SendMessage("OnMouseUpAsButton");
        Assert.Contains("OpenURL: market://details?id=example.newgame", Printed);
    }

    [Fact]
    public void TheAppLinksTableGivesLinksPerPlatformAndKindle()
    {
        // The Android bridge stub returns this string for any field or method named MANUFACTURER.
        AndroidJavaObject.values["MANUFACTURER"] = "Google";
        Assert.Equal("Cat Diary", AppStringHelper.AppName);
        Assert.Equal("http://app.studio.example/catdiary/", AppStringHelper.AppSiteURL);
        Assert.Equal("market://details?id=example.catdiary", AppStringHelper.ReviewURL);
        Assert.Equal("market://search?q=pub:Studio", AppStringHelper.RecommendURL);
        Application.platform = RuntimePlatform.IPhonePlayer;
        Assert.Equal("http://studio.example/ios/", AppStringHelper.CompanyURL);
        Application.platform = RuntimePlatform.WindowsEditor;
        Assert.Equal(string.Empty, AppStringHelper.ReviewURL);

        Application.platform = RuntimePlatform.Android;
        AndroidJavaObject.values["MANUFACTURER"] = "Amazon";
        // Cleared so the new manufacturer is read again before the Amazon links are checked.
        DeviceHelper._init = false;
        Assert.Equal("amzn://apps/android?p=example.catdiary", AppStringHelper.ReviewURL);
        Assert.Equal("Kindle", DeviceHelper.PlatformString);
    }

    [Fact]
    public void TheURLButtonOpensThePlatformsLinkTheKindleLinkOrTheFallback()
    {
        // platform and url are parallel arrays: Android opens "a", iPhone "i", any other platform
        // urlOther, and the Kindle flag below switches Android to "k".
        var link = Add<OpenURLOnClick>(o =>
        {
            o.platform = new[] { RuntimePlatform.Android, RuntimePlatform.IPhonePlayer };
            o.url = new[] { "a", "i" };
            o.urlOther = "other";
            o.Kindle = "k";
        });
        foreach (var p in new[] { RuntimePlatform.Android, RuntimePlatform.IPhonePlayer, RuntimePlatform.OSXEditor })
        {
            Application.platform = p;
            link.SendMessage("OnClick");
        }
        ReleaseController.Kindle = true;
        Application.platform = RuntimePlatform.Android;
        link.SendMessage("OnClick");
        Assert.Contains("OpenURL: a\nOpenURL: i\nOpenURL: other\nOpenURL: k", Printed);
    }

    [Fact]
    public void TablesSkipEntriesWithoutExactlyOneValueAndKeepTheLastOfARepeatedKey()
    {
        // Traced: "a" gets 1; the "b" entry holds more than one brace pair and is dropped; the
        // second "a" replaces 1 with 5, leaving one key.
        var table = HashtableHelper.ParseStrToTable("a{1}\r\nb{2{3}c}\ta{5}");
        Assert.Single(table);
        Assert.Equal("5", table["a"]);
    }
}
