/*
 * Signs in to Google Play Game Services as Unity's active Social platform and forwards leaderboard
 * and achievement calls to it. init must run first, and it does its work only once. Authentication
 * completes asynchronously, and ProcessAuthentication stores the result in _connected. Score and
 * progress reports only log whether they succeeded.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class GameServiceHelper : ScriptableObject {

    public static bool _connected;
    public static bool _init = false;
    // iOS Game Center, Google Play Game Services
    public static void init() {
        // _init is set before authentication finishes, so calling init again does not retry a
        // failed sign-in.
        if(_init == true){ return; }
        _init = true;

        Debug.Log("GameServiceHelper Google Play Game API activating...");
        Social.Active= PlayGamesPlatform.Activate();
        Social.localUser.Authenticate(ProcessAuthentication);
    }

    static void ProcessAuthentication (bool success) {
        _connected = success;

        if (success) {
            Debug.Log("GameServiceHelper connection successful.");
        } else {
            Debug.Log("GameServiceHelper connection failed.");
        }
    }

    public static void ShowLeaderboard() {
        Social.ShowLeaderboardUI();
    }

    public static void SubmitLeaderboard(string id, long score) {
        Debug.Log("SubmitLeaderboard id: " + id + " score: " + score);
        Social.ReportScore(score, id, (bool success) => {
            Debug.Log("SubmitLeaderboard " + (success ? "successful." : "failed."));
        });
    }

    //id = アチーブメント
    //score = その遊び方でどのくらいやり込んでいるか(1日経ったなら86400、etc...)
    public static void SubmitAchive(string id, double score){
        Debug.Log("SubmitAchive id: " + id + " score: " + score);
        Social.ReportProgress(id, score, (bool success) => {
            Debug.Log("SubmitAchive " + (success ? "successful." : "failed."));
        });
    }

    public static void ShowAchive(string id) {
        Social.ShowAchievementsUI();
    }

}
