/*
 * Keeps the player's save state in one lazily created UserData and ties it to the scenario
 * masters. The current scene is data.Scene, looked up by id in ScenarioData.Masters, and timed
 * scenes end at data.SceneEndTime. Save and Load move the MessagePack-packed StoredData through a
 * SaveIt file with a password and compression. ScenarioData.LoadMasters must run before instance
 * is first read, because the constructor already queries Masters.
 */
using UnityEngine;
using System;
using LitJson;
using System.Linq;

public class UserData {
    static UserData singleton;

    public static UserData instance {
        get {
            if(singleton == null) {
                singleton = new UserData();
            }
            return singleton;
        }
    }

    //だからPublic get しとくよ……
    public class StoredData{
        public string UniqueKey;
        public string Name;
        public bool BGMOn;
        public bool SEOn;
        public float BGMVolume;
        public float SEVolume;
        public long CreatedAt;
        public long ModifiedAt;
        public int Scene;
        public int NowBGM;
        public long SceneEndTime;
        public int ClearCnt;
    }

    private const string SAVE_PATH = "UserData";
    private const string SAVE_PASS = "YOUR_SAVE_PASSWORD"; 
    public StoredData data;

    public UserData() {
        data = new StoredData();
        // Each new save gets a fresh GUID key; sound starts on, and the story starts at scene 1
        // with its end time set.
        data.UniqueKey = Guid.NewGuid().ToString();
        data.BGMOn = data.SEOn = true;
        data.CreatedAt = TimeHelper.TickSec();
        data.Scene = 1;
        SetSceneEnd();
    }
    
    public static void Save()
    {
        BeforeSave();
        SaveIt.TableSerializer.File sr = new SaveIt.TableSerializer.File(Application.persistentDataPath+"/"+UserData.SAVE_PATH);
        sr.Password = SAVE_PASS;
        sr.UseCompression = true;
        var context = new SaveIt.SaveContext(sr);
        // The whole StoredData is packed to bytes and stored under the key SAVE_PATH, which is
        // also the file name.
        context.Save(MsgPackHelper.Pack(instance.data), UserData.SAVE_PATH);
        context.Flush();
    }
    static void BeforeSave(){
        instance.data.ModifiedAt = TimeHelper.TickSec();
    }

    public static void Load()
    {
        SaveIt.TableSerializer.File sr = new SaveIt.TableSerializer.File(Application.persistentDataPath+"/"+UserData.SAVE_PATH);
        if(!sr.Exists){ return; }
        
        sr.Password = SAVE_PASS;
        sr.UseCompression = true;
        var context = new SaveIt.LoadContext(sr);
        byte[] bytes = context.Load<byte[]>(SAVE_PATH);
        
        instance.data = (UserData.StoredData)MsgPackHelper.UnPack(bytes, typeof(UserData.StoredData));
        AfterLoad();
    }
    static void AfterLoad(){
        // ProgressScenario writes Scene 0 after the last scene; loading restarts such a save at
        // scene 1 with a new end time.
        if(instance.data.Scene == 0){
            instance.data.Scene = 1;
            instance.SetSceneEnd();
        }
    }

    public static void SwitchBGMOnOff() {
        // Sets both flags to the negation of BGMOn, so SE always follows BGM, even if the two
        // differed before.
        instance.data.BGMOn = instance.data.SEOn = !instance.data.BGMOn;
    }

    public static void SendIntent(){
        SocialSend.instance.SetText();
        SocialSend.instance.StartSendIntent();
    }

    public static bool IsSpanNow(Vector2[] list){
        if(NowScenario() == null){
            return false;
        }
        var s = NowScenario().span;
        return IsSpan(s, list);
    }
    /// <summary>
    /// Ranges are inclusive at both ends: s = 5 matches (5, 8) and (1, 5) but not (6, 9).
    /// </summary>
    public static bool IsSpan(int s ,Vector2[] list){
        foreach(var v in list){
            if(s >= v.x && s <= v.y){
                return true;
            }
        }
        return false;
    }
    public static ScenarioData NowScenario(){
        return instance.NowScenarioData();
    }
    public static string NowIndex(){
        return NowScenario() != null ? NowScenario().index : string.Empty ;
    }
    public static string NowCatbase(){
        return NowScenario() != null ? NowScenario().catbase : string.Empty ;
    }
    public ScenarioData NowScenarioData()
    {
        return ScenarioData.Masters
            .Where(m => m.id == this.data.Scene).FirstOrDefault();
    }
    //何パーセントですか？
    public static float ScenarioPer(){
        if(NowScenario() == null){
            return 0f;
        }
        // Button scenes report 0; select, move and diary scenes report 1; every other type, gauge
        // and dead included, reports elapsed time over waitsec.
        switch(NowScenario().scenetype){
            case ScenarioData.SCENE_TYPE_BUTTON:
                return 0f;
            case ScenarioData.SCENE_TYPE_SELECT:
            case ScenarioData.SCENE_TYPE_MOVE:
            case ScenarioData.SCENE_TYPE_DIARY:
                return 1f;
            default:
        int all = (int)NowScenario().waitsec;
        // Remaining seconds are clamped at 0, so the fraction caps at 1: waitsec 100 with 30
        // seconds left gives 70 / 100 = 0.7.
        long lefttime = instance.data.SceneEndTime - TimeHelper.TickSec();
        lefttime = (lefttime < 0) ? 0 : lefttime ;
        int passedsec = (int)(all - lefttime);
        Debug.Log(passedsec);
        return (float)passedsec / all;
        }
    }
    public void SetSceneEnd() {
        if(data == null){
            return;
        }
        if(NowScenarioData() != null){
            data.SceneEndTime = TimeHelper.TickSec() + (int)NowScenarioData().waitsec;
        }
    }
    //だれだれ？
    public static DiaryData NowDiary() {
        ScenarioData s = NowScenario();
        if(s == null){
            return null;
        }
        // Picks the highest-id diary already enabled: with span 5 and span_before values 0, 3 and
        // 7 on ids 1, 2 and 3, it returns id 2.
        return DiaryData.Masters
            .Where(m => m.span_before <= s.span)
            .OrderByDescending(m => m.id).FirstOrDefault();
    }
    public static void ProgressScenario(){
        if(NowScenario() == null){
            return;
        }
        ScenarioData next = NowScenario().GetNext();
        if(next != null){
            SetNextSceneNo(next);
            instance.SetSceneEnd();
            return;
        }
        // With no later scene, Scene 0 marks the end, and AfterLoad resets it to 1 on the next
        // Load.
        instance.data.Scene = 0;
    }

    public static void SetNextSceneNo(ScenarioData nextdata){
        instance.data.Scene = nextdata.id;
    }

    public static bool ProgressButtonEnable(){
        if(NowScenario() == null){
            return false;
        }
        switch(NowScenario().scenetype){
            case ScenarioData.SCENE_TYPE_BUTTON:
                return true;
            
            default: break;
        }
        return false;
    }

    public static void ClearGame(){
        // Counts a clear, restarts at scene 1 with a new end time, and saves at once.
        instance.data.ClearCnt++;
        instance.data.Scene = 1;
        instance.SetSceneEnd();
        Save();
    }
}
