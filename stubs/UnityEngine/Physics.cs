// Stand-in for Unity's physics: plain axis-aligned boxes, no rotation. Each fixed step moves the
// non-kinematic bodies, pushes them out of the solid boxes they overlap, then sends
// Enter/Stay/Exit to both sides of each contact by Unity's rules. Also Raycast and Camera.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force,
        Acceleration
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float maxAngularVelocity = 7f;
        public bool isKinematic;
        public bool useGravity = true;
        internal Vector3 force;
        internal Vector3 torque;
        internal Vector3? moveTo;

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public void MovePosition(Vector3 position) => moveTo = position;

        // Applied over the next fixed step; the mass is 1.
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) => this.force += force;

        public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force) => this.torque += transform.rotation * torque;
    }

    public class Rigidbody2D : Component
    {
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();

        internal abstract Vector3 HalfSize { get; }

        internal Vector3 Center => transform.position;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal override Vector3 HalfSize => size * 0.5f;
    }

    /// <summary>
    /// Collider2D derives from Collider here, so GetComponent&lt;Collider&gt;() also returns 2D
    /// colliders. In Unity the two types are unrelated.
    /// </summary>
    public abstract class Collider2D : Collider
    {
    }

    // 2D boxes ignore z.
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector3 HalfSize => new Vector3(size.x * 0.5f, size.y * 0.5f, 1e6f);
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public class Collision2D
    {
        internal Collider2D collider;
        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        // The screen point (x, y) becomes a ray from (x, y, camera z) along the camera's forward.
        public Ray ScreenPointToRay(Vector3 pos) => new Ray(new Vector3(pos.x, pos.y, transform.position.z), transform.forward);
    }

    public static class Physics
    {
        // Touching counts as contact.
        private const float Tolerance = 0.01f;
        private const float Penetration = 1e-4f;
        private static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
        private static HashSet<(Collider, Collider, bool)> contacts = new HashSet<(Collider, Collider, bool)>();

        internal static void Clear() => contacts.Clear();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            float nearest = float.MaxValue;
            foreach (Collider c in Colliders().Where(c => !(c is Collider2D)))
            {
                if (RayBox(ray, c, out float distance) && distance < nearest)
                {
                    nearest = distance;
                    hitInfo = new RaycastHit { collider = c };
                }
            }
            return hitInfo.collider != null;
        }

        private static bool RayBox(Ray ray, Collider c, out float distance)
        {
            // Because near starts at 0, a ray whose origin lies inside a box hits that box at
            // distance 0. Unity's Raycast does not report colliders that contain the ray's origin.
            float near = 0f;
            float far = float.MaxValue;
            Vector3 min = c.Center - c.HalfSize;
            Vector3 max = c.Center + c.HalfSize;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ray.direction[i]) < 1e-6f)
                {
                    if (ray.origin[i] < min[i] || ray.origin[i] > max[i])
                    {
                        distance = 0;
                        return false;
                    }
                    continue;
                }
                float t1 = (min[i] - ray.origin[i]) / ray.direction[i];
                float t2 = (max[i] - ray.origin[i]) / ray.direction[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            distance = near;
            return near <= far;
        }

        private static List<Collider> Colliders() =>
            Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled).ToList();

        internal static void Step(float dt)
        {
            List<Collider> colliders = Colliders();
            foreach (Rigidbody body in Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Rigidbody>()).ToList())
            {
                Move(body, dt);
                if (!body.isKinematic)
                {
                    PushOut(body, colliders);
                }
            }
            SendContacts(colliders);
        }

        private static void Move(Rigidbody body, float dt)
        {
            // The target first, so that the fall which follows still meets what holds the body.
            if (body.moveTo.HasValue)
            {
                body.position = body.moveTo.Value;
                body.moveTo = null;
            }
            if (!body.isKinematic)
            {
                if (body.useGravity)
                {
                    body.velocity += gravity * dt;
                }
                body.velocity += body.force * dt;
                // The angular velocity is only accumulated and capped; it never turns the
                // transform. Unity rotates a body by its angular velocity each step.
                body.angularVelocity += body.torque * dt;
                if (body.angularVelocity.magnitude > body.maxAngularVelocity)
                {
                    body.angularVelocity = body.angularVelocity.normalized * body.maxAngularVelocity;
                }
                body.position += body.velocity * dt;
            }
            body.force = body.torque = Vector3.zero;
        }

        // Out of each solid box along the shortest axis, the deepest overlap first.
        private static void PushOut(Rigidbody body, List<Collider> colliders)
        {
            List<Collider> own = colliders.Where(c => !c.isTrigger && !(c is Collider2D) && c.attachedRigidbody == body).ToList();
            foreach (Collider mine in own)
            {
                var others = colliders
                    .Where(c => !c.isTrigger && !(c is Collider2D) && c.attachedRigidbody != body)
                    .OrderByDescending(c => Volume(Overlap(mine, c)));
                foreach (Collider other in others)
                {
                    Vector3 overlap = Overlap(mine, other);
                    if (overlap.x <= Penetration || overlap.y <= Penetration || overlap.z <= Penetration)
                    {
                        continue;
                    }
                    int axis = overlap.x <= overlap.y && overlap.x <= overlap.z ? 0 : overlap.y <= overlap.z ? 1 : 2;
                    float sign = mine.Center[axis] >= other.Center[axis] ? 1f : -1f;
                    Vector3 shift = Vector3.zero;
                    shift[axis] = overlap[axis] * sign;
                    body.position += shift;
                    Vector3 v = body.velocity;
                    v[axis] = 0;
                    body.velocity = v;
                }
            }
        }

        private static Vector3 Overlap(Collider a, Collider b)
        {
            Vector3 d = a.Center - b.Center;
            Vector3 reach = a.HalfSize + b.HalfSize;
            return new Vector3(reach.x - Math.Abs(d.x), reach.y - Math.Abs(d.y), reach.z - Math.Abs(d.z));
        }

        private static float Volume(Vector3 o) => Math.Max(0, o.x) * Math.Max(0, o.y) * Math.Max(0, o.z);

        private static void SendContacts(List<Collider> colliders)
        {
            var now = new HashSet<(Collider, Collider, bool)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i];
                    Collider b = colliders[j];
                    if ((a is Collider2D) != (b is Collider2D) || !Touching(a, b))
                    {
                        continue;
                    }
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (a is Collider2D ? Has2DBody(a) || Has2DBody(b) : Reacts(a, b, trigger))
                    {
                        now.Add((a, b, trigger));
                    }
                }
            }
            foreach (var pair in now)
            {
                Send(pair, contacts.Contains(pair) ? "Stay" : "Enter");
            }
            foreach (var pair in contacts.Where(p => !now.Contains(p) && p.Item1 && p.Item2))
            {
                Send(pair, "Exit");
            }
            contacts = now;
        }

        private static bool Has2DBody(Collider c) => c.GetComponentInParent<Rigidbody2D>() != null;

        // Trigger messages need a body of any kind, collisions a non-kinematic one.
        private static bool Reacts(Collider a, Collider b, bool trigger)
        {
            Rigidbody ra = a.attachedRigidbody;
            Rigidbody rb = b.attachedRigidbody;
            if (ra != null && ra == rb)
            {
                return false;
            }
            return trigger ? ra != null || rb != null : (ra != null && !ra.isKinematic) || (rb != null && !rb.isKinematic);
        }

        private static bool Touching(Collider a, Collider b)
        {
            Vector3 o = Overlap(a, b);
            return o.x >= -Tolerance && o.y >= -Tolerance && o.z >= -Tolerance;
        }

        private static void Send((Collider a, Collider b, bool trigger) pair, string phase)
        {
            Deliver(pair.a, pair.b, pair.trigger, phase);
            Deliver(pair.b, pair.a, pair.trigger, phase);
        }

        private static void Deliver(Collider self, Collider other, bool trigger, string phase)
        {
            bool is2D = self is Collider2D;
            string message = (trigger ? "OnTrigger" : "OnCollision") + phase + (is2D ? "2D" : "");
            object arg = trigger ? other
                : is2D ? new Collision2D { collider = (Collider2D)other } : (object)new Collision { collider = other };
            var targets = new List<GameObject> { self.gameObject };
            Rigidbody body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject)
            {
                targets.Add(body.gameObject);
            }
            foreach (GameObject go in targets)
            {
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
                {
                    // Disabled scripts get no message here. Unity sends collision and trigger
                    // messages to disabled MonoBehaviours as well.
                    if (b && b.enabled && go.activeInHierarchy)
                    {
                        Messages.Send(b, message, arg);
                    }
                }
            }
        }
    }
}
