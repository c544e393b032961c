/*
 * Lets the player dip a mop into a bucket socket to wet it, then scrub over L_FREEZE colliders
 * with particles and a looping sound. While dragged near the socket, the mop snaps onto it and, if
 * the bucket has enough water, becomes wet and empties the bucket. Away from the socket, a wet mop
 * shows sparks, plays scrub particles over L_FREEZE, and keeps the loop going only while the
 * pointer moves. A timer started on the first wet drag away from the socket dries the mop later.
 */
using UnityEngine;

namespace Zalmera
{
    public class Mop : MonoBehaviour
    {
        /// <summary>
        /// Its position is the dipping point, and its OverriderSortOrder supplies every sorting
        /// order the mop uses.
        /// </summary>
        public Container mopSocket;
        /// <summary>
        /// Only bucket.growThis scale is read here, to judge the water level. Emptying goes through
        /// the socket's parent Bucket.
        /// </summary>
        public Bucket bucket;
        public ParticleSystem ps;
        public ParticleSystem spark;
        public AudioClip loop;
        public AudioClip bucketWithWater;
        public Transform targetPoint;
        AudioController ac;
 
        PickController pc;
 
        /// <summary>
        /// isWet means the mop carries water. alreadyCalled means a soak already happened during
        /// this stay at the socket.
        /// </summary>
        bool isWet;
        bool alreadyCalled;
        /// <summary>
        /// Set once the drying timer is scheduled, and cleared by DisableParticle.
        /// </summary>
        bool alreadyCalledPs;
        /// <summary>
        /// Pointer position from the previous drag frame over L_FREEZE, used to tell scrubbing
        /// apart from holding still.
        /// </summary>
        Vector2 lastMousePosition;
        bool bucketSoundPlayed;
        AudioController bucketAc;

        void Start()
        {
            pc = GetComponent<PickController>();
        
            pc.OnMouseDown += HandleMouseDown;
            pc.OnWasAccepted += HandleAccepted;
            pc.OnMouseUp += HandleUp;
            pc.OnMouseDrag += HandleDrag;

            // Without a loop clip, ac stays null, so every later use of ac is null-checked.
            if (loop != null)
                ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, loop ? loop.name : "no sound", 3, true, transform, true);
            else ac = null;
            bucketAc = SoundManager.Instance.Init(SoundManager.SoundType.Effect, bucketWithWater ? bucketWithWater.name : "no sound");
        }

        void HandleMouseDown()
        {
            // Pressing a wet mop away from the socket resumes the loop at once. Otherwise the mop
            // takes the socket's sorting order.
            if (isWet && Vector2.Distance(transform.position, mopSocket.transform.position) > 1)
            {
                if (ac != null && !(ac.IsPlaying) && isWet)
                    ac.Play();
            }
            else
            {
                pc.SetSortingOrderTo(mopSocket.GetComponent<OverriderSortOrder>().sortingOrder, "S_PICK");
            }
        }
        void HandleDrag()
        {
            // Uses the pointer position rather than the mop's, so the snap happens as soon as the
            // pointer is within 2 units.
            if (Vector2.Distance(InputManager.Instance.GetMousePosition, (Vector2)mopSocket.transform.position) < 2)
            {
                // bucketSoundPlayed limits the bucket sound to once per visit. It is reset only by
                // the wet branch away from the socket.
                if (!bucketAc.IsPlaying && !bucketSoundPlayed && mopSocket.GetComponentInParent<Bucket>().isFull)
                {
                    bucketAc.Play();
                    bucketSoundPlayed = true;

                }

                // Keeps x and z on the socket and lets y range from socket y to socket y + 2,
                // nudged by targetPoint's local y. For example, socket y 0, mop y 1.5 and offset
                // 0.8 give 2.3, which is clamped to 2.
                transform.position = new Vector3(mopSocket.transform.position.x,
                    Mathf.Clamp(transform.position.y + targetPoint.localPosition.y, mopSocket.transform.position.y, mopSocket.transform.position.y + 2),
                    mopSocket.transform.position.z);
                pc.SetSortingOrderTo(mopSocket.GetComponent<OverriderSortOrder>().sortingOrder, "S_PICK");

                if (isWet)
                {
                    ps.Stop();
                    spark.Stop();
                }

                if (!alreadyCalled)
                {
                    // Soaks only when growThis x scale is above 0.8, then tells the socket's
                    // Bucket to empty.
                    if (bucket.growThis.localScale.x > 0.8f && !isWet)
                    {
                        isWet = true;
                        alreadyCalled = true;


                        mopSocket.GetComponentInParent<Bucket>().Emptying();
                    }

                }

            }
            else
            {
                alreadyCalled = false;
                if (isWet)
                {

                    spark.Play();


                    // Random.Range with ints excludes the max, so drying comes after 10 to 16
                    // seconds. The flag stops later frames from pushing the timer back.
                    if (!alreadyCalledPs)
                    {
                        alreadyCalledPs = true;
                        CancelInvoke("DisableParticle");
                        Invoke("DisableParticle", Random.Range(10, 17));
                    }

                    // A zero distance checks only for an L_FREEZE collider at targetPoint itself.
                    RaycastHit2D hit = Physics2D.Raycast(targetPoint.position, Vector2.down, 0, LayerMask.GetMask("L_FREEZE"));
                    if (hit.transform != null)
                    {
                        ps.Play();
                        // Movement above the tiny threshold counts as scrubbing and starts the
                        // loop, cancelling any pending stop. Holding still schedules a stop 0.1
                        // seconds later, so brief pauses don't cut the sound.
                        if (Vector2.Distance(lastMousePosition, InputManager.Instance.GetMousePosition) > 1e-08f)
                        {
                            if (ac != null && !ac.IsPlaying)
                            {
                                CancelInvoke("SoundStop");
                                ac.Play();
                            }

                        }
                        else
                        {
                            if (ac != null && ac.IsPlaying)
                                Invoke("SoundStop", 0.1f);
                        }
                        lastMousePosition = InputManager.Instance.GetMousePosition;
                    }
                    else
                    {
                        Invoke("SoundStop", 0.1f);
                        ps.Stop();
                    }

                    bucketAc.Stop();
                    bucketSoundPlayed = false;
                }
                
                pc.SetSortingOrderTo(mopSocket.GetComponent<OverriderSortOrder>().sortingOrder, "S_DRAG");
            }
        }

        void SoundStop()
        {
            if (ac != null)
                ac.Stop();
        }
        /// <summary>
        /// Releasing stops the effects but keeps isWet, so the mop stays wet until DisableParticle
        /// runs.
        /// </summary>
        void HandleUp()
        {
            alreadyCalled = false;
            ps.Stop();
            spark.Stop();
            if (ac != null && ac.IsPlaying)
            {
                ac.Stop();
            }
        }

        void HandleAccepted(Container con)
        {
            if (con.tagName == TagName.MopSocket && con.GetComponentInParent<Bucket>().isFull)
            {
                print("itt" + con.GetComponentInParent<Bucket>().isFull);
                SoundManager.Instance.Play(SoundManager.SoundType.Effect, bucketWithWater ? bucketWithWater.name : "no sound");
            }
        }

        /// <summary>
        /// Dries the mop and clears alreadyCalledPs so the next soak schedules a fresh timer.
        /// </summary>
        void DisableParticle()
        {
            CancelInvoke("SoundStop");
            isWet = false;
            ps.Stop();
            spark.Stop();

            if (ac != null && ac.IsPlaying)
            {
                ac.Stop();
            }

            alreadyCalledPs = false;
        }

    }
}
