// Stand-in for Unity's UnityEngine.SendMessageOptions (the engine is not available here).
namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }
}
