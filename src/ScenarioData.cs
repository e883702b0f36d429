/*
 * Scenario scenes are loaded once from the ScenarioData JSON resource into Masters, then looked up
 * by id or stepped through in ascending id order. scenetype holds one of the SCENE_TYPE constants,
 * which UserData uses to decide progress display and button use.
 */
using UnityEngine;
using LitJson;
using System.Linq;

public class ScenarioData{
    public static ScenarioData[] Masters;
    
    public int id;
    public int span;
    public string index;
    public string title;

    public int scenetype;

    public double waitsec;

    public int bgm;
    
    public int x;
    public int y;
    public string catbase;
    
    public int treeno;
    public const int SCENE_TYPE_GAUGE =1;
    public const int SCENE_TYPE_BUTTON =2;
    public const int SCENE_TYPE_DEAD =3;
    //リスト取得シーン
    public const int SCENE_TYPE_SELECT =4;
    //写真取得
    public const int SCENE_TYPE_MOVE =5;
    //日記書きます
    public const int SCENE_TYPE_DIARY =6;
    
    public static void LoadMasters(){
        if (Masters != null){ return; }
        var textAsset = Resources.Load<TextAsset>("ScenarioData");
        Masters = JsonMapper.ToObject<ScenarioData[]>(textAsset.text);
    }
    
    public static ScenarioData MasterByID(int id){
        return Masters.Where(m => m.id == id).FirstOrDefault();
    }

    public ScenarioData GetNext()
    {
        // Returns the smallest id above this one, so gaps are skipped; returns null after the last
        // scene, which UserData.ProgressScenario treats as the end.
        return Masters
            .Where(m => m.id > id)
            .OrderBy(m => m.id).FirstOrDefault();
    }
}
