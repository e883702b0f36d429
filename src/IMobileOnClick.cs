/*
 * On Awake, registers a full-screen ad spot with IMobileSdkAdsUnityPlugin and starts it. A click
 * sets showing, and while it is set, Update calls show for that spot every frame. A coroutine
 * clears the flag after two seconds.
 */
using UnityEngine;
using System.Collections;

public class IMobileOnClick : MonoBehaviour {

	private const string PUBLISHER	= "YOUR_PUBLISHER_ID";
	private const string MEDIA_A	= "YOUR_MEDIA_ID_ANDROID";
	private const string MEDIA_I	= "YOUR_MEDIA_ID_IOS";
	private const string SPOT_A		= "YOUR_SPOT_ID_ANDROID";
	private const string SPOT_I		= "YOUR_SPOT_ID_IOS";

	// Use this for initialization
	void Awake () {
		IMobileSdkAdsUnityPlugin.registerFullScreen( PUBLISHER, MEDIA_A, SPOT_A);
		IMobileSdkAdsUnityPlugin.start( SPOT_A);
		
	}

	void Start () {
	
	}
	
	bool showing;
	
	void Update () {
		// show is called on every frame of the two-second window, not once.
		if (showing) {
			IMobileSdkAdsUnityPlugin.show( SPOT_A);
		}
	}
	
	void OnClick (){
		if (showing) return; // 二度押し防止
		
		showing = true;
		StartCoroutine(WaitForEnd());
		
	}
	
	IEnumerator WaitForEnd() {
		yield return new WaitForSeconds(2);
		
		showing = false;
	}

}
