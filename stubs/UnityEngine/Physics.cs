// Stand-in for the Unity engine's physics (Physics, LayerMask, Rigidbody, Collider): axis-aligned boxes,
// gravity and drag, solids that stop falling bodies, and triggers; Engine.cs runs the step.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { VelocityChange, Acceleration }
    public enum RigidbodyConstraints { None, FreezeRotation }
    /// <summary>
    /// Always default: Raycast fills in no hit data, unlike Unity.
    /// </summary>
    public struct RaycastHit { }

    public struct LayerMask
    {
        int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float drag;
        public RigidbodyConstraints constraints;

        public void AddForce(Vector3 force, ForceMode mode) =>
            velocity += mode == ForceMode.Acceleration ? force * Time.fixedDeltaTime : force;
    }

    /// <summary>An axis-aligned box centred on its object, size x localScale; rotation is ignored.</summary>
    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 size = Vector3.one;

        internal Vector3 Half => new Vector3(size.x * transform.localScale.x, size.y * transform.localScale.y, size.z * transform.localScale.z) * 0.5f;

        internal bool Overlaps(Vector3 center, Vector3 half)
        {
            Vector3 c = transform.position, h = Half;
            for (int i = 0; i < 3; i++)
                if (Math.Abs(c[i] - center[i]) >= h[i] + half[i]) return false;
            return true;
        }

        /// <summary>Distance along the unit direction d to this box, or infinity.</summary>
        internal float Ray(Vector3 o, Vector3 d)
        {
            Vector3 c = transform.position, h = Half;
            float near = 0, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float a = (c[i] - h[i] - o[i]) / d[i], b = (c[i] + h[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(a, b));
                far = Math.Min(far, Math.Max(a, b));
            }
            return near <= far ? near : float.PositiveInfinity;
        }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        internal static IEnumerable<Collider> Colliders(int mask = -1) =>
            Engine.Live<Collider>().Where(c => (mask & 1 << c.gameObject.layer) != 0);

        public static bool CheckBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layerMask) =>
            Colliders(layerMask).Any(c => c.Overlaps(center, halfExtents));

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = default;
            // A box containing the origin hits at distance 0 here, unlike Unity, which does not
            // detect colliders the ray starts inside.
            return Colliders(layerMask).Any(c => c.Ray(origin, direction.normalized) <= maxDistance);
        }

        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>Gravity and drag move each body; a body moving down stops above a solid; then triggers.</summary>
        internal static void Step(float dt)
        {
            foreach (var body in Engine.Live<Rigidbody>())
            {
                var t = body.transform;
                var own = body.GetComponent<Collider>();
                body.velocity = (body.velocity + gravity * dt) * Math.Max(0, 1 - body.drag * dt);
                var next = t.position + body.velocity * dt;
                // Only downward moves are stopped; bodies pass sideways and upward through solids,
                // unlike Unity, which blocks motion in every direction.
                if (body.velocity.y < 0 && own != null &&
                    Colliders().Any(c => !c.isTrigger && c.gameObject != body.gameObject && c.Overlaps(next, own.Half)))
                {
                    next.y = t.position.y;
                    body.velocity.y = 0;
                }
                t.position = next;
            }

            var all = Colliders().ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    // Trigger messages need no Rigidbody on either object here, unlike Unity,
                    // which sends them only when one of the two has one.
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && a.Overlaps(b.transform.position, b.Half))
                    {
                        now.Add((a, b));
                        if (!touching.Contains((a, b))) Both(a, b, "OnTriggerEnter");
                        Both(a, b, "OnTriggerStay");
                    }
                }
            foreach (var (a, b) in touching)
                if (!now.Contains((a, b))) Both(a, b, "OnTriggerExit");
            touching = now;
        }

        static void Both(Collider a, Collider b, string message)
        {
            Engine.Send(a.gameObject, message, b);
            Engine.Send(b.gameObject, message, a);
        }
    }
}
