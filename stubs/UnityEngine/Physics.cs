// Stand-in for the Unity engine: Rigidbody, colliders as oriented boxes, Physics.Raycast and trigger events
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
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

        internal void WorldBounds(out Vector3 min, out Vector3 max)
        {
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            max = -min;
            var h = Size * 0.5f;
            for (int i = 0; i < 8; i++)
            {
                var p = transform.TransformPoint(Center + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z));
                min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
                max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
            }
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
                body.transform.position += body.velocity * Time.fixedDeltaTime;
            }
            var all = Colliders().ToArray();
            var bounds = all.Select(c => { c.WorldBounds(out var min, out var max); return Tuple.Create(min, max); }).ToArray();
            var now = new HashSet<Tuple<Collider, Collider>>();
            var entered = new List<Tuple<Collider, Collider>>();
            for (int i = 0; i < all.Length; i++)
            {
                var body = all[i].attachedRigidbody;
                if (body == null) continue;
                for (int j = 0; j < all.Length; j++)
                {
                    if (i == j || !(all[i].isTrigger || all[j].isTrigger) || all[j].attachedRigidbody == body) continue;
                    Vector3 a0 = bounds[i].Item1, a1 = bounds[i].Item2, b0 = bounds[j].Item1, b1 = bounds[j].Item2;
                    if (a1.x < b0.x || b1.x < a0.x || a1.y < b0.y || b1.y < a0.y || a1.z < b0.z || b1.z < a0.z) continue;
                    var pair = i < j || all[j].attachedRigidbody == null ? Tuple.Create(all[i], all[j]) : Tuple.Create(all[j], all[i]);
                    if (now.Add(pair) && !touching.Contains(pair)) entered.Add(pair);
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
}
