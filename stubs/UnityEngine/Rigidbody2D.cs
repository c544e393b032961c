// Stand-in for Unity's UnityEngine.Rigidbody2D (the engine is not available here): it holds its
// values and simulates nothing; AddForce adds what one 0.02 s physics step gives a unit mass.
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public bool fixedAngle;
        public float gravityScale = 1f;
        public Vector2 velocity;
        public CollisionDetectionMode2D collisionDetectionMode;

        public void AddForce(Vector2 force)
        {
            velocity += force * 0.02f;
        }
    }
}
