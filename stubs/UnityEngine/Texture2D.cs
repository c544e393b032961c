// Stand-in for Unity's UnityEngine.Texture2D (the engine is not available here): real pixels in
// memory, read and written by the game (a blank texture is transparent).
namespace UnityEngine
{
    public class Texture2D : Texture
    {
        Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height)
        {
        }

        public Color GetPixel(int x, int y)
        {
            return pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];
        }

        public Color[] GetPixels()
        {
            return (Color[])pixels.Clone();
        }

        public void SetPixels(Color[] colors)
        {
            pixels = (Color[])colors.Clone();
        }

        public void Apply()
        {
        }

        public bool Resize(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
            return true;
        }

        public byte[] EncodeToPNG()
        {
            return Png.Encode(width, height, pixels);
        }

        public bool LoadImage(byte[] data)
        {
            int w, h;
            pixels = Png.Decode(data, out w, out h);
            width = w;
            height = h;
            return true;
        }
    }
}
