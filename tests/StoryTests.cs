/*
 * Plays the main, ending and scene-select scenes through the example and checks scenario progress,
 * the diary, sound, the cat, saving and the debug window. Saved prepares save data that
 * UserData.Load reads back, Play starts a scene with a list of commands, Do sends more commands to
 * the same run, and Stored gives the saved data, so assertions can compare memory with the save.
 * The last four tests call UserData, DiaryData and ScenarioData directly without playing a scene.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Jobs 1 to 5, 7 and 9 to 12: the main scene, the story, the diary, sound, the cat, saving, the
// ending and the debug screens, played through the example.
public class StoryTests : GameTest
{
    [Fact]
    public void StartRestoresTheNewestStageUpToTheSavedScenarioWithItsCatAndMusic()
    {
        // A save at scenario 4 with sound off restores Stage3 and cat1 with bgm2 playing but the
        // listener paused.
        Saved(4, sound: false);
        Play("", "wait 0.2");
        Assert.Equal("Stage3(Clone)", Child("ActorsField"));
        Assert.Equal("cat1(Clone)", Child("CatsField"));
        var music = Named("Main").GetComponent<AudioSource>();
        Assert.True(music.isPlaying);
        Assert.Equal("bgm2", music.clip.name);
        Assert.Equal("English", Localization.language);
        Assert.Equal("_en", Main.instance.localePrefix);
        Assert.Equal(1024, Screen.height);
        Assert.True(AudioListener.pause);
    }

    [Fact]
    public void TheStoryMovesOnWithTimeAndTapsAndEndsInTheEnding()
    {
        Play("", "wait 0.3", "click ProgressButton", "wait 2.2");
        Assert.Equal(2, UserData.instance.data.Scene);
        var ball = Named("ProgressBall").transform;
        // Ten samples at 0.1 s steps must include a scale more than 0.05 away from 1, so the ball
        // pulses while it waits.
        Assert.Contains(Enumerable.Range(0, 10).Select(i => { Engine.Run(0.1f); return ball.localScale.x; }), x => Math.Abs(x - 1) > 0.05);

        Do("click ProgressButton", "wait 0.3");
        Assert.Equal(3, UserData.instance.data.Scene);
        Assert.True(Named("SelectArea").activeSelf);
        Assert.Equal(new Vector3(120, -80, 0), Named("SelectArea").transform.localPosition);
        // The ball is back at scale 1 once the choice is shown.
        Assert.Equal(1, ball.localScale.x, 3);

        Do("click Choice", "wait 0.3");
        Assert.Equal(4, UserData.instance.data.Scene);
        Assert.False(Named("BaseIF").activeSelf);

        Do("wait 1.2");
        Assert.Equal(6, UserData.instance.data.Scene);
        // Memory has reached scenario 6 while the save still holds 5.
        Assert.Equal(5, Stored().Scene);
        Assert.True(Named("Page1").GetComponent<UITexture>().color.a < 1);
        Assert.False(Named("BaseIF").activeSelf);

        Do("click CloseButton", "wait 0.3", "click ProgressButton", "wait 0.1");
        Assert.Contains("LoadLevel: ending", Printed);
        // Finishing the last scenario loads the ending and counts one clear.
        Assert.Equal(1, UserData.instance.data.ClearCnt);
    }

    [Fact]
    public void TheGaugeFollowsTheScenarioAndTheButtonOnlyWaitsForTaps()
    {
        Saved(2);
        Play("", "wait 0.3");
        // These gauge and button states match the values ScenarioPer gives below for scenes 2 and
        // 3.
        Assert.Equal("0%", Named("PercentLabel").GetComponent<UILabel>().text);
        Assert.True(Named("ProgressButton").GetComponent<UIButton>().isEnabled);

        Do("click ProgressButton", "wait 0.3");
        Assert.Equal("100%", Named("PercentLabel").GetComponent<UILabel>().text);
        Assert.Equal(1, Named("Gauge").GetComponent<UISlider>().value);
        Assert.False(Named("ProgressButton").GetComponent<UIButton>().isEnabled);
    }

    [Fact]
    public void TheDiaryOpensAtTheCurrentSpanTurnsItsPagesAndCloses()
    {
        Saved(3);
        Play("", "wait 0.2", "click DiaryButton", "wait 0.2");
        Func<string, UITexture> page = n => Named(n).GetComponent<UITexture>();
        Func<string, bool> on = n => Named(n).GetComponent<UIButton>().isEnabled;
        // Scenario 3 opens diary 2, which has one page; Prev is on and Next off because diary 2 is
        // the last.
        Assert.Equal("Diary/2a_en", page("Page1").mainTexture.name);
        Assert.False(page("Page2").enabled);
        Assert.True(on("PrevButton"));
        Assert.False(on("NextButton"));
        Assert.False(Named("BaseIF").activeSelf);

        Do("click PrevButton");
        Assert.Equal("Diary/1a_en", page("Page1").mainTexture.name);
        // Diary 1 has two pages, and only the first carries the locale suffix.
        Assert.Equal("Diary/1b", page("Page2").mainTexture.name);
        Assert.True(page("Page2").enabled);
        Assert.False(on("PrevButton"));
        Assert.True(on("NextButton"));

        Do("click CloseButton");
        Assert.Equal(0, Named("DiaryArea").transform.childCount);
    }

    [Fact]
    public void TheSoundButtonMutesEverythingAndIsSavedWithAClickSoundAtMostEveryTwoSeconds()
    {
        Play("", "wait 0.2", "click SoundButton");
        Assert.False(UserData.instance.data.BGMOn);
        Assert.False(UserData.instance.data.SEOn);
        Assert.True(AudioListener.pause);
        // Muting sets the listener pause, the listener volume and NGUI's sound volume, and the
        // choice is saved at once.
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(0, NGUITools.soundVolume);
        Assert.False(Stored().BGMOn);

        Do("click SoundButton");
        Assert.True(Stored().BGMOn);
        Assert.False(AudioListener.pause);
        // Two clicks close together play se1 only once.
        Assert.Equal(1, Lines("PlayClipAtPoint: se1"));
    }

    [Fact]
    public void TappingTheCatPlaysItsActionThenTheCatComesBackButNotWhileTheDiaryIsOpen()
    {
        Play("", "wait 0.2", "tap CatPart");
        // The action prefab replaces the cat rather than being added beside it.
        Assert.Equal("cat1_action(Clone)", Child("CatsField"));
        Assert.Equal(1, Named("CatsField").transform.childCount);
        Do("wait 1.2");
        Assert.Equal("cat1(Clone)", Child("CatsField"));

        Do("click DiaryButton", "tap CatPart");
        // While the diary is open a tap leaves the cat as it is.
        Assert.Equal("cat1(Clone)", Child("CatsField"));
    }

    [Fact]
    public void ProgressSoundAndClearsAreSavedAndLoaded()
    {
        Saved(3, sound: false, clears: 2);
        // Memory is cleared before Load, so the values checked must come from the save.
        UserData.instance.data = new UserData.StoredData();
        UserData.Load();
        Assert.Equal(3, UserData.instance.data.Scene);
        Assert.False(UserData.instance.data.BGMOn);
        Assert.Equal(2, UserData.instance.data.ClearCnt);

        Saved(0);
        UserData.Load();
        // A save at scenario 0 loads as scenario 1, with its end time 1 to 2 seconds ahead.
        Assert.Equal(1, UserData.instance.data.Scene);
        Assert.InRange(UserData.instance.data.SceneEndTime - TimeHelper.TickSec(), 1, 2);
    }

    [Fact]
    public void ASaveWithAnotherPasswordCannotBeRead()
    {
        var file = new SaveIt.TableSerializer.File(data + "/UserData") { Password = "another", UseCompression = true };
        var context = new SaveIt.SaveContext(file);
        context.Save(MsgPackHelper.Pack(new UserData.StoredData { Scene = 5 }), "UserData");
        context.Flush();
        // The file is written with another password, so Load throws and memory keeps its default
        // scenario 1.
        Assert.ThrowsAny<CryptographicException>(() => UserData.Load());
        Assert.Equal(1, UserData.instance.data.Scene);
    }

    [Fact]
    public void TheEndingCountsTheClearRestartsAndItsSliderSpeedsTimeAndMusic()
    {
        Saved(6, clears: 2);
        Play("--scene ending", "wait 0.2");
        // Entering the ending raises the clear count from 2 to 3 and resets the stored scenario to
        // 1.
        Assert.Equal(3, Stored().ClearCnt);
        Assert.Equal(1, Stored().Scene);

        Do("slider 5");
        var music = Named("theend").GetComponent<AudioSource>();
        Assert.Equal(5, Time.timeScale);
        Assert.True(music.isPlaying);
        Assert.Equal("bgm1", music.clip.name);
        Assert.Equal(5, music.pitch);
        Do("slider 20");
        // The time scale follows the slider to 5 but stays at 10 for a value of 20.
        Assert.Equal(10, Time.timeScale);
    }

    [Fact]
    public void TheDebugOverlayShowsStatsAndItsButtonsSelectResetAndClose()
    {
        Play("", "wait 2.2");
        var stats = Regex.Match(GUI.labels.First(l => l.Contains(", Cat: cat1 , FPS: ")), @"Avg: (\d+), Max: (\d+), Min: (\d+)").Groups;
        // The label's Avg must lie between its Min and Max, and Min must be above zero.
        Assert.InRange(int.Parse(stats[1].Value), int.Parse(stats[3].Value), int.Parse(stats[2].Value));
        Assert.True(int.Parse(stats[3].Value) > 0);
        Do("button Select Scene");
        Assert.Contains("LoadLevel: maintest", Printed);

        Saved(3, clears: 2);
        Play("", "button Reset Game");
        Assert.Equal(0, Stored().ClearCnt);
        Do("wait 0.7");
        // The search starts at the prepare load, so main must be loaded after it.
        Assert.Contains("LoadLevel: main", Printed.Substring(Printed.IndexOf("LoadLevel: prepare")));
        Assert.Equal(1, UserData.instance.data.Scene);

        Do("button Close Debug");
        // Closing removes the DebugWindow component while its object remains.
        Assert.Null(Named("DebugWindow").GetComponent<DebugWindow>());
    }

    [Fact]
    public void TheSceneSelectScreenStartsMainAtTheTypedScenario()
    {
        // Field 2 gets 4, then 4x and an empty value; 4 clears are stored with no exception, so
        // the invalid entries do not replace 4.
        Play("--scene maintest", "field 1 3", "field 2 4", "field 2 4x", "field 2 ", "button Start Test", "wait 0.2");
        Assert.DoesNotContain("Exception", Printed);
        Assert.Equal(3, Stored().Scene);
        Assert.Equal(4, Stored().ClearCnt);
        Assert.Equal("Stage3(Clone)", Child("ActorsField"));

        Play("--scene maintest", "field 1 9", "button Start Test");
        // Scenario 9 lies past the last scenario, 6, and raises an error dialog.
        Assert.Contains("Dialog Error: ", Printed);
    }

    [Fact]
    public void SpansMatchInclusiveBounds()
    {
        var list = new[] { new Vector2(3, 5) };
        // Both ends of a span count, and an empty list matches nothing.
        Assert.True(UserData.IsSpan(3, list));
        Assert.True(UserData.IsSpan(5, list));
        Assert.False(UserData.IsSpan(6, list));
        Assert.False(UserData.IsSpan(3, new Vector2[0]));
    }

    [Fact]
    public void ScenarioPerFollowsTheSceneType()
    {
        Func<int, float> per = scene => { UserData.instance.data.Scene = scene; return UserData.ScenarioPer(); };
        // Scenes 2 and 3 give 0 and 1, and unknown 99 gives 0; scene 1 is timed, so an end one
        // second ahead gives 0.5, which fits its span of up to 2 s, and an end time of 0 gives 1.
        Assert.Equal(0, per(2));
        Assert.Equal(1, per(3));
        Assert.Equal(0, per(99));
        UserData.instance.data.SceneEndTime = TimeHelper.TickSec() + 1;
        Assert.Equal(0.5f, per(1));
        UserData.instance.data.SceneEndTime = 0;
        Assert.Equal(1, per(1));
    }

    [Fact]
    public void DiariesAndScenariosEndAtBothSides()
    {
        UserData.instance.data.Scene = 1;
        // Scenarios 1 and 3 fall in diaries 1 and 2; the first diary has no previous, the last has
        // no next, and scenario 6 has no next.
        Assert.Equal(1, UserData.NowDiary().id);
        UserData.instance.data.Scene = 3;
        Assert.Equal(2, UserData.NowDiary().id);
        Assert.Null(DiaryData.MasterByID(1).GetPrev());
        Assert.Equal(2, DiaryData.MasterByID(1).GetNext().id);
        Assert.Equal(1, DiaryData.MasterByID(2).GetPrev().id);
        Assert.Null(DiaryData.MasterByID(2).GetNext());
        Assert.Equal(5, ScenarioData.MasterByID(4).GetNext().id);
        Assert.Null(ScenarioData.MasterByID(6).GetNext());
    }
}
