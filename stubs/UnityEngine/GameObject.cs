// Stand-in for the Unity engine: GameObject (active state, components, Find, messages)
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public sealed class GameObject : Object
{
    internal readonly List<Component> components = new List<Component>();
    internal bool activeSelfFlag = true;
    internal bool keepOnLoad, asset;
    Transform tf;
    /// <summary>
    /// Any string is accepted as a tag, unlike Unity, which throws when the tag is not defined in
    /// the project.
    /// </summary>
    public string tag = "Untagged";
    public int layer;

    public GameObject() : this("New Game Object") { }
    public GameObject(string name) : this(name, false, true) { }

    public GameObject(string name, params Type[] types) : this(name, types.Contains(typeof(RectTransform)), true)
    {
        foreach (var t in types)
            if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
    }

    internal GameObject(string name, bool rect, bool register)
    {
        this.name = name;
        tf = rect ? new RectTransform() : new Transform();
        Attach(tf);
        if (register) Host.Register(this);
    }

    public Transform transform => tf;
    public GameObject gameObject => this;
    public bool activeSelf => activeSelfFlag;

    public bool activeInHierarchy =>
        activeSelfFlag && !asset && !destroyed && (tf.parent == null || tf.parent.gameObject.activeInHierarchy);

    internal void Attach(Component c)
    {
        c.owner = this;
        components.Add(c);
    }

    // a plain Transform becomes a RectTransform when a UI component is added (see Host.cs)
    internal void MakeRect()
    {
        if (tf is RectTransform) return;
        var r = new RectTransform();
        r.owner = this;
        r.TakeOver(tf);
        components[components.IndexOf(tf)] = r;
        tf.destroyed = true;
        tf = r;
    }

    public void SetActive(bool value)
    {
        if (activeSelfFlag == value) return;
        var was = Subtree().Where(g => g.activeInHierarchy).ToList();
        activeSelfFlag = value;
        Host.ActiveChanged(was, Subtree());
    }

    // this object and its descendants, depth first
    internal List<GameObject> Subtree(List<GameObject> list = null)
    {
        list = list ?? new List<GameObject>();
        list.Add(this);
        foreach (var c in tf.children) c.gameObject.Subtree(list);
        return list;
    }

    // Awake (first time) and OnEnable for the behaviours of an object that became active in the hierarchy
    internal void Activated()
    {
        foreach (var mb in components.OfType<MonoBehaviour>().ToArray())
        {
            if (mb.destroyed || !activeInHierarchy) continue;
            if (!mb.awoken) { mb.awoken = true; mb.Message("Awake"); }
            if (mb.enabled && !mb.destroyed && activeInHierarchy) mb.Message("OnEnable");
        }
    }

    internal void Deactivated()
    {
        foreach (var mb in components.OfType<MonoBehaviour>().ToArray())
        {
            mb.StopAllCoroutines();
            if (mb.awoken && mb.enabled) mb.Message("OnDisable");
        }
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    public Component AddComponent(Type type)
    {
        if (typeof(Transform).IsAssignableFrom(type))
        {
            if (type == typeof(RectTransform)) MakeRect();
            return tf;
        }
        if (UIComponent(type)) MakeRect();
        var c = (Component)Activator.CreateInstance(type, true);
        Attach(c);
        Host.Added(c);
        if (c is MonoBehaviour mb && activeInHierarchy && !Host.Building)
        {
            mb.awoken = true;
            mb.Message("Awake");
            if (mb.enabled && activeInHierarchy && !mb.destroyed) mb.Message("OnEnable");
        }
        return c;
    }

    static bool UIComponent(Type t)
    {
        return typeof(UI.Graphic).IsAssignableFrom(t) || typeof(UI.Selectable).IsAssignableFrom(t) || t == typeof(Canvas);
    }

    public T GetComponent<T>()
    {
        foreach (var c in components)
            if (c is T t && !c.destroyed) return t;
        return default(T);
    }

    public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();

    public T[] GetComponentsInChildren<T>(bool includeInactive = false)
    {
        var list = new List<T>();
        if (includeInactive || activeInHierarchy) Collect(list, includeInactive);
        return list.ToArray();
    }

    void Collect<T>(List<T> list, bool all)
    {
        foreach (var c in components)
            if (c is T t && !c.destroyed) list.Add(t);
        foreach (var ch in tf.children)
            if (all || ch.gameObject.activeSelfFlag && !ch.gameObject.asset) ch.gameObject.Collect(list, all);
    }

    public void SendMessage(string method) => SendMessage(method, null);
    // to every script of an active object, enabled or not
    public void SendMessage(string method, object value)
    {
        if (activeInHierarchy)
            foreach (var mb in components.OfType<MonoBehaviour>().ToArray())
                if (!mb.destroyed) mb.Message(method, value);
    }

    public void BroadcastMessage(string method) => BroadcastMessage(method, null);
    public void BroadcastMessage(string method, object value)
    {
        foreach (var g in Subtree().ToArray()) g.SendMessage(method, value);
    }

    GameObject FindBelow(string first, string rest)
    {
        if (name == first)
        {
            var t = rest == null ? tf : tf.Find(rest);
            if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
        }
        foreach (var c in tf.children)
            if (c.gameObject.activeSelfFlag && c.gameObject.FindBelow(first, rest) is GameObject g) return g;
        return null;
    }

    // Unity's rules: "name" anywhere; "/root/child" from a root; "a/b" a path starting at any object; active only
    public static GameObject Find(string name)
    {
        if (name == null) return null;
        if (name.StartsWith("/"))
        {
            var parts = name.Substring(1).Split('/');
            foreach (var root in Host.Roots())
                if (root.name == parts[0])
                {
                    var t = parts.Length == 1 ? root.transform : root.transform.Find(string.Join("/", parts, 1, parts.Length - 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
            return null;
        }
        int slash = name.IndexOf('/');
        string first = slash < 0 ? name : name.Substring(0, slash), rest = slash < 0 ? null : name.Substring(slash + 1);
        foreach (var root in Host.Roots())
            if (root.activeSelfFlag && root.FindBelow(first, rest) is GameObject found) return found;
        return null;
    }
}
