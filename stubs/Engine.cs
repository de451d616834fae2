// Stand-in for the Unity engine's object model and player loop: Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform, coroutines, scenes, Time, Input, Screen, Debug,
// Application, PlayerPrefs and Random. `Engine` is the host's part: it registers and loads scene
// builders and steps frames in virtual time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        private string _name;

        public virtual string name { get { return _name; } set { _name = value; } }

        private static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
        public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        /// <summary>
        /// Removes the object at the end of the frame; a GameObject goes with its children.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj != null) Engine.pendingDestroy.Add(obj);
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
            go.transform.root.gameObject.dontDestroyOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// The components of type T on active objects, in creation order.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            // Components come in the creation order of their objects here, while Unity promises no
            // order; the host's NAME#N lookup relies on this order.
            return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            Transform source = (original as GameObject ?? ((Component)(Object)original).gameObject).transform;
            return Instantiate(original, source.position, source.rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            return (T)Engine.Clone(source, original, position, rotation);
        }
    }

    public class GameObject : Object
    {
        [NonSerialized] internal List<Component> components = new List<Component>();
        [NonSerialized] internal bool activeSelfValue = true, isPrefab, dontDestroyOnLoad;
        [NonSerialized] private Transform _transform;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            _transform = new Transform();
            _transform.gameObject = this;
            this.components.Add(_transform);
            Engine.objects.Add(this);
            foreach (Type t in components) AddComponent(t);
        }

        public Transform transform { get { return _transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfValue; } }
        public bool activeInHierarchy { get { return !destroyed && InScene && Chain().All(g => g.activeSelfValue); } }
        internal bool InScene { get { return !transform.root.gameObject.isPrefab; } }

        private IEnumerable<GameObject> Chain()
        {
            for (Transform t = transform; t != null; t = t.parent) yield return t.gameObject;
        }

        public void SetActive(bool value)
        {
            activeSelfValue = value;
            // Activation sends only Awake, to components not yet woken; Unity also sends OnEnable
            // on activation and OnDisable on deactivation.
            if (value) Engine.Wake(this);
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            Engine.Wake(this);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

        /// <summary>
        /// This object's components and its children's, depth first, active objects only.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(transform, found);
            return found.ToArray();
        }

        private static void Collect<T>(Transform t, List<T> found)
        {
            if (!t.gameObject.activeInHierarchy) return;
            found.AddRange(t.gameObject.components.OfType<T>());
            foreach (Transform child in t.children) Collect(child, found);
        }

        /// <summary>
        /// The first active object of that name.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject gameObjectValue;
        [NonSerialized] internal bool awakened, started;

        public GameObject gameObject { get { return gameObjectValue; } internal set { gameObjectValue = value; } }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Here this is a plain field, so changing it sends nothing, whereas Unity's enabled sends
        /// OnEnable or OnDisable.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Runs the routine at once up to its first yield, then after each Update.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = this, routine = routine };
            if (Engine.Advance(c)) Engine.coroutines.Add(c);
            return c;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) routine.done = true;
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int frame;
        internal float resumeAt;
        internal bool done;
    }

    public sealed class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        [NonSerialized] private Transform _parent;
        [NonSerialized] internal List<Transform> children = new List<Transform>();

        public Transform parent { get { return _parent; } set { SetParent(value, true); } }
        public Transform root { get { return _parent == null ? this : _parent.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.position + _parent.rotation * Vector3.Scale(_parent.lossyScale, localPosition); }
            set
            {
                if (_parent == null) { localPosition = value; return; }
                Vector3 s = _parent.lossyScale, p = Quaternion.Inverse(_parent.rotation) * (value - _parent.position);
                localPosition = new Vector3(p.x / s.x, p.y / s.y, p.z / s.z);
            }
        }

        public Quaternion rotation
        {
            get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
            set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            Vector3 p = position, s = lossyScale;
            Quaternion r = rotation;
            if (_parent != null) _parent.children.Remove(this);
            _parent = parent;
            if (parent != null) parent.children.Add(this);
            if (worldPositionStays)
            {
                position = p;
                rotation = r;
                Vector3 ps = parent == null ? Vector3.one : parent.lossyScale;
                localScale = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
            }
            if (gameObject.activeInHierarchy) Engine.Wake(gameObject);
        }

        public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            if (worldPosition != position) rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
        }

        public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }

        public void Translate(Vector3 translation) { position += rotation * translation; }

        public Vector3 InverseTransformDirection(Vector3 direction) { return Quaternion.Inverse(rotation) * direction; }
    }

    /// <summary>
    /// Adds nothing to Transform here; Unity's RectTransform also has anchors, a pivot and a size.
    /// </summary>
    public class RectTransform : Transform { }

    /// <summary>
    /// The host's part: scenes, frames, and the state that Unity keeps for the whole player.
    /// </summary>
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> pendingDestroy = new List<Object>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        private static readonly Dictionary<string, int> sceneIndex = new Dictionary<string, int>();
        private static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
        private static int building;
        internal static int frame;

        public static bool QuitRequested { get; internal set; }

        /// <summary>
        /// Forgets every object and starts time, input and the random sequence over. PlayerPrefs stay.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in objects) Kill(go);
            objects.Clear();
            pendingDestroy.Clear();
            coroutines.Clear();
            builders.Clear();
            sceneIndex.Clear();
            frame = 0;
            building = 0;
            QuitRequested = false;
            Time.Reset();
            Input.Reset();
            Random.random = new System.Random(0);
        }

        public static void RegisterScene(int index, string name, Action build)
        {
            builders[index] = build;
            sceneIndex[name] = index;
        }

        public static void LoadScene(string name) { LoadScene(sceneIndex[name]); }

        /// <summary>
        /// Destroys every object not kept with DontDestroyOnLoad, then builds the scene; Awake comes
        /// once the whole scene is built.
        /// </summary>
        public static void LoadScene(int index)
        {
            foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.dontDestroyOnLoad).ToArray()) DestroyNow(go);
            Build(builders[index]);
        }

        /// <summary>
        /// Runs a builder with Awake held back until it is done, as a loaded scene does.
        /// </summary>
        public static void Build(Action build)
        {
            building++;
            try { build(); }
            finally { building--; }
            foreach (GameObject go in objects.ToArray()) Wake(go, false);
        }

        /// <summary>
        /// A prefab: an object outside the scene, with no lifecycle, to be instantiated.
        /// </summary>
        public static GameObject Prefab(string name)
        {
            GameObject go = new GameObject(name);
            go.isPrefab = true;
            return go;
        }

        /// <summary>
        /// One frame: Start, physics, Update, coroutines, then the destroys.
        /// </summary>
        public static void Step(float dt)
        {
            frame++;
            Time.Advance(dt);
            Component[] all = objects.SelectMany(g => g.components).ToArray();
            foreach (Component c in all)
            {
                if (Runs(c) && !c.started)
                {
                    c.started = true;
                    Send(c, "Start");
                }
            }
            // Physics steps once a frame with that frame's delta here; Unity steps it at a fixed
            // timestep, zero or more times a frame.
            Physics.Step(Time.deltaTime);
            foreach (Component c in all)
            {
                // Each frame here sends Start and Update, with no FixedUpdate or LateUpdate pass
                // as Unity has.
                if (Runs(c) && c.started) Send(c, "Update");
            }
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.frame == frame || Time.time < co.resumeAt) continue;
                if (!Advance(co)) co.done = true;
            }
            coroutines.RemoveAll(co => co.done || !co.owner.gameObject.activeInHierarchy);
            Input.EndFrame();
            FlushDestroys();
        }

        public static void Run(float seconds, float dt)
        {
            for (int i = (int)Math.Round(seconds / dt); i > 0 && !QuitRequested; i--) Step(dt);
        }

        private static bool Runs(Component c)
        {
            Behaviour b = c as MonoBehaviour;
            return b != null && b.enabled && b.awakened && !b.destroyed && b.gameObject.activeInHierarchy;
        }

        /// <summary>
        /// Resumes a coroutine; false once it has ended or its object is gone or inactive.
        /// </summary>
        internal static bool Advance(Coroutine co)
        {
            if (co.done || !co.owner.gameObject.activeInHierarchy) return false;
            try
            {
                if (!co.routine.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                return false;
            }
            WaitForSeconds wait = co.routine.Current as WaitForSeconds;
            // Here any yielded value other than WaitForSeconds waits one frame, a nested Coroutine
            // included; Unity waits for a nested coroutine to finish.
            co.resumeAt = wait == null ? 0f : Time.time + wait.seconds;
            co.frame = frame;
            return !co.done;
        }

        /// <summary>
        /// Awake for each component of the hierarchy that is active and has not woken yet.
        /// </summary>
        internal static void Wake(GameObject go, bool children = true)
        {
            if (building > 0 || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
            {
                if (!c.awakened && go.activeInHierarchy)
                {
                    c.awakened = true;
                    Send(c, "Awake");
                }
            }
            if (children)
            {
                foreach (Transform child in go.transform.children.ToArray()) Wake(child.gameObject);
            }
        }

        /// <summary>
        /// Calls a message method as Unity does: by name, private or public, declared on the type
        /// or a base type. An exception is logged, and the loop goes on.
        /// </summary>
        internal static void Send(Component c, string method, params object[] args)
        {
            if (!(c is MonoBehaviour)) return;
            string key = c.GetType().FullName + "." + method + args.Length;
            MethodInfo m;
            if (!messages.TryGetValue(key, out m))
            {
                for (Type t = c.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
                }
                messages[key] = m;
            }
            if (m == null) return;
            try { m.Invoke(c, args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }

        internal static void FlushDestroys()
        {
            while (pendingDestroy.Count > 0)
            {
                Object o = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                GameObject go = o as GameObject;
                if (go != null) DestroyNow(go);
                else if (o is Component && !o.destroyed)
                {
                    Component c = (Component)o;
                    c.gameObject.components.Remove(c);
                    Finish(c);
                }
            }
        }

        private static void DestroyNow(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
            foreach (Component c in go.components.ToArray()) Finish(c);
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            Kill(go);
            objects.Remove(go);
        }

        private static void Finish(Component c)
        {
            if (c.awakened) Send(c, "OnDestroy");
            c.destroyed = true;
        }

        private static void Kill(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
        }

        /// <summary>
        /// Clones the whole hierarchy. Serialized fields are copied; references to objects of the
        /// hierarchy point at the clone's own parts; UnityEvents keep only their persistent listeners.
        /// </summary>
        internal static Object Clone(GameObject source, Object original, Vector3 position, Quaternion rotation)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            building++;
            GameObject root;
            try
            {
                root = CloneTree(source, null, map);
                foreach (KeyValuePair<Object, Object> pair in map)
                {
                    if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
                }
            }
            finally { building--; }
            root.name = source.name + "(Clone)";
            root.transform.position = position;
            root.transform.rotation = rotation;
            Wake(root);
            return map[original];
        }

        private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name) { tag = source.tag, layer = source.layer, activeSelfValue = source.activeSelfValue };
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.SetParent(parent, false);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Skip(1))
            {
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObject = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children) CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        private static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || !(f.IsPublic || engine || f.IsDefined(typeof(SerializeField), false))) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            if ((object)o != null) return map.ContainsKey(o) ? map[o] : o;
            Events.UnityEventBase unityEvent = value as Events.UnityEventBase;
            if (unityEvent != null)
            {
                Events.UnityEventBase copy = (Events.UnityEventBase)Activator.CreateInstance(value.GetType());
                copy.persistent = unityEvent.persistent.Select(p => new KeyValuePair<Object, Action<Object>>((Object)Remap(p.Key, map), p.Value)).ToList();
                return copy;
            }
            Array array = value as Array;
            if (array != null && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            IList list = value as IList;
            if (list != null && value.GetType().IsGenericType && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0]))
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            // Other values are shared with the source, so an instance of a [Serializable] class or
            // an array of plain values is the same object in both. Unity's Instantiate gives the
            // clone its own copies.
            return value;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeScale = 1f;

        internal static void Reset()
        {
            deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = 0f;
            timeScale = 1f;
        }

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
            // Advances by the virtual step here, not by the wall clock that Unity's
            // realtimeSinceStartup follows.
            realtimeSinceStartup += dt;
        }
    }

    /// <summary>
    /// Pointer and axes, set by the host. A press or release lasts one frame.
    /// </summary>
    public static class Input
    {
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        private static bool down, up;

        public static Vector3 mousePosition { get; set; }
        /// <summary>
        /// Here an axis that was never set reads 0; Unity throws an ArgumentException for an axis
        /// not set up in its input settings.
        /// </summary>
        public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
        /// <summary>
        /// Only button 0 is ever reported here; Unity reports buttons 1 and 2 as well.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        public static void PressMouse(bool press) { if (press) down = true; else up = true; }

        internal static void EndFrame() { down = up = false; }

        internal static void Reset()
        {
            axes.Clear();
            EndFrame();
            mousePosition = Vector3.zero;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 × 1080 here; Unity reports the actual screen or window size.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        /// <summary>
        /// Draws nothing here; Unity draws the ray in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir) { }
    }

    public static class Application
    {
        /// <summary>
        /// Prints the URL here; Unity opens it with the system's handler.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("Open URL: " + url); }
        /// <summary>
        /// Here this only sets QuitRequested, which ends the host's loop and Engine.Run; Unity
        /// closes the running player.
        /// </summary>
        public static void Quit() { Engine.QuitRequested = true; }
        /// <summary>
        /// Loads at once here, destroying the current scene in the middle of the calling method;
        /// Unity finishes the load in the next frame.
        /// </summary>
        public static void LoadLevel(string name) { Engine.LoadScene(name); }
    }

    public static class Random
    {
        /// <summary>
        /// Seeded with 0 here, and again by Engine.Reset, so every run repeats the same numbers;
        /// Unity seeds its generator differently at each start.
        /// </summary>
        internal static System.Random random = new System.Random(0);
        public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
        /// <summary>
        /// NextDouble stays below 1, so max is never returned here; Unity's float Range includes
        /// max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }

    /// <summary>
    /// A typed key-value store kept in a file: $PLAYERPREFS_FILE, else playerprefs.prefs in the
    /// working folder. A get of another type than was set gives the default.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> values;

        private static string Path { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.prefs"; } }

        private static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (!File.Exists(Path)) return values;
                foreach (string line in File.ReadAllLines(Path))
                {
                    string[] p = line.Split('\t', 3);
                    if (p.Length < 3) continue;
                    values[p[0]] = p[1] == "i" ? int.Parse(p[2], CultureInfo.InvariantCulture) : p[1] == "f" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2];
                }
                return values;
            }
        }

        private static T Get<T>(string key, T defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
        }

        private static void Set(string key, object value)
        {
            Values[key] = value;
            // Every set rewrites the whole file at once here; Unity keeps changes in memory until
            // Save or quit.
            File.WriteAllLines(Path, values.Select(p => p.Key + "\t" + (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
        }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void DeleteAll()
        {
            Values.Clear();
            File.Delete(Path);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public class MultilineAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute { }

    public enum TextAnchor { UpperLeft, MiddleCenter }

    public class Animator : Behaviour { }

    public class AudioSource : Behaviour { }

    public class AudioListener : Behaviour { }

    public class Camera : Behaviour { }

    public class Renderer : Component
    {
        /// <summary>
        /// A plain field here that stays zero unless set; Unity computes a renderer's bounds from
        /// its geometry.
        /// </summary>
        public Bounds bounds;
    }

    public class Sprite : Object { }

    public class Texture : Object { }

    public class RenderTexture : Texture { }
}
