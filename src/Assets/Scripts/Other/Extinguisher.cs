/*
 * Lets the player put out a fire by dragging the extinguisher over it. Each drag frame tests the
 * point under targetPoint against the "Fire" layer. While it sits over a FireIsOn that is on and
 * not behind a closed door, the first such frame starts the spray particles and sound and
 * schedules that fire's StopFire two seconds later. Leaving the fire cancels the pending StopFire
 * and stops the spray, and releasing the mouse only resets the spray and sound.
 */
using UnityEngine;
namespace Zalmera
{
    public class Extinguisher : MonoBehaviour
    {
        private PickController pc;
        public Transform targetPoint;
        public ParticleSystem ps;
        /// <summary>
        /// True while targetPoint is over a fire that can be put out this frame.
        /// </summary>
        bool isOver;
        /// <summary>
        /// Keeps the spray start and the StopFire scheduling to one per stay over a fire instead of
        /// one per drag frame.
        /// </summary>
        bool alreadyCalled;

        public AudioClip loop, end;
        AudioController ac;

        /// <summary>
        /// The fire last hovered, kept so its pending StopFire can be cancelled once the
        /// extinguisher moves off it.
        /// </summary>
        public Transform fire;
        // Use this for initialization
        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnMouseDrag += HandleMouseDrag;
            pc.OnMouseUp += HandleMouseUp;

            if (loop != null)
            {
                ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, loop ? loop.name : "no sound", 1f, true, transform, true);
            }
            else {
                ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, "no sound", 1f, true, transform, true);
            }
        }

        void HandleMouseUp()
        {
            isOver = false;
            alreadyCalled = false;
            ps.Stop();
            ac.Stop();
        }

        void HandleMouseDrag()
        {  
            // A zero direction makes this a point query at targetPoint, limited to colliders on
            // the "Fire" layer.
            RaycastHit2D hit = Physics2D.Raycast(targetPoint.position, Vector2.zero, 1f, LayerMask.GetMask("Fire"));
            if (hit.transform != null)
            {
                // A hit collider is assumed to carry FireIsOn. A fire that is off or behind a
                // closed door stops the spray, but the remembered fire and its pending StopFire
                // are left as they are.
                if (hit.transform.GetComponent<FireIsOn>().isOn && (!hit.transform.GetComponent<FireIsOn>().isDoorClosed))
                {
                    isOver = true;
                    fire = hit.transform;
                }
                else
                {
                    isOver = false;
                    ps.Stop();
                    alreadyCalled = false;
                    ac.Stop();
                }
            }
            else
            {
                isOver = false;
                alreadyCalled = false;
                if (fire != null)
                {
                    // Moving off all fire before the two seconds pass cancels the pending
                    // extinguish, so the fire keeps burning.
                    fire.GetComponent<FireIsOn>().CancelInvoke("StopFire");
                    fire = null;
                }
                ps.Stop();
                ac.Stop();
            }
            if (isOver && !alreadyCalled)
            {
                alreadyCalled = true;
                ac.Play();
                ps.Play();
                // StopFire runs on the fire two seconds from now unless cancelled above; releasing
                // the mouse does not cancel it.
                hit.transform.GetComponent<FireIsOn>().Invoke("StopFire", 2f);
            }
        }

    }
}
