using UnityEngine;
using System.Collections;

[RequireComponent(typeof(UIButton))]
public class GaugeProgressButton : MonoBehaviour {
	
	private UIButton target;
	
	// Use this for initialization
	void Start () {
		
	}
	
	void OnEnable () {
		// The button is fetched here so it exists before the first tick. Coroutines stop on
		// disable and restart here.
		target = GetComponent<UIButton>();
		StartCoroutine(Update01Sec());
	}
	IEnumerator Update01Sec() {
		while(true) {
			yield return new WaitForSeconds(0.1f);
			target.isEnabled = UserData.ProgressButtonEnable();
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
