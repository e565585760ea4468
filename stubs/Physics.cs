// Stand-in for the Unity engine, which is not on this machine: plain physics. A collider is an
// axis-aligned box of the given size around its object; rigidbodies move by their velocity.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 size = new Vector3(1, 1, 1);

        internal bool Contains(Vector3 p) =>
            Enumerable.Range(0, 3).All(i => System.Math.Abs(p[i] - transform.position[i]) * 2 < size[i]);

        internal bool Overlaps(Collider o) =>
            Enumerable.Range(0, 3).All(i => System.Math.Abs(o.transform.position[i] - transform.position[i]) * 2 < size[i] + o.size[i]);

        /// <summary>Distance along the ray to where it enters the box; null for a miss or a ray that starts inside.</summary>
        internal float? Enter(Ray ray)
        {
            if (Contains(ray.origin))
                return null;
            float near = 0, far = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                float min = transform.position[i] - size[i] / 2, max = transform.position[i] + size[i] / 2;
                float o = ray.origin[i], d = ray.direction[i];
                if (System.Math.Abs(d) < 1e-9f)
                {
                    if (o < min || o > max)
                        return null;
                    continue;
                }
                float t1 = (min - o) / d, t2 = (max - o) / d;
                near = System.Math.Max(near, System.Math.Min(t1, t2));
                far = System.Math.Min(far, System.Math.Max(t1, t2));
                if (near > far)
                    return null;
            }
            return near;
        }
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float mass = 1, maxAngularVelocity = 7;
        public bool isKinematic, useGravity = true;

        Vector3 Change(Vector3 v, ForceMode mode) =>
            mode == ForceMode.Force ? v * Time.deltaTime / mass :
            mode == ForceMode.Acceleration ? v * Time.deltaTime :
            mode == ForceMode.Impulse ? v / mass : v;

        public void AddForce(Vector3 force, ForceMode mode) => velocity += Change(force, mode);

        public void AddRelativeTorque(Vector3 torque, ForceMode mode)
        {
            angularVelocity += Change(transform.rotation * torque, mode);
            if (angularVelocity.magnitude > maxAngularVelocity)
                angularVelocity = angularVelocity.normalized * maxAngularVelocity;
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>The nearest box along the ray within maxDistance whose layer is in layerMask.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            float best = maxDistance;
            foreach (Collider c in Object.FindObjectsOfType<Collider>().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                float? t = c.Enter(ray);
                if (t <= best)
                {
                    best = t.Value;
                    hitInfo.collider = c;
                }
            }
            return hitInfo.collider is not null;
        }

        public static bool Linecast(Vector3 start, Vector3 end, int layerMask) =>
            Raycast(new Ray(start, end - start), out _, Vector3.Distance(start, end), layerMask);

        /// <summary>
        /// Moves the rigidbodies, then sends the trigger and collision messages of the boxes that
        /// start, go on or stop overlapping.
        /// </summary>
        internal static void Step()
        {
            // Only position moves here: angularVelocity never turns the body and overlapping
            // bodies are not pushed apart, unlike Unity.
            foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>().Where(rb => !rb.isKinematic))
            {
                if (rb.useGravity)
                    rb.velocity += gravity * Time.deltaTime;
                rb.transform.position += rb.velocity * Time.deltaTime;
            }
            Collider[] all = Object.FindObjectsOfType<Collider>();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (!a.Overlaps(b))
                        continue;
                    bool was = touching.Contains((a, b));
                    now.Add((a, b));
                    // Triggers fire here between any two colliders, even when neither has a
                    // Rigidbody; Unity needs one on at least one side.
                    if (a.isTrigger || b.isTrigger)
                        Both(a, b, was ? "OnTriggerStay" : "OnTriggerEnter", false);
                    else if (!was && (a.GetComponent<Rigidbody>() is not null || b.GetComponent<Rigidbody>() is not null))
                        Both(a, b, "OnCollisionEnter", true);
                }
            foreach (var (a, b) in touching.Where(p => !now.Contains(p) && p.Item1.alive && p.Item2.alive && (p.Item1.isTrigger || p.Item2.isTrigger)))
                Both(a, b, "OnTriggerExit", false);
            touching = now;
        }

        static void Both(Collider a, Collider b, string message, bool collision)
        {
            foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour>().ToArray())
                Engine.Call(m, message, collision ? new Collision { collider = b } : b);
            foreach (MonoBehaviour m in b.gameObject.components.OfType<MonoBehaviour>().ToArray())
                Engine.Call(m, message, collision ? new Collision { collider = a } : a);
        }
    }
}
