/*
 * Plays the clip on a click, at most once every two seconds. next counts down every frame, and a
 * click is ignored until it drops to zero or below.
 */
using UnityEngine;

public class OnClickSound : MonoBehaviour {
	
	public AudioClip clip;

	// Use this for initialization
	void Start () {
	
	}

	float next = 0;

	void Update () {
		next -= Time.deltaTime;
	}

	void OnMouseUpAsButton() {
		OnClick();
	}

	void OnClick() {
		if (next > 0) return;
		AudioSource.PlayClipAtPoint(clip, Vector3.zero);
		next = 2f;
	}
	
}
