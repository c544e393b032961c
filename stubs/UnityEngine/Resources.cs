// Stand-in for Unity's UnityEngine.Resources (the engine is not available here): nothing is loaded
// from packed assets, so there is nothing to unload.
namespace UnityEngine
{
    public static class Resources
    {
        public static void UnloadUnusedAssets()
        {
        }
    }
}
