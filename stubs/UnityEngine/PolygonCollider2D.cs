// Stand-in for Unity's UnityEngine.PolygonCollider2D (the engine is not available here); without
// points set it is a unit square.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points =
        {
            new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f)
        };

        internal override List<Vector2> Outline()
        {
            return points.Select(p => p + offset).ToList();
        }
    }
}
