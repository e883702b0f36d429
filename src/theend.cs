using UnityEngine;

public class theend : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Entering this scene runs UserData.ClearGame once, on Start.
		UserData.ClearGame();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
