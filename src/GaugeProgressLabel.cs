using UnityEngine;
using System.Collections;

public class GaugeProgressLabel : MonoBehaviour {
	
	private UILabel target;
	
	// Use this for initialization
	void Start () {
		
	}
	
	void OnEnable () {
		target = GetComponent<UILabel>();
		StartCoroutine(Update01Sec());
	}
	
	IEnumerator Update01Sec() {
		while(true) {
			yield return new WaitForSeconds(0.1f);
			// A fraction of 0.456 shows as 46%. Polled every 0.1 s while enabled.
			target.text = Mathf.RoundToInt(UserData.ScenarioPer() * 100) + "%";
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
