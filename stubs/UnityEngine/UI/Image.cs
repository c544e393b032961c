// Stand-in for Unity's UnityEngine.UI.Image (the engine is not available here): state only.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        public Sprite sprite;
    }
}
