using UnityEngine;
using System.Collections;

public class CatActionBase : MonoBehaviour
{

	public float time;
	public string target = "default";

	// Use this for initialization
	void Start () {
		StartCoroutine (Update01Sec ());
	}
	
	/// <summary>
	/// Runs once after time seconds, then asks Main to swap in the cat prefab named target.
	/// </summary>
	IEnumerator Update01Sec(){
		yield return new WaitForSeconds (time);
		Main.instance.ClickAction (target);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
