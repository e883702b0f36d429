using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts with a new engine, the game's statics cleared, an empty data folder and the
// studio's server stand-in as the HTTP proxy; what is printed is kept in Printed.
public abstract class GameTest
{
    static readonly string server = StartServer();
    readonly StringWriter printed = new StringWriter();
    protected readonly string data = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"))).FullName;

    protected GameTest()
    {
        foreach (var f in typeof(Main).Assembly.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)).Where(f => !f.IsLiteral && !f.IsInitOnly))
            f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
        Engine.Reset();
        HttpClient.DefaultProxy = new WebProxy(server);
        Application.persistentDataPath = data;
        Application.systemLanguage = SystemLanguage.English;
        Application.platform = RuntimePlatform.Android;
        Screen.width = 1080;
        Screen.height = 1920;
        ScenarioData.LoadMasters();
        DiaryData.LoadMasters();
        Console.SetOut(printed);
    }

    static string StartServer()
    {
        // The test runner blocks pool threads, and downloads must not wait for the pool to grow.
        ThreadPool.SetMinThreads(16, 16);
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        new Thread(() => WebServer.Serve(listener, Path.Combine(AppContext.BaseDirectory, "www"))) { IsBackground = true }.Start();
        return "http://" + listener.LocalEndpoint;
    }

    protected string Printed { get { return printed.ToString(); } }
    protected int Lines(string line) { return Printed.Split('\n').Count(l => l.TrimEnd('\r') == line); }

    // Starts a scene as the example does (main unless --scene says), then the player's commands.
    protected void Play(string args, params string[] commands)
    {
        Host.Setup((args + " --data " + data).Split(' ', StringSplitOptions.RemoveEmptyEntries));
        Do(commands);
    }

    protected static void Do(params string[] commands)
    {
        foreach (var c in commands) Host.Execute(c);
    }

    protected static void Saved(int scene, bool sound = true, int clears = 0)
    {
        UserData.instance.data.Scene = scene;
        UserData.instance.data.BGMOn = UserData.instance.data.SEOn = sound;
        UserData.instance.data.ClearCnt = clears;
        UserData.Save();
    }

    // Reads the save file without disturbing the game's data in memory; fails when there is none.
    protected static UserData.StoredData Stored()
    {
        var now = UserData.instance.data;
        UserData.instance.data = null;
        UserData.Load();
        var stored = UserData.instance.data;
        UserData.instance.data = now;
        Assert.NotNull(stored);
        return stored;
    }

    protected static GameObject Named(string name) { return Engine.objects.Last(g => g.name == name); }
    protected static string Child(string parent, int index = 0) { return Named(parent).transform.GetChild(index).name; }
    protected static bool Gone(UnityEngine.Object o) { return o == null; }

    // A script on an object of its own, its fields set before it wakes, as a scene holds it.
    protected static T Add<T>(Action<T> set = null, GameObject on = null) where T : Component
    {
        var g = on ?? new GameObject(typeof(T).Name);
        g.SetActive(false);
        var c = g.AddComponent<T>();
        if (set != null) set(c);
        g.SetActive(true);
        return c;
    }
}
