/*
 * Invokes a UnityEvent set in the inspector whenever the PickController on this object reports a
 * mouse down. Nothing is invoked while this component is disabled.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Zalmera
{
    public class Clicked : MonoBehaviour {

        private PickController pc;
        public UnityEvent onClick;

        private void Click()
        {
            if (!this.enabled)
            {
                return;
            }
            if (this.onClick != null)
                this.onClick.Invoke();
        }

        void Awake()
        {
            Help.FillComponent<PickController>(gameObject, ref pc);
            pc.OnMouseDown += Click;
        }
    }
}
