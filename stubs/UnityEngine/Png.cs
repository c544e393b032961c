// Part of the Unity stand-in (the engine is not available here): PNG encoding and decoding for
// Texture2D (8-bit greyscale, RGB and RGBA, not interlaced), as Unity's image codec does.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    internal static class Png
    {
        static readonly byte[] Signature = { 137, 80, 78, 71, 13, 10, 26, 10 };

        internal static byte[] Encode(int width, int height, Color[] pixels)
        {
            var raw = new MemoryStream();
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++)
                {
                    Color c = pixels[y * width + x];
                    foreach (float v in new[] { c.r, c.g, c.b, c.a })
                        raw.WriteByte((byte)Mathf.Clamp(v * 255f + 0.5f, 0f, 255f));
                }
            }
            var zipped = new MemoryStream();
            using (var z = new ZLibStream(zipped, CompressionLevel.Optimal, true))
                raw.WriteTo(z);
            var png = new MemoryStream();
            png.Write(Signature, 0, 8);
            var header = new byte[13];
            WriteInt(header, 0, width);
            WriteInt(header, 4, height);
            header[8] = 8;
            header[9] = 6;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", zipped.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        internal static Color[] Decode(byte[] data, out int width, out int height)
        {
            if (data.Length < 8 || !new ReadOnlySpan<byte>(data, 0, 8).SequenceEqual(Signature))
                throw new InvalidDataException("not a PNG image");
            width = height = 0;
            int colorType = 0;
            var idat = new MemoryStream();
            for (int pos = 8; pos + 8 <= data.Length;)
            {
                int length = ReadInt(data, pos);
                string type = Encoding.ASCII.GetString(data, pos + 4, 4);
                if (type == "IHDR")
                {
                    width = ReadInt(data, pos + 8);
                    height = ReadInt(data, pos + 12);
                    colorType = data[pos + 17];
                    if (data[pos + 16] != 8 || data[pos + 20] != 0)
                        throw new InvalidDataException("only 8-bit, non-interlaced PNG images are read");
                }
                else if (type == "IDAT")
                {
                    idat.Write(data, pos + 8, length);
                }
                pos += length + 12;
            }
            int channels = colorType == 6 ? 4 : colorType == 2 ? 3 : colorType == 4 ? 2 : 1;
            var raw = new MemoryStream();
            idat.Position = 0;
            using (var z = new ZLibStream(idat, CompressionMode.Decompress))
                z.CopyTo(raw);
            byte[] bytes = raw.ToArray();
            int stride = width * channels;
            var prev = new byte[stride];
            var pixels = new Color[width * height];
            for (int row = 0; row < height; row++)
            {
                int filter = bytes[row * (stride + 1)];
                var line = new byte[stride];
                Array.Copy(bytes, row * (stride + 1) + 1, line, 0, stride);
                for (int i = 0; i < stride; i++)
                {
                    int a = i >= channels ? line[i - channels] : 0, b = prev[i], c = i >= channels ? prev[i - channels] : 0;
                    int p = a + b - c, pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
                    int add = filter == 1 ? a : filter == 2 ? b : filter == 3 ? (a + b) / 2 : filter == 4 ? (pa <= pb && pa <= pc ? a : pb <= pc ? b : c) : 0;
                    line[i] = (byte)(line[i] + add);
                }
                for (int x = 0; x < width; x++)
                {
                    int o = x * channels;
                    float r = line[o] / 255f;
                    float g = channels >= 3 ? line[o + 1] / 255f : r;
                    float bl = channels >= 3 ? line[o + 2] / 255f : r;
                    float al = channels == 4 ? line[o + 3] / 255f : channels == 2 ? line[o + 1] / 255f : 1f;
                    pixels[(height - 1 - row) * width + x] = new Color(r, g, bl, al);
                }
                prev = line;
            }
            return pixels;
        }

        static void Chunk(Stream s, string type, byte[] body)
        {
            var head = new byte[8];
            WriteInt(head, 0, body.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
            s.Write(head, 0, 8);
            s.Write(body, 0, body.Length);
            var crcBytes = new byte[4];
            WriteInt(crcBytes, 0, (int)Crc(head, 4, body));
            s.Write(crcBytes, 0, 4);
        }

        static uint Crc(byte[] head, int start, byte[] body)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in new ReadOnlySpan<byte>(head, start, 4).ToArray().Concat(body))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            return crc ^ 0xFFFFFFFF;
        }

        static void WriteInt(byte[] b, int at, int v)
        {
            b[at] = (byte)(v >> 24);
            b[at + 1] = (byte)(v >> 16);
            b[at + 2] = (byte)(v >> 8);
            b[at + 3] = (byte)v;
        }

        static int ReadInt(byte[] b, int at)
        {
            return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3];
        }
    }
}
