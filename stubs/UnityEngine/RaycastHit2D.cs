// Stand-in for Unity's UnityEngine.RaycastHit2D (the engine is not available here).
namespace UnityEngine
{
    public struct RaycastHit2D
    {
        public RaycastHit2D(Collider2D collider, Vector2 point, float distance, float fraction)
        {
            this.collider = collider;
            this.point = point;
            this.distance = distance;
            this.fraction = fraction;
        }

        public Collider2D collider { get; }
        public Vector2 point { get; }
        public float distance { get; }
        public float fraction { get; }

        public Transform transform { get { return collider != null ? collider.transform : null; } }

        public Rigidbody2D rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }

        public static implicit operator bool(RaycastHit2D hit)
        {
            return hit.collider != null;
        }
    }
}
