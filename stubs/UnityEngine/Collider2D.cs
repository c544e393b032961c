// Stand-in for Unity's UnityEngine.Collider2D (the engine is not available here): a 2D shape in
// its transform's space, tested against points and rays by Physics2D. Nothing is simulated.
using System.Collections.Generic;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(true); } }

        // The shape's outline in local space, closed for areas.
        internal abstract List<Vector2> Outline();

        internal virtual bool ContainsLocal(Vector2 p)
        {
            List<Vector2> poly = Outline();
            bool inside = false;
            for (int i = 0, j = poly.Count - 1; i < poly.Count; j = i++)
            {
                if ((poly[i].y > p.y) != (poly[j].y > p.y) &&
                    p.x < (poly[j].x - poly[i].x) * (p.y - poly[i].y) / (poly[j].y - poly[i].y) + poly[i].x)
                    inside = !inside;
            }
            return inside;
        }

        // Smallest ray parameter t >= 0 at which origin + t * dir meets the outline, or -1.
        internal virtual float RayLocal(Vector2 origin, Vector2 dir)
        {
            if (ContainsLocal(origin))
                return 0f;
            List<Vector2> poly = Outline();
            float best = -1f;
            int count = this is EdgeCollider2D ? poly.Count - 1 : poly.Count;
            for (int i = 0; i < count; i++)
            {
                Vector2 a = poly[i], b = poly[(i + 1) % poly.Count];
                Vector2 e = b - a;
                float denom = dir.x * e.y - dir.y * e.x;
                if (Mathf.Abs(denom) < 1e-9f)
                    continue;
                Vector2 d = a - origin;
                float t = (d.x * e.y - d.y * e.x) / denom;
                float u = (d.x * dir.y - d.y * dir.x) / denom;
                if (t >= 0 && u >= 0 && u <= 1 && (best < 0 || t < best))
                    best = t;
            }
            return best;
        }

        public bool OverlapPoint(Vector2 point)
        {
            return ContainsLocal(transform.InverseTransformPoint(point));
        }

        public Bounds bounds
        {
            get
            {
                var b = new Bounds(transform.TransformPoint(Outline()[0]), Vector3.zero);
                foreach (Vector2 p in Outline())
                    b.Encapsulate(transform.TransformPoint(p));
                return b;
            }
        }
    }
}
