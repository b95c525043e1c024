// Stand-in for the engine's physics: a camera ray, raycasts against sphere colliders and trigger overlaps between them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Only sphere colliders exist. Raycasts and trigger messages see the enabled SphereColliders
    /// on active objects, and any two overlapping spheres get OnTriggerEnter and OnTriggerExit
    /// without the Rigidbody Unity requires. OnTriggerStay is never sent.
    /// </summary>
    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
        public override string ToString() { return "Origin: " + origin + ", Dir: " + direction; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
    }

    /// <summary>An orthographic camera at z = -10 looking along +z; the screen's height spans 2 * orthographicSize.</summary>
    public class Camera : Behaviour
    {
        /// <summary>
        /// A fixed instance on no GameObject, whereas Unity finds the enabled camera tagged
        /// MainCamera.
        /// </summary>
        public static Camera main = new Camera();
        public float orthographicSize = 1f;

        public Ray ScreenPointToRay(Vector3 position)
        {
            float unit = 2 * orthographicSize / Screen.height;
            return new Ray(new Vector3((position.x - Screen.width / 2f) * unit, (position.y - Screen.height / 2f) * unit, -10), Vector3.forward);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal Vector3 WorldCenter { get { return transform.position + center; } }

        internal float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            }
        }
    }

    public static class Physics
    {
        internal static HashSet<(SphereCollider, SphereCollider)> overlaps = new HashSet<(SphereCollider, SphereCollider)>();

        static List<SphereCollider> Colliders()
        {
            return Engine.ActiveObjects().SelectMany(o => o.GetComponents<SphereCollider>()).Where(c => c.enabled).ToList();
        }

        /// <summary>The nearest enabled sphere collider that the ray enters within maxDistance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float nearest = maxDistance;
            foreach (SphereCollider c in Colliders())
            {
                Vector3 oc = ray.origin - c.WorldCenter, d = ray.direction;
                float r = c.WorldRadius, b = oc.x * d.x + oc.y * d.y + oc.z * d.z;
                float disc = b * b - (oc.x * oc.x + oc.y * oc.y + oc.z * oc.z - r * r);
                if (r <= 0 || disc < 0) continue;
                float t = -b - (float)Math.Sqrt(disc);
                if (t < 0 || t > nearest) continue;
                nearest = t;
                hitInfo.collider = c;
                hitInfo.point = ray.origin + d * t;
            }
            return hitInfo.collider != null;
        }

        /// <summary>Sends OnTriggerEnter and OnTriggerExit to both objects when two spheres start or stop overlapping.</summary>
        internal static void Step()
        {
            List<SphereCollider> colliders = Colliders();
            var now = new HashSet<(SphereCollider, SphereCollider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    SphereCollider a = colliders[i], b = colliders[j];
                    if ((a.WorldCenter - b.WorldCenter).magnitude < a.WorldRadius + b.WorldRadius) now.Add((a, b));
                }
            foreach (var pair in now.Where(p => !overlaps.Contains(p)).ToList()) Touch(pair, "OnTriggerEnter");
            foreach (var pair in overlaps.Where(p => !now.Contains(p)).ToList()) Touch(pair, "OnTriggerExit");
            overlaps = now;
        }

        static void Touch((SphereCollider a, SphereCollider b) pair, string message)
        {
            Engine.SendMessage(pair.a.gameObject, message, pair.b);
            Engine.SendMessage(pair.b.gameObject, message, pair.a);
        }
    }
}
