/*
 * A debug overlay. Update counts frames per second and keeps a running average, maximum and
 * minimum. OnGUI draws a top strip showing scene, cat, FPS, memory and time, with buttons to close
 * the overlay, load the scene-select level, or reset progress.
 */
using UnityEngine;


public class DebugWindow : MonoBehaviour
{
	private int fps = 0;
	private int lastFps = 0;
	
	private int checksec = 0;
	private int avg = 0;
	private int sum = 0;
	private int max = 0;
	private int min = 0;
	private int score = 0;
	
	private float lastCheck = 0;

	// Use this for initialization
	void Start () {
		lastCheck = 0;
	}
	
	// Update is called once per frame
	void Update () {
		fps ++;
		lastCheck += Time.deltaTime;
		
		// Subtracting one second instead of zeroing keeps the leftover time, so the sampling
		// windows don't drift with frame length.
		if (lastCheck >= 1) {
			lastCheck--;
			lastFps = fps;
			fps = 0;


			// The first full second seeds sum, avg, max and min; min would otherwise stay at
			// its initial zero.
			if(checksec>0){
				sum += lastFps;
				checksec ++;
				avg = Mathf.RoundToInt((float)sum/checksec);
				max = Mathf.Max (lastFps, max);
				min = Mathf.Min (lastFps, min);
				
				// score takes the frame total of the first 61 counted seconds; the score == 0
				// check stops later seconds from overwriting it.
				if(checksec>60 && score == 0){
					score = sum;
				}
			}else{
				checksec ++;
				sum = lastFps;
				avg = lastFps;
				max = lastFps;
				min = lastFps;
			}
		}
	}
	
	void OnGUI(){
        GUI.Box(new Rect(0f, 0f, Screen.width, Screen.height * 0.05f), string.Empty);
        
        GUI.skin.label.fontSize = Mathf.CeilToInt(Screen.height * 0.01f);
        GUI.skin.button.fontSize = Mathf.CeilToInt(Screen.height * 0.01f);

        GUILayout.BeginArea(new Rect(0f, 0f, Screen.width, Screen.height * 0.05f));

		// Used heap is converted from bytes to MB by dividing by 1048576; SystemInfo already
		// reports system memory in MB.
		GUILayout.Label ("Scene: "  + UserData.instance.data.Scene +
		                 "(" + UserData.NowIndex() + 
		                 "), Cat: " + UserData.NowCatbase() +
                         " , FPS: " + lastFps + ", Avg: " + avg + ", Max: " + max + ", Min: " + min + 
                         ", Memory : " + (Profiler.usedHeapSize / 1048576) + " / " + SystemInfo.systemMemorySize + " MB" +
		                 ", Time: " + Mathf.RoundToInt(Time.timeSinceLevelLoad) );

        GUILayout.BeginHorizontal();

		if (GUILayout.Button("Close Debug")) {
            Destroy(this);
        }

        if (GUILayout.Button("Select Scene"))
        {
            Application.LoadLevel("maintest");
        }
	
		// Reset clears the scene and clear count, saves them, and reloads the prepare level.
		if (GUILayout.Button("Reset Game"))
        {
			UserData.instance.data.Scene = 0;
			UserData.instance.data.ClearCnt = 0;
			UserData.Save ();
			Application.LoadLevel("prepare");
        }
        
        GUILayout.EndHorizontal();

        GUILayout.EndArea();
}
}
