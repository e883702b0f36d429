/*
 * Checks the runtime platform once and caches it, along with whether an Android device reports one
 * fixed manufacturer name. The IsKindle getter calls init lazily, and PlatformString reports
 * "Kindle" in place of the platform name when that flag is set.
 */
using UnityEngine;

public class DeviceHelper : ScriptableObject {
	//----------------
	public static RuntimePlatform _platform;
	public static bool _isKindle;

	//----------------
	public static bool _init = false;
	public static void init()
	{
		if (_init == true) return;		
		_init = true;

		_platform = Application.platform;

		if (_platform == RuntimePlatform.Android) { 
			AndroidJavaClass cls_BuildInfo = new AndroidJavaClass("android.os.Build"); 
			string manufacturer = cls_BuildInfo.GetStatic<string>("MANUFACTURER"); 
			// On non-Android platforms this line never runs, so _isKindle keeps its default of
			// false.
			_isKindle = manufacturer == "Amazon"; 
		}
	}

	//----------------
	public static bool IsKindle { get {
		init();
		return _isKindle;
	} }

	//----------------
	public static string PlatformString { get {
			if (IsKindle) return "Kindle";
			return Application.platform.ToString();
	} }
}
