// Stand-in for the Unity engine: the host API (scenes, resources, the loop, input, settings), Time and Debug
//
// Notes for the host (examples/Play, tests):
// - Inside a scene builder, AddComponent and SetActive send no messages; when it returns, every object it made
//   gets Awake and OnEnable (active ones, in creation order), as a loaded scene file does: set Inspector values
//   right after AddComponent. Outside a builder, AddComponent sends Awake and OnEnable at once (active objects).
// - RectTransform: new GameObject(name, typeof(RectTransform)) makes one; adding Text, Image, Button, InputField,
//   Canvas or RectTransform turns a plain Transform into one (a reference to the old Transform is then stale).
//   GetComponent<RectTransform>() returns the transform when it is one, else null.
// - A GameObject given to RegisterResource becomes a prefab asset (see there); a prefab made active outside a
//   builder has had Awake already, so keep prefabs under an inactive root or make them inside the builder.
// - OnGUI runs only for queued mouse events (Event.current.mousePosition has y down from the screen top).
// - Screen is 720 x 1280 (settable); Camera maths: see Camera. Random is seeded 12345, again on Reset.
// - Materials: new Material { name = "..." }; renderer.material makes the renderer its own copy ("X (Instance)")
//   as Unity does, sharedMaterial does not.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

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
    internal static bool InStep => inStep;
    static Action<string> output = Console.WriteLine;

    internal static long StepIndex { get; private set; }
    public static Action<string> Output { get => output; set => output = value ?? Console.WriteLine; }
    internal static void Print(string line) => output(line);

    // the screen: each change of a text to a different value is one line, "<path>: <text>"
    internal static void ShowText(Component owner, ref string field, string value)
    {
        if (field == value) return;
        field = value;
        Print(owner.transform.Path() + ": " + value);
    }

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
            Debug.LogError("Destroying the transform component is not permitted.");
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

    // to the enabled scripts of active objects: Start to those not started yet, updates to the started ones
    static void EachBehaviour(string message, object arg = null)
    {
        bool start = message == "Start", any = message == "OnApplicationFocus";
        foreach (var mb in behaviours.ToArray())
            if (!mb.destroyed && mb.enabled && mb.awoken && (any || mb.started != start) && mb.gameObject.activeInHierarchy)
            {
                mb.started |= start;
                mb.Message(message, arg);
            }
    }

    public static void Step()
    {
        inStep = true;
        try
        {
            Input.BeginStep();
            EachBehaviour("Start");
            EachBehaviour("FixedUpdate");
            Physics.Step();
            EachBehaviour("Update");
            Coroutine.RunAll();
            foreach (var e in Input.TakeEvents())
            {
                Event.current = e;
                EachBehaviour("OnGUI");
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

    public static void SetFocus(bool focus) => EachBehaviour("OnApplicationFocus", focus);

    public static string PrefsPath { get => PlayerPrefs.path; set => PlayerPrefs.Load(value); }
    public static string WebBase { get; set; }

    public static void Reset()
    {
        foreach (var g in roots.Concat(resources.Values.OfType<GameObject>()).ToArray())
            foreach (var s in g.Subtree())
            {
                foreach (var c in s.components) c.destroyed = true;
                s.destroyed = true;
            }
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
