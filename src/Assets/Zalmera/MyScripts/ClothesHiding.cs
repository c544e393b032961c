/*
 * Strips and locks a character's clothing slots while it lies in a sleeping area, and unlocks them
 * when it leaves. Start hooks the PickController's accepted and removed events. It then runs the
 * accepted handler by hand if the object already sits under a Container, and after 0.01 s it hooks
 * the character's visibility event. HandleAccepted and HandleRemoved act only for containers
 * tagged SleepingArea. When the character is hidden, HandleVisibility shows the outfit again and
 * runs HandleRemoved against the current parent container. Every step reaches the character
 * through the CharController on the same object as the PickController.
 */
using UnityEngine;

namespace Zalmera {
    public class ClothesHiding : MonoBehaviour {

        /// <summary>
        /// PickController on this object; its CharController holds the slot containers that every
        /// handler edits.
        /// </summary>
        PickController pc;

        void Start ()
        {
            this.pc = GetComponent<PickController>();

            pc.OnWasAccepted += HandleAccepted;
            pc.OnWasRemoved += HandleRemoved;
      // Covers a character that already sits under a Container when Start runs; HandleAccepted
      // still ignores any container not tagged SleepingArea.
      if (GetComponentInParent<Container>() != null ) {
        HandleAccepted (GetComponentInParent<Container>());
      }
      
      // Subscribes to visibility 0.01 s later rather than directly in Start; the subscription is
      // made once and is not removed in this class.
      Invoke("VisibilityInvoke", 0.01f);
    }

    void VisibilityInvoke() {
      // Follows CharController.visibilityObject to its Visibiliti component; HandleVisibility then
      // runs on each OnVisibility call.
      pc.GetComponent<CharController>().visibilityObject.GetComponent<Visibiliti>().OnVisibility += HandleVisibility;
    }

        /// <summary>
        /// Runs for each container that accepts this object; a container with any tag other than
        /// SleepingArea leaves everything unchanged.
        /// </summary>
        void HandleAccepted (Container con)
        {
            if (con.tagName == TagName.SleepingArea) {

                // Hides the outfit and feet slots by deactivating their GameObjects; their items
                // are hidden with them, not discarded.
                pc.GetComponent<CharController>().Outfit.container.gameObject.SetActive(false);
                pc.GetComponent<CharController>().Feet.container.gameObject.SetActive(false);

                // Each worn item found below is turned to -90 degrees on z before it is discarded
                // further down, so it leaves in that pose; a slot with no item is skipped.
                if (pc.GetComponent<CharController>().Hat.container.GetComponentInChildren<PickController>() != null)
                {
                    pc.GetComponent<CharController>().Hat.container.GetComponentInChildren<PickController>().transform.localEulerAngles = new Vector3(0, 0, -90);
                }
                // The hand lookups pass true so that an item on an inactive child is found too;
                // hand and neck items also get their scale reset to one.
                if (pc.GetComponent<CharController>().LeftHand.container.GetComponentInChildren<PickController>(true) != null)
                {
                    pc.GetComponent<CharController>().LeftHand.container.GetComponentInChildren<PickController>(true).transform.localScale = Vector3.one;
                    pc.GetComponent<CharController>().LeftHand.container.GetComponentInChildren<PickController>(true).transform.localEulerAngles = new Vector3(0, 0, -90);
                }
                if (pc.GetComponent<CharController>().RightHand.container.GetComponentInChildren<PickController>(true) != null)
                {
                    pc.GetComponent<CharController>().RightHand.container.GetComponentInChildren<PickController>(true).transform.localScale = Vector3.one;
                    pc.GetComponent<CharController>().RightHand.container.GetComponentInChildren<PickController>(true).transform.localEulerAngles = new Vector3(0, 0, -90);
                }
                if (pc.GetComponent<CharController>().Glasess.container.GetComponentInChildren<PickController>() != null)
                {
                    pc.GetComponent<CharController>().Glasess.container.GetComponentInChildren<PickController>().transform.localEulerAngles = new Vector3(0, 0, -90);
                }
                if (pc.GetComponent<CharController>().Neck.container.GetComponentInChildren<PickController>() != null)
                {
                    pc.GetComponent<CharController>().Neck.container.GetComponentInChildren<PickController>().transform.localEulerAngles = new Vector3(0, 0, -90);
                    pc.GetComponent<CharController>().Neck.container.GetComponentInChildren<PickController>().transform.localScale = Vector3.one;
                }
                if (pc.GetComponent<CharController>().GetComponentInChildren<MaskOnChar>().GetComponent<Container>().GetComponentInChildren<PickController>() != null)
                {
                    pc.GetComponent<CharController>().GetComponentInChildren<MaskOnChar>().GetComponent<Container>().GetComponentInChildren<PickController>().transform.localEulerAngles = new Vector3(0, 0, -90);
                }
                // The Accessories2 item is set to 0 degrees on z rather than -90.
                if (pc.GetComponent<CharController>().GetComponentInChildren<Accessories2>().GetComponent<Container>().GetComponentInChildren<PickController>() != null)
                {
                    pc.GetComponent<CharController>().GetComponentInChildren<Accessories2>().GetComponent<Container>().GetComponentInChildren<PickController>().transform.localEulerAngles = new Vector3(0, 0, 0);
                }
                // A mitten is removed from its holder, and its Rigidbody2D is made non-kinematic
                // so physics moves it. It is turned to -180 degrees and unparented to the scene
                // root; it is not passed to Discard below.
                if (pc.GetComponent<CharController>().GetComponentInChildren<MittenHolder>() != null)
                {
                    pc.GetComponent<CharController>().GetComponentInChildren<MittenHolder>().RemoveMitten();
                    pc.GetComponent<CharController>().GetComponentInChildren<MittenHolder>().GetComponent<Rigidbody2D>().isKinematic = false;
                    pc.GetComponent<CharController>().GetComponentInChildren<MittenHolder>().GetComponent<PickController>().transform.localEulerAngles = new Vector3(0, 0, -180);
                    pc.GetComponent<CharController>().GetComponentInChildren<MittenHolder>().GetComponent<PickController>().transform.parent = null;
                }

                 // Empties the hat, hand, glasses, neck, mask and accessory slots, using the same
                 // active or inactive lookups as the checks above.
                 pc.GetComponent<CharController>().Hat.container.Discard(pc.GetComponent<CharController>().Hat.container.GetComponentInChildren<PickController>());
                 pc.GetComponent<CharController>().LeftHand.container.Discard(pc.GetComponent<CharController>().LeftHand.container.GetComponentInChildren<PickController>(true));
                 pc.GetComponent<CharController>().RightHand.container.Discard(pc.GetComponent<CharController>().RightHand.container.GetComponentInChildren<PickController>(true));
                 pc.GetComponent<CharController>().Glasess.container.Discard(pc.GetComponent<CharController>().Glasess.container.GetComponentInChildren<PickController>());
                 pc.GetComponent<CharController>().Neck.container.Discard(pc.GetComponent<CharController>().Neck.container.GetComponentInChildren<PickController>());
                 pc.GetComponent<CharController>().GetComponentInChildren<MaskOnChar>().GetComponent<Container>().Discard(pc.GetComponent<CharController>().GetComponentInChildren<MaskOnChar>().GetComponent<Container>().GetComponentInChildren<PickController>());
                 pc.GetComponent<CharController>().GetComponentInChildren<Accessories2>().GetComponent<Container>().Discard(pc.GetComponent<CharController>().GetComponentInChildren<Accessories2>().GetComponent<Container>().GetComponentInChildren<PickController>());
                
                 // Locks each emptied slot, plus the wig container, against new items; the outfit
                 // and feet slots are not locked here, only deactivated.
                 pc.GetComponent<CharController>().Hat.container.doNotAcceptAnything = true;
                 pc.GetComponent<CharController>().LeftHand.container.doNotAcceptAnything = true;
                 pc.GetComponent<CharController>().RightHand.container.doNotAcceptAnything = true;
                 pc.GetComponent<CharController>().Glasess.container.doNotAcceptAnything = true;
                 pc.GetComponent<CharController>().Neck.container.doNotAcceptAnything = true;
                 pc.GetComponent<CharController>().GetComponentInChildren<MaskOnChar>().GetComponent<Container>().doNotAcceptAnything = true;
                 pc.GetComponent<CharController>().GetComponentInChildren<Accessories2>().GetComponent<Container>().doNotAcceptAnything = true;
                 pc.GetComponent<CharController>().GetComponentInChildren<Wigs>(true).GetComponent<Container>().doNotAcceptAnything = true;
            }
        }

