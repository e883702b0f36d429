using UnityEngine;

public class DestroyByTime : MonoBehaviour {
	public float time = 0;

	// Use this for initialization
	void Start () {
		// The delay counts from Start; 0 destroys at the end of the frame.
		Destroy (gameObject, time);
	}
}
