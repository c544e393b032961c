// Stand-in for Unity's UnityEngine.YieldInstruction (the engine is not available here).
namespace UnityEngine
{
    public class YieldInstruction
    {
    }
}
