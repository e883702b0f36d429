// Stand-in for the Unity engine (UnityEngine), the host that is not rebuilt: the player loop that
// runs frames in real time, the lifecycle messages, coroutines, scene loads, prefab files,
// Resources and WWW. The host drives it through Engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Engine
    {
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static int building;
        internal static string level;
        static int frameCount;
        static DateTime last;

        // Builds the scene of a name that Application.LoadLevel asks for.
        public static Action<string> SceneLoader;

        public static void Reset()
        {
            objects.Clear();
            coroutines.Clear();
            doomed.Clear();
            level = null;
            SceneLoader = null;
            frameCount = 0;
            Time.time = Time.timeSinceLevelLoad = Time.deltaTime = 0;
            Time.timeScale = 1;
            EndFrame();
        }

        static int Rate { get { return Application.targetFrameRate > 0 ? Application.targetFrameRate : 30; } }

        // Runs frames for the given seconds of real time.
        public static void Run(float seconds)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < end)
            {
                Frame();
                var rest = last.AddSeconds(1.0 / Rate) - DateTime.Now;
                if (rest > TimeSpan.Zero) Thread.Sleep(rest);
            }
        }

        public static void Frame()
        {
            var now = DateTime.Now;
            Time.deltaTime = (frameCount == 0 ? 1f / Rate : (float)(now - last).TotalSeconds) * Time.timeScale;
            last = now;
            frameCount++;
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;
            GUI.labels.Clear();
            GUI.fields = 0;

            foreach (var b in Behaviours().Where(b => !b.started))
                if (Live(b)) { b.started = true; Send(b, "Start"); }
            foreach (var b in Behaviours().Where(b => b.started))
                if (Live(b)) Send(b, "Update");
            foreach (var c in coroutines.ToArray())
                if (coroutines.Contains(c) && Ready(c)) Step(c);
            foreach (var b in Behaviours().Where(b => b.started))
                if (Live(b)) Send(b, "OnGUI");

            foreach (var d in doomed.Where(d => d.Value <= Time.time).ToArray())
            {
                doomed.Remove(d);
                DestroyNow(d.Key);
            }
            if (level != null)
            {
                var name = level;
                level = null;
                foreach (var g in objects.ToArray())
                    if (g.transform.parent == null && !g.keep) DestroyNow(g);
                Time.timeSinceLevelLoad = 0;
                if (SceneLoader != null) SceneLoader(name);
            }
            EndFrame();
        }

        // The host's input lasts one frame.
        static void EndFrame()
        {
            Input.mouseDown = false;
            Input.touches = new Touch[0];
            Input.axes.Clear();
            GUI.pressed = null;
            GUI.typed.Clear();
            GUI.slider = null;
        }

        static MonoBehaviour[] Behaviours()
        {
            return objects.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>().ToArray()).Where(b => b.enabled).ToArray();
        }

        static bool Live(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

        // Sends a message to every component of every active object, as the host's pause does.
        public static void Broadcast(string method, object value)
        {
            foreach (var g in objects.ToArray().Where(g => g.activeInHierarchy))
                foreach (var c in g.components.ToArray()) Send(c, method, value);
        }

        internal static bool Send(Component c, string name, object value = null)
        {
            var key = c.GetType().FullName + "." + name;
            MethodInfo m;
            if (!methods.TryGetValue(key, out m))
            {
                for (var t = c.GetType(); m == null && t != null; t = t.BaseType)
                    m = t.GetMethods(Members | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                methods[key] = m;
            }
            if (m == null) return false;
            try { m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value }); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
            return true;
        }

        internal static void Step(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogError(e); more = false; }
            if (!more) { coroutines.Remove(c); return; }
            c.frame = frameCount;
            var wait = c.routine.Current as WaitForSeconds;
            if (wait != null) c.until = Time.time + wait.seconds;
        }

        static bool Ready(Coroutine c)
        {
            if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { coroutines.Remove(c); return false; }
            var current = c.routine.Current;
            if (current is WaitForSeconds) return Time.time >= c.until;
            if (current is WWW) return ((WWW)current).isDone;
            return c.frame < frameCount;
        }

        internal static void Wake(Component c)
        {
            if (!c.awoken) { c.awoken = true; Send(c, "Awake"); }
            var b = c as Behaviour;
            if (b != null && b.enabled && !c.destroyed) Send(c, "OnEnable");
        }

        internal static void Activation(GameObject g, bool on)
        {
            foreach (var c in g.components.ToArray())
            {
                if (on) Wake(c);
                else if (c.awoken && c is Behaviour && ((Behaviour)c).enabled) Send(c, "OnDisable");
            }
            if (!on) coroutines.RemoveAll(x => ReferenceEquals(x.owner.gameObject, g));
            foreach (var t in g.transform.children.ToArray())
                if (t.gameObject.activeSelf) Activation(t.gameObject, on);
        }

        static void DestroyNow(Object o)
        {
            if (o == null) return;
            var g = o as GameObject;
            if (g == null)
            {
                var c = (Component)o;
                if (c.awoken && c is Behaviour && ((Behaviour)c).enabled && c.gameObject.activeInHierarchy) Send(c, "OnDisable");
                if (c.awoken) Send(c, "OnDestroy");
                c.gameObject.components.Remove(c);
                coroutines.RemoveAll(x => ReferenceEquals(x.owner, c));
                c.destroyed = true;
                return;
            }
            if (g.activeInHierarchy) Activation(g, false);
            foreach (var t in g.transform.children.ToArray()) DestroyNow(t.gameObject);
            foreach (var c in g.components.ToArray())
            {
                if (c.awoken) Send(c, "OnDestroy");
                c.destroyed = true;
            }
            g.transform.parent = null;
            objects.Remove(g);
            g.destroyed = true;
        }

        // Like Unity's serializer: unset serialized strings are "" and unset arrays are empty.
        internal static void Serialized(Component c)
        {
            if (!(c is MonoBehaviour)) return;
            foreach (var f in c.GetType().GetFields(Members))
            {
                if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.GetValue(c) != null) continue;
                if (f.FieldType == typeof(string)) f.SetValue(c, string.Empty);
                else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
            }
        }

        // Builds a prefab (one object) or a scene (an array of root objects) from its JSON file:
        // the objects and their components first, then the fields, then Awake and OnEnable.
        public static GameObject[] Build(string json)
        {
            var top = JsonDocument.Parse(json).RootElement;
            var named = new Dictionary<string, GameObject>();
            var made = new List<KeyValuePair<Component, JsonElement>>();
            building++;
            var roots = (top.ValueKind == JsonValueKind.Array ? top.EnumerateArray().ToArray() : new[] { top }).Select(e => Make(e, null, named, made)).ToArray();
            foreach (var m in made)
                foreach (var p in m.Value.EnumerateObject().Where(p => p.Name != "type"))
                {
                    // A component held disabled wakes with Awake only, as Unity wakes one.
                    if (p.Name == "enabled") { ((Behaviour)m.Key).enabled = p.Value.GetBoolean(); continue; }
                    var f = m.Key.GetType().GetField(p.Name, Members);
                    f.SetValue(m.Key, Value(p.Value, f.FieldType, named));
                }
            building--;
            foreach (var g in roots)
                if (g.activeInHierarchy) Activation(g, true);
            return roots;
        }

        static GameObject Make(JsonElement e, Transform parent, Dictionary<string, GameObject> named, List<KeyValuePair<Component, JsonElement>> made)
        {
            var g = new GameObject(e.GetProperty("name").GetString());
            named[g.name] = g;
            JsonElement v;
            if (e.TryGetProperty("active", out v)) g.activeSelf = v.GetBoolean();
            if (e.TryGetProperty("tag", out v)) g.tag = v.GetString();
            g.transform.parent = parent;
            if (e.TryGetProperty("components", out v))
                foreach (var c in v.EnumerateArray())
                    made.Add(new KeyValuePair<Component, JsonElement>(g.AddComponent(FindType(c.GetProperty("type").GetString())), c));
            if (e.TryGetProperty("children", out v))
                foreach (var c in v.EnumerateArray()) Make(c, g.transform, named, made);
            return g;
        }

        static Type FindType(string name)
        {
            return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name) ?? a.GetType("UnityEngine." + name)).First(t => t != null);
        }

        static object Value(JsonElement v, Type type, Dictionary<string, GameObject> named)
        {
            if (type == typeof(GameObject)) return named[v.GetString()];
            if (typeof(Component).IsAssignableFrom(type)) return named[v.GetString()].GetComponent(type);
            if (typeof(Object).IsAssignableFrom(type)) return Resources.Load(v.GetString(), type);
            if (type.IsEnum) return Enum.Parse(type, v.GetString());
            if (type == typeof(string)) return v.GetString();
            if (type.IsArray)
            {
                var items = v.EnumerateArray().ToArray();
                var array = Array.CreateInstance(type.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++) array.SetValue(Value(items[i], type.GetElementType(), named), i);
                return array;
            }
            if (v.ValueKind == JsonValueKind.Object)
            {
                var o = Activator.CreateInstance(type);
                foreach (var p in v.EnumerateObject())
                {
                    var f = type.GetField(p.Name);
                    f.SetValue(o, Value(p.Value, f.FieldType, named));
                }
                return o;
            }
            if (type == typeof(bool)) return v.GetBoolean();
            return Convert.ChangeType(v.GetDouble(), type);
        }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        // The file Resources/path.* beside the build output, or null.
        public static Object Load(string path, Type type)
        {
            var full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string dir = Path.GetDirectoryName(full), file = Path.GetFileName(full);
            var found = file.Length > 0 && Directory.Exists(dir) ? Directory.GetFiles(dir, file + ".*").FirstOrDefault() : null;
            if (found == null) return null;
            if (type == typeof(TextAsset)) return new TextAsset { name = file, text = File.ReadAllText(found) };
            if (type == typeof(AudioClip)) return new AudioClip { name = path };
            if (type == typeof(GameObject)) return new GameObject(file, File.ReadAllText(found));
            if (typeof(Texture).IsAssignableFrom(type)) return Texture2D.FromPng(File.ReadAllBytes(found), path);
            return null;
        }
    }

    // A GET through HttpClient (so the standard proxy setting applies), or a file:// read.
    public class WWW
    {
        readonly string url;
        readonly Task<byte[]> task;

        public WWW(string url)
        {
            this.url = url;
            task = url.StartsWith("file://") ? Task.Run(() => File.ReadAllBytes(new Uri(url).LocalPath)) : Get(url);
        }

        static async Task<byte[]> Get(string url)
        {
            using (var client = new HttpClient())
            {
                var response = await client.GetAsync(url);
                if (!response.IsSuccessStatusCode) throw new HttpRequestException((int)response.StatusCode + " " + response.ReasonPhrase);
                return await response.Content.ReadAsByteArrayAsync();
            }
        }

        public bool isDone { get { return task.IsCompleted; } }
        public string error { get { return task.IsFaulted ? task.Exception.InnerException.Message : null; } }
        public byte[] bytes { get { return task.IsCompleted && !task.IsFaulted ? task.Result : new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        public Texture2D texture { get { return Texture2D.FromPng(bytes, url); } }
    }
}
