// Stand-in for Unity's UnityEngine.ParticleSystemRenderer (the engine is not available here): state only.
namespace UnityEngine
{
    public class ParticleSystemRenderer : Renderer
    {
    }
}
