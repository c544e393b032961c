// Stand-in for Unity's UnityEngine.SceneManagement namespace (the engine is not available here):
// the game names the namespace and calls nothing in it; the one scene is built by the host.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}
