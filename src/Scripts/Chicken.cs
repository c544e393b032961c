/*
 * Cooks a chicken in two half-second steps, from its starting sprite to halfCooked and then to
 * fullCooked, while it sits on a Stove whose StowContainer is on or in an OvenSocket whose door is
 * closed. The steps start the smoke particles and the cook sound. Reaching fullCooked marks the
 * chicken cooked and re-enables its FoodElement. Taking it off the stove or out of the socket
 * cancels pending steps and stops the effects, and eating part of it before its last food state
 * blocks any further cooking.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Zalmera
{
    public class Chicken : MonoBehaviour
    {
        public bool cooked {get;set;}

        public bool canBeCooked { get; set; }

        public AudioClip cookSound;

        PickController pc;
        SpriteRenderer sr;

        public ParticleSystem ps;

        public Sprite halfCooked;
        public Sprite fullCooked;

        AudioController ac;

        void Start()
        {
            pc = GetComponent<PickController>();
            sr = GetComponentInChildren<SpriteRenderer>();

            pc.OnWasAccepted += HandleAccepted;
            pc.OnWasRemoved += HandleRemoved;
            GetComponent<FoodElement>().OnConsumed += HandleConsumed;

            ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, cookSound ? cookSound.name : "no sound", 1f, true, transform,true);

            canBeCooked = true;
        }

        void HandleConsumed()
        {
            // Consumption that leaves currentState below the last index, for example state 0 or 1
            // of three, turns cooking off, and only Start ever sets canBeCooked to true.
            if (GetComponent<FoodElement>().currentState < GetComponent<FoodElement>().foodStates.Count - 1)
            {
                print("itt");
                canBeCooked = false;
            }
        }

        //If we placed the chicken to stove or oven socket and they're on play the animation
        public void StartAnimation()
        {
            if (sr.sprite == halfCooked)
            {
                Invoke("ChangeSprite1", .5f);
            }
            else if (sr.sprite == fullCooked)
            {
                ps.Play();
                ac.Play();

            }
            else
            {
                Invoke("ChangeSprite", .5f);
            }
        }



        public void HandleAccepted(Container con)
        {
            // For a Stove, the StowContainer is found on the container or one of its ancestors;
            // for an OvenSocket, the DoorHandeler is the first one found under the socket's
            // parent.
            if ((con.tagName == TagName.Stove && con.GetComponentInParent<StowContainer>().isOn)
                || (con.tagName == TagName.OvenSocket && con.transform.parent.GetComponentInChildren<DoorHandeler>().isOpen == false))
            {
                if (canBeCooked)
                {
                    if (sr.sprite == halfCooked)
                    {
                        Invoke("ChangeSprite1", .5f);
                    }
                    else if (sr.sprite != halfCooked && sr.sprite != fullCooked)
                    {
                        StartAnimation();
                    }
                    if (sr.sprite == fullCooked)
                    {
                        ps.Play();
                        ac.Play();
                    }
                }
            }
        }

        private void ChangeSprite()
        {
            sr.sprite = halfCooked;
            ac.Play();
            ps.Play();
            // From the starting sprite, full cooking therefore takes 0.5 s plus 0.5 s after the
            // chicken is accepted.
            Invoke("ChangeSprite1", .5f);
        }

        private void ChangeSprite1()
        {
            sr.sprite = fullCooked;
            GetComponent<FoodElement>().enabled = true;
            cooked = true;

            ps.Play();
        }

        private void HandleRemoved(Container con)
        {
            if (con.tagName == TagName.Stove || con.tagName == TagName.OvenSocket)
            {
                CancelInvoke("ChangeSprite1");
                CancelInvoke("ChangeSprite");
                ps.Stop();
                ac.Stop();
            }
        }

        /// <summary>
        /// Cancels only the pending steps; the sound and smoke are stopped separately through
        /// StopSound and StopSmoke.
        /// </summary>
        public void StopCooking()
        {
            CancelInvoke("ChangeSprite1");
            CancelInvoke("ChangeSprite");
        }

        public void StopSound()
        {
            ac.Stop();
        }

        public void StopSmoke()
        {
            ps.Stop();
        }
    }
}
