// Stand-in for the Unity engine: Rigidbody, colliders as oriented boxes, Physics.Raycast and trigger events
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine;

public class Rigidbody : Component
{
    public Vector3 velocity;
    public bool isKinematic;
    public bool useGravity = true;
}

public class Collider : Component
{
    public bool enabled = true;
    public bool isTrigger;
    internal virtual Vector3 Center => Vector3.zero;
    internal virtual Vector3 Size => Vector3.one;

    public Rigidbody attachedRigidbody
    {
        get
        {
            for (var t = transform; t != null; t = t.parent)
                if (t.GetComponent<Rigidbody>() is Rigidbody r) return r;
            return null;
        }
    }

    // world AABB of the box: its centre and the three half axes in world space
    internal Tuple<Vector3, Vector3> WorldBounds()
    {
        var h = Size * 0.5f;
        var c = transform.TransformPoint(Center);
        var ax = transform.TransformPoint(Center + new Vector3(h.x, 0, 0)) - c;
        var ay = transform.TransformPoint(Center + new Vector3(0, h.y, 0)) - c;
        var az = transform.TransformPoint(Center + new Vector3(0, 0, h.z)) - c;
        var e = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x), Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y),
            Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
        return Tuple.Create(c - e, c + e);
    }
}

public class BoxCollider : Collider
{
    public Vector3 center;
    public Vector3 size = Vector3.one;
    internal override Vector3 Center => center;
    internal override Vector3 Size => size;
}

// placeholder art has no mesh: a unit box centred on the transform
public class MeshCollider : Collider { }

public struct RaycastHit
{
    public Collider collider { get; internal set; }
    public Vector3 point { get; internal set; }
    public float distance { get; internal set; }
    public Transform transform => collider == null ? null : collider.transform;
}

public static class Physics
{
    static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
    static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

    static IEnumerable<Collider> Colliders()
    {
        return Host.Roots().ToArray().SelectMany(r => r.GetComponentsInChildren<Collider>()).Where(c => c.enabled);
    }

    // a ray that starts inside a box does not hit it, as in Unity
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
    {
        hitInfo = default(RaycastHit);
        var dir = direction.normalized;
        float best = float.MaxValue;
        foreach (var c in Colliders())
        {
            var s = c.transform.lossyScale;
            if (s.x == 0 || s.y == 0 || s.z == 0) continue;
            var o = c.transform.InverseTransformPoint(origin) - c.Center;
            var d = c.transform.InverseTransformPoint(origin + dir) - c.Center - o;
            var h = c.Size * 0.5f;
            float tmin = float.MinValue, tmax = float.MaxValue;
            if (!Slab(o.x, d.x, h.x, ref tmin, ref tmax) || !Slab(o.y, d.y, h.y, ref tmin, ref tmax) || !Slab(o.z, d.z, h.z, ref tmin, ref tmax))
                continue;
            if (tmin < 0 || tmin > maxDistance || tmin >= best) continue;
            best = tmin;
            hitInfo = new RaycastHit { collider = c, distance = tmin, point = origin + dir * tmin };
        }
        return hitInfo.collider != null;
    }

    static bool Slab(float o, float d, float h, ref float tmin, ref float tmax)
    {
        if (Math.Abs(d) < 1e-9f) return o >= -h && o <= h;
        float t1 = (-h - o) / d, t2 = (h - o) / d;
        tmin = Math.Max(tmin, Math.Min(t1, t2));
        tmax = Math.Min(tmax, Math.Max(t1, t2));
        return tmin <= tmax;
    }

    internal static void Step()
    {
        foreach (var body in Host.Roots().ToArray().SelectMany(r => r.GetComponentsInChildren<Rigidbody>()))
        {
            if (body.isKinematic) continue;
            if (body.useGravity) body.velocity += gravity * Time.fixedDeltaTime;
            // Bodies only fall and move here, with no collision response, so non-trigger colliders
            // do not stop them. Overlaps are checked only when a trigger is involved, and only
            // OnTriggerEnter is sent. Unity also resolves contacts and sends OnTriggerStay and
            // OnTriggerExit.
            body.transform.position += body.velocity * Time.fixedDeltaTime;
        }
        var all = Colliders().ToArray();
        var bodies = all.Select(c => c.attachedRigidbody).ToArray();
        var bounds = new Tuple<Vector3, Vector3>[all.Length];
        var now = new HashSet<Tuple<Collider, Collider>>();
        var entered = new List<Tuple<Collider, Collider>>();
        for (int i = 0; i < all.Length; i++)
        {
            if (bodies[i] == null) continue;
            for (int j = 0; j < all.Length; j++)
            {
                if (!(all[i].isTrigger || all[j].isTrigger) || bodies[j] == bodies[i]) continue;
                var a = bounds[i] = bounds[i] ?? all[i].WorldBounds();
                var b = bounds[j] = bounds[j] ?? all[j].WorldBounds();
                // Overlap is tested on world axis-aligned boxes that enclose each rotated box, so
                // a rotated collider can report a trigger contact earlier than Unity, which tests
                // the actual shapes.
                if (a.Item2.x < b.Item1.x || b.Item2.x < a.Item1.x || a.Item2.y < b.Item1.y || b.Item2.y < a.Item1.y ||
                    a.Item2.z < b.Item1.z || b.Item2.z < a.Item1.z) continue;
                // the key's order is arbitrary, the messages go first to the rigidbody's collider
                bool order = RuntimeHelpers.GetHashCode(all[i]) <= RuntimeHelpers.GetHashCode(all[j]);
                var pair = order ? Tuple.Create(all[i], all[j]) : Tuple.Create(all[j], all[i]);
                if (now.Add(pair) && !touching.Contains(pair)) entered.Add(Tuple.Create(all[i], all[j]));
            }
        }
        touching = now;
        foreach (var p in entered)
        {
            Send(p.Item1, p.Item2);
            Send(p.Item2, p.Item1);
        }
    }

    // trigger messages reach disabled scripts too, as in Unity
    static void Send(Collider to, Collider other)
    {
        if (!to || !other || !to.gameObject.activeInHierarchy) return;
        foreach (var mb in to.GetComponents<MonoBehaviour>())
            if (mb && mb.awoken) mb.Message("OnTriggerEnter", other);
    }

    internal static void Clear() => touching.Clear();
}
