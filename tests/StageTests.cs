/*
 * Checks the stage components (scene loaders, span and timer toggles, click helpers, cameras,
 * screen fitting and mesh refreshers) by building objects in code, moving the engine on and
 * reading object state or printed lines. Several tests keep an object inactive while adding
 * components, so fields are set before Unity wakes them on activation. The fixed numbers follow
 * from the screen: the inset values fit 1080 by 1920, the letterbox values its 9:16 ratio, and
 * ApplicationInitiater brings it to 576 by 1024.
 */
using UnityEngine;
using Xunit;

// Jobs 13 to 18 and 24: the stage helpers, cameras and screen fitting, as a scene holds them.
public class StageTests : GameTest
{
    [Fact]
    public void LoadSceneLoadsItsTargetOnClickScreenPressOrTimerButNotBeforeAllowTime()
    {
        var click = Add<LoadScene>(l => { l.Target = "clicked"; l.OnClickLoad = true; l.AllowTime = 0.4f; });
        Engine.Frame();
        // This click comes before the AllowTime of 0.4 s, and half a second later nothing has
        // loaded, so an early click is dropped rather than held.
        click.SendMessage("OnClick");
        Engine.Run(0.5f);
        Assert.DoesNotContain("LoadLevel: clicked", Printed);
        click.SendMessage("OnMouseUpAsButton");
        Engine.Frame();
        Assert.Contains("LoadLevel: clicked", Printed);

        Add<LoadScene>(l => { l.Target = "pressed"; l.OnScreenClickLoad = true; });
        Engine.Frame();
        // With OnScreenClickLoad any mouse press loads the target, not only a click on the object.
        Input.mouseDown = true;
        Engine.Frame();
        Assert.Contains("LoadLevel: pressed", Printed);

        // early would fire at 0.1 s, before its AllowTime of 0.3 s, and has still not loaded by
        // 0.5 s; timed leaves AllowTime at its default and loads at 0.2 s.
        Add<LoadScene>(l => { l.Target = "early"; l.OnTimeLoad = true; l.LoadTime = 0.1f; l.AllowTime = 0.3f; });
        Add<LoadScene>(l => { l.Target = "timed"; l.OnTimeLoad = true; l.LoadTime = 0.2f; });
        Engine.Run(0.5f);
        Assert.Contains("LoadLevel: timed", Printed);
        Assert.DoesNotContain("LoadLevel: early", Printed);
    }

    [Fact]
    public void StageObjectsShowOnlyWhileTheSpanIsInRangeOrTheTreeMatches()
    {
        // Scene 3 shows both objects although the span is (2,2) and TreeNo is 2, so neither
        // compares the raw scene number; NowDiary gives 2 for Scene 3 and 1 for Scene 1, as
        // DiariesAndScenariosEndAtBothSides checks.
        UserData.instance.data.Scene = 3;
        var spanned = new GameObject("Spanned");
        spanned.SetActive(false);
        var tree = new GameObject("Tree");
        Add<ActiveBySpan>(a => { a.target = spanned; a.list = new[] { new Vector2(2, 2) }; });
        Add<TreeVisible>(t => { t.TreeNo = 2; t.target = tree; });
        Engine.Run(0.3f);
        Assert.True(spanned.activeSelf && tree.activeSelf);

        UserData.instance.data.Scene = 1;
        Engine.Run(0.3f);
        Assert.False(spanned.activeSelf || tree.activeSelf);
    }

