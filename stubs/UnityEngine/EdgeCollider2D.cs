// Stand-in for Unity's UnityEngine.EdgeCollider2D (the engine is not available here): an open
// line that rays can hit and that holds no area.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class EdgeCollider2D : Collider2D
    {
        public Vector2[] points = { new Vector2(-0.5f, 0f), new Vector2(0.5f, 0f) };

        internal override List<Vector2> Outline()
        {
            return points.Select(p => p + offset).ToList();
        }

        internal override bool ContainsLocal(Vector2 p)
        {
            return false;
        }
    }
}
