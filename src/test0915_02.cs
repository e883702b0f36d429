using UnityEngine;

public class test0915_02 : MonoBehaviour {

	public GameObject target;
	public string trigger;

	// Use this for initialization
	void Start () {
		Debug.Log(Time.timeSinceLevelLoad);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void testfunc() {
		// Target needs an Animator. The trigger name must exist on its controller.
		target.GetComponent<Animator>().SetTrigger(trigger);

	}

}
