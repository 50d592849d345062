// Stand-in for the engine's (Unity's) player loop: levels, frames, messages by name, Awake held
// back while a level or a copy is built, prefabs kept outside the scene, Invoke, coroutines,
// delayed Destroy, Instantiate's deep copy, plus Time, Application, Debug and Screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The host side of the stand-in: what the start and the tests call.</summary>
    public static class Engine
    {
        public const float FrameStep = 0.02f;
        public static TextWriter Output = Console.Out;

        static List<GameObject> scene = new List<GameObject>();
        static List<KeyValuePair<string, Action>> levels = new List<KeyValuePair<string, Action>>();
        static int holding;
        static List<Component> pending = new List<Component>();
        static List<Job> jobs = new List<Job>();
        static List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static object pendingLevel;

        class Job
        {
            public MonoBehaviour owner;
            public float due;
            public string method;
            public IEnumerator routine;
            public bool endOfFrame;
        }

        // ---- levels ----
        public static void RegisterLevel(string name, Action build) { levels.Add(new KeyValuePair<string, Action>(name, build)); }

        internal static void RequestLevel(object level) { pendingLevel = level; }

        /// <summary>Replaces the scene with the registered level, then wakes it in creation order.</summary>
        public static bool LoadLevel(object level)
        {
            int index = level is int ? (int)level : levels.FindIndex(l => l.Key == (string)level);
            if (index < 0 || index >= levels.Count)
            {
                // An unknown level is only written as a plain log line here, while Unity reports a
                // level that cannot be loaded as an error.
                Debug.Log("Level '" + level + "' is not registered");
                return false;
            }
            foreach (GameObject g in scene.ToList()) Discard(g);
            scene.Clear(); jobs.Clear(); doomed.Clear(); pending.Clear();
            Application.loadedLevel = index;
            Application.loadedLevelName = levels[index].Key;
            Time.levelLoadTime = Time.time;
            Input.ResetMouseTarget();
            Random.Reseed();
            Debug.Log("Loaded level " + index + " " + levels[index].Key);
            Hold(levels[index].Value);
            foreach (Component c in SceneComponents(typeof(MonoBehaviour)).ToList()) Send(c, "OnLevelWasLoaded", index);
            return true;
        }

        /// <summary>Runs build with messages held back, then gives Awake and OnEnable in creation order.</summary>
        static void Hold(Action build)
        {
            holding++;
            try { build(); }
            finally { holding--; }
            if (holding > 0) return;
            List<Component> woken = pending.ToList();
            pending.Clear();
            foreach (Component c in woken) Wake(c);
        }

        /// <summary>Takes the tree out of the scene: a template that only Instantiate copies in.</summary>
        public static void MarkPrefab(GameObject root)
        {
            foreach (Transform t in root.transform.Tree()) { t.gameObject.isAsset = true; scene.Remove(t.gameObject); }
        }

        internal static void Register(GameObject g) { scene.Add(g); }

        internal static void Added(Component c)
        {
            if (holding > 0) pending.Add(c);
            else Wake(c);
        }

        static void Wake(Component c)
        {
            if (c.destroyed || c.awoken || !c.gameObject.isActive || c.gameObject.isAsset) return;
            c.awoken = true;
            Send(c, "Awake");
            // OnEnable is sent here whenever Awake is, whether or not the behaviour's enabled flag
            // is set, unlike Unity, which sends OnEnable only to enabled behaviours.
            Send(c, "OnEnable");
        }

        internal static void SetActive(GameObject g, bool state)
        {
            if (g.isActive == state) return;
            g.isActive = state;
            // Deactivating sends no OnDisable here, unlike Unity, which sends it to each enabled
            // behaviour of the object; only the object's coroutines are dropped.
            if (!state)
            {
                jobs.RemoveAll(j => j.routine != null && j.owner.gameObject == g);
                return;
            }
            foreach (Component c in g.components.ToList())
            {
                if (!c.awoken) { if (holding > 0) pending.Add(c); else Wake(c); }
                else if (holding == 0 && !g.isAsset) Send(c, "OnEnable");
            }
        }

        internal static IEnumerable<GameObject> SceneObjects() { return scene.Where(g => g.isActive && !g.destroyed).ToList(); }

        internal static IEnumerable<Component> SceneComponents(Type type)
        {
            return SceneObjects().SelectMany(g => g.components.ToList()).Where(c => !c.destroyed && type.IsInstanceOfType(c));
        }

        // ---- messages ----
        static Dictionary<string, MethodInfo> messageCache = new Dictionary<string, MethodInfo>();

        static MethodInfo FindMessage(Type type, string name, int args)
        {
            string key = type.FullName + ":" + name + ":" + args;
            MethodInfo found;
            if (messageCache.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args);
            messageCache[key] = found;
            return found;
        }

        /// <summary>Calls the message by name; an exception is logged and the frame goes on, as in the engine.</summary>
        internal static void Send(Component c, string name, params object[] args)
        {
            MethodInfo m = FindMessage(c.GetType(), name, args.Length);
            if (m == null) return;
            try
            {
                object ret = m.Invoke(c, args);
                if (ret is IEnumerator && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, (IEnumerator)ret);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError("Exception in " + c.GetType().Name + "." + name + " on " + c.name + ": " + e.InnerException);
            }
        }

        /// <summary>Sends the message to every behaviour of the object.</summary>
        public static void SendToObject(GameObject g, string name, params object[] args)
        {
            foreach (Component c in g.components.ToList())
                if (!c.destroyed && c is MonoBehaviour) Send(c, name, args);
        }

        // ---- invoke, coroutines, destroy ----
        internal static void Invoke(MonoBehaviour owner, string method, float time)
        {
            jobs.Add(new Job { owner = owner, method = method, due = Time.time + time });
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Job job = new Job { owner = owner, routine = routine };
            if (Resume(job)) jobs.Add(job);
        }

        /// <summary>Runs the routine to its next yield; false when it has ended.</summary>
        static bool Resume(Job job)
        {
            bool more;
            try { more = job.routine.MoveNext(); }
            catch (Exception e) { Debug.LogError("Exception in coroutine of " + job.owner.name + ": " + e); return false; }
            if (!more) return false;
            object y = job.routine.Current;
            job.endOfFrame = y is WaitForEndOfFrame;
            job.due = y is WaitForSeconds ? Time.time + ((WaitForSeconds)y).seconds : job.endOfFrame ? Time.time : Time.time + FrameStep / 2;
            return true;
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (ReferenceEquals(obj, null)) return;
            doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        static void Discard(Object obj)
        {
            // Destroying here sends neither OnDisable nor OnDestroy, unlike Unity, which sends
            // OnDestroy to each behaviour of a destroyed object.
            if (obj.destroyed) return;
            GameObject g = obj as GameObject;
            if (g != null)
            {
                foreach (Transform t in g.transform.Tree().Reverse())
                {
                    foreach (Component c in t.gameObject.components) c.destroyed = true;
                    t.gameObject.destroyed = true;
                    scene.Remove(t.gameObject);
                }
                if (g.transform.parentTransform != null) g.transform.parentTransform.children.Remove(g.transform);
            }
            else
            {
                Component c = (Component)obj;
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            jobs.RemoveAll(j => j.owner.destroyed);
        }

        // ---- frames ----
        /// <summary>Runs one frame: physics, mouse messages, Start, Update, tweens, invokes and coroutines, destroys.</summary>
        public static void Step()
        {
            Time.time += FrameStep;
            Input.BeginFrame();
            Physics.Step();
            Input.SendMouseMessages();
            List<Component> live = SceneComponents(typeof(MonoBehaviour)).ToList();
            foreach (Component c in live)
                if (!c.started && c.awoken && !c.destroyed && ((Behaviour)c).enabled && c.gameObject.isActive)
                {
                    c.started = true;
                    Send(c, "Start");
                }
            foreach (Component c in live)
                if (c.started && !c.destroyed && ((Behaviour)c).enabled && c.gameObject.isActive) Send(c, "Update");
            iTween.Step();
            RunJobs(false);
            RunJobs(true);
            foreach (var d in doomed.ToList())
                if (d.Value <= Time.time + 1e-4f) { doomed.Remove(d); Discard(d.Key); }
            if (pendingLevel != null)
            {
                object level = pendingLevel;
                pendingLevel = null;
                LoadLevel(level);
            }
        }

        static void RunJobs(bool endOfFrame)
        {
            foreach (Job job in jobs.ToList())
            {
                if (!jobs.Contains(job) || job.owner.destroyed || job.due > Time.time + 1e-4f) continue;
                if (job.routine != null && job.endOfFrame != endOfFrame) continue;
                if (job.routine == null)
                {
                    if (endOfFrame) continue;
                    jobs.Remove(job);
                    Send(job.owner, job.method);
                }
                else if (!Resume(job)) jobs.Remove(job);
            }
        }

        public static void Wait(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameStep);
            for (int i = 0; i < frames; i++) Step();
        }

        // ---- instantiate ----
        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = null;
            Hold(() =>
            {
                copy = CopyTree(source.transform, map).gameObject;
                foreach (var pair in map.ToList())
                    if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map, pair.Key.GetType().Assembly == typeof(Engine).Assembly);
                copy.name = source.name + "(Clone)";
                copy.transform.parentTransform = null;
                copy.transform.localPosition = position ?? source.transform.position;
                copy.transform.localRotation = rotation ?? source.transform.rotation;
                copy.transform.localScale = source.transform.lossyScale;
            });
            return map[original];
        }

        static Transform CopyTree(Transform source, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(source.gameObject.name);
            g.tag = source.gameObject.tag;
            g.layer = source.gameObject.layer;
            g.isActive = source.gameObject.isActive;
            map[source.gameObject] = g;
            map[source] = g.transform;
            g.transform.localPosition = source.localPosition;
            g.transform.localRotation = source.localRotation;
            g.transform.localScale = source.localScale;
            foreach (Component c in source.gameObject.components.Skip(1))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType());
                n.owner = g;
                g.components.Add(n);
                pending.Add(n);
                map[c] = n;
            }
            foreach (Transform child in source.children)
            {
                Transform copied = CopyTree(child, map);
                copied.parentTransform = g.transform;
                g.transform.children.Add(copied);
            }
            return g.transform;
        }

        static readonly object Keep = new object();

        /// <summary>The engine copies public (serialised) fields; the stand-in's own types copy all of theirs.</summary>
        static void CopyFields(object from, object to, Dictionary<Object, Object> map, bool allFields)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                if (t == typeof(Transform)) return;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || (!allFields && !f.IsPublic)) continue;
                    object value = CopyValue(f.GetValue(from), map, allFields);
                    if (value != Keep) f.SetValue(to, value);
                }
            }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map, bool allFields)
        {
            if (value == null || value is string || value.GetType().IsValueType) return value;
            Object o = value as Object;
            if (!ReferenceEquals(o, null)) { Object mapped; return map.TryGetValue(o, out mapped) ? mapped : o; }
            Type type = value.GetType();
            if (type.IsArray)
            {
                Array source = (Array)value;
                Array copy = Array.CreateInstance(type.GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++)
                {
                    object element = CopyValue(source.GetValue(i), map, allFields);
                    if (element != Keep) copy.SetValue(element, i);
                }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object element in (IList)value) { object e = CopyValue(element, map, allFields); if (e != Keep) copy.Add(e); }
                return copy;
            }
            if (type.IsSerializable && type.GetConstructor(Type.EmptyTypes) != null)
            {
                object copy = Activator.CreateInstance(type);
                CopyFields(value, copy, map, allFields && type.Assembly == typeof(Engine).Assembly);
                return copy;
            }
            return Keep;
        }
    }

    public static class Time
    {
        /// <summary>
        /// A writable field here that grows by a fixed 0.02 on each frame, whereas Unity's
        /// Time.time is read-only and advances by the real frame time.
        /// </summary>
        public static float time;
        internal static float levelLoadTime;
        /// <summary>
        /// Fixed at FrameStep here, unlike Unity, where deltaTime is the measured duration of the
        /// last frame.
        /// </summary>
        public static float deltaTime { get { return Engine.FrameStep; } }
        public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
    }

    public static class Application
    {
        public static int loadedLevel;
        internal static string loadedLevelName;
        /// <summary>
        /// Fixed to false here, while Unity gives true when the code runs in its web player.
        /// </summary>
        public static bool isWebPlayer { get { return false; } }
        public static string absoluteURL { get { return ""; } }
        public static void LoadLevel(string name) { Engine.RequestLevel(name); }
        public static void LoadLevel(int index) { Engine.RequestLevel(index); }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Output.WriteLine(message); }
        public static void LogError(object message) { Engine.Output.WriteLine("Error: " + message); }
        /// <summary>
        /// Draws nothing here, while Unity draws the ray in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 800 by 600 here, unlike Unity, which reports the actual screen or window size.
        /// </summary>
        public static int width { get { return 800; } }
        public static int height { get { return 600; } }
    }
}
