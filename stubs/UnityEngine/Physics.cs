// Engine stand-in: Physics queries (ray and sphere casts) against live colliders, and trigger events found by overlap each fixed step.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>
        /// Trigger colliders are hit too. Unlike Unity, there is no queryTriggerInteraction
        /// argument, and Physics.queriesHitTriggers is not read, so nothing can turn that off.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) =>
            SphereCast(origin, 0f, direction, out hitInfo, maxDistance, layerMask);

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            bool any = false;
            foreach (RaycastHit h in SphereCastAll(origin, radius, direction, maxDistance, layerMask))
                if (!any || h.distance < hitInfo.distance) { hitInfo = h; any = true; }
            return any;
        }

        // Colliders the sphere already touches at the origin are not hit, as in Unity.
        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance, int layerMask)
        {
            var hits = new List<RaycastHit>();
            Vector3 d = direction.normalized;
            if (d == Vector3.zero) return hits.ToArray();
            foreach (Collider c in LiveColliders())
            {
                if ((layerMask & 1 << c.gameObject.layer) == 0) continue;
                Shape s = c.WorldShape();
                float t = 0f, f = s.Distance(origin) - radius;
                if (f <= 0f) continue;
                for (int i = 0; i < 200 && t <= maxDistance; i++, t += f)
                {
                    Vector3 p = origin + d * t;
                    f = s.Distance(p) - radius;
                    if (f > 1e-4f) continue;
                    Vector3 cp = s.Closest(p), n = (p - cp).normalized;
                    if (n == Vector3.zero) n = -d;
                    hits.Add(new RaycastHit { point = cp + n * s.r, normal = n, distance = t, collider = c });
                    break;
                }
            }
            return hits.ToArray();
        }

        static List<Collider> LiveColliders()
        {
            var list = new List<Collider>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>()) if (c.Live) list.Add(c);
            return list;
        }

        // Called by the engine loop after each fixed step's FixedUpdate calls (trigger enter/stay/exit).
        // Pairs need a trigger on one side, and are not formed within one object or one rigidbody.
        // A pair whose collider was disabled, deactivated or destroyed ends without OnTriggerExit, as in Unity.
        internal static void Simulate(float dt)
        {
            List<Collider> live = LiveColliders();
            var shapes = new Shape[live.Count];
            var bodies = new Rigidbody[live.Count];
            for (int i = 0; i < live.Count; i++) { shapes[i] = live[i].WorldShape(); bodies[i] = live[i].attachedRigidbody; }
            var now = new HashSet<(Collider, Collider)>();
            var events = new List<(string, Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i], b = live[j];
                    // Unlike Unity, a pair forms here with no Rigidbody on either collider, and
                    // the layer collision matrix is not consulted. Unity sends trigger messages
                    // only when at least one of the two has a Rigidbody, and skips pairs whose
                    // layers are set to ignore each other.
                    if (!a.isTrigger && !b.isTrigger || a.gameObject == b.gameObject || bodies[i] != null && bodies[i] == bodies[j]) continue;
                    if (!Overlaps(shapes[i], shapes[j])) continue;
                    var pair = touching.Contains((b, a)) ? (b, a) : (a, b);
                    now.Add(pair);
                    events.Add((touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter", pair.Item1, pair.Item2));
                }
            foreach (var pair in touching)
                if (!now.Contains(pair) && pair.Item1.Live && pair.Item2.Live) events.Add(("OnTriggerExit", pair.Item1, pair.Item2));
            touching = now;
            foreach (var (message, a, b) in events) { Send(a, message, b); Send(b, message, a); }
        }

        static void Send(Collider c, string message, Collider other)
        {
            if (c == null) return;
            Rigidbody rb = c.attachedRigidbody;
            MonoBehaviour.SendToScripts(c.gameObject, message, other);
            if (rb != null && rb.gameObject != c.gameObject) MonoBehaviour.SendToScripts(rb.gameObject, message, other);
        }

        static bool Overlaps(Shape s, Shape o)
        {
            if ((s.Center - o.Center).magnitude > s.Bound + o.Bound) return false;
            if (s.box && o.box) return BoxesOverlap(s, o);
            if (s.box) (s, o) = (o, s);
            // The distance from a point of the segment s to the convex o is convex along s: a ternary search finds its least.
            float lo = 0f, hi = 1f;
            for (int i = 0; i < 40 && s.a != s.b; i++)
            {
                float m1 = lo + (hi - lo) / 3f, m2 = hi - (hi - lo) / 3f;
                if (o.Distance(Vector3.Lerp(s.a, s.b, m1)) < o.Distance(Vector3.Lerp(s.a, s.b, m2))) hi = m2; else lo = m1;
            }
            return o.Distance(Vector3.Lerp(s.a, s.b, (lo + hi) / 2f)) <= s.r;
        }

        // Separating axis test: the three axes of each box and their nine cross products.
        static bool BoxesOverlap(Shape p, Shape q)
        {
            Vector3[] ax = { p.rot * Vector3.right, p.rot * Vector3.up, p.rot * Vector3.forward, q.rot * Vector3.right, q.rot * Vector3.up, q.rot * Vector3.forward };
            var axes = new List<Vector3>(ax);
            for (int i = 0; i < 3; i++) for (int j = 3; j < 6; j++) axes.Add(Vector3.Cross(ax[i], ax[j]));
            foreach (Vector3 l in axes)
                if (l.sqrMagnitude > 1e-8f && Mathf.Abs(Vector3.Dot(q.a - p.a, l)) > Extent(ax, 0, p.half, l) + Extent(ax, 3, q.half, l)) return false;
            return true;
        }

        static float Extent(Vector3[] ax, int k, Vector3 h, Vector3 l) =>
            h.x * Mathf.Abs(Vector3.Dot(ax[k], l)) + h.y * Mathf.Abs(Vector3.Dot(ax[k + 1], l)) + h.z * Mathf.Abs(Vector3.Dot(ax[k + 2], l));
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; internal set; }
        public Transform transform { get { Rigidbody rb = collider != null ? collider.attachedRigidbody : null; return rb != null ? rb.transform : collider != null ? collider.transform : null; } }
    }

    public struct LayerMask
    {
        // The built-in layers and the ones the project names.
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Player", "Wall" };

        public static int NameToLayer(string layerName) => layerName == null ? -1 : Array.IndexOf(names, layerName);
    }
}
