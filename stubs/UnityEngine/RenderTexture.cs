// Stand-in for Unity's UnityEngine.RenderTexture (the engine is not available here): a target
// that nothing is rendered into.
namespace UnityEngine
{
    public class RenderTexture : Texture
    {
        public static RenderTexture active;

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format = RenderTextureFormat.Default)
        {
            this.width = width;
            this.height = height;
        }
    }
}
