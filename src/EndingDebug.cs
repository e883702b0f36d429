using UnityEngine;

public class EndingDebug : MonoBehaviour
{
	float timescale = 1f;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    void OnGUI()
    {
        GUILayout.BeginArea(new Rect(0f, Screen.height * 0.9f, Screen.width, Screen.height * 0.1f));

        timescale = GUILayout.HorizontalSlider(timescale, 1f, 10f);

        GUILayout.EndArea();

        // Time and music pitch move together so audio keeps pace with sped-up scenes, from 1x to
        // 10x.
        Time.timeScale = timescale;
        audio.pitch = timescale;
    }
}
