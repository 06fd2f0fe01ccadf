// Stand-in for the Unity engine's physics: sphere colliders that start and end contacts each
// frame (trigger and collision messages) and a raycast. Nothing is simulated.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
        public bool enabled = true;
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody rb = t.gameObject.GetComponent<Rigidbody>();
                    if (rb) return rb;
                }
                return null;
            }
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        internal Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
        internal float WorldRadius
        {
            get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z))); }
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
        public Collider collider { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
    }

    public struct RaycastHit
    {
        public Transform transform;
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public static class Physics
    {
        internal static readonly HashSet<(SphereCollider, SphereCollider)> contacts = new HashSet<(SphereCollider, SphereCollider)>();

        static bool Live(SphereCollider c) { return !c.destroyed && c.enabled && c.gameObject.activeInHierarchy; }

        internal static void Step()
        {
            List<SphereCollider> live = new List<SphereCollider>();
            foreach (Collider c in Engine.colliders)
                if (c is SphereCollider s && Live(s)) live.Add(s);
            // Contacts whose collider was disabled, deactivated or destroyed end without a message.
            contacts.RemoveWhere(p => !Live(p.Item1) || !Live(p.Item2));
            List<(SphereCollider, SphereCollider, bool)> changes = new List<(SphereCollider, SphereCollider, bool)>();
            for (int i = 0; i < live.Count; i++)
            {
                SphereCollider a = live[i];
                Rigidbody ra = a.attachedRigidbody;
                Vector3 ca = a.WorldCenter;
                float rad = a.WorldRadius;
                for (int j = i + 1; j < live.Count; j++)
                {
                    SphereCollider b = live[j];
                    Rigidbody rb = b.attachedRigidbody;
                    if (ra != null && ra == rb) continue;
                    float reach = rad + b.WorldRadius;
                    bool touching = (ca - b.WorldCenter).sqrMagnitude < reach * reach;
                    if (touching != contacts.Contains((a, b))) changes.Add((a, b, touching));
                }
            }
            // Trigger messages here go out even when neither collider has a Rigidbody, and solid
            // contacts only ever send OnCollisionEnter; Unity needs a Rigidbody on one side before
            // it sends trigger messages, and it also sends OnCollisionExit and the Stay messages.
            foreach (var (a, b, touching) in changes)
            {
                if (touching) contacts.Add((a, b)); else contacts.Remove((a, b));
                if (a.isTrigger || b.isTrigger)
                {
                    string message = touching ? "OnTriggerEnter" : "OnTriggerExit";
                    Tell(a, message, b);
                    Tell(b, message, a);
                }
                else if (touching && (a.attachedRigidbody != null || b.attachedRigidbody != null))
                {
                    Tell(a, "OnCollisionEnter", Hit(b));
                    Tell(b, "OnCollisionEnter", Hit(a));
                }
            }
        }

        static Collision Hit(Collider other)
        {
            Rigidbody rb = other.attachedRigidbody;
            return new Collision { collider = other, gameObject = rb != null ? rb.gameObject : other.gameObject };
        }

        static void Tell(Collider c, string message, object arg)
        {
            Engine.SendMessage(c.gameObject, message, arg);
            Rigidbody rb = c.attachedRigidbody;
            if (rb != null && rb.gameObject != c.gameObject) Engine.SendMessage(rb.gameObject, message, arg);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = default;
            Vector3 d = direction.normalized;
            float best = Mathf.Infinity;
            foreach (Collider c in Engine.colliders)
            {
                if (!(c is SphereCollider s) || !Live(s)) continue;
                Vector3 oc = s.WorldCenter - origin;
                float r = s.WorldRadius;
                // A ray that starts inside a collider does not hit it.
                if (oc.sqrMagnitude <= r * r) continue;
                float along = Vector3.Dot(oc, d);
                float side = oc.sqrMagnitude - along * along;
                if (along < 0 || side > r * r) continue;
                float dist = along - Mathf.Max(0, (float)System.Math.Sqrt(r * r - side));
                if (dist < best)
                {
                    best = dist;
                    Rigidbody rb = s.attachedRigidbody;
                    hitInfo = new RaycastHit { collider = s, transform = rb != null ? rb.transform : s.transform, point = origin + d * dist, distance = dist };
                }
            }
            return best < Mathf.Infinity;
        }
    }
}
