/*
 * Drives one draggable character: it records its starting layout, wires its picking and its
 * body-slot containers to handlers, and switches its sprite, hand and feet placement between
 * standing, sitting and sleeping. Dragging feeds HandleOnMouseDragCollHit and
 * HandleOnMouseDragNoCollHit, which preview a stance from the container under the pointer;
 * releasing decides between the characters menu, the scene and a drop sound. A spawned visibility
 * child reports when the character leaves or re-enters view, and VisChanged then moves it into or
 * out of the menu, saving and restoring local position and stance. Start must run first, because
 * every later handler relies on the components and default slot positions it captures.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static EventsManager;

namespace Zalmera
{
    public class CharController : MonoBehaviour
    {
        /// <summary>
        /// Colliders someone disabled and pushed here; RestoreStack turns every one back on and
        /// empties the list, so calling it twice in a row does nothing the second time.
        /// </summary>
        public List<BoxCollider2D> disableStack = new List<BoxCollider2D>();

        public void RestoreStack()
        {
            foreach (BoxCollider2D boxCollider in disableStack)
                boxCollider.enabled = true;
            disableStack.Clear();
        }

        // static
        public static bool HoldingCharacter = false;

        /// <summary>
        /// The order of these values is the order shown in the inspector; BABYBOY and BABAYGIRL are
        /// the two types that get tilted in a hand and keep their hand and feet positions when
        /// sitting.
        /// </summary>
        public enum CharacterType { DAD, MOM, TEENBOY, TEENGIRL, BOY, GIRL, BABYBOY, BABAYGIRL };
        public enum StanceTypes { STANDING, SITTING, SLEEPING }

		/// <summary>
		/// Raised at the end of ChangeStance with the new stance, only when the stance really
		/// changed.
		/// </summary>
		public Action<CharController.StanceTypes> OnChangeState;

		/// <summary>
		/// Pairs a body-slot Container with where that slot goes when sitting or sleeping; only x
		/// and y of the offsets are applied, and z stays as it is.
		/// </summary>
		[Serializable]
		public class CharContainer
        {
            public Container container;
            public Vector3 sitOffset;
            public Vector3 sleepOffset;
            /// <summary>
            /// Local position of the slot captured in Start and restored on STANDING; for dummies
            /// the hands, mouth and hair skip the capture, so theirs stays Vector3.zero.
            /// </summary>
            internal Vector3 defaultPos;
        }


        /// <summary>
        /// Counts Start calls across all characters; charNumber keeps this character's 1-based
        /// place in that order and sets how many frames begin waits.
        /// </summary>
        static public int CharCount = 0;
        int charNumber;

        public float MenuOffset;
        public bool isDummy;
        public CharacterType CharType;

        [Header("Stance Options")]
        public StanceTypes CurrentStance;
        public Sprite Standing;
        public Sprite Sitting;
        public Sprite Sleeping;

        [Header("")]
        public CharContainer LeftHand;
        public CharContainer RightHand;
        public CharContainer Glasess;
        public CharContainer Hat;
        public CharContainer Hair;
        public CharContainer Mouth;
        public CharContainer Neck;
        public CharContainer Outfit;
        public CharContainer Accesories;
        public CharContainer Feet;
        /// <summary>
        /// Last container reported under the pointer while dragging.
        /// </summary>
        Container overContainer;

        Rigidbody2D rigid;
        BoxCollider2D box;

        public Transform menuPosition;

        public Visibiliti visibilityObject { get; set; }
        public GameObject visibilityPrefab;
        PickController pc;
        /// <summary>
        /// Local position and stance stored when the character goes out of view, put back when it
        /// returns.
        /// </summary>
        Vector3 savedPos;
        StanceTypes savedStance;
        public Vector3 initialPosition;

        MenuLockItem lockItem;

        private Clothing clothing;

        /// <summary>
        /// Registration, component lookup and slot capture happen here, so the slots and picking
        /// must exist when the scene starts; dummies get only the drag hooks and the accessory
        /// slots, not the hands, mouth or stance logic.
        /// </summary>
        void Start()
        {
            GameManager.Instance.allCharacters.Add(this);
            CharCount++;
            charNumber = CharCount;
            savedPos = transform.position;
            // Help.FillComponent fills the given reference from the named object; clothing comes
            // from the Outfit slot's object, and ChangeStance tells it about every stance change.
            Help.FillComponent(gameObject, ref rigid);
            Help.FillComponent(gameObject, ref box);
            Help.FillComponent(gameObject, ref lockItem);
            Help.FillComponent(Outfit.container.gameObject, ref clothing);
            pc = GetComponent<PickController>();
            // These two hooks are added for dummies too; the tilt and the particle sorting they do
            // run for every character.
            pc.OnMouseDragCollHit += OverContainer;
            pc.OnMouseDrag += OnDragg;

            if (LeftHand.container != null && !isDummy)
            {
                LeftHand.defaultPos = LeftHand.container.transform.localPosition;
            }
            if (RightHand.container != null && !isDummy)
            {
                RightHand.defaultPos = RightHand.container.transform.localPosition;
            }
            if (Glasess.container != null)
            {
                Glasess.defaultPos = Glasess.container.transform.localPosition;
            }
            if (Hat.container != null)
            {
                Hat.defaultPos = Hat.container.transform.localPosition;
            }
            if (Mouth.container != null && !isDummy)
            {
                Mouth.defaultPos = Mouth.container.transform.localPosition;
            }
            if (Neck.container != null)
            {
                Neck.defaultPos = Neck.container.transform.localPosition;
            }
            if (Outfit.container != null)
            {
                Outfit.defaultPos = Outfit.container.transform.localPosition;
            }
            if (Accesories.container)
            {
                Accesories.defaultPos = Accesories.container.transform.localPosition;
            }
            if (Hair.container != null && !isDummy)
            {
                Hair.defaultPos = Hair.container.transform.localPosition;
            }
            if (Feet.container != null)
            {
                Feet.defaultPos = Feet.container.transform.localPosition;
            }

            // event listeners
            if (!isDummy)
            {
                // Dummies stay inert to pointer input beyond the two hooks above, and never get
                // stance previews, release handling or the hand logic.
                pc.OnMouseDragCollHit += HandleOnMouseDragCollHit;
            }
            if (!isDummy)
            {
                pc.OnMouseDragNoCollHit += HandleOnMouseDragNoCollHit;
            }
            if (!isDummy)
            {
                pc.OnMouseDown += OnMouseDownHandler;
            }

            if (!isDummy)
            {
                pc.OnMouseUp += OnMouseUpHandler;
            }
			
            if (!isDummy)
            {
                if (LeftHand.container != null)
                {
                    LeftHand.container.OnReceivedObject += HandleLeftHandRecived;
                    LeftHand.container.OnRemovedObject += HandleLeftHandRemoved;
                }

                if (RightHand.container != null)
                {
                    RightHand.container.OnReceivedObject += HandleRightHandRecived;
                    RightHand.container.OnRemovedObject += HandleRightHandRemoved;
                }
            }
            if (Glasess.container != null)
            {
                Glasess.container.OnReceivedObject += HandleGlasessRecived;
                Glasess.container.OnRemovedObject += HandleGlasessRemoved;
            }

            if (Hat.container != null)
            {
                Hat.container.OnReceivedObject += HandleHatRecived;
                Hat.container.OnRemovedObject += HandleHatRemoved;
            }

            if (!isDummy)
            {
                if (Mouth.container != null)
                {
                    Mouth.container.OnReceivedObject += HandleMouthRecived;
                    Mouth.container.OnRemovedObject += HandleMouthRemoved;
                }
            }

            if (Neck.container != null)
            {
                Neck.container.OnReceivedObject += HandleNeckRecived;
                Neck.container.OnRemovedObject += HandleNeckRemoved;
            }
            if (Outfit.container != null)
            {
                Outfit.container.OnReceivedObject += HandleOutfitRecived;
                Outfit.container.OnRemovedObject += HandleOutfitRemoved;
            }

            if (Accesories.container != null)
            {
                Accesories.container.OnReceivedObject += HandleAccesoriesRecived;
                Accesories.container.OnRemovedObject += HandleAccesoriesRemoved;
            }
            // Sets the starting stance from whatever container the character is placed in at scene
            // start.
            if (!isDummy)
            {
                RefreshStance();
            }

            // The visibility object is spawned at the character's position and parented to it, so
            // it follows the character until VisChanged detaches it.
            if (!isDummy && visibilityPrefab != null)
            {
                visibilityObject = Instantiate(visibilityPrefab, transform.position,
                    Quaternion.identity).GetComponent<Visibiliti>();
                visibilityObject.transform.parent = transform;
                visibilityObject.OnVisibility += VisChanged;
                visibilityObject.gameObject.SetActive(true);
                initialPosition = transform.position;
                StartCoroutine(begin());
            }
            // Bit mask for the "GroundColliders" layer; for example a layer index of 8 gives 1 <<
            // 8 = 256.
            mask = 1 << LayerMask.NameToLayer("GroundColliders");
        }

        /// <summary>
        /// Waits one end of frame, then charNumber more frames, then another end of frame before
        /// checking visibility, so the third character to start checks two frames after the first;
        /// only a character that starts out of view is moved to the menu.
        /// </summary>
        IEnumerator begin()
        {
            yield return new WaitForEndOfFrame();
            for (int i = 0; i < charNumber; i++)
            {
                yield return null;
            }

            yield return new WaitForEndOfFrame();
            if (!visibilityObject.isVisible) VisChanged(false);
        }

        /// <summary>
        /// Brings the character back into the scene and puts the visibility object under it again
        /// at zero offset before removing the character from the menu layout.
        /// </summary>
        public void ResetVis()
        {
            gameObject.SetActive(true);
            visibilityObject.transform.parent = transform;
            visibilityObject.transform.localPosition = Vector3.zero;
            MenuCanvas.Instance.RemoveFromLayout(gameObject, MenuLayout.LayoutType.CharactersLayout);
        }

        /// <summary>
        /// Works as a pair of transitions: going out of view while active sends the character to
        /// the menu, and coming into view while inactive brings it back; the other two cases do
        /// nothing.
        /// </summary>
        void VisChanged(bool visible)
        {
            Container parentContainer = GetComponentInParent<Container>();
            // Already inactive, so it is already in the menu and a second out-of-view report is
            // ignored.
            if (!gameObject.activeInHierarchy && !visible) return;
            // A locked menu item stays in the menu even when its spot comes back into view.
            if (visible && lockItem.IsLocked) return;
            if (visible)
            {
                if (!gameObject.activeInHierarchy)
                {
                    // The visibility object was left under the character's old parent, so its
                    // parent tells where to reattach the character.
                    if (visibilityObject.transform.parent == null)
                    {
                        transform.parent = null;
                    }
                    else
                    {
                        transform.parent = visibilityObject.transform.parent;
                    }
                    visibilityObject.transform.parent = transform;
                    transform.localPosition = savedPos;
                    ChangeStance(savedStance);

                    ResetVis();
                }
            }
            else
            {
                // The visibility object is left at the character's spot under the same parent, so
                // it keeps tracking that spot while the character sits in the menu.
                visibilityObject.transform.parent = transform.parent;
                savedPos = transform.localPosition;
                savedStance = CurrentStance;
                // Forcing STANDING before entering the menu makes the menu always show the
                // standing sprite; savedStance restores the real one later.
                ChangeStance(StanceTypes.STANDING);
                MenuCanvas.Instance.AddItemToLayout(gameObject, MenuLayout.LayoutType.CharactersLayout, false, MenuOffset);
            }
        }

        /// <summary>
        /// Runs on every drag update: raises the character above the UI when it is low and has no
        /// ground beneath, then keeps hand particle effects drawn at the character's own sorting
        /// order.
        /// </summary>
        void OnDragg()
        {
            Vector4 spriteBoundVec = pc.CalculateSpritesBound();
            // The check fires when the position's y minus the z component of the sprite bounds
            // vector goes below zero.
            if (transform.position.y - spriteBoundVec.z < 0)
            {
                Vector2 origin = (Vector2)transform.position;
                // The ray starts at the character's x but at the bottom edge of its polygon
                // collider bounds, and looks 100 units down for ground only.
                Vector2 newOrigin = (Vector2)pc.PolyColliderObj.bounds.center - new Vector2(0, pc.PolyColliderObj.bounds.extents.y);
                origin.y = newOrigin.y;
                LayerMask mask = 1 << LayerMask.NameToLayer("GroundColliders");
                RaycastHit2D hit = Physics2D.Raycast(origin, Vector2.down, 100, mask);
                if (hit.collider == null)
                {
                    // With no ground below, the character is drawn at order 1011 on the "S_UI"
                    // sorting layer.
                    pc.SetSortingOrderTo(1011, "S_UI");
                }
            }

            // Particle renderers are only updated when the main sprite's order differs from the
            // cached value, which starts at 0.
            if(handParticlesSortingOrder != pc.MainSprite.sortingOrder)
            {
                handParticlesSortingOrder = pc.MainSprite.sortingOrder;

                var leftHandParticles = LeftHand.container.GetComponentsInChildren<ParticleSystemRenderer>();
                foreach (var item in leftHandParticles)
                {
                    item.sortingOrder = pc.MainSprite.sortingOrder;
                }

                var rightHandParticles = RightHand.container.GetComponentsInChildren<ParticleSystemRenderer>();
                foreach (var item in rightHandParticles)
                {
                    item.sortingOrder = pc.MainSprite.sortingOrder;
                }

            }
        }

        /// <summary>
        /// Tilts a baby held over a hand slot ahead of the drop, 30 degrees for the right hand and
        /// -30 for the left, which matches the tilt applied when MOM receives it.
        /// </summary>
        void OverContainer(Container container)
        {
            CharController cc = container.GetComponentInParent<CharController>();
            if (cc != null)
            {
                // Hand slots that belong to a character other than MOM are ignored; containers not
                // under any character pass through.
                if (cc.CharType != CharacterType.MOM) return;
            }

            if (container.tagName == TagName.CharHandR || container.tagName == TagName.CharHandL)
            {
                if (CharType == CharacterType.BABYBOY || CharType == CharacterType.BABAYGIRL)
                {
                    if (container.tagName == TagName.CharHandR)
                    {
                        transform.rotation = Quaternion.Euler(new Vector3(0, 0, 30));
                    }
                    else
                    {
                        transform.rotation = Quaternion.Euler(new Vector3(0, 0, -30));
                    }
                }
            }
        }

        bool wasEnabled;
        /// <summary>
        /// Parks the character at menuPosition, upright, with its box collider on and its body
        /// kinematic so physics does not move it; the prior collider state is kept in wasEnabled.
        /// </summary>
        public void GoToMenu()
        {
            wasEnabled = box.enabled;
            box.enabled = true;
            transform.rotation = Quaternion.identity;
            transform.parent = menuPosition;
            transform.localPosition = Vector3.zero;
            rigid.isKinematic = true;
        }


        /// <summary>
        /// Starts a grab: enables picking, sets the shared HoldingCharacter flag, notifies
        /// listeners and slightly enlarges the character and its first child as a pickup cue.
        /// </summary>
        void OnMouseDownHandler()
        {
            GetComponent<PickController>().EnablePick();
            HoldingCharacter = true;
            EventsManager.Instance.TriggerCharacterDragState(true);
            transform.localScale = new Vector3(1.015f, 1.015f, 1f);
            transform.GetChild(0).localScale = new Vector3(1.006f, 1.006f, 1f);

            SoundManager.Instance.Play(SoundManager.SoundType.Effect, "grab character", 0.8f, false, false, true);
        }

        /// <summary>
        /// Ends a grab and decides where the character goes: into the characters menu if dropped
        /// over it or off the ground below while a layout is open, otherwise it stays in the scene;
        /// then scales are reset and a drop sound may play.
        /// </summary>
        void OnMouseUpHandler()
        {
            HoldingCharacter = false;
            EventsManager.Instance.TriggerCharacterDragState(false);

            if (MenuCanvas.Instance.IsAnyLayoutVisible())
            {
                // Returning here skips the scale reset and sound below, so the grab enlargement
                // stays on a character placed into the menu.
                if (MenuCanvas.Instance.AddIfOverUI(gameObject, MenuLayout.LayoutType.CharactersLayout, MenuOffset))
                {
                    pc.RigidbodyObj.isKinematic = true;
                    return;
                }
                else
                {
                    Vector4 spriteBoundVec = pc.CalculateSpritesBound();
                    // Same ground test as OnDragg, skipped when the body is kinematic, such as
                    // when a container already holds the character.
                    if (transform.position.y - spriteBoundVec.z < 0 && !pc.RigidbodyObj.isKinematic)
                    {
                        Vector2 origin = (Vector2)transform.position;
                        Vector2 newOrigin = (Vector2)pc.PolyColliderObj.bounds.center - new Vector2(0, pc.PolyColliderObj.bounds.extents.y);
                        origin.y = newOrigin.y;
                        mask = 1 << LayerMask.NameToLayer("GroundColliders");
                        RaycastHit2D hit = Physics2D.Raycast(origin, Vector2.down, 100, mask);
                        if (hit.collider == null)
                        {
                            MenuCanvas.Instance.AddItemToLayout(gameObject, MenuLayout.LayoutType.CharactersLayout, true, MenuOffset);
                        }
                    }
                }
            }
            transform.GetChild(0).localScale = new Vector3(1f, 1f, 1f);
            transform.localScale = new Vector3(1f, 1f, 1f);
            // A kinematic character plays the drop sound only when it was not put into a
            // Container; a non-kinematic one plays it unless it is parented to menuPosition.
            if (rigid.isKinematic)
            {
                Container holderContainer = null;
                if (transform.parent != null)
                    holderContainer = transform.parent.GetComponent<Container>();
                if (holderContainer == null)
                    SoundManager.Instance.Play(SoundManager.SoundType.Effect, "General Drop Sound", 0.8f, false, false, true);
            }
            else if (transform.parent != menuPosition)
            {
                SoundManager.Instance.Play(SoundManager.SoundType.Effect, "General Drop Sound", 0.8f, false, false, true);
            }
        }

        /// <summary>
        /// Only characters get special handling in the left hand: anyone but MOM discards them at
        /// once and resets their layering and rotation; MOM keeps them, tilted and shifted.
        /// </summary>
        void HandleLeftHandRecived(PickController Obj)
        {
            CharController cc = Obj.GetComponent<CharController>();
            if (cc != null)
            {
                if (CharType != CharacterType.MOM)
                {
                    LeftHand.container.Discard(Obj);
                    Obj.onFreezeLayer = false;
                    Obj.SetSpritesSortingOrders();
                    Obj.transform.rotation = Quaternion.identity;
                }
                else
                {
                    // Translate moves in the object's own space after the tilt, so the held
                    // character is shifted 0.2 left and 0.5 up relative to itself.
                    Obj.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -30));
                    Obj.transform.Translate(-0.2f, 0.5f, 0f);
                }
            }
        }

        /// <summary>
        /// Resets world rotation, undoing the hand tilt once the object leaves the hand.
        /// </summary>
        void HandleLeftHandRemoved(PickController Obj)
        {
            Obj.transform.rotation = Quaternion.Euler(Vector3.zero);
        }

        /// <summary>
        /// Waits to the end of the frame, then detaches the object from any parent and restores its
        /// normal sorting orders.
        /// </summary>
        IEnumerator waitRem(PickController p)
        {
            yield return new WaitForEndOfFrame();
            p.transform.parent = null;
            p.onFreezeLayer = false;
            p.SetSpritesSortingOrders();
        }

        /// <summary>
        /// Waits to the end of the frame before handing the object to the container.
        /// </summary>
        IEnumerator waitRcv(Container c, PickController p)
        {
            yield return new WaitForEndOfFrame();
            c.Receive(p);
        }

        void HandleRightHandRecived(PickController Obj)
        {
            CharController cc = Obj.GetComponent<CharController>();
            if (cc != null)
            {
                if (CharType != CharacterType.MOM)
                {
                    RightHand.container.Discard(Obj);
                    Obj.onFreezeLayer = false;
                    Obj.SetSpritesSortingOrders();
                    Obj.transform.rotation = Quaternion.identity;
                }
                else
                {
                    Obj.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 30));
                    Obj.transform.Translate(0.2f, 0.5f, 0f);
                }
            }
        }

        void HandleRightHandRemoved(PickController Obj)
        {
            Obj.transform.rotation = Quaternion.Euler(Vector3.zero);
        }

        /// <summary>
        /// Received items get their local rotation zeroed to line up with the slot, and removed
        /// items get their world rotation zeroed so they stand upright in the scene; the slots
        /// below follow the same pattern.
        /// </summary>
        void HandleGlasessRecived(PickController Obj)
        {
            Obj.transform.localRotation = Quaternion.identity;
        }

        void HandleGlasessRemoved(PickController Obj)
        {
            Obj.transform.rotation = Quaternion.identity;
        }

        /// <summary>
        /// The hat slot also plays a sound each time it receives an item.
        /// </summary>
        void HandleHatRecived(PickController Obj)
        {
            SoundManager.Instance.Play(SoundManager.SoundType.Effect, "Put on Hat", 1f, false, false, true);
            Obj.transform.localRotation = Quaternion.identity;
        }

        void HandleHatRemoved(PickController Obj)
        {
            Obj.transform.rotation = Quaternion.identity;
        }

        /// <summary>
        /// The mouth and outfit slots, along with the clothes pair further down, have empty
        /// handlers.
        /// </summary>
        void HandleMouthRecived(PickController Obj)
        {
        }

        void HandleMouthRemoved(PickController Obj)
        {
        }

        void HandleNeckRecived(PickController Obj)
        {
            Obj.transform.localRotation = Quaternion.identity;
        }

        void HandleNeckRemoved(PickController Obj)
        {
            Obj.transform.rotation = Quaternion.identity;
        }

        void HandleOutfitRecived(PickController Obj)
        {
            Obj.transform.localRotation = Quaternion.identity;
        }

        void HandleOutfitRemoved(PickController Obj)
        {
        }

        void HandleAccesoriesRecived(PickController Obj)
        {
            Obj.transform.localRotation = Quaternion.identity;
        }

        void HandleAccesoriesRemoved(PickController Obj)
        {
            Obj.transform.rotation = Quaternion.identity;
        }

        void HandleCurrentClothesRecived(PickController Obj)
        {
        }

        void HandleCurrentClothesRemoved(PickController Obj)
        {
        }

        /// <summary>
        /// Picks the stance from the parent's Container: sitting, sleeping, or STANDING when there
        /// is no container parent at all; any other container leaves the stance unchanged.
        /// </summary>
        void RefreshStance()
        {
            Container ParentContainer = null;
            if (transform.parent != null)
            {
                ParentContainer = transform.parent.GetComponent<Container>();
            }
            if (ParentContainer != null)
            {
                // Sitting needs a single-object seat whose only child is this character; a seat
                // with two children is left in the current stance.
                if (ParentContainer.tagName == TagName.SittingArea && !ParentContainer.AcceptMultipleObj && ParentContainer.transform.childCount == 1)
                {
                    ChangeStance(StanceTypes.SITTING);
                }
                else if (ParentContainer.tagName == TagName.SleepingArea)
                {
                    ChangeStance(StanceTypes.SLEEPING);
                }
            }
            else
            {
                ChangeStance(StanceTypes.STANDING);
            }
        }

        /// <summary>
        /// Previews the stance while dragging over a container and matches its sorting order and
        /// layer to the container's sprite so the character draws at the container's level.
        /// </summary>
        void HandleOnMouseDragCollHit(Container HoveringOver)
        {
            overContainer = HoveringOver;
            // A seat or bed counts only when empty; hovering over an occupied one previews
            // STANDING.
            if (HoveringOver.tagName == TagName.SittingArea && HoveringOver.transform.childCount == 0)
            {
                ChangeStance(StanceTypes.SITTING);
                if (HoveringOver.GetComponent<SpriteRenderer>() != null)
                {
                    GetComponent<PickController>().SetSortingOrderTo(
                        HoveringOver.GetComponent<SpriteRenderer>().sortingOrder,
                        HoveringOver.GetComponent<SpriteRenderer>().sortingLayerName);
                }
            }
            else if (HoveringOver.tagName == TagName.SleepingArea && HoveringOver.transform.childCount == 0)
            {
                ChangeStance(StanceTypes.SLEEPING);
                if (HoveringOver.GetComponent<SpriteRenderer>() != null)
                {
                    GetComponent<PickController>().SetSortingOrderTo(
                        HoveringOver.GetComponent<SpriteRenderer>().sortingOrder,
                        HoveringOver.GetComponent<SpriteRenderer>().sortingLayerName);
                }
            }
            else
            {
                ChangeStance(StanceTypes.STANDING);
                if (HoveringOver.GetComponent<SpriteRenderer>() != null)
                {
                    GetComponent<PickController>().SetSortingOrderTo(
                        HoveringOver.GetComponent<SpriteRenderer>().sortingOrder,
                        HoveringOver.GetComponent<SpriteRenderer>().sortingLayerName);
                }
            }
        }

        /// <summary>
        /// Clears any hand-slot tilt from OverContainer and goes back to STANDING when the pointer
        /// is over no container.
        /// </summary>
        void HandleOnMouseDragNoCollHit()
        {
            if (transform.rotation.eulerAngles.z != 0)
            {
                transform.rotation = Quaternion.identity;
            }
            ChangeStance(StanceTypes.STANDING);
        }

        /// <summary>
        /// Applies a stance: moves the hand and feet slots, swaps the main sprite, sets rotation,
        /// then updates clothing, picking bounds and listeners, in that order.
        /// </summary>
        public void ChangeStance(StanceTypes ChangeTo)
        {
            // Repeating the current stance does nothing, so rotation and slot positions are not
            // reapplied.
            if (CurrentStance == ChangeTo)
                return;

            CurrentStance = ChangeTo;
            Sprite spr = null;
            // Both hands are turned on first so that leaving SLEEPING shows them again; SLEEPING
            // turns them off below.
            LeftHand.container.gameObject.SetActive(true);
            RightHand.container.gameObject.SetActive(true);
            switch (ChangeTo)
            {
                case StanceTypes.STANDING:

                    LeftHand.container.transform.localPosition = LeftHand.defaultPos;
                    RightHand.container.transform.localPosition = RightHand.defaultPos;
                    Feet.container.transform.localPosition = Feet.defaultPos;
                    spr = Standing;
                    transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));


                    break;
                case StanceTypes.SITTING:
                    // Babies keep their hand and feet positions when sitting; others move only the
                    // right hand and feet, and the left hand stays where it was.
                    if (CharType != CharacterType.BABYBOY && CharType != CharacterType.BABAYGIRL)
                    {
                        RightHand.container.transform.localPosition = new Vector3(RightHand.sitOffset.x,
                            RightHand.sitOffset.y, RightHand.container.transform.localPosition.z);
                        Feet.container.transform.localPosition = new Vector3(Feet.sitOffset.x,
                            Feet.sitOffset.y, Feet.container.transform.localPosition.z);
                    }
                    spr = Sitting;
                    transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));

                    break;
                case StanceTypes.SLEEPING:
                    //Hide Emotions
                    EmotionManager.Instance.HideEmotionUI();
                    // Lying down rotates the character 90 degrees and places the feet at their
                    // sleep offset.
                    Feet.container.transform.localPosition = new Vector3(Feet.sleepOffset.x, Feet.sleepOffset.y,
						Feet.container.transform.localPosition.z);

                    //Disable Hands
                    LeftHand.container.gameObject.SetActive(false);
                    RightHand.container.gameObject.SetActive(false);
                    spr = Sleeping;
                    transform.rotation = Quaternion.Euler(new Vector3(0, 0, 90));
                    break;
            }
            // RecalculateBounds runs after the sprite swap so the bounds fit the new sprite.
            pc.MainSprite.sprite = spr;
            clothing.StanceChanged();
            pc.RecalculateBounds();

			if (OnChangeState != null)
				OnChangeState(ChangeTo);
        }
        /// <summary>
        /// Field copy of the ground layer mask set in Start and in OnMouseUpHandler; OnDragg builds
        /// its own local mask instead.
        /// </summary>
        LayerMask mask;
        /// <summary>
        /// Last sorting order pushed to the hand particle renderers.
        /// </summary>
        int handParticlesSortingOrder;
    }
}
