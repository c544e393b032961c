/*
 * Models a coffee cup whose fill level is the x scale of the coffee child. Fill raises it from
 * outside and drinking lowers it one frame at a time. Dragging the cup onto the character's mouth
 * starts a Drinking coroutine, which releasing or leaving any container cancels. The release
 * height is stored on mouse up. A later ground hit more than 3 units below it, outside a
 * SoftEdgeCollider, swaps in a broken sprite, disables the pick collider and PickController, and
 * enables the broken container's collider. A cup that starts under a character hand container
 * begins mirrored, filled and drinkable.
 */
using UnityEngine;
namespace Zalmera
{
    public class FillingWithCoffe : MonoBehaviour
    {
        public AudioClip breaking, drinking;
        public Transform coffee;
        public Sprite brokenWithCoffee;
        public Sprite brokenWithOutCoffee;
        PickController pc;
        public Container broken;
        public AudioController ac;
        /// <summary>
        /// Set once Fill finds the coffee at full scale, and cleared when a drink finishes.
        /// </summary>
        public bool filled { set; get; }
        /// <summary>
        /// Becomes true once the coffee scale passes 0.1, and false when a drink has emptied it.
        /// </summary>
        public bool canDrink;
        bool isOver;
        bool alreadyCalled;
        /// <summary>
        /// World y at the last mouse release; before any release it is 0, so a first fall is
        /// measured from y = 0.
        /// </summary>
        float height;

        // Use this for initialization
        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnMouseDragCollHit += HandleCollHit;
            pc.OnMouseDragNoCollHit += HandleNoCollHit;
            pc.OnMouseUp += HandleMouseUp;
            pc.OnHitGround += HandleGroundHit;
            if (drinking != null)
            {
                // With no drinking clip ac stays null, and every later use is guarded by a null
                // check.
                ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, drinking ? drinking.name : "no sound", 1f, true, transform, true);
            }
            else {
                ac = null;
            }
            if (GetComponentInParent<Container>())
                if ((GetComponentInParent<Container>().tagName == TagName.CharHandL || GetComponentInParent<Container>().tagName == TagName.CharHandR))
                {
                    // A cup held in a character hand starts mirrored on x and counts as already
                    // full and drinkable.
                    transform.localScale = new Vector3(-1, 1, 1);
                    filled = true;
                    canDrink = true;
                }
        }

        void HandleGroundHit(Collision2D col2d)
        {
            // A fall counts as breaking when the cup lands more than 3 units below its release
            // height, for example released at y = 5 and landing at y = 1.5. No break happens when
            // a parent carries SoftEdgeCollider.
            if ((height - transform.position.y) > 3f && pc.GetComponentInParent<SoftEdgeCollider>() == null)
            {
                // The broken sprite depends on what is left: more than 0.1 of coffee shows the
                // spilled version.
                if (coffee.localScale.x > 0.1f)
                {
                    pc.GetComponentInChildren<SpriteRenderer>().sprite = brokenWithCoffee;
                }
                else
                {
                    pc.GetComponentInChildren<SpriteRenderer>().sprite = brokenWithOutCoffee;
                }
                SoundManager.Instance.Play(SoundManager.SoundType.Effect, breaking ? breaking.name : "no sound", 1f, false, false, true);
                // Dropping the drinking controller makes the null checks skip all later sound
                // calls on the broken cup.
                ac = null;
                coffee.gameObject.SetActive(false);
                // With its collider and PickController disabled the cup can no longer be picked,
                // and the broken container's collider takes over.
                pc.BoxColliderObj.enabled = false;
                pc.enabled = false;
                broken.GetComponent<BoxCollider2D>().enabled = true;
            }
        }

        void HandleMouseUp()
        {
            StopFilling();
            // The release height is recorded after stopping any drink, ready for the next ground
            // hit check.
            height = transform.position.y;
        }

        /// <summary>
        /// Each call raises every axis by 0.01 until x reaches 1, so a cup at 0.5 needs about fifty
        /// calls. A call made once x is 1 or more sets filled instead of growing.
        /// </summary>
        public void Fill()
        {
            if (coffee.localScale.x < 1f)
            {
                coffee.localScale += new Vector3(0.01f, 0.01f, 0.01f);
                if (coffee.localScale.x > 0.1f && !canDrink)
                {
                    canDrink = true;

                }
            }
            else {
                filled = true;
            }
        }
        void HandleCollHit(Container con)
        {
            if (con.tagName == TagName.CharMouth)
            {
                // isOver is set only here and cleared only when the drag touches no container, so
                // it stays true after the mouth is reached.
                isOver = true;
            }
            // alreadyCalled stops a new coroutine and sound start on every drag frame while over
            // the mouth.
            if (isOver && !alreadyCalled && canDrink)
            {
                alreadyCalled = true;
                if (ac != null)
                    if (!ac.IsPlaying)
                    {
                        ac.Play();
                    }
                StartCoroutine(Drinking());
            }
        }

        public void StopFilling()
        {
            // StopAllCoroutines ends a Drinking coroutine in progress, leaving the coffee at
            // whatever level it had reached.
            StopAllCoroutines();
            if (ac != null)
            {
                if (ac.IsPlaying)
                {
                    ac.Stop();
                }
            }

        }
        /// <summary>
        /// Lowers the coffee by 0.01 per frame until it is at most 0.03, so the cup never reaches
        /// zero and its broken sprite then shows no coffee.
        /// </summary>
        public System.Collections.IEnumerator Drinking()
        {
            while (coffee.localScale.x > 0.03f)
            {
                coffee.localScale -= new Vector3(0.01f, 0.01f, 0.01f);
                yield return null;
            }
            canDrink = false;

            if (filled)
            {
                filled = false;
            }
            if (ac != null)
            {
                if (ac.IsPlaying)
                {
                    ac.Stop();
                }
            }
        }
        void HandleNoCollHit()
        {
            // Leaving every container resets the mouth state, so returning to the mouth starts a
            // fresh drink.
            alreadyCalled = false;
            isOver = false;
            if (ac != null)
                ac.Stop();
            StopAllCoroutines();
        }
    }
}
