/*
 * At start, keeps the screen awake if IsNoSleep is set; otherwise it restores the system sleep
 * setting.
 */
using UnityEngine;

public class SetNoSleepMode : MonoBehaviour {
    public bool IsNoSleep;
	void Start () {
        Screen.sleepTimeout = IsNoSleep ? SleepTimeout.NeverSleep : SleepTimeout.SystemSetting;
    }

    void Update () {
	}
}
