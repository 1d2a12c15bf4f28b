// Stand-in for the Unity engine: Transform and RectTransform (hierarchy, local/world pose, rotations)
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public enum Space { World, Self }

public class Transform : Component, IEnumerable
{
    [NonSerialized] internal Transform parentT;
    [NonSerialized] internal List<Transform> children = new List<Transform>();
    Vector3 localPos;
    Quaternion localRot = Quaternion.identity;
    Vector3 scale = Vector3.one;

    public override Transform transform => this;
    public Transform parent { get => parentT; set => SetParent(value); }
    public Transform root => parentT == null ? this : parentT.root;
    public int childCount => children.Count;
    public Transform GetChild(int index) => children[index];
    public int GetSiblingIndex() => parentT == null ? Host.Roots().IndexOf(gameObject) : parentT.children.IndexOf(this);
    /// <summary>
    /// Iteration runs over a snapshot of the children, so reparenting children inside a foreach
    /// visits each one once. In Unity the enumerator reads the live child list by index, so the
    /// same loop can skip children.
    /// </summary>
    public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

    public Vector3 localPosition { get => localPos; set => localPos = value; }
    public Quaternion localRotation { get => localRot; set => localRot = value; }
    public Vector3 localScale { get => scale; set => scale = value; }
    public Vector3 localEulerAngles { get => localRot.eulerAngles; set => localRot = Quaternion.Euler(value); }
    public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

    public Vector3 position
    {
        get { return parentT == null ? localPos : parentT.TransformPoint(localPos); }
        set { localPos = parentT == null ? value : parentT.InverseTransformPoint(value); }
    }

    public Quaternion rotation
    {
        get { return parentT == null ? localRot : parentT.rotation * localRot; }
        set { localRot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
    }

    /// <summary>
    /// The scales are multiplied axis by axis and the parents' rotations are ignored. Unity derives
    /// lossyScale from the world matrix, so the two differ under a rotated parent with non-uniform
    /// scale.
    /// </summary>
    public Vector3 lossyScale => parentT == null ? scale : Vector3.Scale(parentT.lossyScale, scale);

    public Matrix4x4 localToWorldMatrix
    {
        get
        {
            var m = Matrix4x4.TRS(localPos, localRot, scale);
            return parentT == null ? m : parentT.localToWorldMatrix * m;
        }
    }

    /// <summary>
    /// TransformPoint and InverseTransformPoint are internal in this stub, so scripts cannot call
    /// them, unlike Unity, where both are public.
    /// </summary>
    internal Vector3 TransformPoint(Vector3 p)
    {
        var q = localPos + localRot * Vector3.Scale(scale, p);
        return parentT == null ? q : parentT.TransformPoint(q);
    }

    internal Vector3 InverseTransformPoint(Vector3 p)
    {
        var q = parentT == null ? p : parentT.InverseTransformPoint(p);
        var r = Quaternion.Inverse(localRot) * (q - localPos);
        return new Vector3(Div(r.x, scale.x), Div(r.y, scale.y), Div(r.z, scale.z));
    }

    static float Div(float a, float b) => b == 0 ? 0 : a / b;

    public void Rotate(Vector3 eulers) => Rotate(eulers, Space.Self);
    public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z), Space.Self);
    public void Rotate(Vector3 eulers, Space relativeTo) => Turn(Quaternion.Euler(eulers), relativeTo);
    public void Rotate(Vector3 axis, float angle) => Rotate(axis, angle, Space.Self);
    public void Rotate(Vector3 axis, float angle, Space relativeTo) => Turn(Quaternion.AngleAxis(angle, axis), relativeTo);

    void Turn(Quaternion q, Space relativeTo)
    {
        if (relativeTo == Space.Self) localRot = localRot * q;
        else rotation = q * rotation;
    }

    public void RotateAround(Vector3 point, Vector3 axis, float angle)
    {
        var q = Quaternion.AngleAxis(angle, axis);
        position = point + q * (position - point);
        rotation = q * rotation;
    }

    public void SetParent(Transform p) => SetParent(p, true);

    public void SetParent(Transform p, bool worldPositionStays)
    {
        if (p == parentT) return;
        for (var t = p; t != null; t = t.parentT)
            if (t == this) throw new InvalidOperationException("Cannot make a transform a child of itself");
        var was = gameObject.Subtree().Where(g => g.activeInHierarchy).ToList();
        Vector3 pos = position, lossy = lossyScale;
        Quaternion rot = rotation;
        AttachTo(p);
        if (worldPositionStays)
        {
            position = pos;
            rotation = rot;
            var ps = p == null ? Vector3.one : p.lossyScale;
            scale = new Vector3(Div(lossy.x, ps.x), Div(lossy.y, ps.y), Div(lossy.z, ps.z));
        }
        Host.ActiveChanged(was, gameObject.Subtree());
    }

    internal void AttachTo(Transform p)
    {
        if (parentT != null) parentT.children.Remove(this);
        parentT = p;
        if (p != null) p.children.Add(this);
        Host.RootChanged(gameObject, p == null);
    }

    // relative path of child names, inactive children included
    public Transform Find(string path)
    {
        var t = this;
        foreach (var part in path.Split('/'))
        {
            t = t.children.FirstOrDefault(c => c.name == part);
            if (t == null) return null;
        }
        return t;
    }

    // "/Canvas/Game/CurrentS/CurrentScore"
    internal string Path() => (parentT == null ? "" : parentT.Path()) + "/" + name;

    internal void CopyPose(Transform src)
    {
        localPos = src.localPos;
        localRot = src.localRot;
        scale = src.scale;
        if (this is RectTransform r && src is RectTransform s) r.sizeDelta = s.sizeDelta;
    }

    internal void TakeOver(Transform old)
    {
        CopyPose(old);
        parentT = old.parentT;
        if (parentT != null) parentT.children[parentT.children.IndexOf(old)] = this;
        children = old.children;
        foreach (var c in children) c.parentT = this;
    }
}

public class RectTransform : Transform
{
    public Vector2 sizeDelta = new Vector2(100, 100);
}
