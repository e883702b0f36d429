using UnityEngine;

public class PanelBase : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Destroys the whole GameObject, not just this component, so the panel and its children go.
	/// </summary>
	public void ClosePanel() {
		Destroy(this.gameObject);
	}

}
