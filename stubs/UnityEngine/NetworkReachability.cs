// Stand-in for Unity's UnityEngine.NetworkReachability (the engine is not available here).
namespace UnityEngine
{
    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }
}
