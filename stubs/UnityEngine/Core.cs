// Stand-in for Unity's object model, messages, time, input, scenes and settings: lets the game's
// scripts run as the engine would call them, with no rendering. Host is the host's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName = "";
        public virtual string name { get => objectName; set => objectName = value; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => o is Object other ? this == other : o == null && destroyed;
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        /// <summary>
        /// Gives only the name here, whereas Unity appends the type in brackets, as in "Player
        /// (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() => name;

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        /// <summary>
        /// A Transform passed here is still marked destroyed at the end of the frame, whereas Unity
        /// refuses to destroy a Transform and logs an error.
        /// </summary>
        public static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            if (t <= 0) Host.destroyQueue.Add(obj);
            else Host.timers.Add(new Host.Timer { Due = Time.time + t, Action = () => Destroy(obj) });
        }
        public static void DontDestroyOnLoad(Object obj)
        {
            var go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }
        public static T Instantiate<T>(T original) where T : Object => (T)Host.Clone(original, null, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Host.Clone(original, position, rotation, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Host.Clone(original, null, null, parent);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Host.Clone(original, position, rotation, parent);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Host.Clone(original, position, rotation, null);
        public static T FindObjectOfType<T>() where T : Object => Host.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum Space { World, Self }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isPrefab, keepOnLoad, building;
        bool active = true;
        /// <summary>
        /// Any string is accepted as a tag in this stub, whereas Unity throws when a tag is set
        /// that is not defined in the project.
        /// </summary>
        public string tag = "Untagged";
        public int layer;
        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            var t = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            t.gameObject = this;
            components.Add(t);
            building = Host.buildDepth > 0;
            Host.objects.Add(this);
            foreach (var type in types) if (!typeof(Transform).IsAssignableFrom(type)) AddComponent(type);
        }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Host.Refresh(this);
        }
        public bool CompareTag(string t) => tag == t;
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            if (c is Transform t)
            {
                var old = transform;
                t.CopyFrom(old);
                components[0] = t;
                foreach (var child in old.children) child.parentT = t;
                if (old.parentT != null) old.parentT.children[old.parentT.children.IndexOf(old)] = t;
                return t;
            }
            components.Add(c);
            Host.Refresh(this);
            return c;
        }
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type && !c.destroyed);
        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            transform.Descendants().Where(t => includeInactive || t.gameObject.activeInHierarchy).SelectMany(t => t.gameObject.GetComponents<T>()).ToArray();
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            if (activeInHierarchy && !isPrefab)
                foreach (var mb in components.OfType<MonoBehaviour>().ToArray())
                    received |= Host.Send(mb, methodName, value, true);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
        /// <summary>
        /// options is ignored and no error is ever logged when nothing receives the message,
        /// whereas Unity logs an error under RequireReceiver when no object in the hierarchy has
        /// the method.
        /// </summary>
        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            foreach (var t in transform.Descendants().ToArray())
                if (t.gameObject.activeInHierarchy) t.gameObject.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
        }
        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.Live().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        /// <summary>
        /// Matches whole names only, so "Parent/Child" finds nothing here, whereas Unity's
        /// GameObject.Find also accepts a path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Host.Live().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public bool CompareTag(string t) => gameObject.tag == t;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public Component GetComponent(string type) => gameObject.GetComponent(type);
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => gameObject.SendMessage(methodName, value, options);
        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => gameObject.BroadcastMessage(methodName, value, options);
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled { get => isEnabled; set { if (isEnabled == value) return; isEnabled = value; if (gameObject != null) Host.Refresh(gameObject); } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;
        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
        public Coroutine StartCoroutine(string methodName, object value = null) => Host.Send(this, methodName, value, false) ? Host.lastStarted : null;
        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1);
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Host.timers.Add(new Host.Timer { Owner = this, Method = methodName, Due = Time.time + time, Repeat = repeatRate });
        public void CancelInvoke() => Host.timers.RemoveAll(t => t.Owner == this);
        public void CancelInvoke(string methodName) => Host.timers.RemoveAll(t => t.Owner == this && t.Method == methodName);
    }

    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) => this.seconds = seconds; }
    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner; internal IEnumerator routine; internal string method;
        internal bool done; internal Func<bool> wait;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        internal void CopyFrom(Transform o) { parentT = o.parentT; children.AddRange(o.children); localPosition = o.localPosition; localRotation = o.localRotation; localScale = o.localScale; }
        public Transform parent { get => parentT; set => SetParent(value, true); }
        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale; Quaternion rot = rotation;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            if (worldPositionStays) { position = pos; rotation = rot; var ps = p == null ? Vector3.one : p.lossyScale; localScale = new Vector3(scale.x / ps.x, scale.y / ps.y, scale.z / ps.z); }
            Host.Refresh(gameObject);
        }
        public Transform root => parentT == null ? this : parentT.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
        internal IEnumerable<Transform> Descendants() => new[] { this }.Concat(children.SelectMany(c => c.Descendants()));
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (var part in path.Split('/')) { t = t.children.FirstOrDefault(c => c.name == part); if (t == null) return null; }
            return t;
        }
        public Vector3 lossyScale => parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale);
        public Vector3 position
        {
            get => parentT == null ? localPosition : parentT.TransformPoint(localPosition);
            set => localPosition = parentT == null ? value : parentT.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parentT == null ? localRotation : parentT.rotation * localRotation;
            set => localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 up { get => rotation * Vector3.up; set => rotation = FromTo(Vector3.up, value) * rotation; }
        public Vector3 right { get => rotation * Vector3.right; set => rotation = FromTo(Vector3.right, value) * rotation; }
        public Vector3 forward => rotation * Vector3.forward;
        static Quaternion FromTo(Vector3 a, Vector3 b)
        {
            var axis = Vector3.Cross(a, b);
            float angle = Vector3.Angle(a, b);
            if (axis.sqrMagnitude < 1e-12f) axis = Mathf.Abs(a.z) < 0.9f ? Vector3.forward : Vector3.right;
            return Quaternion.AngleAxis(angle, axis.normalized);
        }
        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var v = Quaternion.Inverse(rotation) * (p - position); var s = lossyScale;
            return new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
        }
        public void Translate(Vector3 d) => position += rotation * d;
        public void Translate(Vector3 d, Space space) => position += space == Space.Self ? rotation * d : d;
        public void Rotate(Vector3 eulers, Space space = Space.Self)
        {
            var q = Quaternion.Euler(eulers);
            if (space == Space.Self) localRotation = localRotation * q; else rotation = q * rotation;
        }
        public void Rotate(float x, float y, float z, Space space = Space.Self) => Rotate(new Vector3(x, y, z), space);
        public void Rotate(Vector3 axis, float angle, Space space = Space.Self)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            if (space == Space.Self) localRotation = localRotation * q; else rotation = q * rotation;
        }
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
        public void LookAt(Transform target, Vector3 worldUp) => LookAt(target.position, worldUp);
        public void LookAt(Vector3 target, Vector3 worldUp)
        {
            var f = (target - position).normalized;
            var r = Vector3.Cross(worldUp, f).normalized;
            if (f.sqrMagnitude == 0 || r.sqrMagnitude == 0) return;
            var u = Vector3.Cross(f, r);
            float trace = r.x + u.y + f.z, s;
            if (trace > 0) { s = Mathf.Sqrt(trace + 1) * 2; rotation = new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4); }
            else if (r.x > u.y && r.x > f.z) { s = Mathf.Sqrt(1 + r.x - u.y - f.z) * 2; rotation = new Quaternion(s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s); }
            else if (u.y > f.z) { s = Mathf.Sqrt(1 + u.y - r.x - f.z) * 2; rotation = new Quaternion((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s); }
            else { s = Mathf.Sqrt(1 + f.z - r.x - u.y) * 2; rotation = new Quaternion((f.x + r.z) / s, (f.y + u.z) / s, s / 4, (r.y - u.x) / s); }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
        public Vector3 anchoredPosition3D { get => localPosition; set => localPosition = value; }
    }

    public static class Time
    {
        /// <summary>
        /// Host's frames advance these by a fixed 0.02 s of unscaled time per frame, whereas Unity
        /// measures each frame's real length.
        /// </summary>
        public static float time, deltaTime, unscaledTime, unscaledDeltaTime, fixedTime, timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
        public static int frameCount;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
    }

    public static class Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly Dictionary<string, bool> buttons = new Dictionary<string, bool>();
        public static Vector3 acceleration => new Vector3(GetAxis("AccelerationX"), GetAxis("AccelerationY"), GetAxis("AccelerationZ"));
        /// <summary>
        /// An axis or button that was never set gives 0 or false here, whereas Unity throws for a
        /// name that is not set up in its input settings.
        /// </summary>
        public static float GetAxis(string name) => axes.TryGetValue(name, out var v) ? v : 0;
        public static bool GetButton(string name) => buttons.TryGetValue(name, out var down) && down;
    }

    /// <summary>
    /// Draws nothing, whereas Unity draws the texture when this is called during OnGUI.
    /// </summary>
    public static class GUI { public static void DrawTexture(Rect position, Texture2D image) { } }
    /// <summary>
    /// Fixed values here, whereas Unity reports the size of the current screen or window.
    /// </summary>
    public static class Screen { public static int width = 1080, height = 1920; }

    public static class Application
    {
        /// <summary>
        /// Taken from an environment variable or the local application data folder and created on
        /// demand here, whereas Unity derives the path from the platform and the project's company
        /// and product names.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                var dir = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "JetpackGame");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
        public static bool isQuitting;
        /// <summary>
        /// Only prints the URL, whereas Unity opens it in the system's browser or handler.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("[open URL] " + url);
        public static void Quit()
        {
            foreach (var mb in Host.Live().SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray()) Host.Send(mb, "OnApplicationQuit", null, false);
            isQuitting = true;
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values; static string loadedFrom;
        static string File => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null && loadedFrom == File) return values;
                loadedFrom = File; values = new Dictionary<string, string>();
                if (System.IO.File.Exists(loadedFrom))
                    foreach (var line in System.IO.File.ReadAllLines(loadedFrom)) { int i = line.IndexOf('='); if (i > 0) values[line[..i]] = line[(i + 1)..]; }
                return values;
            }
        }
        /// <summary>
        /// Every Set writes the whole file at once here, whereas Unity keeps changes in memory
        /// until Save is called or the application quits.
        /// </summary>
        static void Set(string key, string value) { Values[key] = value; Save(); }
        public static void Save() => System.IO.File.WriteAllLines(File, Values.Select(kv => kv.Key + "=" + kv.Value));
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value.ToString());
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The Camera's enabled flag is not checked here, whereas Unity's Camera.main returns the
        /// first enabled Camera tagged MainCamera.
        /// </summary>
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }

    /// The host's part (stand-in only): runs frames, delivers contacts, clicks and input, builds scenes.
    public static class Host
    {
        internal class Timer { public MonoBehaviour Owner; public string Method; public float Due, Repeat; public Action Action; }
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Timer> timers = new List<Timer>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static int buildDepth;
        internal static string activeScene = "", pendingScene;
        internal static Coroutine lastStarted;
        static float fixedAccumulator;
        public static Vector3 Acceleration { set { SetAxis("AccelerationX", value.x); SetAxis("AccelerationY", value.y); SetAxis("AccelerationZ", value.z); } }

        internal static IEnumerable<GameObject> Live() => objects.Where(g => !g.destroyed && !g.isPrefab && !g.building).ToArray();

        public static void Reset()
        {
            foreach (var g in objects) g.destroyed = true;
            foreach (var c in objects.SelectMany(g => g.components)) c.destroyed = true;
            objects.Clear(); destroyQueue.Clear(); timers.Clear(); coroutines.Clear(); Input.axes.Clear(); Input.buttons.Clear();
            Time.time = Time.unscaledTime = Time.fixedTime = Time.deltaTime = Time.unscaledDeltaTime = 0; Time.timeScale = 1; Time.frameCount = 0;
            fixedAccumulator = 0; activeScene = ""; pendingScene = null; Application.isQuitting = false;
        }

        public static void RegisterScene(string name, Action build) => scenes[name] = build;
        internal static void LoadNow()
        {
            var name = pendingScene; pendingScene = null;
            foreach (var g in objects.Where(g => g.transform.parent == null && !g.keepOnLoad && !g.isPrefab && !g.destroyed).ToArray()) DestroyNow(g);
            activeScene = name;
            // An unregistered name throws here after the old scene's objects have already been
            // destroyed, whereas Unity only logs an error and keeps the current scene.
            if (!scenes.TryGetValue(name, out var build)) throw new ArgumentException("Scene '" + name + "' is not registered");
            Build(build);
        }

        /// Creates objects the way a scene is loaded: fields are set before any Awake/OnEnable.
        public static void Build(Action build)
        {
            int first = objects.Count;
            buildDepth++;
            try { build(); }
            finally { buildDepth--; }
            if (buildDepth > 0) return;
            var created = objects.Skip(first).ToArray();
            foreach (var g in created) g.building = false;
            foreach (var g in created) Refresh(g, false);
        }

        public static void MarkPrefab(GameObject go)
        {
            foreach (var t in go.transform.Descendants()) t.gameObject.isPrefab = true;
            Refresh(go);
        }

        /// Brings the messages of an object and its children in line with their state (Awake, OnEnable, OnDisable).
        internal static void Refresh(GameObject go, bool children = true)
        {
            foreach (var t in children ? go.transform.Descendants().ToArray() : new[] { go.transform })
            {
                var g = t.gameObject;
                if (g.building) continue;
                bool active = g.activeInHierarchy && !g.isPrefab;
                if (!active) foreach (var c in coroutines) if (c.owner != null && c.owner.gameObject == g) c.done = true;
                foreach (var mb in g.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (active && !mb.destroyed && !mb.awoken) { mb.awoken = true; Send(mb, "Awake", null, false); }
                    bool live = active && !mb.destroyed && mb.enabled;
                    if (live == mb.live) continue;
                    mb.live = live;
                    Send(mb, live ? "OnEnable" : "OnDisable", null, false);
                }
            }
        }

        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
        internal static bool Send(MonoBehaviour mb, string name, object value, bool withValue)
        {
            var type = mb.GetType();
            if (!methods.TryGetValue((type, name), out var found))
            {
                var list = new List<MethodInfo>();
                for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name && m.GetParameters().Length <= 1));
                methods[(type, name)] = found = list.ToArray();
            }
            var method = found.FirstOrDefault(m => m.GetParameters().Length == 1 && (value == null ? !m.GetParameters()[0].ParameterType.IsValueType : m.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
                         ?? found.FirstOrDefault(m => m.GetParameters().Length == 0);
            if (method == null) return false;
            object result;
            try { result = method.Invoke(mb, method.GetParameters().Length == 1 ? new[] { value } : null); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
            if (result is IEnumerator routine) { lastStarted = StartCoroutine(mb, routine); lastStarted.method = name; }
            return true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            while (!c.done)
            {
                if (c.owner != null && (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)) { c.done = true; break; }
                var top = c.stack.Peek();
                if (!top.MoveNext())
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) c.done = true;
                    continue;
                }
                switch (top.Current)
                {
                    case WaitForSeconds w: { float due = Time.time + w.seconds; c.wait = () => Time.time >= due - 1e-5f; return; }
                    case Coroutine other: c.wait = () => other.done; return;
                    case IEnumerator nested: c.stack.Push(nested); continue;
                    default: { int frame = Time.frameCount; c.wait = () => Time.frameCount > frame; return; }
                }
            }
        }

        public static void RunSeconds(float seconds) => RunFrames(Mathf.CeilToInt(seconds / 0.02f - 1e-4f));
        public static void RunFrames(int frames)
        {
            for (int i = 0; i < frames && !Application.isQuitting; i++) Frame();
        }

        static void Frame()
        {
            if (pendingScene != null) LoadNow();
            Time.frameCount++;
            Time.unscaledDeltaTime = 0.02f; Time.unscaledTime += 0.02f;
            CallStarts();
            fixedAccumulator += 0.02f * Time.timeScale;
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-5f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.fixedTime += Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Broadcast("FixedUpdate");
                Physics2D.Step(Time.fixedDeltaTime);
            }
            Time.deltaTime = 0.02f * Time.timeScale;
            Time.time += Time.deltaTime;
            CallStarts();
            Broadcast("Update");
            foreach (var t in timers.Where(t => Time.time >= t.Due - 1e-5f).OrderBy(t => t.Due).ToArray())
            {
                if (!timers.Contains(t)) continue;
                if (t.Owner != null && t.Owner.destroyed) { timers.Remove(t); continue; }
                if (t.Repeat > 0) t.Due += t.Repeat; else timers.Remove(t);
                if (t.Action != null) t.Action(); else Send(t.Owner, t.Method, null, false);
            }
            foreach (var c in coroutines.ToArray())
                if (!c.done && c.wait != null && c.wait()) { c.wait = null; Step(c); }
            coroutines.RemoveAll(c => c.done);
            Broadcast("LateUpdate");
            while (destroyQueue.Count > 0) { var o = destroyQueue[0]; destroyQueue.RemoveAt(0); DestroyNow(o); }
        }

        static IEnumerable<MonoBehaviour> LiveBehaviours() =>
            objects.ToArray().Where(g => !g.destroyed && !g.isPrefab && !g.building && g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>().ToArray());
        static void CallStarts()
        {
            foreach (var mb in LiveBehaviours())
                if (mb.live && !mb.started && mb.enabled && !mb.destroyed) { mb.started = true; Send(mb, "Start", null, false); }
        }
        static void Broadcast(string message)
        {
            foreach (var mb in LiveBehaviours())
                if (mb.live && mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Send(mb, message, null, false);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                var all = go.transform.Descendants().Reverse().ToArray();
                go.transform.parentT?.children.Remove(go.transform);
                go.transform.parentT = null;
                foreach (var t in all) foreach (var mb in t.gameObject.components.OfType<MonoBehaviour>().ToArray()) if (mb.live) { mb.live = false; Send(mb, "OnDisable", null, false); }
                foreach (var t in all) foreach (var c in t.gameObject.components.ToArray()) DestroyComponent(c);
                foreach (var t in all) { t.gameObject.destroyed = true; objects.Remove(t.gameObject); }
            }
            else if (obj is Component c && !(c is Transform)) { DestroyComponent(c); c.gameObject.components.Remove(c); }
            else obj.destroyed = true;
        }
        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.live) { mb.live = false; Send(mb, "OnDisable", null, false); }
                if (mb.awoken) Send(mb, "OnDestroy", null, false);
                timers.RemoveAll(t => t.Owner == mb);
                foreach (var co in coroutines) if (co.owner == mb) co.done = true;
            }
            c.destroyed = true;
        }

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = null;
            Build(() =>
            {
                copy = CloneTree(source, parent, map);
                foreach (var pair in map.ToArray()) if (IsScript(pair.Key)) CopyFields((MonoBehaviour)pair.Key, (MonoBehaviour)pair.Value, map);
                if (position.HasValue) copy.transform.position = position.Value;
                if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            });
            return original is GameObject ? copy : map[original];
        }
        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(source.name + (map.Count == 0 ? "(Clone)" : ""), source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            map[source] = g; map[source.transform] = g.transform;
            g.tag = source.tag; g.layer = source.layer; g.SetActive(source.activeSelf);
            var st = source.transform; var t = g.transform;
            t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
            if (parent != null) { t.parentT = parent; parent.children.Add(t); }
            foreach (var c in source.components.Skip(1).Where(c => !c.destroyed))
            {
                var n = IsScript(c) ? (Component)Activator.CreateInstance(c.GetType(), true) : (Component)c.MemberwiseCloneOf();
                n.gameObject = g; n.destroyed = false;
                if (n is MonoBehaviour m) { m.awoken = m.live = m.started = false; }
                g.components.Add(n); map[c] = n;
            }
            foreach (var child in st.children.ToArray()) CloneTree(child.gameObject, t, map);
            return g;
        }
        // The game's scripts are copied by their serialized (public) fields; the engine's own components whole.
        static bool IsScript(Object o) => o is MonoBehaviour && o.GetType().Assembly != typeof(Host).Assembly;
        /// <summary>
        /// Public fields are copied whatever their type, so plain class instances, lists of
        /// non-engine types and dictionaries end up shared with the original, whereas Unity's
        /// Instantiate gives the copy its own serialized data, copies private fields marked
        /// SerializeField and skips types it cannot serialize.
        /// </summary>
        static void CopyFields(MonoBehaviour from, MonoBehaviour to, Dictionary<Object, Object> map)
        {
            to.enabled = from.enabled;
            for (var type = from.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    if (!f.IsNotSerialized && !f.IsInitOnly) f.SetValue(to, Remap(f.GetValue(from), map));
        }
        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return o is not null && map.TryGetValue(o, out var m) ? m : value;
            if (value is Array a && !(value is string))
            {
                var copy = (Array)a.Clone();
                if (typeof(Object).IsAssignableFrom(a.GetType().GetElementType())) for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0]))
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }
        static object MemberwiseCloneOf(this object o) => typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, null);

        static IEnumerable<Collider2D> EnabledColliders(GameObject g) => g.GetComponents<Collider2D>().Where(c => c.enabled);
        public static void TriggerEnter(GameObject a, GameObject b) => Contact(a, b, "OnTriggerEnter2D");
        public static void TriggerStay(GameObject a, GameObject b) => Contact(a, b, "OnTriggerStay2D");
        public static void TriggerExit(GameObject a, GameObject b) => Contact(a, b, "OnTriggerExit2D");
        static void Contact(GameObject a, GameObject b, string message)
        {
            if (a == null || b == null || !a.activeInHierarchy || !b.activeInHierarchy) return;
            var ca = EnabledColliders(a).FirstOrDefault(); var cb = EnabledColliders(b).FirstOrDefault();
            if (ca == null || cb == null) return;
            foreach (var mb in a.components.OfType<MonoBehaviour>().ToArray()) if (!mb.destroyed && a.activeInHierarchy) Send(mb, message, cb, true);
            foreach (var mb in b.components.OfType<MonoBehaviour>().ToArray()) if (!mb.destroyed && b.activeInHierarchy) Send(mb, message, ca, true);
        }

        public static void SetAxis(string name, float value) => Input.axes[name] = value;
        public static void SetButton(string name, bool down) => Input.buttons[name] = down;
        /// A click counts only while the button is active and interactable, as the UI's event system does.
        public static bool Click(UI.Button button)
        {
            if (button == null || !button.gameObject.activeInHierarchy || !button.enabled || !button.interactable || button.gameObject.isPrefab) return false;
            button.onClick.Invoke();
            return true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name; }
    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Host.activeScene };
        public static void LoadScene(string sceneName) => Host.pendingScene = sceneName;
    }
}
