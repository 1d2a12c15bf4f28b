// Stand-in for the Unity engine: the host API (scenes, resources, the loop, input, settings), Time and Debug
//
// Notes for the host (examples/Play, tests):
// - While a registered scene builder runs, AddComponent and SetActive do not call Awake/OnEnable; when the
//   builder returns, every object it made gets Awake then OnEnable (active ones, in creation order), as when
//   Unity loads a scene file. So set the Inspector values after AddComponent inside the builder.
//   Outside a builder, AddComponent runs Awake and OnEnable at once (when the object is active).
// - RectTransform: `new GameObject(name, typeof(RectTransform))` makes one, and adding a UI component
//   (Text, Image, Button, InputField, Canvas) or AddComponent<RectTransform>() turns the object's Transform
//   into a RectTransform; GetComponent<RectTransform>() returns the transform when it is one, else null.
// - Prefabs: a GameObject passed to RegisterResource leaves the world (see there). Awake of its scripts has
//   already run if it was made outside a builder while active, so make prefabs inside the scene builder, or
//   SetActive(false) before adding scripts and SetActive(true) after registering (silent for an asset).
// - Screen is 720 x 1280 (Screen.width/height settable); Camera maths: see Camera in Components.cs.
// - Random is seeded with 12345 at start and on Reset (Random.InitState changes it).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static List<GameObject> built;
        static string pendingScene;
        static bool inStep;
        static Action<string> output = Console.WriteLine;

        internal static long StepIndex { get; private set; }
        public static Action<string> Output { get => output; set => output = value ?? Console.WriteLine; }
        internal static void Print(string line) => output(line);

        public static void RegisterScene(string name, Action builder) => scenes[name] = builder;
        // a GameObject registered as a resource becomes a prefab asset: it leaves the world (no messages, not
        // found, not hit, kept across scene loads, inactive in the hierarchy) and Instantiate makes live copies
        public static void RegisterResource(string path, Object asset)
        {
            resources[path] = asset;
            if (!(asset is GameObject g) || g.asset) return;
            g.asset = true;
            roots.Remove(g);
            foreach (var s in g.Subtree())
            {
                built?.Remove(s);
                foreach (var mb in s.components.OfType<MonoBehaviour>()) behaviours.Remove(mb);
            }
        }

        internal static Object Resource(string path) => resources.TryGetValue(path, out var o) && o ? o : null;

        internal static List<GameObject> Roots() => roots;

        internal static void Register(GameObject g)
        {
            if (g.transform.parent == null && !roots.Contains(g)) roots.Add(g);
            foreach (var c in g.components) Added(c);
            if (built != null) built.Add(g);
        }

        internal static void Added(Component c) { if (c is MonoBehaviour mb) behaviours.Add(mb); }
        internal static bool Building => built != null;

        internal static void RootChanged(GameObject g, bool isRoot)
        {
            roots.Remove(g);
            if (isRoot && !g.destroyed) roots.Add(g);
        }

        // OnEnable/OnDisable for the objects whose activeInHierarchy changed
        internal static void ActiveChanged(List<GameObject> wasActive, IEnumerable<GameObject> subtree)
        {
            if (Building) return;
            foreach (var g in subtree.ToArray())
            {
                bool was = wasActive.Contains(g), now = g.activeInHierarchy;
                if (was && !now) g.Deactivated();
                else if (!was && now) g.Activated();
            }
        }

        internal static void QueueDestroy(Object obj, float delay) => destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject g)
            {
                if (g.activeInHierarchy)
                    foreach (var s in g.Subtree().Where(x => x.activeInHierarchy).ToArray()) s.Deactivated();
                foreach (var s in g.Subtree().ToArray())
                {
                    foreach (var mb in s.components.OfType<MonoBehaviour>().ToArray())
                        if (mb.awoken) mb.Message("OnDestroy");
                    foreach (var c in s.components) Forget(c);
                    s.destroyed = true;
                }
                if (g.transform.parentT != null) g.transform.parentT.children.Remove(g.transform);
                roots.Remove(g);
            }
            else if (obj is Transform)
                Debug.LogError("Destroying the transform component is not permitted; destroy the GameObject instead.");
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    mb.StopAllCoroutines();
                    if (mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy) mb.Message("OnDisable");
                    if (mb.awoken) mb.Message("OnDestroy");
                }
                c.gameObject.components.Remove(c);
                Forget(c);
            }
            else obj.destroyed = true;
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour mb) { behaviours.Remove(mb); mb.StopAllCoroutines(); }
        }

        internal static void LoadScene(string name)
        {
            if (inStep) { pendingScene = name; return; }
            if (!scenes.TryGetValue(name, out var builder))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered.");
                return;
            }
            foreach (var g in roots.ToArray())
                if (!g.keepOnLoad) DestroyNow(g);
            built = new List<GameObject>();
            try { builder(); }
            finally
            {
                var made = built;
                built = null;
                foreach (var g in made)
                    if (!g.destroyed && g.activeInHierarchy) g.Activated();
            }
        }

        static void EachBehaviour(string message, bool needStarted)
        {
            foreach (var mb in behaviours.ToArray())
                if (!mb.destroyed && mb.enabled && mb.awoken && (!needStarted || mb.started) && mb.gameObject.activeInHierarchy)
                    mb.Message(message);
        }

        public static void Step()
        {
            inStep = true;
            try
            {
                Input.BeginStep();
                foreach (var mb in behaviours.ToArray())
                    if (!mb.started && !mb.destroyed && mb.enabled && mb.awoken && mb.gameObject.activeInHierarchy)
                    {
                        mb.started = true;
                        mb.Message("Start");
                    }
                EachBehaviour("FixedUpdate", true);
                Physics.Step();
                EachBehaviour("Update", true);
                Coroutine.RunAll();
                foreach (var e in Input.TakeEvents())
                {
                    Event.current = e;
                    EachBehaviour("OnGUI", true);
                }
                foreach (var d in destroyQueue.ToArray())
                    if (d.Value <= Time.time + 1e-4f)
                    {
                        destroyQueue.Remove(d);
                        DestroyNow(d.Key);
                    }
            }
            finally
            {
                inStep = false;
                StepIndex++;
                Time.time = StepIndex * Time.deltaTime;
            }
            if (pendingScene != null)
            {
                var s = pendingScene;
                pendingScene = null;
                LoadScene(s);
            }
        }

        public static void Run(float seconds)
        {
            int n = (int)Math.Round(seconds / Time.deltaTime);
            for (int i = 0; i < n; i++) Step();
        }

        public static void PressKey(KeyCode key) => Input.pressed.Add(key);
        public static void SetTouches(params Touch[] touches) => Input.touches = touches ?? new Touch[0];
        public static void SetMouse(Vector3 position, bool held) => Input.SetMouse(position, held);

        public static void SetFocus(bool focus)
        {
            foreach (var mb in behaviours.ToArray())
                if (!mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy) mb.Message("OnApplicationFocus", focus);
        }

        public static string PrefsPath { get => PlayerPrefs.path; set => PlayerPrefs.Load(value); }
        public static string WebBase { get; set; }

        public static void Reset()
        {
            foreach (var g in roots.ToArray())
                foreach (var s in g.Subtree().ToArray())
                {
                    foreach (var c in s.components) c.destroyed = true;
                    s.destroyed = true;
                }
            foreach (var g in resources.Values.OfType<GameObject>())
                foreach (var s in g.Subtree()) s.destroyed = true;
            roots.Clear();
            behaviours.Clear();
            destroyQueue.Clear();
            Coroutine.running.Clear();
            scenes.Clear();
            resources.Clear();
            Input.Clear();
            Physics.Clear();
            pendingScene = null;
            built = null;
            StepIndex = 0;
            Time.time = 0;
            Random.InitState(12345);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime => 0.02f;
        public static float fixedDeltaTime => 0.02f;
        public static float realtimeSinceStartup => time;
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Print(message == null ? "Null" : message.ToString());
        public static void LogWarning(object message) => Log(message);
        public static void LogError(object message) => Log(message);
        public static void LogException(Exception e) => Log(e);
    }
}
