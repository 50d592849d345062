// Stand-in for the engine's (Unity's) physics: no physics engine, only box colliders with world
// bounds, ray and sphere casts (hits in no set order, as the engine's, skipping a box the cast
// starts in; Raycast gives the nearest), rigidbodies that move by their velocity, and
// OnCollisionEnter when a moving box starts to overlap another.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        /// <summary>The box's size before its transform's scale; it is centred on its object.</summary>
        public Vector3 size = Vector3.one;

        public Bounds bounds
        {
            get
            {
                Vector3 s = Vector3.Scale(transform.lossyScale, size);
                return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
            }
        }
    }

    public class BoxCollider : Collider { }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        [NonSerialized] internal List<Collider> touching = new List<Collider>();

        /// <summary>
        /// Adds the force to the velocity for every mode. In Unity only VelocityChange does that;
        /// the other modes scale by mass, by the physics time step, or by both.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode) { velocity += force; }
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Vector2 textureCoord;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class LayerMask
    {
        public static int NameToLayer(string name)
        {
            // Only these two names are known here. Unity reads layer names from the project's
            // settings.
            return name == "HUD" ? 8 : name == "DragDrop" ? 9 : -1;
        }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
        {
            RaycastHit[] hits = Cast(ray.origin, ray.direction, distance, layerMask, 0);
            hit = hits.OrderBy(h => h.distance).FirstOrDefault();
            return hits.Length > 0;
        }
        public static RaycastHit[] RaycastAll(Ray ray, float distance) { return Cast(ray.origin, ray.direction, distance, -1, 0); }
        public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask) { return Cast(ray.origin, ray.direction, distance, layerMask, 0); }
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance) { return Cast(origin, direction, distance, -1, 0); }
        public static RaycastHit[] SphereCastAll(Ray ray, float radius, float distance) { return Cast(ray.origin, ray.direction, distance, -1, radius); }

        internal static RaycastHit[] Cast(Vector3 origin, Vector3 direction, float distance, int layerMask, float radius)
        {
            Vector3 d = direction.normalized;
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider c in Engine.SceneComponents(typeof(Collider)))
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Bounds b = c.bounds;
                Vector3 min = b.min - Vector3.one * radius, max = b.max + Vector3.one * radius;
                float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
                bool miss = false;
                for (int axis = 0; axis < 3 && !miss; axis++)
                {
                    float o = Get(origin, axis), v = Get(d, axis), lo = Get(min, axis), hi = Get(max, axis);
                    if (Math.Abs(v) < 1e-8f) { miss = o < lo || o > hi; continue; }
                    float t1 = (lo - o) / v, t2 = (hi - o) / v;
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (miss || exit < enter || enter <= 0 || enter > distance) continue;
                Vector3 point = origin + d * enter;
                Vector3 size = b.size;
                hits.Add(new RaycastHit
                {
                    collider = c, point = point, distance = enter,
                    textureCoord = new Vector2(size.x > 0 ? (point.x - b.min.x) / size.x : 0, size.y > 0 ? (point.y - b.min.y) / size.y : 0)
                });
            }
            return hits.ToArray();
        }

        static float Get(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }

        static bool Overlap(Bounds a, Bounds b)
        {
            return a.min.x < b.max.x && a.max.x > b.min.x && a.min.y < b.max.y && a.max.y > b.min.y && a.min.z < b.max.z && a.max.z > b.min.z;
        }

        /// <summary>Moves each rigidbody by its velocity, then reports the boxes it starts to overlap.</summary>
        internal static void Step()
        {
            List<Collider> colliders = Engine.SceneComponents(typeof(Collider)).Cast<Collider>().ToList();
            foreach (Rigidbody body in Engine.SceneComponents(typeof(Rigidbody)).ToList())
            {
                if (body.destroyed) continue;
                // No gravity or drag acts here, unlike a default Unity rigidbody, which falls
                // under gravity.
                body.transform.position += body.velocity * Time.deltaTime;
                Collider own = body.collider;
                if (own == null) continue;
                List<Collider> now = colliders.Where(c => c.gameObject != body.gameObject && !c.destroyed && Overlap(own.bounds, c.bounds)).ToList();
                foreach (Collider c in now.Where(c => !body.touching.Contains(c)))
                {
                    Engine.SendToObject(body.gameObject, "OnCollisionEnter", new Collision { gameObject = c.gameObject });
                    Engine.SendToObject(c.gameObject, "OnCollisionEnter", new Collision { gameObject = body.gameObject });
                }
                body.touching = now;
            }
        }
    }
}
