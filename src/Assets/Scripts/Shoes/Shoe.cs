/*
 * Drives a pair of shoes or a leg cast as a pickable item. When a character's feet container
 * accepts it, it replaces any shoe already there, scales itself for the character, follows the
 * character's stance events and switches to the worn sprites posed for that stance. When it is
 * pressed, removed or discarded, it returns to the loose sprites at unit scale. For a leg cast,
 * the box collider also switches between a loose and a worn shape. Sit and sleep poses come from
 * inspector fields, while the standing pose reuses positions recorded in Start.
 */
using UnityEngine;

namespace Zalmera {
    public class Shoe : MonoBehaviour {

        public enum ShoeType { Shoe, LegCast};

        /// <summary>
        /// Selects the collider handling in shooesOn and which standing positions Start records.
        /// </summary>
        public ShoeType type;
        public AudioClip audio;

        PickController pc;
        CharController currentCharacter;
        /// <summary>
        /// Worn and loose sprite pairs; shooesOn shows exactly one pair at a time.
        /// </summary>
        public SpriteRenderer leftShoeOn;
        public SpriteRenderer rightShoeOn;
        public SpriteRenderer leftShoeOff;
        public SpriteRenderer rightShoeOff;

        private Vector2 bcShoeOffOffset;
        private Vector2 bcShoeOffSize;
        private Vector2 bcShoeOnOffset;
        private Vector2 bcShoeOnSize;


        private Vector3 leftShoePositionOnStart;
        private Vector3 rightShoePositionOnStart;

        /// <summary>
        /// Set by calculateOffset to 8 for BOY and GIRL and to 0 otherwise.
        /// </summary>
        float kidOffset;
        public float shoeRotationZSitLeft;
        public float shoeRotationZSitRight;
        public float showRotationZSleepLeft;
        public float showRotationZSleepRight;
        public Vector2 shoeSitPositionLeft;
        public Vector2 shoeSitPositionRight;
        public Vector2 shoeSleepPositionLeft;
        public Vector2 shoeSleepPositionRight;

        // Use this for initialization
        void Start() {
            pc = GetComponent<PickController>();
            pc.OnWasAccepted += HandleWasAccepted;
            pc.OnWasRemoved += HandleWasRemoved;
            pc.OnMouseDown += HandleMouseDown;
            pc.OnWasDiscarded += HandleWasDiscarded;
            // A shoe placed on a character before play follows that character's stance changes
            // from the start.
            if (GetComponentInParent<CharController>()) {
                currentCharacter = GetComponentInParent<CharController>();
                currentCharacter.OnChangeState += HandleOnChangeState;
                kidOffset = calculateOffset(currentCharacter);
            }
            // For shoes, standing returns the worn sprites to their editor positions; a leg cast
            // uses fixed positions instead and saves its loose collider shape here before anything
            // changes it.
            if (type == ShoeType.Shoe) {
                leftShoePositionOnStart = GetComponent<Shoe>().leftShoeOn.transform.localPosition;
                rightShoePositionOnStart = GetComponent<Shoe>().rightShoeOn.transform.localPosition;
            } else if (type == ShoeType.LegCast) {
                bcShoeOffOffset = GetComponent<BoxCollider2D>().offset;
                bcShoeOffSize = GetComponent<BoxCollider2D>().size;
                bcShoeOnOffset = new Vector2(-0.009993613f, 0.5178418f);
                bcShoeOnSize = new Vector2(2.252571f, 1.193486f); 
                leftShoePositionOnStart = new Vector2(-0.604f, 0f);
                rightShoePositionOnStart = new Vector2(0.639f, 0f);
            }
        }

        /// <summary>
        /// Discard and removal reset the same way: stop following the stance, show the loose
        /// sprites, drop the size multiplier and mark the feet empty. The container must carry
        /// Feet.
        /// </summary>
        void HandleWasDiscarded(Container con) {
            if (currentCharacter != null) {
                currentCharacter.OnChangeState -= HandleOnChangeState;
            }
            shooesOn(false);
            transform.localScale = Vector3.one;
            con.GetComponent<Feet>().hasShoe = false;
        }

        void HandleWasRemoved(Container con) {
            if (currentCharacter != null) {
                currentCharacter.OnChangeState -= HandleOnChangeState;
            }
            shooesOn(false);
            transform.localScale = Vector3.one;
            con.GetComponent<Feet>().hasShoe = false;
        }

        /// <summary>
        /// Only a feet container makes the item worn; other containers accept it with no change
        /// here.
        /// </summary>
        void HandleWasAccepted(Container con) {
            if (con.tagName == TagName.CharFeet) {
                // An existing shoe, taken as the container's first child, is discarded before this
                // one is set up.
                if (con.GetComponent<Feet>().hasShoe) {
                    con.Discard(con.transform.GetChild(0).GetComponent<PickController>());
                }
                // The clip's name is used as the sound key, or a fixed key when no clip is set.
                SoundManager.Instance.Play(SoundManager.SoundType.Effect, audio != null ? audio.name : "No sound");
                currentCharacter = con.GetComponentInParent<CharController>();
                currentCharacter.OnChangeState += HandleOnChangeState;
                kidOffset = calculateOffset(currentCharacter);
                ChangeShoeState(currentCharacter.CurrentStance);
            }
        }

