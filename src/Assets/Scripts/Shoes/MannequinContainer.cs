/*
 * Lets a mannequin accept only outfits made for one of its character types. A piece received by
 * its Container is first scaled by the matching size multiplier. It is then discarded if none of
 * its compatible types appear in charTypes; otherwise its collider is enabled at the end of the
 * frame. A removed piece goes back to unit scale.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Zalmera {
    public class MannequinContainer : MonoBehaviour {

        public List<CharController.CharacterType> charTypes;
        private bool compatable;

        /// <summary>
        /// Shows or hides the whole mannequin object; reading it gives the object's own active
        /// flag, not whether its parents are active.
        /// </summary>
        public bool Active {
            set {
                gameObject.SetActive(value);
            }
            get {
                return gameObject.activeSelf;
            }
        }

        void Start() {
            GetComponent<Container>().OnReceivedObject += HandleReceivedObject;
            GetComponent<Container>().OnRemovedObject += HandleRemovedObject;
            // A pre-placed first child is scaled for teen sizes only; for other types its scale is
            // kept.
            if (charTypes.Contains(CharController.CharacterType.TEENBOY) || charTypes.Contains(CharController.CharacterType.TEENGIRL)) {
                if (transform.childCount > 0) {
                    transform.GetChild(0).transform.localScale = new Vector3(transform.GetChild(0).GetComponent<ClothSetup>().teenMultiply, transform.GetChild(0).GetComponent<ClothSetup>().teenMultiply, 1);
                }
            }
        }

        void HandleReceivedObject(PickController pc) {
            compatable = false;
            ClothSetup cloth = pc.GetComponent<ClothSetup>();
            // A single shared type is enough to make the piece compatible, and the flag is reset
            // on every call.
            foreach (CharController.CharacterType a in cloth.compattible_character) {
                if (charTypes.Contains(a)) compatable = true;
            }
            // Teen types take priority over MOM when both are listed; with neither listed, the
            // scale is left as it came.
            if (charTypes.Contains(CharController.CharacterType.TEENBOY) || charTypes.Contains(CharController.CharacterType.TEENGIRL)) {
                pc.transform.localScale = new Vector3(cloth.teenMultiply, cloth.teenMultiply, 1);
            } else if (charTypes.Contains(CharController.CharacterType.MOM)) {
                pc.transform.localScale = new Vector3(cloth.momMultiply, cloth.momMultiply, 1);
            }

            if (!compatable) {
                GetComponent<Container>().Discard(pc);
            } else {
                StartCoroutine(timedActivate(pc));
            }
        }

        void HandleRemovedObject(PickController pc) {
            pc.transform.localScale = Vector3.one;
        }

        IEnumerator timedActivate(PickController pc) {
            // Waiting until the end of the frame keeps the collider off during the frame in which
            // the piece was received.
            yield return new WaitForEndOfFrame();
            pc.GetComponent<BoxCollider2D>().enabled = true;
        }
    }
}