    [Fact]
    public void TimedEffectsShowRemoveSwitchOnAndReplay()
    {
        var shown = new GameObject("Shown");
        var timer = Add<ActiveByTimer>(a => { a.StartAt = 0.3f; a.EndAt = 2; a.target = shown; }).gameObject;
        var doomed = Add<DestroyByTime>(d => d.time = 0.6f).gameObject;
        // Engine.Build makes objects from JSON; here the Skybox starts disabled and SkyboxOnTimer
        // waits 0.3 s.
        var sky = Engine.Build("""{"name": "Sky", "components": [{"type": "Skybox", "enabled": false}, {"type": "SkyboxOnTimer", "time": 0.3}]}""")[0];
        var sound = new GameObject("Sound");
        sound.AddComponent<AudioSource>().clip = Resources.Load<AudioClip>("se1");
        Add<SoundRandomLoop>(s => s.Span = new Vector2(0.1f, 0.2f), sound);
        Engine.Frame();
        Assert.False(shown.activeSelf || sky.GetComponent<Skybox>().enabled);

        Engine.Run(1.2f);
        // At 1.2 s the 0.6 s of DestroyByTime has passed but the EndAt of 2 s has not.
        Assert.True(shown.activeSelf && !Gone(timer) && Gone(doomed));
        Assert.True(sky.GetComponent<Skybox>().enabled);
        // SkyboxOnTimer removes itself once it has enabled the Skybox.
        Assert.Null(sky.GetComponent<SkyboxOnTimer>());
        Assert.True(sound.GetComponent<AudioSource>().isPlaying);
        Engine.Run(1.3f);
        // Past EndAt the timer's own object is destroyed while its target stays active.
        Assert.True(Gone(timer) && shown.activeSelf);
    }

    [Fact]
    public void ClickHelpersDestroyCallMainClosePanelsAndSetTriggers()
    {
        Play("", "wait 0.2");
        var victim = new GameObject("Victim");
        Add<ClickToDestroy>(c => c.target = victim).SendMessage("OnMouseUpAsButton");
        Add<OnClickMainFunc>(m => m.Method = "DisplayDiary").SendMessage("OnClick");
        var panel = Add<PanelBase>();
        panel.ClosePanel();
        var animated = new GameObject("Animated").AddComponent<Animator>();
        Add<test0915_02>(t => { t.target = animated.gameObject; t.trigger = "Jump"; }).testfunc();
        // Unity destroys objects at the end of a frame, so one frame runs before Gone is read.
        Engine.Frame();
        Assert.True(Gone(victim) && Gone(panel.gameObject));
        // DisplayDiary, called by name through OnClickMainFunc, adds one child under DiaryArea.
        Assert.Equal(1, Named("DiaryArea").transform.childCount);
        Assert.Equal(new[] { "Jump" }, animated.triggers);
    }

    static Camera Cam(string name, float depth)
    {
        var g = new GameObject(name);
        // Inactive while adding, so depth is set before AutoCameraCut wakes.
        g.SetActive(false);
        g.AddComponent<Camera>().depth = depth;
        g.AddComponent<AutoCameraCut>();
        g.SetActive(true);
        return g.camera;
    }

    [Fact]
    public void CamerasSwitchToTheDeepestLetterboxTurnWithTheMouseAndSizeTheDrops()
    {
        Play("", "wait 0.1");
        Camera low = Cam("Low", 1), high = Cam("High", 2);
        Engine.Frame();
        // Only the camera with the greatest depth is enabled; once it is destroyed the next
        // deepest takes over.
        Assert.True(high.enabled && !low.enabled);
        Object.Destroy(high.gameObject);
        Engine.Frame();
        Assert.True(low.enabled);

        var look = Add<MouseLook>();
        Do("mouse 1 10");
        // The mouse command's values 1 and 10 give a yaw of 15 and a pitch of -60 degrees.
        Assert.Equal(new Vector3(-60, 15, 0), look.transform.localEulerAngles);

        Named("MainCamera").camera.fieldOfView = 90;
        var drops = Add<ScreenDrops>();
        Engine.Frame();
        // With a vertical field of view of 90 the drops sit one unit ahead and scale to 2, which
        // equals 2·tan(45°), the view height at that distance.
        Assert.Equal(2, drops.transform.localScale.x, 3);
        Assert.Equal(Vector3.forward, drops.transform.localPosition);
    }

    [Fact]
    public void TheLetterboxBarsTopAndBottomOrLeftAndRight()
    {
        var wide = Add<CameraLetterbox>(c => c.aspect = new Vector2(16, 9), new GameObject("Wide").AddComponent<Camera>().gameObject);
        var tall = Add<CameraLetterbox>(c => c.aspect = new Vector2(9, 32), new GameObject("Tall").AddComponent<Camera>().gameObject);
        Engine.Frame();
        // On a 9:16 screen a 16:9 view gets height (9/16)/(16/9) = 81/256 = 0.31640625 and is
        // centred at y = (1 − 81/256)/2 = 0.341796875; a 9:32 view gets width (9/32)/(9/16) = 0.5
        // and x = 0.25.
        Assert.Equal(0.31640625f, wide.camera.rect.height, 5);
        Assert.Equal(0.341796875f, wide.camera.rect.y, 5);
        Assert.Equal(0.5f, tall.camera.rect.width, 5);
        Assert.Equal(0.25f, tall.camera.rect.x, 5);
    }

