// Stand-in for Unity's UnityEngine.UI.RawImage (the engine is not available here): state only.
namespace UnityEngine.UI
{
    public class RawImage : Graphic
    {
        public Texture texture;
    }
}
