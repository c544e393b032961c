// Stand-in for Unity's UnityEngine.WWW (the engine is not available here): it reads file:// and
// plain paths from this machine's disk; any other address fails as if unreachable, so no address
// outside this machine is called.
using System;
using System.IO;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        readonly byte[] bytes;
        Texture2D _texture;

        public WWW(string url)
        {
            this.url = url;
            string path = url.StartsWith("file://") ? url.Substring(7) : url;
            if (url.Contains("://") && !url.StartsWith("file://"))
                error = "Cannot connect to destination host";
            else if (!File.Exists(path))
                error = "Couldn't open file " + path;
            else
                bytes = File.ReadAllBytes(path);
        }

        public string url { get; private set; }
        public string error { get; private set; }
        public override bool keepWaiting { get { return false; } }

        public Texture2D texture
        {
            get
            {
                if (_texture == null)
                {
                    _texture = new Texture2D(8, 8);
                    try
                    {
                        if (bytes != null)
                            _texture.LoadImage(bytes);
                    }
                    catch (InvalidDataException)
                    {
                    }
                }
                return _texture;
            }
        }
    }
}
