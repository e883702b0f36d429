/*
 * Sets a fullscreen resolution with height scale and width kept in the screen's aspect: 1920x1080
 * with scale 720 gives 1280x720.
 */
using UnityEngine;

public class ApplicationInitiater : MonoBehaviour {
    public int scale;

	void Start () {
        ScaleScreen();
	}

    void ScaleScreen()
    {
        float aspectRatio = (float)scale / Screen.height;
        int width = Mathf.RoundToInt(Screen.width * aspectRatio);
        Screen.SetResolution(width, scale, true);
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
