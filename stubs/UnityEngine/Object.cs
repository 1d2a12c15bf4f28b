// Stand-in for the Unity engine: Object (Unity's null rule, Destroy, Instantiate), Component, Behaviour, attributes
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    [NonSerialized] internal bool destroyed;
    [NonSerialized] string objectName;

    public virtual string name { get => objectName; set => objectName = value; }

    public static bool operator ==(Object a, Object b)
    {
        bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
        if (an || bn) return an && bn;
        return ReferenceEquals(a, b);
    }

    public static bool operator !=(Object a, Object b) => !(a == b);
    public static implicit operator bool(Object o) => (object)o != null && !o.destroyed;
    public override bool Equals(object o) => ReferenceEquals(this, o) || o == null && destroyed;
    public override int GetHashCode() => base.GetHashCode();
    public override string ToString() => name + " (" + GetType().FullName + ")";

    public static void Destroy(Object obj) => Destroy(obj, 0f);
    public static void Destroy(Object obj, float t) { if (obj) Host.QueueDestroy(obj, t); }
    public static void DestroyImmediate(Object obj) { if (obj) Host.DestroyNow(obj); }
    public static void DontDestroyOnLoad(Object obj)
    {
        var go = obj is Component c ? c.gameObject : obj as GameObject;
        // A child object marks its whole root as kept here, unlike Unity, where DontDestroyOnLoad
        // only works on root objects and warns when given one that has a parent.
        if (go) go.transform.root.gameObject.keepOnLoad = true;
    }

    public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original);
    public static Object Instantiate(Object original) => Cloner.Clone(original);
}

// Instantiate: copies the hierarchy, the components and their serialized fields, remapping references into the copy
static class Cloner
{
    // the copy is a root at the original's world position and rotation
    public static Object Clone(Object original)
    {
        if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
        var go = original as GameObject ?? (original as Component)?.gameObject;
        if (go == null)
        {
            var copy = (Object)Activator.CreateInstance(original.GetType(), true);
            CopyFields(original, copy, null);
            copy.name = original.name + "(Clone)";
            return copy;
        }
        var map = new Dictionary<Object, Object>();
        var made = new List<GameObject>();
        var root = CopyTree(go, map, made);
        root.name = go.name + "(Clone)";
        foreach (var kv in map)
            if (kv.Key is Component src && !(src is Transform)) CopyFields(src, kv.Value, map);
            else if (kv.Key is Transform t) ((Transform)kv.Value).CopyPose(t);
        root.transform.localPosition = go.transform.position;
        root.transform.localRotation = go.transform.rotation;
        foreach (var g in made) Host.Register(g);
        foreach (var g in made)
            if (g.activeInHierarchy && !Host.Building) g.Activated();
        return map[original];
    }

    static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map, List<GameObject> made)
    {
        var dst = new GameObject(src.name, src.transform is RectTransform, false);
        dst.tag = src.tag;
        dst.layer = src.layer;
        dst.activeSelfFlag = src.activeSelfFlag;
        made.Add(dst);
        map[src] = dst;
        map[src.transform] = dst.transform;
        foreach (var c in src.components)
        {
            if (c is Transform) continue;
            var copy = (Component)Activator.CreateInstance(c.GetType(), true);
            dst.Attach(copy);
            map[c] = copy;
        }
        foreach (Transform child in src.transform)
            CopyTree(child.gameObject, map, made).transform.AttachTo(dst.transform);
        return dst;
    }

    internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
    {
        for (var t = src.GetType(); t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
        {
            bool engine = t.Assembly == typeof(Object).Assembly;
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (f.IsNotSerialized || f.IsLiteral) continue;
                if (!engine && (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true) || f.IsInitOnly || !Serialized(f.FieldType))) continue;
                f.SetValue(dst, CopyValue(f.GetValue(src), map));
            }
        }
    }

    // the field types Unity serializes in scripts
    static bool Serialized(Type t)
    {
        if (t.IsArray) return Serialized(t.GetElementType());
        if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serialized(t.GetGenericArguments()[0]);
        // Any struct passes here, unlike Unity, which serializes a script's own struct only when
        // it is marked [Serializable].
        if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
        return t.IsSerializable && !t.IsGenericType && !typeof(Delegate).IsAssignableFrom(t) && !typeof(IEnumerable).IsAssignableFrom(t);
    }

    static object CopyValue(object v, Dictionary<Object, Object> map)
    {
        if (v is Object o) return map != null && map.TryGetValue(o, out var m) ? m : o;
        if (v is Array a)
        {
            var r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
            for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map), i);
            return r;
        }
        var type = v?.GetType();
        if (v is IList l && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
        {
            var r = (IList)Activator.CreateInstance(type);
            foreach (var e in l) r.Add(CopyValue(e, map));
            return r;
        }
        if (type != null && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            return Activator.CreateInstance(type, v);
        if (v is Events.UnityEvent ev) return ev.Copy();
        // An instance of a serializable class, including one inside a copied list or array, is
        // returned as the same reference, so the clone shares it with the original. Unity instead
        // serializes such fields by value, so the clone gets its own copy.
        return v;
    }
}

public class Component : Object
{
    [NonSerialized] internal GameObject owner;

    public GameObject gameObject => owner;
    public virtual Transform transform => owner.transform;
    public override string name { get => owner.name; set => owner.name = value; }
    public string tag { get => owner.tag; set => owner.tag = value; }
    public T GetComponent<T>() => owner.GetComponent<T>();
    public T[] GetComponents<T>() => owner.GetComponents<T>();
    public T[] GetComponentsInChildren<T>() => owner.GetComponentsInChildren<T>();
    public void SendMessage(string method) => owner.SendMessage(method);
    public void BroadcastMessage(string method) => owner.BroadcastMessage(method);
}

public class Behaviour : Component
{
    bool isEnabled = true;

    public bool enabled
    {
        get { return isEnabled; }
        set
        {
            if (isEnabled == value) return;
            isEnabled = value;
            if (this is MonoBehaviour mb && owner != null && owner.activeInHierarchy && mb.awoken)
                mb.Message(value ? "OnEnable" : "OnDisable");
        }
    }
}

[AttributeUsage(AttributeTargets.Field)]
public sealed class SerializeField : Attribute { }

[AttributeUsage(AttributeTargets.Field)]
public sealed class HideInInspector : Attribute { }
