// Stand-in for Unity's UnityEngine.UI.Button (the engine is not available here): a click on it
// raises onClick, as Unity's button does.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Button : Behaviour, IPointerClickHandler
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
        public Graphic targetGraphic;

        public Image image
        {
            get { return (targetGraphic ?? GetComponent<Graphic>()) as Image; }
            set { targetGraphic = value; }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (interactable && isActiveAndEnabled)
                onClick.Invoke();
        }
    }
}
