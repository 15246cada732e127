// Engine stand-in: colliders (sphere, box, capsule) and Rigidbody; each gives Physics its shape in world space.
namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's Collider, this one has no bounds, ClosestPoint or Raycast; Physics reads the
    /// shape only through WorldShape.
    /// </summary>
    public abstract class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody rb = t.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        internal bool Live => this != null && enabled && gameObject.activeInHierarchy;
        internal abstract Shape WorldShape();

        internal static Vector3 AbsScale(Transform t)
        {
            Vector3 s = t.lossyScale;
            return new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        internal override Shape WorldShape()
        {
            Vector3 s = AbsScale(transform), c = transform.TransformPoint(center);
            return new Shape { a = c, b = c, r = radius * Mathf.Max(s.x, Mathf.Max(s.y, s.z)) };
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public int direction { get; set; } = 1;

        internal override Shape WorldShape()
        {
            Vector3 s = AbsScale(transform), axis = direction == 0 ? Vector3.right : direction == 1 ? Vector3.up : Vector3.forward;
            float along = direction == 0 ? s.x : direction == 1 ? s.y : s.z;
            float across = direction == 0 ? Mathf.Max(s.y, s.z) : direction == 1 ? Mathf.Max(s.x, s.z) : Mathf.Max(s.x, s.y);
            float r = radius * across, h = Mathf.Max(0f, height * along / 2f - r);
            Vector3 c = transform.TransformPoint(center), d = transform.rotation * axis * h;
            return new Shape { a = c - d, b = c + d, r = r };
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override Shape WorldShape()
        {
            Vector3 c = transform.TransformPoint(center);
            return new Shape { a = c, b = c, box = true, rot = transform.rotation, half = Vector3.Scale(size, AbsScale(transform)) / 2f };
        }
    }

    /// <summary>
    /// Rigidbody here has no members, so there is no mass, velocity, gravity or force as in Unity;
    /// only its presence counts, through attachedRigidbody.
    /// </summary>
    public class Rigidbody : Component { }

    // A segment a-b swept by radius r (a sphere when a == b), or a box centred at a with rotation rot and half extents half.
    internal struct Shape
    {
        public Vector3 a, b, half;
        public float r;
        public bool box;
        public Quaternion rot;

        public Vector3 Center => (a + b) / 2f;
        public float Bound => box ? half.magnitude : (b - a).magnitude / 2f + r;

        public Vector3 Closest(Vector3 p)
        {
            if (box)
            {
                Vector3 l = Quaternion.Inverse(rot) * (p - a);
                return a + rot * new Vector3(Mathf.Clamp(l.x, -half.x, half.x), Mathf.Clamp(l.y, -half.y, half.y), Mathf.Clamp(l.z, -half.z, half.z));
            }
            Vector3 ab = b - a;
            float d = Vector3.Dot(ab, ab);
            return d < 1e-12f ? a : a + ab * Mathf.Clamp01(Vector3.Dot(p - a, ab) / d);
        }

        // Distance from p to the surface; 0 or less inside.
        public float Distance(Vector3 p) => (p - Closest(p)).magnitude - r;
    }
}
