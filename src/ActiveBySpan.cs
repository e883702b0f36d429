/*
 * Every 0.1 seconds asks UserData.IsSpanNow whether now falls inside the listed spans, and toggles
 * target only when that answer changes.
 */
using UnityEngine;
using System.Collections;

public class ActiveBySpan : MonoBehaviour {
	public GameObject target;
	public Vector2[] list;
	
	private bool last;

	void Start(){
		StartCoroutine (Update01sec());
	}

	IEnumerator Update01sec(){
		while(true){
			yield return new WaitForSeconds (0.1f);
			bool result = UserData.IsSpanNow(list);
            if (last != result)
            {
				last = result;
                target.SetActive(last);
			}
		}
	}
}
