// Stand-in for the Unity engine (UnityEngine): plain, draws nothing, no real physics. Axis-aligned boxes, wheels, triggers.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Colliders here are axis-aligned world boxes, and bodies move only by their velocity. Unlike
    /// Unity, no collider pushes a body back and no OnCollision message is ever sent. Angular
    /// velocity, angular drag and centre of mass never act.
    /// </summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;
        public Vector3 size = Vector3.one;

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parentT)
                {
                    var rb = t.go.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        // The world box: position + center, sized by the lossy scale; rotation ignored.
        internal virtual bool Box(out Vector3 min, out Vector3 max)
        {
            Vector3 s = transform.lossyScale;
            Vector3 c = transform.position + Vector3.Scale(center, s);
            Vector3 h = Vector3.Scale(size, s) * 0.5f;
            h = new Vector3(System.Math.Abs(h.x), System.Math.Abs(h.y), System.Math.Abs(h.z));
            min = c - h; max = c + h;
            return true;
        }
    }

    public class BoxCollider : Collider { }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;

        /// <summary>
        /// The box bounds the mesh's vertices, scaled and moved but not rotated, so the mesh is hit
        /// as a box. Unity's MeshCollider is hit on the mesh's own triangles.
        /// </summary>
        internal override bool Box(out Vector3 min, out Vector3 max)
        {
            min = max = Vector3.zero;
            if (sharedMesh == null || sharedMesh.vertices == null || sharedMesh.vertices.Length == 0) return false;
            Vector3 p = transform.position, s = transform.lossyScale;
            bool first = true;
            foreach (var v in sharedMesh.vertices)
            {
                Vector3 w = p + Vector3.Scale(v, s);
                if (first) { min = max = w; first = false; }
                else { min = Vector3.Min(min, w); max = Vector3.Max(max, w); }
            }
            return true;
        }
    }

    public struct WheelFrictionCurve
    {
        public float extremumSlip, extremumValue, asymptoteSlip, asymptoteValue, stiffness;
    }

    public struct WheelHit
    {
        public Vector3 point, normal;
        public Collider collider;
        public float force, forwardSlip, sidewaysSlip;
    }

    public class WheelCollider : Collider
    {
        public float radius = 0.5f;
        public float suspensionDistance = 0.3f;
        public float steerAngle, motorTorque, brakeTorque, mass = 1f;
        public WheelFrictionCurve forwardFriction, sidewaysFriction;
        [System.NonSerialized] internal float rpmValue;
        [System.NonSerialized] internal bool grounded;
        [System.NonSerialized] internal WheelHit hit;

        public float rpm => rpmValue;
        public bool isGrounded => grounded;
        public bool GetGroundHit(out WheelHit hit) { hit = grounded ? this.hit : default(WheelHit); return grounded; }

        internal Vector3 WorldCenter => transform.TransformPoint(center);

        // For triggers: a cube of 2 * radius around the wheel's centre.
        internal override bool Box(out Vector3 min, out Vector3 max)
        {
            Vector3 c = WorldCenter, h = new Vector3(radius, radius, radius);
            min = c - h; max = c + h;
            return true;
        }
    }

    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity, centerOfMass;
        public float mass = 1f, drag, angularDrag = 0.05f;
        public bool isKinematic, useGravity = true;

        /// <summary>
        /// In this stub the velocity changes at once, even on a kinematic body. Unity gathers
        /// forces for the next physics step and ignores them on a kinematic body.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            float dt = Time.fixedDeltaTime, m = mass > 0 ? mass : 1f;
            switch (mode)
            {
                case ForceMode.Force: velocity += force / m * dt; break;
                case ForceMode.Impulse: velocity += force / m; break;
                case ForceMode.VelocityChange: velocity += force; break;
                case ForceMode.Acceleration: velocity += force * dt; break;
            }
        }
        /// <summary>
        /// The position is ignored here, so no torque results. Unity also turns the body when the
        /// force acts off its centre of mass.
        /// </summary>
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force) => AddForce(force, mode);
    }

    public class Collision
    {
        public Collider collider;
        public Vector3 relativeVelocity;
        public GameObject gameObject => collider?.gameObject;
        public Transform transform => collider?.transform;
        public Rigidbody rigidbody => collider?.attachedRigidbody;
    }

    public struct JointLimits
    {
        public float min, max, minBounce, maxBounce;
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        public Transform transform => collider?.transform;
        public Rigidbody rigidbody => collider?.attachedRigidbody;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        internal static readonly List<KeyValuePair<Collider, Collider>> pairs = new List<KeyValuePair<Collider, Collider>>();

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) => Raycast(origin, direction, out hitInfo, float.PositiveInfinity);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) => Raycast(ray.origin, ray.direction, out hitInfo, distance);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) =>
            Cast(origin, direction, distance, c => true, false, out hitInfo);

        static bool Live(Collider c) => !c.destroyed && c.enabled && !c.go.asset && c.go.activeInHierarchy;

        // Nearest box along the ray (slab test); WheelColliders never block rays.
        static bool Cast(Vector3 o, Vector3 dir, float maxDist, System.Func<Collider, bool> filter, bool inside, out RaycastHit best)
        {
            best = default(RaycastHit);
            Vector3 d = dir.normalized;
            if (d == Vector3.zero) return false;
            float bestT = float.PositiveInfinity;
            foreach (var comp in World.sceneComponents)
            {
                if (!(comp is Collider c) || c is WheelCollider || !Live(c) || !filter(c) || !c.Box(out var min, out var max)) continue;
                float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
                int axis = -1;
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    if (System.Math.Abs(d[i]) < 1e-9f) { if (o[i] < min[i] || o[i] > max[i]) miss = true; continue; }
                    float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                    if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                    if (t1 > tmin) { tmin = t1; axis = i; }
                    if (t2 < tmax) tmax = t2;
                    if (tmax < tmin) miss = true;
                }
                if (miss || tmax < 0) continue;
                if (tmin < 0) { if (!inside) continue; tmin = 0; axis = -1; }
                if (tmin > maxDist || tmin >= bestT) continue;
                bestT = tmin;
                Vector3 n = -d;
                if (axis >= 0) { n = Vector3.zero; n[axis] = d[axis] > 0 ? -1 : 1; }
                best = new RaycastHit { point = o + d * tmin, normal = n, distance = tmin, collider = c };
            }
            return bestT < float.PositiveInfinity;
        }

        static Vector3 Flat(Vector3 f) { f.y = 0; return f.normalized; }

        // One step after FixedUpdate: wheels, gravity, motor and brake torque, drag, motion, then triggers.
        internal static void Step(float dt)
        {
            foreach (var comp in World.sceneComponents.ToArray())
            {
                if (!(comp is Rigidbody rb) || rb.destroyed || !rb.go.activeInHierarchy || rb.isKinematic) continue;
                Transform root = rb.transform;
                // Wheels here only hold the body up and apply motor and brake torque along their
                // flat forward direction. Unlike Unity's WheelCollider, steerAngle, the friction
                // curves, the wheel mass and suspension springs take no part.
                var wheels = rb.go.GetComponentsInChildren<WheelCollider>();
                float m = rb.mass > 0 ? rb.mass : 1f;
                bool any = false;
                float raise = float.NegativeInfinity;
                foreach (var w in wheels)
                {
                    if (!w.enabled) { w.grounded = false; continue; }
                    float reach = w.suspensionDistance + w.radius;
                    w.grounded = Cast(w.WorldCenter, -w.transform.up, reach + 0.05f,
                        c => !c.isTrigger && !c.transform.IsChildOf(root), true, out var h) && h.distance <= reach + 0.05f;
                    if (!w.grounded) continue;
                    // The reported force is always the body's weight, where Unity reports the
                    // force the suspension actually gives.
                    w.hit = new WheelHit { point = h.point, normal = h.normal, collider = h.collider, force = m * -gravity.y };
                    any = true;
                    // The body settles with its lowest wheel just inside the reach, where a ray of that length still meets the ground.
                    raise = System.Math.Max(raise, reach - 0.02f - h.distance);
                }
                Vector3 v = rb.velocity;
                if (any)
                {
                    if (v.y < 0) v.y = 0;
                    root.position += new Vector3(0, raise, 0);
                }
                else if (rb.useGravity) v += gravity * dt;
                foreach (var w in wheels)
                {
                    if (!w.grounded || w.radius <= 0) continue;
                    Vector3 f = Flat(w.transform.forward);
                    if (f == Vector3.zero) continue;
                    v += f * (w.motorTorque / w.radius / m * dt);
                    float s = Vector3.Dot(v, f), b = w.brakeTorque / w.radius / m * dt;
                    if (b > 0)
                    {
                        float ns = System.Math.Sign(s) * System.Math.Max(0f, System.Math.Abs(s) - b);
                        v += f * (ns - s);
                    }
                }
                v *= System.Math.Max(0f, 1f - rb.drag * dt);
                rb.velocity = v;
                root.position += v * dt;
                foreach (var w in wheels)
                    w.rpmValue = w.radius > 0 ? Vector3.Dot(v, Flat(w.transform.forward)) / (2f * Mathf.PI * w.radius) * 60f : 0f;
            }
            Triggers();
        }

        struct Entry { public Collider c; public Rigidbody rb; public Vector3 min, max; }

        static void Triggers()
        {
            var all = new List<Entry>();
            foreach (var comp in World.sceneComponents)
                if (comp is Collider c && Live(c) && c.Box(out var min, out var max))
                    all.Add(new Entry { c = c, rb = c.attachedRigidbody, min = min, max = max });
            var now = new List<KeyValuePair<Collider, Collider>>();
            var seen = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
            {
                if (all[i].rb == null) continue;
                for (int j = 0; j < all.Count; j++)
                {
                    if (i == j || (all[j].rb != null && j < i)) continue;
                    Entry a = all[i], b = all[j];
                    if (!a.c.isTrigger && !b.c.isTrigger) continue;
                    if (b.rb != null && ReferenceEquals(a.rb, b.rb)) continue;
                    if (!(a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y && a.min.z < b.max.z && b.min.z < a.max.z)) continue;
                    var key = a.c.order < b.c.order ? (a.c, b.c) : (b.c, a.c);
                    if (seen.Add(key)) now.Add(new KeyValuePair<Collider, Collider>(key.Item1, key.Item2));
                }
            }
            now.Sort((p, q) => p.Key.order != q.Key.order ? p.Key.order.CompareTo(q.Key.order) : p.Value.order.CompareTo(q.Value.order));
            var before = new HashSet<(Collider, Collider)>();
            foreach (var p in pairs) before.Add((p.Key, p.Value));
            var live = new HashSet<Collider>();
            foreach (var e in all) live.Add(e.c);
            var exits = pairs.FindAll(p => live.Contains(p.Key) && live.Contains(p.Value) && !seen.Contains((p.Key, p.Value)));
            var enters = now.FindAll(p => !before.Contains((p.Key, p.Value)));
            pairs.Clear();
            pairs.AddRange(now);
            // Only enter and exit messages are sent here; Unity also sends OnTriggerStay on each
            // step while a pair overlaps.
            foreach (var p in enters) Send("OnTriggerEnter", p.Key, p.Value);
            foreach (var p in exits) Send("OnTriggerExit", p.Key, p.Value);
        }

        static void Send(string message, Collider a, Collider b)
        {
            World.SendToAll(a.gameObject, message, b);
            World.SendToAll(b.gameObject, message, a);
        }
    }
}
