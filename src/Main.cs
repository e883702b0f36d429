/*
 * A singleton that runs the game screen. It loads scenario, diary and user data, then advances the
 * player's scenario position from a 0.1-second coroutine and from clicks. Every advance goes
 * through ProgressScenario: UserData moves on, progress is saved when a next scenario exists, the
 * scene, direction and cat prefabs from Resources are swapped into their fields, and the progress
 * ball and BGM are updated. Each tick recomputes from the current scene type whether the base
 * interface and select area are visible. Separately, downloaded info data decides whether
 * newButton appears.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class Main : MonoBehaviour
{
    public string localePrefix;
    public InfoData AppInfo;
    public static Main instance;

    private string NowCatBase = string.Empty;
    private float passtime;

    //画面内でmainが持つオブジェクト
    public GameObject MainCamera;
    public GameObject ActorsField;
    public GameObject DirectionField;
    public GameObject CatsField;
    public GameObject BaseIF;
    public GameObject DiaryArea;
    public GameObject SelectArea;
    public GameObject ProgressBall;
    public GameObject newButton;

    private GameObject PrefabDiaryPanel;

    private int nowBGM;
    
    private float SceneTimer = 0;

    void Awake()
    {
        // instance is set in Awake so that components such as CameraController can reach
        // Main.instance in their Start. Masters and saved data load before Start reads the current
        // scenario.
        instance = this;
        ScenarioData.LoadMasters();
		DiaryData.LoadMasters ();
        UserData.Load();

        SetResolution();


        // The localization language and locale suffix follow the system language; anything other
        // than Japanese, English or Chinese falls back to English with _en.
        if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            Localization.language = "Japanese";
            localePrefix = string.Empty;
        }
        else if (Application.systemLanguage == SystemLanguage.English)
        {
            Localization.language = "English";
            localePrefix = "_en";
        }
        else if (Application.systemLanguage == SystemLanguage.Chinese)
        {
            Localization.language = "Chinese";
            localePrefix = "_cn";
        }
        else
        {
            Localization.language = "English";
            localePrefix = "_en";
        }

        StartCoroutine(downloadInfoData());
    }


    /// <summary>
    /// Fetches a JSON array of InfoData and takes the first entry matching this platform and app
    /// version. newButton is shown only when that entry has dispad 1 and the language isn't
    /// Japanese. A network error ends the coroutine quietly and leaves AppInfo as it was.
    /// </summary>
    private System.Collections.IEnumerator downloadInfoData()
    {
        WWW www = new WWW("http://app.studio.example/res/goodbyemycat/infodata.txt");
        yield return www;
        if (www.error != null) yield break;
        Debug.Log(www.text);
        var infodata = LitJson.JsonMapper.ToObject<InfoData[]>(www.text);

        // Off Android, entries are matched as os "editor" with version "1.0.0"; on Android the
        // real versionName comes from AndroidVersionCheck.
        var os = "editor";
        var versionName = "1.0.0";

        if (Application.platform == RuntimePlatform.Android)
        {
            os = "android";
            var andVerCheck = new AndroidVersionCheck();
            versionName = andVerCheck.GetAppVersionName_Android();
        }
        
        
        for (var i = 0; i < infodata.Length; i++)
        {
            if (infodata[i].os != os || infodata[i].appver != versionName) continue;
            AppInfo = infodata[i];
            break;
        }

        Debug.Log("VersionName:" + versionName);
        Debug.Log("dispad:" + (AppInfo != null ? AppInfo.dispad.ToString() : "none"));

        if (AppInfo == null || AppInfo.dispad != 1) yield break;
        newButton.SetActive(true);
        if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            newButton.SetActive(false);
        }
    }    
    

    private void SetResolution()
    {
        // Height is fixed at 1024 and width follows the screen aspect, so 1080x1920 becomes
        // 576x1024. The target frame rate is set to 30.
        float newHeight = 1024;
        float newWidth = Screen.width * (newHeight / Screen.height);

        Debug.Log("resolution w = " + Mathf.RoundToInt(newWidth));
        Debug.Log("resolution h = " + Mathf.RoundToInt(newHeight));

        Screen.SetResolution(Mathf.RoundToInt(newWidth), Mathf.RoundToInt(newHeight), true);
        Application.targetFrameRate = 30;
    }



    void Start()
    {
        LoadRecentSceneData();

        StartCoroutine(Update01Sec());
        SetBGM();

        RefreshAudioListener();
    }

    /// <summary>
    /// Ticks every 0.1 seconds of scaled time for as long as the object lives.
    /// </summary>
    IEnumerator Update01Sec()
    {
        float tick = 0.1f;
        while (true)
        {
            yield return new WaitForSeconds(tick);
            Tick01Second();
        }
    }

    private void Tick01Second()
    {
        SceneProcess();

        SetSelectAreaVisible();
        SetBaseIFVisible();
    }

    /// <summary>
    /// Gauge scenes advance once ScenarioPer reaches 1, move scenes after waitsec seconds, and
    /// diary scenes at once. Button and select scenes wait for ClickProgress instead.
    /// </summary>
    void SceneProcess()
    {
        if (UserData.NowScenario() == null)
        {
            return;
        }

        switch (UserData.NowScenario().scenetype)
        {
            //演出シナリオ
            case ScenarioData.SCENE_TYPE_GAUGE:
                if (UserData.ScenarioPer() >= 1)
                {
                    ProgressScenario();
                }
                break;
            //一定時間経過
            case ScenarioData.SCENE_TYPE_MOVE:
                // SceneTimer is reset by each ProgressScenario call, so waitsec counts from the
                // start of this scene.
                if (UserData.NowScenario().waitsec <= SceneTimer)
                {
                    ProgressScenario();
                }
                break;
            case ScenarioData.SCENE_TYPE_DIARY:
                ProgressScenario();
                break;
        }
    }

    void SetBaseIFVisible()
    {
        BaseIF.SetActive(BaseIFVisible());
    }

    void SetSelectAreaVisible()
    {
        if (UserData.NowScenario() == null)
        {
            return;
        }

        // Only select scenes show SelectArea, placed at the scenario's x and y in local space. A
        // null scenario leaves it unchanged.
        switch (UserData.NowScenario().scenetype)
        {
            //リアル選択肢
            case ScenarioData.SCENE_TYPE_SELECT: 
                SelectArea.SetActive(true);
                SelectArea.transform.localPosition = new Vector3(UserData.NowScenario().x, UserData.NowScenario().y, 0);
                break;
            default:
                SelectArea.SetActive(false);
                break;
        }
    }

    void Update()
    {
        SceneTimer += Time.deltaTime;
        passtime += Time.deltaTime;
    }


    void SetBGM()
    {
        // Music restarts only when the scenario's bgm number changes, and the clip is loaded as
        // "bgm" plus that number. nowBGM starts at 0, so a first scenario with bgm 0 starts no
        // music.
        if (nowBGM != UserData.NowScenario().bgm)
        {
            nowBGM = UserData.NowScenario().bgm;
            if (audio.isPlaying)
            {
                audio.Stop();
            }

            audio.clip = Resources.Load<AudioClip>("bgm" + nowBGM);
            audio.Play();
        }
    }

    void LoadSceneData()
    {
        if (UserData.NowScenario() == null)
        {
            return;
        }
        LoadSceneData(UserData.NowScenario());
    }

    /// <summary>
    /// Loads the highest-id scenario, up to the saved Scene, that has an index and a Scenes/
    /// prefab. A saved position whose own scenario has no scene prefab therefore shows the latest
    /// earlier background.
    /// </summary>
    void LoadRecentSceneData()
    {
        //シナリオID順で全件取得　
        var list = ScenarioData.Masters.Where(m=>m.index!=string.Empty && m.id <=  UserData.instance.data.Scene);
        
        
        var orderList = list.OrderByDescending(m => m.id).ToList();
        

        foreach (var m in orderList)
        {
            if (m.index == string.Empty) continue;
            var prefab = Resources.Load<GameObject>("Scenes/" + m.index);
			if (prefab != null)
			{
				LoadSceneData(m);
				break;
			}
        }
    }

    /// <summary>
    /// Replaces the actor and direction fields with the scene prefab and its optional "d" prefab;
    /// if no scene prefab exists, both fields are left untouched.
    /// </summary>
    void LoadSceneData(ScenarioData scene)
    {
        var sceneName = scene.index;

        Debug.Log("Load Scene : " + sceneName);

        // 배경 리로드
        var prefab = Resources.Load<GameObject>("Scenes/" + sceneName);
        if (prefab != null)
        {
            RemoveAllChildren(ActorsField.transform);
            RemoveAllChildren(DirectionField.transform);

            var go = (GameObject)Instantiate(prefab);
            go.transform.parent = ActorsField.transform;

            
            prefab = Resources.Load<GameObject>("Scenes/d/" + sceneName + "d");
            if (prefab != null)
            {
                go = (GameObject)Instantiate(prefab);
                go.transform.parent = DirectionField.transform;
            }
            
            

            // A catbase that has a Cats/ prefab becomes the current cat and is spawned through
            // ClickAction.
            var nowCatBase = scene.catbase;
            var cp = Resources.Load<GameObject>("Cats/" + nowCatBase);
            if (cp != null)
            {
                NowCatBase = scene.catbase;
                ClickAction(nowCatBase);
            }
        }
        
        // An empty catbase clears the cat field, but only when a cat was recorded before.
        if (scene.catbase == string.Empty && NowCatBase != string.Empty)
        {
            NowCatBase = scene.catbase;
            RemoveAllChildren(CatsField.transform);
        }
        
        // Button scenes make the progress ball pulse in a loop; every other type stops the pulse
        // and scales the ball back to 1 over 0.1 seconds.
        if (UserData.NowScenario().scenetype == ScenarioData.SCENE_TYPE_BUTTON)
        {
            iTween.Stop(ProgressBall);
            iTween.PunchScale(ProgressBall, iTween.Hash(new object[] { "x", 0.3f, "y", 0.3f, "time", 1, "looptype", iTween.LoopType.loop }));
        }
        else
        {
            iTween.Stop(ProgressBall);
            iTween.ScaleTo(ProgressBall, iTween.Hash(new object[] { "x", 1f, "y", 1f, "time", 0.1f }));
        }
    }

    public void SwitchSoundVolume()
    {

        UserData.SwitchBGMOnOff();
        RefreshAudioListener();
        UserData.Save();
    }

    /// <summary>
    /// With BGM off, AudioListener is paused and muted and NGUI's sound volume goes to 0; with BGM
    /// on, all of them return to full.
    /// </summary>
    private void RefreshAudioListener()
    {
        if(UserData.instance.data.BGMOn)
        {
            AudioListener.pause = false;
            AudioListener.volume = 1f;
        }
        else
        {
            AudioListener.pause = true;
            AudioListener.volume = 0f;
        }
        NGUITools.soundVolume = UserData.instance.data.BGMOn ? 1 : 0;
    }

    public void SendIntent()
    {
        UserData.SendIntent();
    }


    /// <summary>
    /// Clears DiaryArea and adds one DiaryPanel, cached after the first successful load; nothing is
    /// added if the prefab is missing.
    /// </summary>
    public void DisplayDiary()
    {
        RemoveAllChildren(DiaryArea.transform);

        
        if (PrefabDiaryPanel == null)
        {
            PrefabDiaryPanel = Resources.Load<GameObject>("DiaryPanel");
        }
        if (PrefabDiaryPanel == null)
        {
            return;
        }

        NGUITools.AddChild(DiaryArea, PrefabDiaryPanel);
    }
    
    /// <summary>
    /// Hidden when there is no scenario, in dead, move and diary scenes, and while a diary panel
    /// sits in DiaryArea.
    /// </summary>
    public bool BaseIFVisible()
    {
        if (UserData.NowScenario() == null)
        {
            return false;
        }

        var t = UserData.NowScenario().scenetype;
        if (t == ScenarioData.SCENE_TYPE_DEAD || t == ScenarioData.SCENE_TYPE_MOVE || t== ScenarioData.SCENE_TYPE_DIARY)
        {
            return false;
        }

        return (DiaryArea.transform.childCount == 0);
    }
    

    /// <summary>
    /// Destroy takes effect only at the end of the frame, so each child is also deactivated to
    /// vanish at once, and childCount stays the same throughout the loop.
    /// </summary>
    private void RemoveAllChildren(Transform target)
    {
        if (target.childCount > 0)
        {
            for (var j = 0; j < target.childCount; j++)
            {
                target.GetChild(j).gameObject.SetActive(false);
                Destroy(target.GetChild(j).gameObject);
            }
        }
    }

    /// <summary>
    /// Clicks advance only button and select scenes.
    /// </summary>
    public void ClickProgress()
    {
        if (UserData.NowScenario() == null)
        {
            return;
        }

        var t = UserData.NowScenario().scenetype;
        if (t == ScenarioData.SCENE_TYPE_BUTTON || t == ScenarioData.SCENE_TYPE_SELECT)
        {
            ProgressScenario();
        }
    }

    /// <summary>
    /// A Scene of 0 after UserData.ProgressScenario loads the ending level and skips the rest of
    /// this method.
    /// </summary>
    void ProgressScenario()
    {
        SceneTimer = 0;
        UserData.ProgressScenario();

        if (UserData.instance.data.Scene == 0)
        {
            Application.LoadLevel("ending");
            return;
        }

        if (UserData.NowScenario().GetNext() != null)
        {
            UserData.Save();
        }

        LoadSceneData();
        if (UserData.NowScenario() != null)
        {
            switch (UserData.NowScenario().scenetype)
            {
                
                // A diary scene shows its panel with a fade-in and then advances again by
                // recursion, so a run of diary scenes passes in one call.
                case ScenarioData.SCENE_TYPE_DIARY:

                    DiaryPanel.Fadein = true;
                    DisplayDiary();
                    ProgressScenario();
                    break;

            }
        }
        
        SetBGM();
    }

    void OnApplicationPause(bool pause)
    {
    }

    /// <summary>
    /// Replaces the contents of CatsField with a new Cats/ instance. A non-empty returnName becomes
    /// its CatActionBase target, which is played back through ClickAction after that component's
    /// timer.
    /// </summary>
    public void ClickAction(string prefab, string returnName = "")
    {
        RemoveAllChildren(CatsField.transform);

        var obj = Resources.Load<GameObject>("Cats/" + prefab);
        var go = (GameObject)Instantiate(obj);
        go.transform.parent = CatsField.transform;
        if (returnName != string.Empty && go.GetComponent<CatActionBase>() != null)
        {
            go.GetComponent<CatActionBase>().target = returnName;
        }
    }
}
