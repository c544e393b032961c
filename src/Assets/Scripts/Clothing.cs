/*
 * Keeps one worn outfit in step with a character or mannequin through its Container. Start adopts
 * an outfit already parented here. After that, the Container's received and removed events drive
 * everything. A compatible piece replaces the current one, while a replaced or incompatible piece
 * is folded, discarded and slid down by the drop coroutine. SetScale and the stance setups size
 * and pose whatever is worn, and StanceChanged has to be called from outside because nothing in
 * this class subscribes to stance changes. The shared state is current_outfit, which is null
 * whenever nothing is worn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Zalmera {
    public class Clothing : MonoBehaviour {

        /// <summary>
        /// World position of a piece about to be folded, discarded or put into the sleeping pose,
        /// recorded just before that change.
        /// </summary>
        Vector3 currentClothPosition;
        float outfitLocalYPosition;

        [HideInInspector]
        public CharController character;
        Container container;
        ClothSetup current_outfit;
        OverriderSortOrder ren;
        /// <summary>
        /// onAdd fires at the very start of every receive and onRemove at the start of every
        /// removal, before any compatibility check, so both also fire for pieces that are then
        /// rejected.
        /// </summary>
        public UnityEvent onAdd;
        public UnityEvent onRemove;
        /// <summary>
        /// When false, replaced or rejected pieces are still folded and discarded but stay where
        /// they are instead of sliding down in drop.
        /// </summary>
        public bool removeAnim = true;

        /// <summary>
        /// True when any listed type equals the character's type, so an empty array gives false. It
        /// dereferences character, so callers must check that it is set.
        /// </summary>
        bool IsCompatible(CharController.CharacterType[] types) {
            foreach (CharController.CharacterType type in types) {
                if (type == character.CharType) { return true; }
            }
            return false;
        }

        void Start() {
            // Defaults to 1, then becomes the parent character's y minus this object's y; for
            // example, a character at y 2 with this object at y 0.5 gives 1.5.
            outfitLocalYPosition = 1f;
            if (GetComponentInParent<CharController>() != null)
                outfitLocalYPosition = GetComponentInParent<CharController>().transform.position.y - transform.position.y;
            Help.FillComponent<CharController>(gameObject, ref character, Help.Fill.Parent);
            Help.FillComponent<Container>(gameObject, ref container, Help.Fill.Default);
            // Subscribing here means objects received before Start runs are not seen by these
            // handlers.
            container.OnReceivedObject += HandleContainerReceivedObject;
            container.OnRemovedObject += HandleContainerRemovedOutfit;
            Help.FillComponent<OverriderSortOrder>(gameObject, ref ren, Help.Fill.Default);
            // Only the first child is taken as a pre-placed outfit, and it must carry a
            // ClothSetup.
            if (transform.childCount > 0) {
                Help.FillComponent<ClothSetup>(transform.GetChild(0).gameObject, ref current_outfit, Help.Fill.Default);
                // Short-circuiting keeps IsCompatible from running without a character, so with no
                // character the pre-placed outfit is always kept.
                if (character != null && !IsCompatible(current_outfit.compattible_character)) {
                    current_outfit.FoldedSetup(ren.sortingOrder);
                    container.Discard(current_outfit.GetComponent<PickController>());
                    current_outfit = null;
                } else {
                    if (character != null) {
                        current_outfit.StandingSetup(ren.sortingOrder, character.CharType);
                        SetScale();
                    }
                    // A mannequin poses the outfit as TEENBOY whatever its charTypes hold, then
                    // enables the collider so the piece can be picked. The collider is sized by
                    // the first entry of charTypes, which must not be empty.
                    if (GetComponent<MannequinContainer>() != null) {
                        current_outfit.StandingSetup(ren.sortingOrder, CharController.CharacterType.TEENBOY);
                        current_outfit.GetComponent<BoxCollider2D>().enabled = true;
                        // BOY or GIRL mannequins get a shorter box near the centre, and every
                        // other type gets a taller box shifted down.
                        if (GetComponent<MannequinContainer>().charTypes[0] == CharController.CharacterType.BOY || GetComponent<MannequinContainer>().charTypes[0] == CharController.CharacterType.GIRL) {
                            current_outfit.GetComponent<BoxCollider2D>().offset = new Vector2(0, -0.2f);
                            current_outfit.GetComponent<BoxCollider2D>().size = new Vector2(1.5f, 3f);
                        } else {
                            current_outfit.GetComponent<BoxCollider2D>().offset = new Vector2(0, -2f);
                            current_outfit.GetComponent<BoxCollider2D>().size = new Vector2(1.5f, 4f);
                        }
                        SetScale();
                    }
                }
            }
        }


        /// <summary>
        /// Runs for each object the Container accepts and decides whether it is worn, bounced back
        /// or only posed; the object is expected to carry a ClothSetup.
        /// </summary>
        public void HandleContainerReceivedObject(PickController obj) {
            if (onAdd != null) onAdd.Invoke();
            ClothSetup clothSetupFromContainer = obj.GetComponent<ClothSetup>();
            clothSetupFromContainer.setShoeZPosition();
            if (character != null) {
                if (IsCompatible(clothSetupFromContainer.compattible_character)) {
                    // The old outfit is folded and discarded before the new one is assigned, so
                    // current_outfit switches straight from the old piece to the new one.
                    if (current_outfit != null) {
                        current_outfit.FoldedSetup(ren.sortingOrder);
                        currentClothPosition = current_outfit.transform.position;
                        container.Discard(current_outfit.GetComponent<PickController>());
                        if (removeAnim) StartCoroutine(drop(current_outfit));
                    }
                    current_outfit = clothSetupFromContainer;
                    SoundManager.Instance.Play(SoundManager.SoundType.Effect, "put on clothes - generic op1");
                    // The new outfit is posed for the character's current stance; a stance outside
                    // these three leaves it unposed.
                    switch (character.CurrentStance) {
                        case CharController.StanceTypes.STANDING: {
                            current_outfit.StandingSetup(ren.sortingOrder, character.CharType);
                        }
                        break;
                        case CharController.StanceTypes.SITTING: {
                            current_outfit.SittingSetup(ren.sortingOrder, character);
                        }
                        break;
                        case CharController.StanceTypes.SLEEPING: {
                            current_outfit.SleepingSetup(ren.sortingOrder, character);
                        }
                        break;
                    }
                } else {
                    // An incompatible piece is sent straight back: it is discarded from the
                    // container, folded and dropped, and the worn outfit is left unchanged.
                    currentClothPosition = clothSetupFromContainer.transform.position;
                    container.Discard(obj);
                    clothSetupFromContainer.FoldedSetup(ren.sortingOrder);
                    if (removeAnim) StartCoroutine(drop(obj.GetComponent<ClothSetup>()));
                }
            } else if (current_outfit != null) {
                currentClothPosition = current_outfit.transform.position;
                current_outfit.FoldedSetup(ren.sortingOrder);
                if (removeAnim) StartCoroutine(drop(current_outfit));

            } else if (container.tagName != TagName.Mannequin) {
                current_outfit = clothSetupFromContainer;
                current_outfit.StandingSetup(ren.sortingOrder, CharController.CharacterType.DAD);
            } else if (container.tagName == TagName.Mannequin)
                clothSetupFromContainer.StandingSetup(ren.sortingOrder, CharController.CharacterType.BABAYGIRL);
            // This only has an effect in the character branches, because SetScale returns at once
            // when there is no character.
            SetScale();
        }

        /// <summary>
        /// Scales the worn outfit by the multiplier stored on its ClothSetup for the character's
        /// type, for example teenMultiply for TEENBOY and TEENGIRL, and 1 for DAD. Any other type
        /// leaves the scale untouched.
        /// </summary>
        void SetScale() {
            if (character == null) return;
            if (current_outfit == null) return;
            switch (character.CharType) {
                case CharController.CharacterType.MOM: {
                    current_outfit.transform.localScale = new Vector3(current_outfit.momMultiply, current_outfit.momMultiply, 1);

                }
                break;
                case CharController.CharacterType.TEENBOY: {
                    current_outfit.transform.localScale = new Vector3(current_outfit.teenMultiply, current_outfit.teenMultiply, 1);
                }
                break;
                case CharController.CharacterType.TEENGIRL: {
                    current_outfit.transform.localScale = new Vector3(current_outfit.teenMultiply, current_outfit.teenMultiply, 1);
                }
                break;
                case CharController.CharacterType.DAD: {
                    current_outfit.transform.localScale = new Vector3(1, 1, 1);
                }
                break;
            }
        }

        /// <summary>
        /// Re-poses the worn outfit for the character's present stance and does nothing when there
        /// is no character or no outfit.
        /// </summary>
        public void StanceChanged() {
            if (character == null) return;
            if (current_outfit != null) {
                switch (character.CurrentStance) {
                    case CharController.StanceTypes.STANDING: {
                        current_outfit.StandingSetup(ren.sortingOrder, character.CharType);
                    }
                    break;
                    case CharController.StanceTypes.SITTING: {
                        current_outfit.SittingSetup(ren.sortingOrder, character);
                    }
                    break;
                    case CharController.StanceTypes.SLEEPING: {
                        currentClothPosition = current_outfit.transform.position;
                        current_outfit.SleepingSetup(ren.sortingOrder, character);
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Slides a taken-off piece down over 0.2 seconds, then pins it in place above this
        /// holder's sprite.
        /// </summary>
        IEnumerator drop(ClothSetup currentCloth) {
            // The piece is measured against the PickController on the nearest parent that has a
            // PolygonCollider2D; this local variable hides the character field.
            PickController character = GetComponentInParent<PolygonCollider2D>().GetComponent<PickController>();

            float startPosition = currentCloth.transform.position.y;
            Container cont = character.GetComponentInParent<Container>();
            float targetPosition;
            // With no Container above that object, the piece's collider base point is lined up
            // with the object's own base point; otherwise the piece falls to the container's
            // dropPoint height.
            if (cont == null) {
                targetPosition = character.transform.position.y + character.PolyCollBasePoint - currentCloth.GetComponent<PickController>().PolyCollBasePoint;
            } else {
                SpriteRenderer sr = GetComponentInChildren<SpriteRenderer>();

                targetPosition = cont.transform.position.y + cont.dropPoint.y;

            }
            float endTime = Time.time + 0.2f;

            while (Time.time < endTime) {
                // The time left is turned into a fraction: 0.2 s left gives 0, 0.1 s gives 0.5 and
                // 0 s gives 1, so the piece reaches the target as the loop ends.
                currentCloth.transform.position = new Vector3(currentCloth.transform.position.x, Mathf.Lerp(startPosition, targetPosition, 1 - ((endTime - Time.time) * 5f)), currentCloth.transform.position.z);
                yield return null;
            }

            Vector2 colliderBasePoint = (Vector2)character.GetComponent<PolygonCollider2D>().bounds.center - new Vector2(0f, character.GetComponent<PolygonCollider2D>().bounds.extents.y);
            Collider2D floorCol = Physics2D.OverlapPoint(colliderBasePoint, LayerMask.GetMask("L_FREEZE"));

            GetComponent<Rigidbody2D>().isKinematic = true;
            character.onFreezeLayer = true;
            // This final snap covers the last frame, where the loop can stop before the fraction
            // reaches 1.
            currentCloth.transform.position = new Vector3(currentCloth.transform.position.x, targetPosition, currentCloth.transform.position.z);
            // The piece is sorted one above the parent sprite so it draws in front of it. It is
            // then made kinematic with unit scale so it stays where it landed, without the
            // wearer's size multiplier.
            currentCloth.GetComponent<PickController>().SetSortingOrderTo(GetComponentInParent<SpriteRenderer>().sortingOrder + 1, "S_PICK");
            currentCloth.GetComponent<Rigidbody2D>().isKinematic = true;
            currentCloth.transform.localScale = new Vector3(1, 1, 1);

        }

        /// <summary>
        /// Clears the worn outfit on any removal, whichever object was taken out.
        /// </summary>
        public void HandleContainerRemovedOutfit(PickController obj) {
            if (onRemove != null) onRemove.Invoke();
            if (current_outfit != null) {
                current_outfit = null;
            }
        }

    }
}
