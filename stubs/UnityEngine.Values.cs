// Stand-in for the Unity engine (UnityEngine), the host that is not rebuilt: value types, the
// application, screen, time, input, IMGUI, PlayerPrefs, the Android bridge, Social and the
// attributes the scripts use. What the host sets is internal to it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }
        /// <summary>
        /// Components print in full here; Unity rounds them to a fixed count of decimals, as it
        /// also does for Rect and Color.
        /// </summary>
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public override string ToString() { return "(x:" + x + ", y:" + y + ", width:" + width + ", height:" + height + ")"; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public static Color grey { get { return new Color(0.5f, 0.5f, 0.5f, 1); } }
        public override string ToString() { return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")"; }
    }

    public enum SystemLanguage { Chinese, English, French, German, Italian, Japanese, Korean, Spanish, Unknown }
    public enum RuntimePlatform { OSXEditor, WindowsEditor, LinuxPlayer, Android, IPhonePlayer }

    public static class Application
    {
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static string persistentDataPath = ".";
        public static int targetFrameRate = -1;

        // The scene loads at the end of the frame.
        public static void LoadLevel(string name)
        {
            Console.WriteLine("LoadLevel: " + name);
            Engine.level = name;
        }

        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        /// <summary>
        /// Warnings and errors print like any other line here; Unity marks each by severity.
        /// </summary>
        public static void LogWarning(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine(message); }
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)(Math.PI / 180);
        public static int RoundToInt(float f) { return (int)Math.Round(f); }
        public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }
        public static int Max(int a, int b) { return Math.Max(a, b); }
        public static int Min(int a, int b) { return Math.Min(a, b); }
        public static float Clamp(float value, float min, float max) { return Math.Min(Math.Max(value, min), max); }
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();
        public static float Range(float min, float max) { return min + (float)source.NextDouble() * (max - min); }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    // What the host pressed, touched or moved, for one frame.
    public static class Input
    {
        internal static bool mouseDown;
        internal static Touch[] touches = new Touch[0];
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>
        /// Only the left button (0) can report a press in this stub, unlike Unity, which reports
        /// the other buttons too.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0; }
    }

    public class GUIStyle { public int fontSize; }

    public class GUISkin
    {
        public GUIStyle label = new GUIStyle();
        public GUIStyle button = new GUIStyle();
        public GUIStyle textField = new GUIStyle();
    }

    // IMGUI: labels are recorded each frame; the host presses a button by its label, types into
    // the n-th text field of a frame (from 1) and moves the slider.
    public static class GUI
    {
        public static GUISkin skin = new GUISkin();
        internal static readonly List<string> labels = new List<string>();
        internal static readonly Dictionary<int, string> typed = new Dictionary<int, string>();
        internal static string pressed;
        internal static float? slider;
        internal static int fields;

        public static void Box(Rect position, string text) { }
    }

    public static class GUILayout
    {
        public static void BeginArea(Rect area) { }
        public static void EndArea() { }
        public static void BeginHorizontal() { }
        public static void EndHorizontal() { }
        public static void Label(string text) { GUI.labels.Add(text); }

        public static bool Button(string text)
        {
            GUI.labels.Add("[" + text + "]");
            return text == GUI.pressed;
        }

        public static string TextField(string text)
        {
            string t;
            return GUI.typed.TryGetValue(++GUI.fields, out t) ? t : text;
        }

        public static float HorizontalSlider(float value, float leftValue, float rightValue)
        {
            return GUI.slider.HasValue ? Mathf.Clamp(GUI.slider.Value, leftValue, rightValue) : value;
        }
    }

    // Kept in a file under persistentDataPath, so it lasts across runs.
    public static class PlayerPrefs
    {
        static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, string> Read()
        {
            return System.IO.File.Exists(File) ? JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(File)) : new Dictionary<string, string>();
        }

        public static string GetString(string key, string defaultValue)
        {
            string v;
            return Read().TryGetValue(key, out v) ? v : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            var prefs = Read();
            prefs[key] = value;
            System.IO.File.WriteAllText(File, JsonSerializer.Serialize(prefs));
        }
    }

    public static class Profiler
    {
        public static uint usedHeapSize { get { return (uint)GC.GetTotalMemory(false); } }
    }

    public static class SystemInfo
    {
        public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / 1048576); } }
    }

    // The Android bridge, a plain stand-in for the device: object members return further objects,
    // string and int members the values the host set, other calls print themselves.
    public class AndroidJavaObject
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        readonly string path;

        public AndroidJavaObject(string className) { path = className; }

        public T Get<T>(string fieldName) { return Member<T>(fieldName); }
        public T GetStatic<T>(string fieldName) { return Member<T>(fieldName); }
        /// <summary>
        /// The arguments are ignored: a call gives the host's value for that method name, or a
        /// further object, whatever is passed; Unity invokes the Java method.
        /// </summary>
        public T Call<T>(string methodName, params object[] args) { return Member<T>(methodName); }
        public void CallStatic(string methodName, params object[] args) { Console.WriteLine(path + "." + methodName + "(" + string.Join(", ", args) + ")"); }
        public override string ToString() { return path; }

        T Member<T>(string name)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(path + "." + name);
            object v;
            return values.TryGetValue(name, out v) ? (T)v : default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public static class Social
    {
        /// <summary>
        /// Null until something assigns it, so the members below throw NullReferenceException;
        /// Unity's Social.Active starts as the platform's default.
        /// </summary>
        public static ISocialPlatform Active;
        public static ILocalUser localUser { get { return Active.localUser; } }
        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
        public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
        public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
    }

    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    public class SerializeField : Attribute { }
    public class ExecuteInEditMode : Attribute { }
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        internal readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { }
}
