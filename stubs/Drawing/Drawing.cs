// Stand-in for the Drawing paint helper (outside code used by Painter): paints a line of the given
// width and colour into a Texture2D's pixels, its edge softened by the hardness.
using UnityEngine;

public static class Drawing
{
    public enum Samples { None }

    public static Samples NumSamples;

    public static void PaintLine(Vector2 from, Vector2 to, float width, Color color, float hardness, Texture2D tex)
    {
        Color[] pixels = tex.GetPixels();
        float radius = width / 2f;
        Vector2 line = to - from;
        int minX = Mathf.Clamp((int)(Mathf.Min(from.x, to.x) - radius), 0, tex.width - 1);
        int maxX = Mathf.Clamp((int)(Mathf.Max(from.x, to.x) + radius), 0, tex.width - 1);
        int minY = Mathf.Clamp((int)(Mathf.Min(from.y, to.y) - radius), 0, tex.height - 1);
        int maxY = Mathf.Clamp((int)(Mathf.Max(from.y, to.y) + radius), 0, tex.height - 1);

        for (int y = minY; y <= maxY; y++)
        {
            for (int x = minX; x <= maxX; x++)
            {
                // distance from the pixel's centre to the nearest point of the segment
                Vector2 p = new Vector2(x + 0.5f, y + 0.5f);
                float along = Mathf.Clamp01(Vector2.Dot(p - from, line) / line.sqrMagnitude);
                float distance = (p - (from + line * along)).magnitude;
                if (distance > radius)
                    continue;

                float t = Mathf.Clamp01(hardness * (1f - distance / radius));
                Color c = pixels[y * tex.width + x];
                pixels[y * tex.width + x] = new Color(c.r + (color.r - c.r) * t, c.g + (color.g - c.g) * t,
                    c.b + (color.b - c.b) * t, c.a + (color.a - c.a) * t);
            }
        }

        tex.SetPixels(pixels);
    }
}
