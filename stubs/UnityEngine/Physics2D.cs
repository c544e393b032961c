// Stand-in for Unity's UnityEngine.Physics2D (the engine is not available here): point and ray
// queries over the enabled colliders of active objects, in world space, filtered by layer mask.
// Ties are broken nearest the camera first (smallest z). Nothing is simulated.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        static IEnumerable<Collider2D> Colliders(int layerMask)
        {
            return Engine.Objects.Where(go => go.activeInHierarchy && (layerMask & (1 << go.layer)) != 0)
                .SelectMany(go => go.GetComponents<Collider2D>()).Where(c => c.enabled);
        }

        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            var hits = new List<RaycastHit2D>();
            Vector2 dir = direction.normalized;
            foreach (Collider2D c in Colliders(layerMask))
            {
                Vector2 localOrigin = c.transform.InverseTransformPoint(origin);
                float t;
                if (dir == Vector2.zero || distance == 0)
                {
                    t = c.ContainsLocal(localOrigin) ? 0f : -1f;
                }
                else
                {
                    Vector2 localDir = (Vector2)c.transform.InverseTransformPoint(origin + dir) - localOrigin;
                    t = c.RayLocal(localOrigin, localDir);
                }
                if (t < 0 || t > distance)
                    continue;
                hits.Add(new RaycastHit2D(c, origin + dir * t, t, float.IsInfinity(distance) ? 0f : t / distance));
            }
            return hits.OrderBy(h => h.distance).ThenBy(h => h.transform.position.z).ToArray();
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            return RaycastAll(origin, direction, distance, layerMask).FirstOrDefault();
        }

        public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(point, Vector2.zero, 0f, layerMask).collider;
        }

        // Contacts are not simulated (the host sends them), so there is nothing to ignore.
        public static void IgnoreCollision(Collider2D a, Collider2D b, bool ignore = true)
        {
        }
    }
}
