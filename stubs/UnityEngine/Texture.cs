// Stand-in for Unity's UnityEngine.Texture (the engine is not available here).
namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }
}
