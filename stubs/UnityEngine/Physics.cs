// Stand-in for the Unity engine's physics (not Unity, not a physics engine): each collider is an
// axis-aligned box; bodies move by their velocity; overlaps give trigger and collision messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum PrimitiveType
    {
        Cube
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionZ = 8,
        FreezeRotation = 112
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool isKinematic;
        public RigidbodyConstraints constraints;
        public bool freezeRotation;
        public float mass = 1;

        /// <summary>A force over one fixed step: force / mass x fixedDeltaTime added to velocity.</summary>
        public void AddForce(Vector3 force) => velocity += force / mass * Time.fixedDeltaTime;
    }

    public class Collider : Component
    {
        public bool isTrigger;

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody rb = t.GetComponent<Rigidbody>();
                    if (rb)
                        return rb;
                }
                return null;
            }
        }

        internal virtual Vector3 Size => Vector3.one;

        internal Vector3 Half
        {
            get
            {
                Vector3 s = Vector3.Scale(Size, transform.lossyScale) / 2;
                return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal override Vector3 Size => size;
    }

    /// <summary>
    /// In this stub a MeshCollider is only a unit box scaled by its transform, whatever mesh it
    /// has, unlike Unity, where it takes the shape of its mesh.
    /// </summary>
    public class MeshCollider : Collider
    {
    }

    public class Collision
    {
        internal Collision(Collider other)
        {
            collider = other;
        }

        public Collider collider { get; }
        public Transform transform => collider.transform;
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders() => Host.components.OfType<Collider>()
            .Where(c => !c.destroyed && !c.go.prefab && c.go.activeInHierarchy).ToList();

        /// <summary>
        /// Boxes here ignore rotation and stay axis-aligned, and a BoxCollider has no center
        /// offset, unlike Unity, where colliders turn with their transform.
        /// </summary>
        static bool Overlap(Collider a, Collider b)
        {
            Vector3 d = a.transform.position - b.transform.position, ha = a.Half, hb = b.Half;
            return Math.Abs(d.x) < ha.x + hb.x && Math.Abs(d.y) < ha.y + hb.y && Math.Abs(d.z) < ha.z + hb.z;
        }

        /// <summary>One fixed step: bodies move by their velocity, then contacts begin, stay or end.</summary>
        internal static void Step(float dt)
        {
            // In this stub only velocity moves a body: gravity, drag, angularVelocity,
            // freezeRotation and constraints are ignored, and overlapping bodies are never pushed
            // apart, unlike Unity, which applies gravity and resolves collisions.
            foreach (Rigidbody rb in Host.components.OfType<Rigidbody>().ToList())
            {
                if (!rb.destroyed && !rb.go.prefab && rb.go.activeInHierarchy && !rb.isKinematic)
                    rb.transform.position += rb.velocity * dt;
            }
            List<Collider> colliders = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if ((ra == null && rb == null) || ra == rb || !Overlap(a, b))
                        continue;
                    now.Add((a, b));
                    Notify(a, b, contacts.Contains((a, b)) ? "Stay" : "Enter");
                }
            }
            foreach ((Collider a, Collider b) in contacts)
            {
                if (!now.Contains((a, b)) && a && b && a.go.activeInHierarchy && b.go.activeInHierarchy)
                    Notify(a, b, "Exit");
            }
            contacts = now;
        }

        static void Notify(Collider a, Collider b, string phase)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            Send(a, b, trigger, phase);
            Send(b, a, trigger, phase);
        }

        static void Send(Collider to, Collider other, bool trigger, string phase)
        {
            string message = (trigger ? "OnTrigger" : "OnCollision") + phase;
            object arg = trigger ? other : (object)new Collision(other);
            foreach (Component c in to.go.components.ToList())
            {
                if (!c.destroyed && Host.Has(c, message))
                    Host.Call(c, message, arg, true);
            }
        }

        /// <summary>The nearest box along the ray, leaving out boxes the ray starts inside.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
        {
            hitInfo = default;
            Vector3 dir = direction.normalized;
            float best = maxDistance;
            bool hit = false;
            foreach (Collider c in Colliders())
            {
                Vector3 center = c.transform.position, half = c.Half;
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                float[] o = { origin.x, origin.y, origin.z }, d = { dir.x, dir.y, dir.z }, lo = { center.x - half.x, center.y - half.y, center.z - half.z }, hi = { center.x + half.x, center.y + half.y, center.z + half.z };
                for (int axis = 0; axis < 3; axis++)
                {
                    if (Math.Abs(d[axis]) < 1e-9f)
                    {
                        if (o[axis] < lo[axis] || o[axis] > hi[axis])
                            far = float.NegativeInfinity;
                        continue;
                    }
                    float t1 = (lo[axis] - o[axis]) / d[axis], t2 = (hi[axis] - o[axis]) / d[axis];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near >= 0 && near <= best)
                {
                    best = near;
                    hit = true;
                    hitInfo = new RaycastHit { point = origin + dir * near, distance = near, collider = c };
                }
            }
            return hit;
        }
    }
}
