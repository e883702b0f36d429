/*
 * Reports a conversion with the Android program id and key when the component starts and again
 * each time the app resumes from pause.
 */
using UnityEngine;

public class ZucksMeasureImpl : MonoBehaviour {

	const string ANDROID_PROGRAM_ID = "YOUR_ANDROID_PROGRAM_ID"; 
	const string ANDROID_SECURITY_KEY = "YOUR_ANDROID_SECURITY_KEY"; 
	const string IOS_PROGRAM_ID = "YOUR_IOS_PROGRAM_ID"; 
	const string IOS_SECURITY_KEY = "YOUR_IOS_SECURITY_KEY"; 

	void Start () {
		ZucksMeasurePlugin.setConversionWithcode(ANDROID_PROGRAM_ID, ANDROID_SECURITY_KEY);
	}
	
	void Update () {
	
	}
	void OnApplicationPause(bool pause){
		if(pause){return;}
		ZucksMeasurePlugin.setConversionWithcode(ANDROID_PROGRAM_ID, ANDROID_SECURITY_KEY);
	}
}
