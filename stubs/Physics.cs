// Plain stand-in for Unity's physics: bodies move by their velocity, colliders are axis-aligned
// boxes of the object's position and localScale, and overlaps send the trigger and collision
// messages. No gravity and no collision response. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64 }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public float mass = 1;
        public RigidbodyConstraints constraints;

        /// <summary>
        /// The velocity changes at once in this stub; Unity gathers forces and applies them at the
        /// next physics step.
        /// </summary>
        public void AddForce(Vector3 force) { velocity += force * Time.fixedDeltaTime / mass; }

        /// <summary>Pushes away from position, weaker with distance and not at all past radius.</summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            Vector3 away = transform.position - explosionPosition;
            if (away.magnitude <= explosionRadius)
                AddForce(away.normalized * explosionForce * (1 - away.magnitude / explosionRadius));
        }

        internal void Step()
        {
            if (isKinematic) return;
            Vector3 v = velocity * Time.fixedDeltaTime;
            transform.position += new Vector3(Frozen(RigidbodyConstraints.FreezePositionX) ? 0 : v.x,
                Frozen(RigidbodyConstraints.FreezePositionY) ? 0 : v.y, Frozen(RigidbodyConstraints.FreezePositionZ) ? 0 : v.z);
        }

        bool Frozen(RigidbodyConstraints axis) { return (constraints & axis) != 0; }
    }

    public enum PhysicMaterialCombine { Average, Minimum, Multiply, Maximum }

    public class PhysicMaterial
    {
        public float staticFriction, dynamicFriction;
        public PhysicMaterialCombine frictionCombine;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public PhysicMaterial sharedMaterial;

        internal Vector3 Min { get { return transform.position - Half; } }
        internal Vector3 Max { get { return transform.position + Half; } }
        Vector3 Half { get { Vector3 s = transform.localScale; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) * 0.5f; } }

        internal bool Holds(Vector3 p)
        {
            Vector3 lo = Min, hi = Max;
            return lo.x < p.x && p.x < hi.x && lo.y < p.y && p.y < hi.y && lo.z < p.z && p.z < hi.z;
        }

        internal bool HasBody()
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.GetComponent<Rigidbody>() != null) return true;
            return false;
        }
    }

    public class BoxCollider : Collider { }
    public class SphereCollider : Collider { }
    public class CapsuleCollider : Collider { }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Vector3 point;
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders()
        {
            return Engine.objects.Where(g => g.activeInHierarchy && !g.destroyed).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();
        }

        /// <summary>
        /// The nearest enabled solid collider that the ray enters within maxDistance; a collider
        /// that holds the origin is skipped.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            Vector3 d = direction.normalized;
            // This stub skips trigger colliders, while Unity's Raycast hits triggers by default
            // (Physics.queriesHitTriggers is true).
            foreach (Collider c in Colliders().Where(c => !c.isTrigger && !c.Holds(origin)))
            {
                Vector3 lo = c.Min, hi = c.Max;
                float near = 0, far = maxDistance;
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    if (Math.Abs(d[i]) < 1e-9f)
                    {
                        if (origin[i] < lo[i] || origin[i] > hi[i]) near = far + 1;
                        continue;
                    }
                    float t1 = (lo[i] - origin[i]) / d[i], t2 = (hi[i] - origin[i]) / d[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near < hitInfo.distance)
                    hitInfo = new RaycastHit { collider = c, distance = near, point = origin + d * near };
            }
            return hitInfo.collider != null;
        }

        /// <summary>
        /// One fixed step: bodies move, then each pair with a body on at least one side gets
        /// OnTriggerEnter or OnCollisionEnter when it starts to overlap and OnTriggerExit when a
        /// trigger stops overlapping.
        /// </summary>
        internal static void Step()
        {
            foreach (Rigidbody body in Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody>()).Where(b => b != null).ToList())
                body.Step();
            List<Collider> all = Colliders();
            bool[] bodies = all.Select(c => c.HasBody()).ToArray();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (!(bodies[i] || bodies[j]) || !Overlap(a, b)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        Engine.Send(a.gameObject, "OnTriggerEnter", b);
                        Engine.Send(b.gameObject, "OnTriggerEnter", a);
                    }
                    else
                    {
                        Engine.Send(a.gameObject, "OnCollisionEnter", new Collision { collider = b });
                        Engine.Send(b.gameObject, "OnCollisionEnter", new Collision { collider = a });
                    }
                }
            // Only pairs with a trigger get an exit message here; Unity also sends
            // OnCollisionExit, OnCollisionStay and OnTriggerStay.
            foreach ((Collider a, Collider b) in touching)
                if (!now.Contains((a, b)) && (a.isTrigger || b.isTrigger) && all.Contains(a) && all.Contains(b))
                {
                    Engine.Send(a.gameObject, "OnTriggerExit", b);
                    Engine.Send(b.gameObject, "OnTriggerExit", a);
                }
            touching = now;
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 aMin = a.Min, aMax = a.Max, bMin = b.Min, bMax = b.Max;
            return aMin.x < bMax.x && bMin.x < aMax.x && aMin.y < bMax.y && bMin.y < aMax.y && aMin.z < bMax.z && bMin.z < aMax.z;
        }
    }
}
