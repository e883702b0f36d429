/*
 * Shares a text, optionally with an image, through SocialConnector. The text is fetched from a
 * per-language, per-platform URL and cached in PlayerPrefs. Callers run SetText, which sets
 * Loading and either starts a server fetch or reads the cache, then StartSendIntent, which only
 * raises WaitForSend. Update fires the share once Loading has cleared. The component survives
 * scene loads and publishes itself in instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SocialSend : MonoBehaviour {
    const string KEY_TEXT = "SocialSend.Text";
    const string KEY_LASTDATE = "SocialSend.LastDate";
    public static SocialSend instance;
    public string DefaultText;
    [Tooltip("共有するURL")]
    [SerializeField]
    public URLList ServerText;
    [Serializable]
    public struct URLList
    {
        public string Android_jp;
        public string Kindle_jp;
        public string IOs_jp;
        public string Android_english;
        public string Kindle_english;
        public string IOs_english;
        public string Android_chinese;
        public string Kindle_chinese;
        public string IOs_chinese;
    }

    [Tooltip("この秒数を経過した後、サーバから共有テキストを再取得します")]
    public float WaitSecForServerReget;
    private string SendText = string.Empty;
    private string SendImage = string.Empty;
    private bool Loading;
    [Tooltip("trueなら送信許可待ち中")]
    public bool WaitForSend;
    void Awake () {
        Debug.Log("Call SocialSend.Awake()");
        DontDestroyOnLoad(this.gameObject);
        instance = this;
    }
    void Update () {
        // Clearing WaitForSend before sharing makes each StartSendIntent produce one share, even
        // if SetText runs again later.
        if(Loading == false && WaitForSend){
            Debug.Log("SocialSend Update (!Loading && WaitForSend)");
            WaitForSend = false;
            SendIntent();
        }
    }
	

    public void StartSendIntent () {
        Debug.Log("Call SocialSend.StartSendIntent()");
        WaitForSend = true;
    }
    void SendIntent () {
        if(SendImage != null && SendImage.Length > 0){
            Debug.Log("SocialSend SendImage.Length > 0");
            SocialConnector.Share(SendText, string.Empty, SendImage);
        }else{
            Debug.Log("SocialSend ! SendImage.Length > 0");
            SocialConnector.Share(SendText);
        }
    }

    public void SetText(){
        Debug.Log("Call SocialSend.SetText()");
        Loading = true;
        // With no stored date, the default lies twice WaitSecForServerReget in the past, so the
        // first call fetches from the server: with 3600, passsec starts near 7200, which is at
        // least 3600.
        string LastDate = PlayerPrefs.GetString(KEY_LASTDATE, (DateTime.Now.AddSeconds(WaitSecForServerReget*-2)).ToString());
        float passsec = (float)(DateTime.Now - DateTime.Parse(LastDate)).TotalSeconds;
        Debug.Log("SocialSend passsec = "+passsec);
        Debug.Log("SocialSend (passsec >= WaitSecForServerReget) = "+(passsec >= WaitSecForServerReget));
        if(passsec >= WaitSecForServerReget){
            Debug.Log("SocialSend Loaded by servernew");
            Debug.Log("SocialSend WaitSecForServerReget = "+WaitSecForServerReget);
            StartCoroutine(GetTextFromServer());
        }
        else{
            Debug.Log("SocialSend Loaded by localstore");
            // The default is DefaultText encoded, so decoding yields DefaultText when nothing is
            // cached.
            SendText = StringHelper.FromBase64(PlayerPrefs.GetString(KEY_TEXT, StringHelper.ToBase64(DefaultText)));
            Debug.Log("SocialSend SendText = "+SendText);
            Loading = false;
        }
    }

    IEnumerator GetTextFromServer() {
        string ServerURL;
        // Japanese and Chinese pick their own URLs; every other language falls to the English set.
        if(Application.systemLanguage == SystemLanguage.Japanese){
            // Any non-Android platform uses the iOS URL; Android uses the Kindle URL when
            // ReleaseController.Kindle is set.
            ServerURL =Application.platform == RuntimePlatform.Android ? (ReleaseController.Kindle ? ServerText.Kindle_jp : ServerText.Android_jp) : ServerText.IOs_jp;
        }else if(Application.systemLanguage == SystemLanguage.Chinese){
            ServerURL =Application.platform == RuntimePlatform.Android ? (ReleaseController.Kindle ? ServerText.Kindle_chinese : ServerText.Android_chinese) : ServerText.IOs_chinese;
        }else{
            ServerURL =Application.platform == RuntimePlatform.Android ? (ReleaseController.Kindle ? ServerText.Kindle_english : ServerText.Android_english) : ServerText.IOs_english;
        }
        // Appending the current second count makes each request URL differ from the one sent in
        // the previous second.
        ServerURL += "?date="+TimeHelper.TickSec();

        Debug.Log("SocialSend ServerURL = "+ServerURL);
        WWW w = new WWW(ServerURL);
        yield return w;
        if (w.error == null) {
            Debug.Log("SocialSend w.error.Length == 0");
            SendText = w.text;
            // Success refreshes both the cached text and its timestamp, restarting the
            // WaitSecForServerReget window.
            PlayerPrefs.SetString(KEY_TEXT, StringHelper.ToBase64(SendText));
            PlayerPrefs.SetString(KEY_LASTDATE, DateTime.Now.ToString());
        }else {
            Debug.Log("SocialSend !w.error.Length == 0");
            // On failure the timestamp is left alone, so the next SetText tries the server again.
            // The cached text is used, or DefaultText when nothing is cached.
            string stored = PlayerPrefs.GetString(KEY_TEXT, string.Empty);
            SendText = stored.Length > 0 ? StringHelper.FromBase64(stored) : DefaultText;
        }
        Debug.Log("SocialSend SendText = "+SendText);
        Loading = false;
    }
    public void SetImage(string path) {
        Debug.Log("Call SocialSend.SetImage()");
        SendImage = path;
    }
}
