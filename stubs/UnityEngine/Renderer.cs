// Stand-in for Unity's UnityEngine.Renderer (the engine is not available here): state only; it
// draws nothing. Its bounds decide the OnBecameVisible / OnBecameInvisible messages each frame.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;
        [System.NonSerialized]
        internal bool wasVisible;

        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        public bool isVisible { get { return wasVisible; } }
    }
}
