/*
 * Diary entries are loaded once from the DiaryData JSON resource into Masters. Each entry's
 * availability is judged against the current scenario's span, and its neighbours are found in id
 * order.
 */
using UnityEngine;
using LitJson;
using System.Linq;

public class DiaryData{
    public static DiaryData[] Masters;
    
    public int id;
    public string title;
    public int span_before;
    public int span_after;
    
    public static void LoadMasters(){
        // Later calls keep the first loaded array.
        if (Masters != null){ return; }
        var textAsset = Resources.Load<TextAsset>("DiaryData");
        Masters = JsonMapper.ToObject<DiaryData[]>(textAsset.text);
    }
    
    public static DiaryData MasterByID(int id){
        return Masters.Where(m => m.id == id).FirstOrDefault();
    }
    
    public bool IsFull(){
        return (UserData.NowScenario().span >= this.span_after);
    }
    public bool IsEnable(){
        return (UserData.NowScenario().span >= this.span_before);
    }

    public DiaryData GetPrev()
    {
        // Returns the nearest lower id rather than id-1, so gaps in ids are skipped; returns null
        // for the lowest entry.
        return Masters
            .Where(m => m.id < id)
            .OrderBy(m => m.id).LastOrDefault();
    }
    public DiaryData GetNext()
    {
        return Masters
            .Where(m => m.id > id)
            .OrderBy(m => m.id).FirstOrDefault();
    }


}
