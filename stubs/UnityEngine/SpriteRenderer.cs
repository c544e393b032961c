// Stand-in for Unity's UnityEngine.SpriteRenderer (the engine is not available here): keeps its
// sprite, colour and flips; its bounds come from the sprite's size and pivot and the transform.
namespace UnityEngine
{
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
        public bool flipY;

        public override Bounds bounds
        {
            get
            {
                if (sprite == null)
                    return base.bounds;
                Bounds local = sprite.bounds;
                var b = new Bounds(transform.TransformPoint(local.min), Vector3.zero);
                b.Encapsulate(transform.TransformPoint(local.max));
                b.Encapsulate(transform.TransformPoint(new Vector3(local.min.x, local.max.y)));
                b.Encapsulate(transform.TransformPoint(new Vector3(local.max.x, local.min.y)));
                return b;
            }
        }
    }
}
