/*
 * Switches a log between lit and unlit sprites as it is picked up, dropped and placed. A log
 * released into any container except the kitchen cabinet shows lit, and one held or discarded
 * shows unlit. Accepted by a fireplace container, it resets that fireplace's StopFire to 300
 * seconds and removes itself 3 seconds later through its PickController.
 */
using UnityEngine;
namespace Zalmera
{
    public class FireLog : MonoBehaviour
    {
        public SpriteRenderer inFire, notInFire;
        PickController pc;
        // Use this for initialization
        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnMouseDown += HandleMouseDown;
            pc.OnWasAccepted += HandleAccept;
            pc.OnMouseUp += HandleMouseUp;
            pc.OnWasDiscarded += HandleDiscarded;
        }

        void HandleDiscarded(Container con)
        {
            inFire.enabled = false;
            notInFire.enabled = true;
        }

        void HandleMouseDown()
        {
            inFire.enabled = false;
            notInFire.enabled = true;
        }

        void HandleMouseUp()
        {
            // Only the parent container's tag decides the sprite: any container except
            // CabinetKitchen shows the lit log, and no container shows the unlit one.
            if ((GetComponentInParent<Container>() != null) && (GetComponentInParent<Container>().tagName != TagName.CabinetKitchen))
            {
                inFire.enabled = true;
                notInFire.enabled = false;

            }
            else {
                inFire.enabled = false;
                notInFire.enabled = true;
            }
        }

        void HandleAccept(Container con)
        {
            if (con.tagName == TagName.FirePlaceFire) {
                Invoke("DestroyingObject", 3f);
                // The cancel first keeps one StopFire pending, so each log placed gives the fire a
                // full 300 seconds from now.
                con.GetComponent<FireSocket>().fire.GetComponent<FireIsOn>().CancelInvoke("StopFire");
                con.GetComponent<FireSocket>().fire.GetComponent<FireIsOn>().Invoke("StopFire", 300f);
            }
        }

        public void DestroyingObject()
        {
            // Clearing any other pending call before SelfDestroy keeps the destroy from running a
            // second time.
            CancelInvoke("DestroyingObject");
            pc.SelfDestroy();
        }
    }
}