        /// <summary>
        /// Undoes HandleAccepted when a SleepingArea container lets the object go. It shows the
        /// outfit, unlocks every slot including feet, and lastly reactivates the feet slot; items
        /// discarded on entry are not brought back.
        /// </summary>
        void HandleRemoved(Container con)
        {
            if ( con.tagName == TagName.SleepingArea) {
                pc.GetComponent<CharController>().Outfit.container.gameObject.SetActive(true);

                pc.GetComponent<CharController>().Hat.container.doNotAcceptAnything = false;
                pc.GetComponent<CharController>().LeftHand.container.doNotAcceptAnything = false;
                pc.GetComponent<CharController>().RightHand.container.doNotAcceptAnything = false;
                pc.GetComponent<CharController>().Feet.container.doNotAcceptAnything = false;
                pc.GetComponent<CharController>().Glasess.container.doNotAcceptAnything = false;
                pc.GetComponent<CharController>().Neck.container.doNotAcceptAnything = false;
                pc.GetComponent<CharController>().GetComponentInChildren<MaskOnChar>().GetComponent<Container>().doNotAcceptAnything = false;
                pc.GetComponent<CharController>().GetComponentInChildren<Accessories2>().GetComponent<Container>().doNotAcceptAnything = false;
                pc.GetComponent<CharController>().GetComponentInChildren<Wigs>(true).GetComponent<Container>().doNotAcceptAnything = false;

            pc.GetComponent<CharController>().Feet.container.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Runs on each OnVisibility call; nothing happens when isVisible is true.
        /// </summary>
        void HandleVisibility (bool isVisible)
        {
            if ( !isVisible ) {
                // The outfit is shown whatever the parent is; HandleRemoved then unlocks the slots
                // and shows the feet only if that parent is tagged SleepingArea.
                pc.GetComponent<CharController>().Outfit.container.gameObject.SetActive(true);
                if ( GetComponentInParent<Container>() != null ) {
                    HandleRemoved(GetComponentInParent<Container>());
                }
            }
       }
    }
}
