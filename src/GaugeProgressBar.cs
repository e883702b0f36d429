using UnityEngine;
using System.Collections;

[RequireComponent(typeof(UISlider))]
public class GaugeProgressBar : MonoBehaviour {

	private UISlider target;

	// Use this for initialization
	void Start () {

	}

	void OnEnable () {
		// The slider is fetched here so it exists before the first tick. Coroutines stop on
		// disable and restart here.
		target = GetComponent<UISlider>();
		StartCoroutine(Update01Sec());
	}
	IEnumerator Update01Sec() {
		while(true) {
			yield return new WaitForSeconds(0.1f);
			target.value = UserData.ScenarioPer();
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
