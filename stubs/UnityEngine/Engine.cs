// Stand-in for the Unity engine's player loop: it holds the scene's objects, calls Awake, Start,
// FixedUpdate, Update and OnTriggerEnter, runs coroutines, loads scenes and prints what a device
// would show or play. Not part of Unity's API; the player in player/ and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// FixedUpdate runs once per Step at this same step, so physics follows frames one to one,
        /// unlike Unity's separate fixed timestep of 0.02 s by default.
        /// </summary>
        public const float FrameTime = 1f / 60f;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<GameObject> toDestroy = new List<GameObject>();
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> messages = new Dictionary<(Type, string, int), MethodInfo>();
        static bool building;
        static AsyncOperation loading;
        static string loadingScene;

        /// <summary>Builders of the scenes that SceneManager can load, by scene name.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        /// <summary>Every device line printed since the last Reset.</summary>
        public static readonly List<string> Printed = new List<string>();
        public static Action<string> Output = Console.WriteLine;
        public static int Frame { get; private set; }
        public static string ActiveScene { get; private set; }
        internal static int touchFrame = -1;
        internal static GameObject pointerTarget;

        public static void Print(string line)
        {
            Printed.Add(line);
            Output?.Invoke(line);
        }

        /// <summary>A fresh start of the app: no objects, time zero, PlayerPrefs read again from their file, the SDK stand-ins unconnected.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects) MarkDestroyed(g);
            objects.Clear();
            routines.Clear();
            toDestroy.Clear();
            touching.Clear();
            Printed.Clear();
            loading = null;
            Frame = 0;
            touchFrame = -1;
            Time.time = 0;
            PlayerPrefs.Load();
            TapjoyUnity.Tapjoy.Reset();
            Facebook.Unity.FB.Reset();
        }

        public static void LoadScene(string name)
        {
            foreach (GameObject g in objects.Where(g => !g.transform.root.gameObject.keepOnLoad).ToList()) MarkDestroyed(g);
            objects.RemoveAll(g => g.destroyed);
            routines.RemoveAll(r => r.owner.destroyed);
            ActiveScene = name;
            building = true;
            int first = objects.Count;
            try { Scenes[name](); }
            finally { building = false; }
            foreach (GameObject g in objects.Skip(first).ToList()) Activated(g);
        }

        /// <summary>Marks a built object and its children as a prefab asset: kept out of the scene, only copied by Instantiate.</summary>
        public static void MakeAsset(GameObject prefab)
        {
            prefab.isAsset = true;
            objects.Remove(prefab);
            foreach (Transform child in prefab.transform) MakeAsset(child.gameObject);
        }

        /// <summary>A touch for the next frame; target is the UI object under it, or null for the play field.</summary>
        public static void Touch(GameObject target)
        {
            touchFrame = Frame + 1;
            pointerTarget = target;
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames; i++) Step();
        }

        public static void Step()
        {
            Frame++;
            Time.time = Frame * FrameTime;
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started).ToList())
            {
                if (!Live(b)) continue;
                b.started = true;
                Send(b, "Start");
            }
            foreach (MonoBehaviour b in Behaviours().ToList()) if (Live(b) && b.started) Send(b, "FixedUpdate");
            // Only OnTriggerEnter is sent between FixedUpdate and Update; there is no
            // OnTriggerStay, OnTriggerExit or collision message as Unity has.
            Triggers();
            foreach (MonoBehaviour b in Behaviours().ToList()) if (Live(b) && b.started) Send(b, "Update");
            foreach (Coroutine r in routines.ToList())
            {
                if (r.done || r.lastFrame == Frame || Time.time + 1e-4 < r.resumeAt) continue;
                if (!r.owner.gameObject.activeInHierarchy) { r.done = true; continue; }
                Advance(r);
            }
            routines.RemoveAll(r => r.done);
            foreach (GameObject g in toDestroy.ToList()) MarkDestroyed(g);
            toDestroy.Clear();
            objects.RemoveAll(g => g.destroyed);
            if (loading != null)
            {
                // Loading takes four Steps at 0.25 each, whatever the scene, and the old scene's
                // objects keep running until the fourth one, when LoadScene swaps them.
                loading.progress = Math.Min(1f, loading.progress + 0.25f);
                if (loading.progress >= 1f)
                {
                    AsyncOperation done = loading;
                    loading = null;
                    LoadScene(loadingScene);
                    done.isDone = true;
                }
            }
        }

        internal static AsyncOperation LoadAsync(string name)
        {
            loadingScene = name;
            loading = new AsyncOperation();
            return loading;
        }

        public static IEnumerable<GameObject> ActiveObjects() => objects.Where(g => g.activeInHierarchy);

        static IEnumerable<MonoBehaviour> Behaviours() => ActiveObjects().SelectMany(g => g.components).OfType<MonoBehaviour>();

        static bool Live(MonoBehaviour b) => b.enabled && b.gameObject.activeInHierarchy;

        internal static void Register(GameObject g) => objects.Add(g);

        internal static void Added(Component c)
        {
            if (!building && c is MonoBehaviour b && c.gameObject.activeInHierarchy) Awake(b);
        }

        /// <summary>Awake for each component that became active in the hierarchy for the first time.</summary>
        internal static void Activated(GameObject g)
        {
            if (building || !g.activeInHierarchy) return;
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) if (!b.awoken) Awake(b);
            foreach (Transform child in g.transform.children.ToList()) Activated(child.gameObject);
        }

        static void Awake(MonoBehaviour b)
        {
            b.awoken = true;
            Send(b, "Awake");
        }

        internal static void Deactivated(GameObject g)
        {
            foreach (Coroutine r in routines)
                if (!r.owner.gameObject.activeInHierarchy) r.done = true;
        }

        internal static void DestroyAtFrameEnd(Object obj)
        {
            GameObject g = obj as GameObject ?? (obj as Component)?.gameObject;
            if (g != null) toDestroy.Add(g);
        }

        static void MarkDestroyed(GameObject g)
        {
            g.destroyed = true;
            foreach (Component c in g.components) c.destroyed = true;
            foreach (Transform child in g.transform.children) MarkDestroyed(child.gameObject);
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + owner.gameObject.name + "' is inactive!");
                return null;
            }
            var r = new Coroutine { owner = owner, routine = routine, lastFrame = Frame };
            routines.Add(r);
            Advance(r);
            return r;
        }

        static void Advance(Coroutine r)
        {
            r.lastFrame = Frame;
            if (!r.routine.MoveNext()) { r.done = true; return; }
            // Any yield other than WaitForSeconds, including a nested coroutine or
            // WaitForEndOfFrame, resumes on the next frame; Unity would wait for the nested
            // coroutine to finish or for the end of the frame.
            float wait = r.routine.Current is WaitForSeconds w ? w.seconds : 0f;
            r.resumeAt = Time.time + wait;
        }

        internal static MethodInfo Message(Type type, string name, int parameters)
        {
            if (messages.TryGetValue((type, name, parameters), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == parameters);
            messages[(type, name, parameters)] = m;
            return m;
        }

        static void Send(MonoBehaviour b, string name, params object[] args)
        {
            MethodInfo m = Message(b.GetType(), name, args.Length);
            if (m == null) return;
            try { m.Invoke(b, args.Length == 0 ? null : args); }
            catch (TargetInvocationException e)
            {
                // As in Unity, an exception in one script is logged and the frame goes on.
                Print("Exception in " + b.GetType().Name + "." + name + ": " + e.InnerException);
            }
        }

        /// <summary>OnTriggerEnter to both objects when two enabled colliders begin to overlap.</summary>
        static void Triggers()
        {
            // Every enabled collider counts, with no check of isTrigger or of a Rigidbody on
            // either side, both of which Unity needs before it sends trigger messages.
            List<(Collider c, Vector3 min, Vector3 max)> boxes = ActiveObjects().SelectMany(g => g.components).OfType<Collider>()
                .Where(c => c.enabled).Select(c => (c, c.Min, c.Max)).OrderBy(x => x.Item2.x).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count && boxes[j].min.x <= boxes[i].max.x; j++)
                {
                    var (a, b) = (boxes[i], boxes[j]);
                    if (a.c.gameObject == b.c.gameObject) continue;
                    if (a.min.y > b.max.y || b.min.y > a.max.y || a.min.z > b.max.z || b.min.z > a.max.z) continue;
                    var pair = a.c.GetHashCode() < b.c.GetHashCode() ? (a.c, b.c) : (b.c, a.c);
                    now.Add(pair);
                }
            foreach (var (a, b) in now.Where(p => !touching.Contains(p)).ToList())
            {
                foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(m, "OnTriggerEnter", b);
                foreach (MonoBehaviour m in b.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(m, "OnTriggerEnter", a);
            }
            touching.Clear();
            touching.UnionWith(now);
        }

        /// <summary>Each UI Text and TextMesh on an active object, with its object's name.</summary>
        public static IEnumerable<(GameObject owner, string text)> ScreenTexts() =>
            ActiveObjects().SelectMany(g => g.components).Select(c => (c.gameObject, (c as UI.Text)?.text ?? (c as TextMesh)?.text))
                .Where(x => x.Item2 != null);
    }

    public class AsyncOperation
    {
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }
}