    static Rect Inset(guiTextureSizeFixer.ANCHOR_X x, guiTextureSizeFixer.ANCHOR_Y y, guiTextureSizeFixer.SIZEFIX fix, float size)
    {
        var g = new GameObject("Fixed");
        // The 256 by 128 texture keeps its 2:1 ratio in every inset below.
        g.AddComponent<GUITexture>().texture = new Texture2D(256, 128);
        Add<guiTextureSizeFixer>(f => { f.anchorX = x; f.anchorY = y; f.fixTo = fix; f.size = size; }, g);
        Engine.Frame();
        return g.GetComponent<GUITexture>().pixelInset;
    }

    [Fact]
    public void TheScreenFitsAFixedHeightAndTextAndTexturesFollowIt()
    {
        var text = new GameObject("Text");
        text.AddComponent<GUIText>();
        Add<guiTextSizeFixer>(f => f.size = 0.05f, text);
        var logo = new GameObject("Logo");
        logo.AddComponent<GUITexture>();
        Localization.language = "English";
        Add<GUITextureLocalize>(l => { l.key = "Title"; l.texturePath = "Title"; }, logo);
        Add<SetNoSleepMode>(s => s.IsNoSleep = true);
        Add<ApplicationInitiater>(a => a.scale = 1024);
        Engine.Frame();
        // 51 comes from 0.05 of the resized height 1024 (51.2), not of 1920.
        Assert.Equal(51, text.GetComponent<GUIText>().fontSize);
        Assert.Equal("Title/title_en", logo.GetComponent<GUITexture>().texture.name);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        // The width follows the height: 1080 × 1024 / 1920 = 576.
        Assert.Equal(576, Screen.width);
        Assert.Equal(1024, Screen.height);
    }

    [Fact]
    public void TextureInsetsFollowTheirAnchorsAndFixedSide()
    {
        // Height fixed at 0.1 of 1920 gives 192 by 384; the centre anchor offsets by half of each
        // side, right-top by all of it and left-bottom by none, and width fixed at 0.5 of 1080
        // gives 540 by 270.
        Assert.Equal(new Rect(-192, -96, 384, 192), Inset(guiTextureSizeFixer.ANCHOR_X.CENTER, guiTextureSizeFixer.ANCHOR_Y.CENTER, guiTextureSizeFixer.SIZEFIX.HEIGHT, 0.1f));
        Assert.Equal(new Rect(-384, -192, 384, 192), Inset(guiTextureSizeFixer.ANCHOR_X.RIGHT, guiTextureSizeFixer.ANCHOR_Y.TOP, guiTextureSizeFixer.SIZEFIX.HEIGHT, 0.1f));
        Assert.Equal(new Rect(0, 0, 540, 270), Inset(guiTextureSizeFixer.ANCHOR_X.LEFT, guiTextureSizeFixer.ANCHOR_Y.BOTTOM, guiTextureSizeFixer.SIZEFIX.WIDTH, 0.5f));
    }

    [Fact]
    public void ProBuilderMeshesAreVerifiedThroughTheTreeAndRefreshedOnWake()
    {
        var root = new GameObject("Root");
        root.SetActive(false);
        var child = new GameObject("Child");
        child.transform.parent = root.transform;
        child.AddComponent<pb_Object>();
        var grandchild = new GameObject("Grandchild");
        grandchild.transform.parent = child.transform;
        grandchild.AddComponent<pb_Object>();
        root.AddComponent<RebuildMeshOnWake>();
        root.SetActive(true);
        var part = new GameObject("Part");
        part.SetActive(false);
        part.AddComponent<pb_Object>();
        part.AddComponent<PrototypeRefresher>();
        part.SetActive(true);
        // RebuildMeshOnWake verifies the pb_Object components below the root, child before
        // grandchild, and PrototypeRefresher refreshes its own object.
        Assert.Contains("pb_Object.Verify Child\npb_Object.Verify Grandchild\npb_Object.Refresh Part", Printed);
    }
}
