using UnityEngine;

namespace Zalmera
{
    /// <summary>
    /// Child 0's sprite is shown away from a hand and child 1's in or over one. The collider box
    /// switches between the inHand and notHand size and offset.
    /// </summary>
    public class UmbrellaInCharHand : MonoBehaviour
    {
        public AudioClip open, close;
        PickController pc;
        bool isOn;
        /// <summary>
        /// alreadyCalled limits the open step to once per hover over a hand. HandleMouseNoDrag
        /// clears it.
        /// </summary>
        bool alreadyCalled;
        /// <summary>
        /// isOpened ensures the close sound plays only after an open sound.
        /// </summary>
        bool isOpened;
        public Vector2 inHandOffset, inHandSize, notHandOffset, notHandSize;
        // Use this for initialization
        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnMouseUpCollHit += HandleMouseUpCollHit;
            pc.OnMouseDragCollHit += HandleMouseDragCollHit;
            pc.OnMouseDragNoCollHit += HandleMouseNoDrag;
            pc.OnWasAccepted += HandleAccepted;
            pc.OnWasRemoved += HandleRemoved;
            pc.OnMouseDown += HandleDown;
            pc.OnWasDiscarded += HandleDiscarded;
        }

        void HandleMouseUpCollHit(Container cont)
        {
			//!if the descarded umbrella reaches a drag and drop zone (hangingPlace)
            if (cont.tagName == TagName.UmbrellaBlueHw || cont.tagName == TagName.UmbrellaRedHw)
            {
				//! change the collider to the hangingPlace!
                transform.GetComponent<PickController>().BoxColliderObj.size = notHandSize;
                transform.GetComponent<PickController>().BoxColliderObj.offset = notHandOffset;
                transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
            }
        }
        void HandleDiscarded(Container con)
        {
            print("itt");
            // A discard runs the same reset as dragging off a container, including the close sound
            // if the umbrella was open.
            HandleMouseNoDrag();
        }

        void HandleDown()
        {
			//!if the umbrella is picked turn the collider to the default
            pc.BoxColliderObj.size = notHandSize;
            pc.BoxColliderObj.offset = notHandOffset;
            transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
        }

        void HandleMouseDragCollHit(Container con)
        {
			//!if there is a collision with the touch fill a variable
            if ((con.tagName == TagName.CharHandR || con.tagName == TagName.CharHandL) )
            {
				//!if the container is empty do the rotation of the umbrella
                if (con.IsEmpty)
                {
                    isOn = true;
                    // While dragged over an empty hand, the umbrella snaps to the hand's position.
                    transform.position = (con.transform.position);
                }
            }
			//will happen only once!
            if (isOn && !alreadyCalled)
            {
                SoundManager.Instance.Play(SoundManager.SoundType.Effect, open ? open.name : "no sound",1,false,false,true ,0,transform, true);
                isOpened = true;
                transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                // The left hand mirrors the umbrella by negating x scale. UmbrellaContainer flips
                // it back when it is dropped there.
                if (con.tagName == TagName.CharHandL)
                {
                    transform.localScale = new Vector3(-1, 1, 1);
                }
                else
                {
                    transform.localScale = new Vector3(1, 1, 1);
                }

                alreadyCalled = true;
            }
        }

        void HandleMouseNoDrag()
        {
			//!if not on container change the sprite and switch the variables back to default
            alreadyCalled = false;
            isOn = false;
            transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
            // Bounds are recalculated after the sprite swap, so the pick area matches the visible
            // sprite.
            pc.RecalculateBounds();
            if (isOpened)
            {
                SoundManager.Instance.Play(SoundManager.SoundType.Effect, close ? close.name : "no sound", 1, false,false,true, 0,transform, true);
                isOpened = false;
            }

        }

        void HandleAccepted(Container con)
        {
			//!if the container is the Charactesrs hand
            if (con.tagName == TagName.CharHandR || con.tagName == TagName.CharHandL)
            {
				//!change the sprite and the hitbox
                transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;


                transform.GetComponent<PickController>().BoxColliderObj.size = inHandSize;
                transform.GetComponent<PickController>().BoxColliderObj.offset = inHandOffset;
            }
        }

        void HandleRemoved(Container con)
        {
            // Only removal from the right hand resets the box here. HandleDown and a hanging place
            // also reset it.
            if (con.tagName == TagName.CharHandR)
            {
				//!reset the hitbox to default
                transform.GetComponent<PickController>().BoxColliderObj.size = notHandSize;
                transform.GetComponent<PickController>().BoxColliderObj.offset = notHandOffset;
            }
        }
    }
}
