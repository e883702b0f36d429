/*
 * Provides a test screen that loads the scenario and diary masters and the user data. It then lets
 * a tester type a scenario index and a clear count. Start Test writes both into the save, marks
 * the scene as ended, saves, and loads the "main" scene.
 */
using UnityEngine;
using System;
using System.Linq;

public class MainTest : MonoBehaviour
{
	public int clearCnt;
	public string index = string.Empty;

	// Use this for initialization
	void Start ()
	{
		ScenarioData.LoadMasters ();
		DiaryData.LoadMasters ();
		UserData.Load ();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnGUI ()
	{
		// Font sizes follow the screen height; for example, an 800 px tall screen gives size 16.
		GUI.skin.button.fontSize = Mathf.RoundToInt (Screen.height * 0.02f);
		GUI.skin.label.fontSize = Mathf.RoundToInt (Screen.height * 0.02f);
		GUI.skin.textField.fontSize = Mathf.RoundToInt (Screen.height * 0.02f);

		GUILayout.BeginArea (new Rect (0, 0, Screen.width, Screen.height));

		GUILayout.Label ("<color=black>Index</color>");
		index = GUILayout.TextField (index);
		int cnt;
		// Text that is not a number leaves clearCnt at its previous value.
		if (int.TryParse (GUILayout.TextField (clearCnt.ToString ()), out cnt)) clearCnt = cnt;
		if (GUILayout.Button ("Start Test")) {
			var sc = ScenarioData.Masters.Where ((ScenarioData m) => {
				return m.index == index;
			}).FirstOrDefault ();
			// An index that matches no master shows an error dialog and leaves the save untouched.
			if (sc == null) {
				DialogHelper.Show("シーンが存在しません。","Error","OK");
				// Ending the area before each early return keeps BeginArea and EndArea paired.
				GUILayout.EndArea ();
				return;
			}
			UserData.instance.data.Scene = sc.id;
			UserData.instance.data.ClearCnt = clearCnt;
			UserData.instance.SetSceneEnd();
			UserData.Save();


			Application.LoadLevel("main");
			GUILayout.EndArea ();
			return;
		}
		
		GUILayout.EndArea ();
	}
}
