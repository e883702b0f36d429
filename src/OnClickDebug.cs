using UnityEngine;

/// <summary>
/// Has no behavior of its own; adding it to an object changes nothing.
/// </summary>
public class OnClickDebug : MonoBehaviour {
	

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
}
