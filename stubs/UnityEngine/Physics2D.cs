// Stand-in for Unity's 2D physics, plain: bodies move by their velocity (gravity, drag) each step,
// rays find the nearest enabled collider in the mask. Contacts are delivered by Host, not computed.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity, mass = 1, drag, gravityScale = 1;
        public bool isKinematic, simulated = true, freezeRotation;
        internal Vector2? nextPosition; internal float? nextRotation;
        public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }
        public float rotation { get => transform.eulerAngles.z; set => transform.eulerAngles = new Vector3(0, 0, value); }
        public void MovePosition(Vector2 p) => nextPosition = p;
        public void MoveRotation(float angle) => nextRotation = angle;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal virtual float? Cross(Vector2 a, Vector2 b) => null;
        // Segment a->b against a box of the given size, in the collider's local space; returns the fraction along it.
        internal float? CrossBox(Vector2 a, Vector2 b, Vector2 size)
        {
            Vector2 la = (Vector2)transform.InverseTransformPoint(a) - offset, lb = (Vector2)transform.InverseTransformPoint(b) - offset;
            float t0 = 0, t1 = 1;
            for (int i = 0; i < 2; i++)
            {
                float d = lb[i] - la[i], h = size[i] / 2;
                if (Mathf.Abs(d) < 1e-9f) { if (la[i] < -h || la[i] > h) return null; continue; }
                float u = (-h - la[i]) / d, v = (h - la[i]) / d;
                t0 = Mathf.Max(t0, Mathf.Min(u, v)); t1 = Mathf.Min(t1, Mathf.Max(u, v));
                if (t0 > t1) return null;
            }
            return t0;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override float? Cross(Vector2 a, Vector2 b) => CrossBox(a, b, size);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override float? Cross(Vector2 a, Vector2 b)
        {
            Vector2 c = transform.TransformPoint(offset), d = b - a, f = a - c;
            var s = transform.lossyScale;
            float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y));
            if (f.sqrMagnitude <= r * r) return 0;
            float A = Vector2.Dot(d, d), B = 2 * Vector2.Dot(f, d), C = f.sqrMagnitude - r * r, disc = B * B - 4 * A * C;
            if (A == 0 || disc < 0) return null;
            float t = (-B - Mathf.Sqrt(disc)) / (2 * A);
            return t >= 0 && t <= 1 ? t : (float?)null;
        }
    }

    public struct JointMotor2D { public float motorSpeed; }
    /// <summary>
    /// Nothing here reads the motor, so a hinge never turns a body; in Unity the motor drives the
    /// joint when useMotor is set.
    /// </summary>
    public class HingeJoint2D : Behaviour { public JointMotor2D motor; }

    public struct RaycastHit2D
    {
        public Collider2D collider; public Vector2 point; public float distance, fraction;
        public Transform transform => collider != null ? collider.transform : null;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        public const int DefaultRaycastLayers = ~4;

        internal static void Step(float dt)
        {
            foreach (var rb in Host.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody2D>()).ToArray())
            {
                if (!rb.simulated) continue;
                if (!rb.isKinematic)
                {
                    rb.velocity += gravity * rb.gravityScale * dt;
                    rb.velocity *= 1 / (1 + rb.drag * dt);
                }
                if (rb.nextPosition.HasValue) { rb.position = rb.nextPosition.Value; rb.nextPosition = null; }
                else rb.position += rb.velocity * dt;
                if (rb.nextRotation.HasValue) { rb.rotation = rb.nextRotation.Value; rb.nextRotation = null; }
                else if (!rb.freezeRotation && rb.angularVelocity != 0) rb.rotation += rb.angularVelocity * dt;
            }
        }

        /// <summary>
        /// The default distance is 1e5 here and any longer one is cut to 1e5, unlike Unity, whose
        /// default distance is infinite.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = 1e5f, int layerMask = DefaultRaycastLayers) =>
            Linecast(origin, origin + direction.normalized * Mathf.Min(distance, 1e5f), layerMask);

        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = DefaultRaycastLayers)
        {
            var best = new RaycastHit2D { fraction = float.MaxValue };
            foreach (var c in Host.Live().Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0).SelectMany(g => g.GetComponents<Collider2D>()))
            {
                if (!c.enabled) continue;
                var t = c.Cross(start, end);
                if (t.HasValue && t.Value < best.fraction)
                    best = new RaycastHit2D { collider = c, fraction = t.Value, point = start + (end - start) * t.Value, distance = (end - start).magnitude * t.Value };
            }
            return best.collider != null ? best : default;
        }
    }
}
