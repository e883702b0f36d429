using UnityEngine;
using System.Collections;

public class TreeVisible : MonoBehaviour {

	public int TreeNo;

	public GameObject target;

	// Use this for initialization
	void Start () {
		// Target must be another object; deactivating this one would stop the polling.
		StartCoroutine(Update01Sec());
	}
	
	IEnumerator Update01Sec() {
		while(true) {
			yield return new WaitForSeconds(0.1f);
			if (UserData.NowScenario() != null) {
				// Shown only while the current scenario's treeno matches; hidden when there is
				// none.
				target.SetActive(UserData.NowScenario().treeno == TreeNo);
			} else {
				target.SetActive(false);
			}
		}
	}

	// Update is called once per frame
	void Update () {

	}
}
