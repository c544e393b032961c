// Stand-in for Unity's UnityEngine.RenderTextureFormat (the engine is not available here).
namespace UnityEngine
{
    public enum RenderTextureFormat
    {
        ARGB32 = 0,
        Default = 7
    }
}
