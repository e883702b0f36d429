using UnityEngine;

public class PrototypeRefresher : MonoBehaviour {

	// Use this for initialization
	void Awake () {
	
		// Runs in Awake so the ProBuilder mesh is rebuilt before any Start. The object needs a
		// pb_Object.
		GetComponent<pb_Object>().Refresh();
	}
	
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}
}