        /// <summary>
        /// Pressing the item shows it loose at unit scale straight away.
        /// </summary>
        void HandleMouseDown() {
            shooesOn(false);
            transform.localScale = Vector3.one;
        }

        void HandleOnChangeState(CharController.StanceTypes stanceType) {
            ChangeShoeState(stanceType);
        }

        /// <summary>
        /// Public, so it can also be called directly. The order matters: sprites are shown and
        /// scales reset before a stance applies its own flips, so a sleeping flip does not carry
        /// over into standing.
        /// </summary>
        public void ChangeShoeState(CharController.StanceTypes stanceType) {
            shooesOn(true);
            rightShoeOn.transform.localScale = Vector3.one;
            leftShoeOn.transform.localScale = new Vector3(-1, 1, 1);
            if (stanceType == CharController.StanceTypes.STANDING) {
                leftShoeOn.transform.localPosition = leftShoePositionOnStart;
                rightShoeOn.transform.localPosition = rightShoePositionOnStart;
                // Standing and sitting set world rotations, while sleeping sets local rotations on
                // top of its (-1,-1) flip. The sit and sleep positions replace x and y but keep
                // each sprite's z.
                leftShoeOn.transform.eulerAngles = Vector3.zero;
                rightShoeOn.transform.eulerAngles = Vector3.zero;
            } else if (stanceType == CharController.StanceTypes.SITTING) {
                leftShoeOn.transform.eulerAngles = new Vector3(0, 0, shoeRotationZSitLeft);
                rightShoeOn.transform.eulerAngles = new Vector3(0, 0, shoeRotationZSitRight);
                leftShoeOn.transform.localPosition = new Vector3(shoeSitPositionLeft.x, shoeSitPositionLeft.y, leftShoeOn.transform.localPosition.z); ;
                rightShoeOn.transform.localPosition = new Vector3(shoeSitPositionRight.x, shoeSitPositionRight.y, rightShoeOn.transform.localPosition.z);

            } else if (stanceType == CharController.StanceTypes.SLEEPING) {
                leftShoeOn.transform.localScale = new Vector3(-1, -1, 1);
                rightShoeOn.transform.localScale = new Vector3(-1, -1, 1);
                rightShoeOn.transform.localEulerAngles = new Vector3(0, 0, showRotationZSleepRight);
                leftShoeOn.transform.localEulerAngles = new Vector3(0, 0, showRotationZSleepLeft);
                leftShoeOn.transform.localPosition = new Vector3(shoeSleepPositionLeft.x, shoeSleepPositionLeft.y, leftShoeOn.transform.localPosition.z); ;
                rightShoeOn.transform.localPosition = new Vector3(shoeSleepPositionRight.x, shoeSleepPositionRight.y, rightShoeOn.transform.localPosition.z);

            }
            // Includes inactive children so the shoe depth is restacked even when the outfit
            // object is disabled; it expects currentCharacter to be set.
            currentCharacter.GetComponentInChildren<ClothSetup>(true).setShoeZPosition();
        }

        /// <summary>
        /// Reads currentCharacter rather than thisChar. Scales the item by type: 0.67 for teens,
        /// 0.93 for MOM, and 0.6 for BOY and GIRL, leaving other types' scale unchanged. Returns 8
        /// only for BOY and GIRL.
        /// </summary>
        int calculateOffset(CharController thisChar) {
            if (currentCharacter.CharType == CharController.CharacterType.TEENBOY ||
                currentCharacter.CharType == CharController.CharacterType.TEENGIRL) {
                transform.localScale = new Vector3(0.67f, 0.67f, 1);
                return 0;
            } else if (currentCharacter.CharType == CharController.CharacterType.MOM) {
                transform.localScale = new Vector3(0.93f, 0.93f, 1);
                return 0;
            }
            if (currentCharacter.CharType == CharController.CharacterType.BOY ||
                 currentCharacter.CharType == CharController.CharacterType.GIRL) {
                transform.localScale = new Vector3(0.6f, 0.6f, 1);
                return 8;
            }
            return 0;
        }

        /// <summary>
        /// The worn and loose sprites are always set to opposite states, and a leg cast also
        /// switches its collider between the saved loose shape and the fixed worn shape.
        /// </summary>
        void shooesOn(bool shoesOn) {
            if (type == ShoeType.LegCast) {
                if (shoesOn) {
                    GetComponent<BoxCollider2D>().offset = bcShoeOnOffset;
                    GetComponent<BoxCollider2D>().size = bcShoeOnSize;
                } else {
                    GetComponent<BoxCollider2D>().offset = bcShoeOffOffset;
                    GetComponent<BoxCollider2D>().size = bcShoeOffSize;

                }
            }
            leftShoeOn.enabled = shoesOn;
            rightShoeOn.enabled = shoesOn;
            leftShoeOff.enabled = !shoesOn;
            rightShoeOff.enabled = !shoesOn;
        }

    }
}
