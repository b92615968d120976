/*
 * A plain stand-in of the Unity engine (UnityEngine and UnityEngine.UI), not the engine: written
 * from what the game's scripts, the example and the tests call, each member doing what the engine
 * does in its plainest form. Nothing is drawn, sound goes to standard output as text, and physics
 * only moves rigidbodies by their velocity: contacts come from the host. Engine is the host's
 * side (the scene, the frames, input and contacts), which the example drives.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float frameTime = 1f / 60f;
        static readonly List<GameObject> scene = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<GameObject> doomed = new List<GameObject>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, double wake)> routines = new List<(MonoBehaviour, IEnumerator, double)>();
        static double clock;
        internal static bool clicked, quitting;
        internal static readonly HashSet<string> keys = new HashSet<string>();

        /// <summary>The live scene objects in creation order.</summary>
        public static IReadOnlyList<GameObject> objects { get { return scene; } }
        public static bool running { get; private set; } = true;

        /// <summary>Drops the whole scene and the host's state, sending nothing.</summary>
        public static void Reset()
        {
            scene.Clear(); behaviours.Clear(); doomed.Clear(); routines.Clear(); keys.Clear();
            clock = 0; clicked = quitting = false; running = true;
            Application.platform = RuntimePlatform.LinuxPlayer;
            Application.systemLanguage = SystemLanguage.English;
        }

        /// <summary>A prefab template: Find does not see it and it gets no messages.</summary>
        public static GameObject Prefab(string name) { return new GameObject(name, false); }

        internal static void Add(GameObject g) { scene.Add(g); }
        internal static void Add(MonoBehaviour b) { behaviours.Add(b); }
        internal static void Destroy(GameObject g) { if (g != null) doomed.Add(g); }

        internal static GameObject Copy(GameObject source)
        {
            GameObject copy = new GameObject(source.name + "(Clone)");
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
                copy.Attach(c.Copy());
            foreach (MonoBehaviour b in copy.GetComponents<MonoBehaviour>())
            {
                b.awoken = true;
                b.started = false;
                Send(b, "Awake");
            }
            return copy;
        }

        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            MethodInfo m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null && m.GetParameters().Length == args.Length)
                m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        /// <summary>Sends a message by name to every live behaviour.</summary>
        public static void SendToAll(string message, params object[] args)
        {
            foreach (MonoBehaviour b in behaviours.ToList()) Send(b, message, args);
        }

        /// <summary>A and B touch (OnTrigger…/OnCollision… to both), then one frame.</summary>
        public static void Contact(string message, GameObject a, GameObject b)
        {
            foreach (var (self, other) in new[] { (a, b), (b, a) })
            {
                object arg = message.StartsWith("OnTrigger") ? new Collider { gameObject = other } : (object)new Collision { gameObject = other };
                foreach (MonoBehaviour m in self.GetComponents<MonoBehaviour>()) Send(m, message, arg);
            }
            Frame();
        }

        /// <summary>Mouse button 0 pressed at a screen point for one frame.</summary>
        public static void Click(float x, float y)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            clicked = true;
            Frame();
            clicked = false;
        }

        /// <summary>A key pressed for one frame.</summary>
        public static void Press(string key)
        {
            keys.Add(key.ToLowerInvariant());
            Frame();
            keys.Clear();
        }

        public static void Wait(float seconds)
        {
            for (int i = (int)Math.Round(seconds / frameTime); i > 0 && running; i--) Frame();
        }

        /// <summary>Runs a coroutine to its next yield; WaitForSeconds counts game time.</summary>
        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((owner, routine, clock + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        public static void Frame()
        {
            if (!running) return;
            Time.deltaTime = frameTime;
            clock += frameTime;
            foreach (MonoBehaviour b in behaviours.Where(b => !b.awoken).ToList()) { b.awoken = true; Send(b, "Awake"); }
            foreach (MonoBehaviour b in behaviours.Where(b => !b.started).ToList()) { b.started = true; Send(b, "Start"); }
            foreach (MonoBehaviour b in behaviours.Where(b => b.started).ToList())
                if (!doomed.Contains(b.gameObject)) Send(b, "Update");
            // A coroutine started during this frame's Awake, Start or Update that yields null is
            // due at the current clock, so this pass resumes it in the same frame. Unity resumes
            // it only on the next frame.
            foreach (var r in routines.Where(r => r.wake <= clock + 1e-6).ToList())
            {
                routines.Remove(r);
                Step(r.owner, r.routine);
            }
            foreach (GameObject g in scene)
            {
                Rigidbody rb = g.GetComponent<Rigidbody>();
                if (rb != null) g.transform.position += rb.velocity * frameTime;
            }
            if (quitting)
            {
                SendToAll("OnApplicationQuit");
                doomed.AddRange(scene);
                running = false;
            }
            foreach (GameObject g in doomed.ToList())
            {
                if (!scene.Remove(g)) continue;
                foreach (MonoBehaviour b in g.GetComponents<MonoBehaviour>())
                {
                    Send(b, "OnDestroy");
                    behaviours.Remove(b);
                    routines.RemoveAll(r => r.owner == b);
                }
            }
            doomed.Clear();
            if (!running) PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Object does not overload ==, so in this stub a destroyed GameObject still differs from null.
    /// Unity's == reports a destroyed object as null.
    /// </summary>
    public class Object
    {
        public virtual string name { get; set; }

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject is cloned here: a component passed in becomes null and Engine.Copy
            // throws on it. Unity clones the component's whole object and returns the copy of that
            // component.
            return Engine.Copy(original as GameObject) as T;
        }

        public static void Destroy(Object obj)
        {
            // The cast drops anything but a GameObject, so destroying a component does nothing in
            // this stub. Unity removes that component from its object.
            Engine.Destroy(obj as GameObject);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        readonly bool inScene;
        public readonly Transform transform;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            transform = AddComponent<Transform>();
            if (inScene) Engine.Add(this);
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(g => g.name == name);
        }

        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() where T : Component { return components.OfType<T>().ToArray(); }
        /// <summary>
        /// On a scene object, Awake waits for the next Engine.Frame in this stub. Unity calls Awake
        /// inside AddComponent when the object is active.
        /// </summary>
        public T AddComponent<T>() where T : Component, new() { return (T)Attach(new T()); }

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (inScene && c is MonoBehaviour b) Engine.Add(b);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() where T : Component { return gameObject.GetComponents<T>(); }
        internal virtual Component Copy() { return (Component)MemberwiseClone(); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Engine.Frame never reads enabled, so a disabled MonoBehaviour still gets Update here.
        /// Unity stops calling Update on it.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(string methodName)
        {
            MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            Engine.Step(this, (IEnumerator)m.Invoke(this, null));
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        internal Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
            set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        /// <summary>Setting it keeps the world position and rotation, as the engine does.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform = value;
                position = p;
                rotation = r;
            }
        }

        public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }
        public Vector3 up { get { return rotation * new Vector3(0, 1, 0); } }

        public void Rotate(float x, float y, float z)
        {
            localRotation = localRotation * Quaternion.Euler(x, y, z);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
    }

    /// <summary>
    /// RectTransform here derives only from Component, not from Transform as in Unity, so it holds
    /// no position of its own.
    /// </summary>
    public class RectTransform : Component { }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static float Distance(Vector3 a, Vector3 b) { Vector3 d = a - b; return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z); }

        public static Vector3 Normalize(Vector3 v)
        {
            float length = Distance(v, zero);
            return length > 1e-5f ? v * (1 / length) : zero;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            Vector3 n = Vector3.Normalize(axis);
            double half = angle * Math.PI / 360;
            float s = (float)Math.Sin(half);
            return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(half));
        }

        /// <summary>Turns about z, then x, then y, as the engine does.</summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            return AngleAxis(y, new Vector3(0, 1, 0)) * AngleAxis(x, new Vector3(1, 0, 0)) * AngleAxis(z, new Vector3(0, 0, 1));
        }

        public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
            return new Vector3(r.x, r.y, r.z);
        }

        public Vector3 eulerAngles
        {
            get
            {
                double m02 = 2 * (x * z + w * y), m12 = 2 * (y * z - w * x), m22 = 1 - 2 * (x * x + y * y);
                double m10 = 2 * (x * y + w * z), m11 = 1 - 2 * (x * x + z * z);
                return new Vector3(Degrees(Math.Asin(Math.Clamp(-m12, -1, 1))), Degrees(Math.Atan2(m02, m22)), Degrees(Math.Atan2(m10, m11)));
            }
        }

        static float Degrees(double radians)
        {
            double d = Math.Round(radians * 180 / Math.PI, 4);
            if (d == 0) d = 0;
            return (float)(d < 0 ? d + 360 : d);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public enum KeyCode { Return, Escape }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.clicked; }
        public static bool GetKeyDown(string name) { return Engine.keys.Contains(name); }
        public static bool GetKeyDown(KeyCode key) { return GetKeyDown(key.ToString().ToLowerInvariant()); }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();
        public static int Range(int min, int max) { return generator.Next(min, max); }
        public static void InitState(int seed) { generator = new System.Random(seed); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }
    public enum SystemLanguage { English, Japanese }

    public static class Application
    {
        /// <summary>
        /// This is writable here so the host can choose it. In Unity, platform and systemLanguage
        /// are read-only.
        /// </summary>
        public static RuntimePlatform platform;
        public static SystemLanguage systemLanguage;

        public static void OpenURL(string url) { Console.WriteLine("open: " + url); }

        /// <summary>The renderer is not rebuilt: the file is a blank placeholder.</summary>
        public static void CaptureScreenshot(string filename)
        {
            File.WriteAllBytes(filename, new byte[0]);
            Console.WriteLine("screenshot: " + filename);
        }

        /// <summary>Quits after the current frame.</summary>
        public static void Quit() { Engine.quitting = true; }
    }

    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static Dictionary<string, string> prefs;

        static Dictionary<string, string> Prefs
        {
            get
            {
                if (prefs == null)
                    prefs = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
                return prefs;
            }
        }

        public static void SetString(string key, string value) { Prefs[key] = value; }
        public static string GetString(string key) { return Prefs.TryGetValue(key, out string value) ? value : ""; }
        public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
        public static void DeleteAll() { Prefs.Clear(); }
        public static void Save() { File.WriteAllLines(file, Prefs.Select(p => p.Key + "\t" + p.Value)); }
    }

    public class AudioClip : Object { }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    /// <summary>No sound device: each clip that starts playing is written out while the volume is up.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void PlayOneShot(AudioClip clip)
        {
            if (AudioListener.volume > 0) Console.WriteLine("sound: " + clip.name);
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// This stub finds the camera by the object name "Main Camera". Unity's Camera.main returns
        /// the first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main { get { return GameObject.Find("Main Camera")?.GetComponent<Camera>(); } }

        /// <summary>A perspective camera: 60° vertical field on a 640 × 960 screen, z the depth.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float h = p.z * (float)Math.Tan(Math.PI / 6);
            float w = h * 640 / 960;
            Vector3 local = new Vector3((p.x / 640 * 2 - 1) * w, (p.y / 960 * 2 - 1) * h, p.z);
            return transform.position + transform.rotation * local;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        /// <summary>
        /// useGravity is never read, so nothing falls in this stub. Unity applies gravity to a body
        /// that is not kinematic while this is true.
        /// </summary>
        public bool useGravity = true;
        /// <summary>Unit mass: the force over one frame adds to the velocity.</summary>
        public void AddForce(Vector3 force) { velocity += force * Time.deltaTime; }
    }

    public class Collider : Component { }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public Material material = new Material();

        internal override Component Copy()
        {
            Renderer copy = (Renderer)base.Copy();
            copy.material = new Material { color = material.color };
            return copy;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;

        public RectTransform rectTransform
        {
            // Here rectTransform is a separate, empty component added on first use. In Unity it is
            // the object's own transform.
            get { return GetComponent<RectTransform>() ?? gameObject.AddComponent<RectTransform>(); }
        }
    }

    public class Image : Graphic { }

    public class Text : Graphic
    {
        public string text = "";
    }
}
