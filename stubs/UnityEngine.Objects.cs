// Stand-in for the Unity engine (UnityEngine), the host that is not rebuilt: objects, components,
// their messages and the built-in components the scripts use, behaving as Unity does where the
// scripts depend on it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static void Destroy(Object o, float t = 0) { Engine.doomed.Add(new KeyValuePair<Object, float>(o, Time.time + t)); }

        /// <summary>
        /// Only a GameObject made from a prefab asset can be copied here, since the argument is
        /// cast to GameObject and rebuilt from its prefab; Unity clones any Object, scene objects
        /// and components included.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            var g = Engine.Build(((GameObject)original).prefab)[0];
            g.name += "(Clone)";
            return g;
        }

        public static void DontDestroyOnLoad(Object o)
        {
            var t = o is Component ? ((Component)o).transform : ((GameObject)o).transform;
            while (t.parent != null) t = t.parent;
            t.gameObject.keep = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly string prefab;
        internal bool keep;
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; }
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        // A prefab asset from Resources: not in the scene, only instantiated.
        internal GameObject(string name, string prefab)
        {
            this.name = name;
            this.prefab = prefab;
        }

        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        /// <summary>
        /// The name is matched whole here; Unity also accepts a path with slashes.
        /// </summary>
        public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy) Engine.Activation(this, !was);
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.type) == null) AddComponent(r.type);
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            Engine.Serialized(c);
            components.Add(c);
            if (Engine.building == 0 && activeInHierarchy) Engine.Wake(c);
            return c;
        }

        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (var c in components.ToArray()) received |= Engine.Send(c, methodName, value);
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public Camera camera { get { return GetComponent<Camera>(); } }
    }

    public class Component : Object
    {
        internal bool awoken;
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
        public GUIText guiText { get { return GetComponent<GUIText>(); } }
    }

    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                if (awoken && gameObject.activeInHierarchy) Engine.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(c);
            Engine.Step(c);
            return c;
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int frame;
        internal float until;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
            // Changing the parent keeps localPosition, so the world position moves; Unity's parent
            // setter keeps the world position instead.
            set
            {
                if (!ReferenceEquals(parentTransform, null)) parentTransform.children.Remove(this);
                parentTransform = value;
                if (!ReferenceEquals(value, null)) value.children.Add(this);
            }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
        /// <summary>
        /// Only the parents' offsets add up here; Unity also applies their rotation and scale.
        /// </summary>
        public Vector3 position { get { return parent == null ? localPosition : parent.position + localPosition; } }
        /// <summary>
        /// The angles are added as plain Euler angles; Unity rotates about the object's own axes by
        /// composing rotations.
        /// </summary>
        public void Rotate(float x, float y, float z) { localEulerAngles = localEulerAngles + new Vector3(x, y, z); }
    }

    public class Camera : Behaviour
    {
        public float depth;
        public Rect rect = new Rect(0, 0, 1, 1);
        public float nearClipPlane = 0.3f;
        public float fieldOfView = 60;
        public int pixelWidth { get { return Mathf.RoundToInt(Screen.width * rect.width); } }
        public int pixelHeight { get { return Mathf.RoundToInt(Screen.height * rect.height); } }
        public float aspect { get { return (float)pixelWidth / pixelHeight; } }

        public static Camera main
        {
            get { return Engine.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.camera).FirstOrDefault(c => c != null && c.enabled); }
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;
        public float pitch = 1;
        public bool playOnAwake = true;

        // Play On Awake: the clip starts when the object first wakes.
        void Awake() { if (playOnAwake && enabled) Play(); }

        /// <summary>
        /// isPlaying stays true until Stop here, while in Unity it turns false when the clip ends.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        /// <summary>
        /// Nothing is created or played here, a line is only printed; Unity makes a temporary
        /// object that plays the clip.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Console.WriteLine("PlayClipAtPoint: " + (clip == null ? "none" : clip.name)); }
    }

    public static class AudioListener
    {
        public static bool pause;
        public static float volume = 1;
    }

    public class GUITexture : Behaviour
    {
        public Texture texture;
        public Rect pixelInset;

        // The inset is in pixels from the transform's position in viewport space.
        public bool HitTest(Vector3 screenPosition, Camera camera)
        {
            float x = transform.position.x * Screen.width + pixelInset.x, y = transform.position.y * Screen.height + pixelInset.y;
            return screenPosition.x >= x && screenPosition.x <= x + pixelInset.width && screenPosition.y >= y && screenPosition.y <= y + pixelInset.height;
        }
    }

    public class GUIText : Behaviour { public int fontSize; }
    public class Skybox : Behaviour { }
    public class Rigidbody : Component { public bool freezeRotation; }

    public class Animator : Behaviour
    {
        public readonly List<string> triggers = new List<string>();
        public void SetTrigger(string name) { triggers.Add(name); }
    }

    public class ScriptableObject : Object { }
    public class TextAsset : Object { public string text; }
    public class AudioClip : Object { }

    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        // Width and height from a PNG header; null for anything else.
        internal static Texture2D FromPng(byte[] png, string name)
        {
            if (png.Length < 24 || png[1] != 'P' || png[2] != 'N' || png[3] != 'G') return null;
            Func<int, int> at = i => png[i] << 24 | png[i + 1] << 16 | png[i + 2] << 8 | png[i + 3];
            return new Texture2D(at(16), at(20)) { name = name };
        }
    }
}
