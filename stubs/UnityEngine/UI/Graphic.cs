// Stand-in for Unity's UnityEngine.UI.Graphic (the engine is not available here): a UI element
// that the pointer can hit when raycastTarget is set.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
    }
}
