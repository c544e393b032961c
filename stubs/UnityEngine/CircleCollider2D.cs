// Stand-in for Unity's UnityEngine.CircleCollider2D (the engine is not available here).
using System.Collections.Generic;

namespace UnityEngine
{
    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override List<Vector2> Outline()
        {
            var points = new List<Vector2>();
            for (int i = 0; i < 32; i++)
            {
                float a = i * Mathf.PI * 2f / 32f;
                points.Add(offset + new Vector2(Mathf.Cos(a), Mathf.Sin(a)) * radius);
            }
            return points;
        }

        internal override bool ContainsLocal(Vector2 p)
        {
            return (p - offset).sqrMagnitude <= radius * radius;
        }
    }
}
