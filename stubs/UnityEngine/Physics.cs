// Stand-in for the Unity engine (UnityEngine): colliders as boxes, raycasts and overlaps, rigid bodies without dynamics.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;

        internal virtual Vector3 boxSize { get { return Vector3.one; } }

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody body = t.go.rigidbody;
                    if (body != null)
                    {
                        return body;
                    }
                }
                return null;
            }
        }

        // The ray against this collider's box, in its own space; the distance along the world ray.
        internal bool Raycast(Ray ray, out float distance)
        {
            distance = 0;
            Matrix4x4 toWorld = transform.localToWorldMatrix;
            if (!toWorld.invertible)
            {
                return false;
            }
            Matrix4x4 toLocal = toWorld.inverse;
            Vector3 o = toLocal.MultiplyPoint(ray.origin), d = toLocal.MultiplyVector(ray.direction);
            Vector3 min = center - boxSize / 2, max = center + boxSize / 2;
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-9f)
                {
                    if (os[i] < mins[i] || os[i] > maxs[i])
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (mins[i] - os[i]) / ds[i], t2 = (maxs[i] - os[i]) / ds[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            distance = near;
            return near <= far && near >= 0;
        }

        internal float DistanceTo(Vector3 point)
        {
            Matrix4x4 toWorld = transform.localToWorldMatrix;
            if (!toWorld.invertible)
            {
                return float.PositiveInfinity;
            }
            Vector3 p = toWorld.inverse.MultiplyPoint(point);
            Vector3 min = center - boxSize / 2, max = center + boxSize / 2;
            Vector3 closest = new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
            return Vector3.Distance(toWorld.MultiplyPoint(closest), point);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal override Vector3 boxSize { get { return size; } }
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f;
        public float height = 2;

        /// <summary>
        /// Every collider, this capsule included, is tested as a box in its own space, whereas
        /// Unity tests a capsule by its rounded shape, so hits near its ends and edges can differ.
        /// </summary>
        internal override Vector3 boxSize { get { return new Vector3(2 * radius, Math.Max(height, 2 * radius), 2 * radius); } }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;

        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
    }

    public static class Physics
    {
        static IEnumerable<Collider> Colliders(int layerMask)
        {
            return Scene.objects.Where(o => !o.destroyed && o.activeInHierarchy && (layerMask & (1 << o.layer)) != 0)
                .SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed).ToList();
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity, -5); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo, maxDistance, -5); }

        // The nearest collider along the ray within maxDistance, on a layer in layerMask (default: all but Ignore Raycast).
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (Collider c in Colliders(layerMask))
            {
                float d;
                if (c.Raycast(ray, out d) && d <= maxDistance && (!found || d < hitInfo.distance))
                {
                    found = true;
                    hitInfo = new RaycastHit { point = ray.GetPoint(d), distance = d, collider = c };
                }
            }
            return found;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Colliders(-5).Where(c => c.DistanceTo(position) <= radius).ToArray();
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public bool useGravity = true;
        public float mass = 1;

        // A force acts for one physics step, as Unity's default force mode.
        public void AddForce(Vector3 force)
        {
            // The velocity changes even when isKinematic is set, unlike Unity, where forces have
            // no effect on a kinematic body.
            velocity += force / mass * Time.fixedDeltaTime;
        }

        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
        {
            Vector3 from = explosionPosition - Vector3.up * upwardsModifier;
            float distance = Vector3.Distance(transform.position, explosionPosition);
            float falloff = explosionRadius > 0 ? Math.Max(0, 1 - distance / explosionRadius) : 1;
            AddForce((transform.position - from).normalized * explosionForce * falloff);
        }
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    // What the host hands to OnCollisionEnter: the other collider and where they touched.
    public class Collision
    {
        public ContactPoint[] contacts;
        public Collider collider;

        public Collision(Collider other, Vector3 point)
        {
            collider = other;
            contacts = new[] { new ContactPoint { point = point } };
        }

        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }
}
