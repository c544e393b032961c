// Stand-in for Unity's UnityEngine.UI.Text (the engine is not available here): state only.
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        public string text = "";
    }
}
