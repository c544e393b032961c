// Stand-in for Unity's UnityEngine.BoxCollider2D (the engine is not available here).
using System.Collections.Generic;

namespace UnityEngine
{
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override List<Vector2> Outline()
        {
            Vector2 h = size * 0.5f;
            return new List<Vector2>
            {
                offset + new Vector2(-h.x, -h.y), offset + new Vector2(h.x, -h.y),
                offset + new Vector2(h.x, h.y), offset + new Vector2(-h.x, h.y)
            };
        }
    }
}
