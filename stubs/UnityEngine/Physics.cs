// Stands in for the Unity engine's ray casts: every collider is an axis-aligned box, and nothing is simulated.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        // Every hit on an enabled collider of the scene, triggers included, nearest first.
        public static RaycastHit[] RaycastAll(Ray ray)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (GameObject gameObject in Engine.objects)
            {
                foreach (Component component in gameObject.components)
                {
                    if (component is Collider collider && collider.Raycast(ray, out RaycastHit hit, float.PositiveInfinity))
                    {
                        hits.Add(hit);
                    }
                }
            }
            // Unity's RaycastAll returns hits in no set order, while this stub sorts them.
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            RaycastHit[] hits = RaycastAll(new Ray(origin, direction));
            bool found = hits.Length > 0 && hits[0].distance <= maxDistance;
            hitInfo = found ? hits[0] : default(RaycastHit);
            return found;
        }
    }

    public struct Ray
    {
        internal Vector3 origin;

        internal Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction * (1f / direction.magnitude);
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }

        public Vector3 normal { get; internal set; }

        public float distance { get; internal set; }

        public Collider collider { get; internal set; }

        public Transform transform
        {
            // Unity gives the hit rigidbody's transform when the collider has one, but here it is
            // always the collider's.
            get { return collider.transform; }
        }
    }

    public struct Bounds
    {
        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }

        public Vector3 center { get; }

        public Vector3 size { get; }

        public Vector3 min
        {
            get { return center - size * 0.5f; }
        }

        public Vector3 max
        {
            get { return center + size * 0.5f; }
        }
    }

    public abstract class Collider : Component
    {
        public bool enabled { get; set; } = true;

        public bool isTrigger { get; set; }

        public abstract Bounds bounds { get; }

        // Hits the box where the ray enters it from outside; a ray that starts inside does not hit it.
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            float enter = float.NegativeInfinity;
            float exit = float.PositiveInfinity;
            Vector3 normal = Vector3.zero;
            for (int axis = 0; axis < 3; axis++)
            {
                float origin = Axis(ray.origin, axis);
                float direction = Axis(ray.direction, axis);
                float low = Axis(bounds.min, axis);
                float high = Axis(bounds.max, axis);
                if (direction == 0f)
                {
                    if (origin < low || origin > high)
                    {
                        return false;
                    }
                    continue;
                }
                float near = Math.Min((low - origin) / direction, (high - origin) / direction);
                if (near > enter)
                {
                    enter = near;
                    normal = new Vector3(axis == 0 ? -Mathf.Sign(direction) : 0f, axis == 1 ? -Mathf.Sign(direction) : 0f, axis == 2 ? -Mathf.Sign(direction) : 0f);
                }
                exit = Math.Min(exit, Math.Max((low - origin) / direction, (high - origin) / direction));
            }
            if (!enabled || enter < 0f || enter > exit || enter > maxDistance)
            {
                return false;
            }
            hitInfo = new RaycastHit { point = ray.origin + ray.direction * enter, normal = normal, distance = enter, collider = this };
            return true;
        }

        private static float Axis(Vector3 vector, int axis)
        {
            return axis == 0 ? vector.x : axis == 1 ? vector.y : vector.z;
        }
    }

    // Centred on its transform.
    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; }

        public override Bounds bounds
        {
            // The transform's rotation and scale are ignored here, while Unity's box turns and
            // scales with it.
            get { return new Bounds(transform.position, size); }
        }
    }

    // Upright, and as the box around it.
    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }

        public float radius { get; set; }

        public float height { get; set; }

        public override Bounds bounds
        {
            // Unity's capsule has rounded ends and may lie along any local axis, but here hits
            // land on the flat faces of an upright box.
            get { return new Bounds(transform.position + center, new Vector3(radius * 2f, height, radius * 2f)); }
        }
    }
}
