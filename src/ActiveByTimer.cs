using UnityEngine;

public class ActiveByTimer : MonoBehaviour
{
	public float StartAt = 0;
	public float EndAt = 0;
	public GameObject target;
	
	private bool started = false;

	// Use this for initialization
	void Start () {
		target.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
		// Both counters run from Start, so EndAt is measured from the same origin as StartAt, not
		// from activation.
		StartAt -= Time.deltaTime;
		EndAt -= Time.deltaTime;
		
		if (started==false && StartAt <= 0) {
			target.SetActive(true);
			started = true;
		}
		if (started && EndAt <= 0) {
			// Removes this holder, not target, and only after activation.
			Destroy (gameObject);
		}
	}
}
