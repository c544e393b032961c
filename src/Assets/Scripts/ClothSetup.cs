using System;
using UnityEngine;

namespace Zalmera {
    //! An outfit's look: folded, worn for the stance and character, or on a hanger.
    public class ClothSetup : MonoBehaviour {

        [Serializable]
        public class wearingPositions {
            public CharController.CharacterType charType;
            public Vector3 Standing_X_Y_Rot;
            public Vector3 Sitting_X_Y_Rot;
            public Vector3 Sleeping_X_Y_Rot;
        }

        public CharController.CharacterType[] compattible_character = new CharController.CharacterType[0];
        public float momMultiply = 0.93f;
        public float teenMultiply = 0.67f;

        [Header("Sprites")]
        public Sprite Folded;
        public Sprite Standing;
        public Sprite Sitting;
        public Sprite Sleeping;
        public Sprite Hanged;

        [Header("Worn: sprite position and rotation")]
        public Vector3 Standing_X_Y_Rot;
        public Vector3 Sitting_X_Y_Rot;
        public Vector3 Sleeping_X_Y_Rot;
        public wearingPositions[] wearingOverwrites = new wearingPositions[0];

        //! a long outfit covers the shoes, else the shoes are drawn over it
        public bool coverShoes;

        PickController pc;

        void Awake() {
            pc = GetComponent<PickController>();
            pc.OnMouseDown += HandleMouseDown;
        }

        void HandleMouseDown() {
            transform.localScale = Vector3.one;
            FoldedSetup(pc.MainSprite.sortingOrder);
        }

        public void FoldedSetup(int sortingOrder) {
            Setup(Folded, Vector3.zero, sortingOrder);
        }

        public void HangedSetup(int sortingOrder) {
            Setup(Hanged, Vector3.zero, sortingOrder);
        }

        public void StandingSetup(int sortingOrder, CharController.CharacterType charType) {
            wearingPositions item = Overwrite(charType);
            Setup(Standing, item != null ? item.Standing_X_Y_Rot : Standing_X_Y_Rot, sortingOrder);
        }

        public void SittingSetup(int sortingOrder, CharController character) {
            wearingPositions item = Overwrite(character.CharType);
            Setup(Sitting, item != null ? item.Sitting_X_Y_Rot : Sitting_X_Y_Rot, sortingOrder);
        }

        public void SleepingSetup(int sortingOrder, CharController character) {
            wearingPositions item = Overwrite(character.CharType);
            Setup(Sleeping, item != null ? item.Sleeping_X_Y_Rot : Sleeping_X_Y_Rot, sortingOrder);
        }

        //! puts the wearer's shoes just behind or just in front of this outfit
        public void setShoeZPosition() {
            CharController character = GetComponentInParent<CharController>();
            if (character == null) return;
            float z = transform.position.z + (coverShoes ? 0.01f : -0.01f);
            foreach (Transform shoe in character.Feet.container.transform) {
                shoe.position = new Vector3(shoe.position.x, shoe.position.y, z);
            }
        }

        wearingPositions Overwrite(CharController.CharacterType charType) {
            foreach (wearingPositions item in wearingOverwrites) {
                if (item.charType == charType) return item;
            }
            return null;
        }

        //! the look goes on the PickController's MainSprite, a child of the outfit
        void Setup(Sprite sprite, Vector3 x_y_rot, int sortingOrder) {
            Transform spriteTransform = pc.MainSprite.transform;
            pc.MainSprite.sprite = sprite;
            pc.MainSprite.sortingOrder = sortingOrder;
            spriteTransform.localPosition = new Vector3(x_y_rot.x, x_y_rot.y, spriteTransform.localPosition.z);
            spriteTransform.localEulerAngles = new Vector3(0, 0, x_y_rot.z);
            pc.RecalculateBounds();
        }
    }
}
