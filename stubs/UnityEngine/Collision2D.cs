// Stand-in for Unity's UnityEngine.Collision2D (the engine is not available here): the contact
// that a test or the example sends with OnCollisionEnter2D, as the engine would.
namespace UnityEngine
{
    public class Collision2D
    {
        public Collision2D(Collider2D collider, Collider2D otherCollider)
        {
            this.collider = collider;
            this.otherCollider = otherCollider;
        }

        public Collider2D collider { get; }
        public Collider2D otherCollider { get; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
        public Rigidbody2D rigidbody { get { return collider.attachedRigidbody; } }
    }
}
