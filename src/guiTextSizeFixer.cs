using UnityEngine;

public class guiTextSizeFixer : MonoBehaviour {

	public enum SIZEFIX { // fixTo に使う打刻
		HEIGHT
		, WIDTH
	}
	public SIZEFIX fixTo;

	public float size; // X当たりのサイズ

	// Use this for initialization
	void Start () {
		Resize ();
	}

	// Update is called once per frame
	void Update () {
		Resize ();
	}

	void Resize() {
		if (guiText == null) {
			Debug.LogError("guiTextSizeFixer Error : No guiText exists.");
		}
		// Example: with HEIGHT, 1080 pixels and size 0.05 give font size 54, rounded down.
		float dHeight = fixTo == SIZEFIX.HEIGHT ? Screen.height : Screen.width;
		
		float height = dHeight * size;
		
		guiText.fontSize = Mathf.FloorToInt(height);

	}

}
