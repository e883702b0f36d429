using UnityEngine;

public class PRTexture : MonoBehaviour {

	private string TargetURL;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetTexture(Texture2D tex)
	{
		guiTexture.texture = tex;

		// Only y is scaled: a 1080-wide screen with a 540-wide image gives 2.
		float scale = (float)Screen.width / tex.width;

		transform.localScale = new Vector3 (1, scale, 1);
	}

	public void SetURL(string url)
	{
		TargetURL = url;
	}

	void OnMouseUpAsButton()
	{
		// An empty or unset URL turns the click into a no-op.
		if (string.IsNullOrEmpty (TargetURL)) {
				return;		
		}

		Application.OpenURL (TargetURL);
	}
}
