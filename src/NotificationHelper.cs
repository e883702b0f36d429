/*
 * Scene component that exposes itself through Instance and drives local notifications through the
 * Android plugin: pausing the app schedules one, and resuming clears them all. A received push
 * payload is stored, and OnGUI draws it on every GUI pass.
 */
using UnityEngine;

public class NotificationHelper : MonoBehaviour {
    public static NotificationHelper Instance;
    public PushNotificationsAndroid PluginAndroid;
    public PushNotificationsIOS PluginIOs;
    string guistr = "no string.";

	void Awake () {
        Instance = this;
	}

	void Start () {
	}

    public void ScheduleLocalNotification(string text, int sec, string label) {
        PluginAndroid.setMultiNotificationMode();
        PluginAndroid.scheduleLocalNotification(text, sec, label);    
    }

    public void CancelAllLocalNotifications() {
        PluginAndroid.clearLocalNotifications();
    }

    void OnApplicationPause(bool pause) {
        if (pause) {
            ScheduleLocalNotification("test", 10, "aaa");
        } else {
            CancelAllLocalNotifications();
        }
    }

    void onPushNotificationsReceived(string payload) {
        guistr = payload;
    }

    void OnGUI() {
        GUILayout.Label(guistr);
    }
}
