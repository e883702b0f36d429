// Plain stand-ins for the device and native services the scripts call: Google Play Games
// (sign-in answers success), the push notification plugins, SocialConnector's share sheet, the
// native DialogManager (answers with its first button) and ProBuilder's pb_Object. None is
// rebuilt: each call prints one line with its arguments.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static PlayGamesPlatform Activate()
        {
            Console.WriteLine("PlayGamesPlatform.Activate");
            return new PlayGamesPlatform();
        }

        public ILocalUser localUser { get { return this; } }

        public void Authenticate(Action<bool> callback)
        {
            Console.WriteLine("PlayGamesPlatform.Authenticate");
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Console.WriteLine("PlayGamesPlatform.ReportScore " + board + " " + score);
            callback(true);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Console.WriteLine("PlayGamesPlatform.ReportProgress " + achievementID + " " + progress);
            callback(true);
        }

        public void ShowAchievementsUI() { Console.WriteLine("PlayGamesPlatform.ShowAchievementsUI"); }
        public void ShowLeaderboardUI() { Console.WriteLine("PlayGamesPlatform.ShowLeaderboardUI"); }
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration { }
}

public class PushNotificationsAndroid : MonoBehaviour
{
    public void setMultiNotificationMode() { Console.WriteLine("PushNotificationsAndroid.setMultiNotificationMode"); }
    public void scheduleLocalNotification(string message, int seconds, string userdata) { Console.WriteLine("PushNotificationsAndroid.scheduleLocalNotification " + message + " " + seconds + " " + userdata); }
    public void clearLocalNotifications() { Console.WriteLine("PushNotificationsAndroid.clearLocalNotifications"); }
}

public class PushNotificationsIOS : MonoBehaviour { }

public static class SocialConnector
{
    public static void Share(string text) { Console.WriteLine("SocialConnector.Share " + text); }
    public static void Share(string text, string url, string textureUrl) { Console.WriteLine("SocialConnector.Share " + text + " " + url + " " + textureUrl); }
}

public class DialogManager
{
    static DialogManager instance;
    string[] labels = { "OK", string.Empty, "OK" };

    public static DialogManager Instance { get { return instance ?? (instance = new DialogManager()); } }

    public void SetLabel(string decide, string cancel, string close) { labels = new[] { decide, cancel, close }; }

    public void ShowSubmitDialog(string title, string message, Action<bool> callback) { Show(title, message, labels[0], callback); }
    public void ShowSelectDialog(string title, string message, Action<bool> callback) { Show(title, message, labels[0] + "] [" + labels[1], callback); }

    static void Show(string title, string message, string buttons, Action<bool> callback)
    {
        Console.WriteLine("Dialog " + title + ": " + message + " [" + buttons + "]");
        callback(true);
    }
}

public class pb_Object : MonoBehaviour
{
    public void Refresh() { Console.WriteLine("pb_Object.Refresh " + name); }
    public void Verify() { Console.WriteLine("pb_Object.Verify " + name); }
}
