using UnityEngine;

public class SkyboxOnTimer : MonoBehaviour {

	public float time;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Once the time has passed, the Skybox is enabled and this component removes itself so the
		// check stops.
		if (Time.timeSinceLevelLoad > time) {
			GetComponent<Skybox>().enabled = true;
			Destroy (this);		
		}
	}
}
