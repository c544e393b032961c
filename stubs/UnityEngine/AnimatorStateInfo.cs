// Stand-in for Unity's UnityEngine.AnimatorStateInfo (the engine is not available here): states
// have no clips here, so their length is zero.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        public float length { get { return 0f; } }
    }
}
