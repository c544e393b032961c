/*
 * Controls a watering can that is filled at the tap and emptied over plants while dragged.
 * StartFilling, called by the tap, raises levelIndex one level sprite at a time and then toggles
 * the tap. On each drag frame the can flips to face the camera, looks under rayPoint for a
 * planting container, snaps next to a matching one and grows its plant. Pouring starts once per
 * container, and an emptying coroutine lowers levelIndex until no water is left. reset and Stop
 * stop every coroutine, so moving off a plant or letting go halts emptying.
 */
using UnityEngine;
using System.Collections;

namespace Zalmera
{
    public class WateringCan : MonoBehaviour
    {

        public AudioClip wateringSound;
        public WaterTapping tap;
        public ParticleSystem ps;
        public Transform rayPoint, rotatePoint;
        public SpriteRenderer[] level;

        private PickController pc;

        private bool isAboveFlower, isAboveBush;
        private bool alreadyCalled;
        private AudioController ac;
        private int lastContainer;

        /// <summary>
        /// The index of the highest shown level sprite. A value above 0 means there is water to
        /// pour, and emptying leaves it at -1.
        /// </summary>
        private int levelIndex;

        private void Start()
        {
            ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, wateringSound ? wateringSound.name : "no sound", 1.0f, true, transform, true);
            pc = GetComponent<PickController>();
            pc.OnMouseDrag = HandleMouseDrag;
            pc.OnMouseUp = HandleMouseUp;


            // lastContainer is compared with transform hash codes to notice a move onto a
            // different container.
            lastContainer = 1;
            levelIndex = 0;
        }

        private void HandleMouseDrag()
        {
            flipping();

            RaycastHit2D hit = Physics2D.Raycast(rayPoint.position, Vector2.down, 0, LayerMask.GetMask(new string[] { "L_INTERACT" }));
            // Both flags are cleared every frame and set again only while the can is over a
            // matching container.
            isAboveFlower = false;
            isAboveBush = false;
            if (hit.transform != null)
            {
                // A different container means a new pour may start there.
                if (hit.transform.GetHashCode() != lastContainer)
                    alreadyCalled = false;

                lastContainer = hit.transform.GetHashCode();

                if ((hit.transform.GetComponent<Container>().tagName == TagName.Flowers ||
                    hit.transform.GetComponent<Container>().tagName == TagName.FlowerOnDoor) && levelIndex > 0)
                {
                    isAboveFlower = true;
                    if (!hit.transform.GetComponent<Container>().IsEmpty)
                    {

                        // Child 1 has a negative x scale when the can faces left, so the can is
                        // snapped to the other side of the container.
                        if (transform.GetChild(1).localScale.x < 0)
                        {
                            transform.position = hit.transform.position + new Vector3(-1.71f, 2.72f, 0);

                        }
                        else
                        {
                            transform.position = hit.transform.position + new Vector3(3.32f, 2.39f, 0);
                        }
                    }
                }
                else if (hit.transform.GetComponent<Container>().tagName == TagName.Bush &&
                    !hit.transform.GetComponent<BushSocket>().dirt.enabled && levelIndex > 0)
                {
                    isAboveBush = true;
                    if (transform.GetChild(1).localScale.x < 0)
                    {
                        transform.position = hit.transform.position + new Vector3(-1.72f, 2.59f, 0);

                    }
                    else
                    {
                        transform.position = hit.transform.position + new Vector3(3.08f, 2.84f, 0);
                    }
                }
                else
                {
                    isAboveFlower = false;
                    isAboveBush = false;
                    alreadyCalled = false;
                    reset();
                }
            }
            if (levelIndex > 0)
            {
                if (isAboveFlower)
                {

                    if (hit.transform.childCount > 0)
                    {
                        if (hit.transform.GetChild(0).GetComponent<GrowingPlant>() != null)
                        {
                            // Grow runs on every drag frame over the plant. A fully grown plant
                            // gets DyingReset instead.
                            if (!hit.transform.GetChild(0).GetComponent<GrowingPlant>().allGrown)
                            {
                                hit.transform.GetChild(0).GetComponent<GrowingPlant>().Grow();
                            }
                            else
                            {
                                hit.transform.GetChild(0).GetComponent<GrowingPlant>().DyingReset();
                            }

                            // Pouring and emptying start once per container. alreadyCalled blocks
                            // a restart until the can leaves that container or reset runs.
                            if (!alreadyCalled)
                            {
                                droppingWater();
                                StartCoroutine(emptying());
                            }
                        }
                        else
                        {
                            reset();
                        }
                    }
                    else
                    {
                        reset();

                    }
                }
                else if (isAboveBush)
                {
                    if (hit.transform.childCount > 0)
                    {
                        if (hit.transform.GetChild(0).GetComponent<GrowingPlant>() != null)
                        {
                            if (!hit.transform.GetChild(0).GetComponent<GrowingPlant>().allGrown)
                            {
                                hit.transform.GetChild(0).GetComponent<GrowingPlant>().Grow();
                            }
                            else
                            {
                                hit.transform.GetChild(0).GetComponent<GrowingPlant>().DyingReset();
                            }

                            if (!alreadyCalled)
                            {
                                droppingWater();
                                StartCoroutine(emptying());
                            }
                        }
                    }
                }
                else
                {
                    reset();
                }
            }
            else
            {
                reset();
            }
        }
        private void HandleMouseUp()
        {
            // Turns the can back to face right when it is dropped.
            if (transform.GetChild(1).localScale.x == -1)
            {
                transform.GetChild(1).localScale = Vector3.one;
            }
            reset();

            Stop();
        }

        /// <summary>
        /// Ends a pour: the tilt goes back to 0, particles are paused and cleared, the sound stops,
        /// and every coroutine is stopped, emptying included.
        /// </summary>
        private void reset()
        {
            isAboveFlower = false;
            isAboveBush = false;
            alreadyCalled = false;

            rotatePoint.localEulerAngles = new Vector3(0, 0, 0);

            ps.Pause();
            ps.Clear();

            ac.Stop();

            Stop();
        }

        private void flipping()
        {
            // Flips child 1 to face left once the can is more than 5 units right of the camera,
            // and back once it is at or left of the camera. Between those two points it keeps its
            // facing. With the camera at 0, x 6 flips it, x 3 keeps it and x -1 unflips it.
            if (Camera.main.transform.position.x + 5 < transform.position.x)
            {
                if (transform.GetChild(1).localScale.x > 0)
                {
                    transform.GetChild(1).localScale = new Vector3(-1, 1, 1);
                }
            }
            else if (Camera.main.transform.position.x >= transform.position.x)
            {
                if (transform.GetChild(1).localScale.x < 0)
                {
                    transform.GetChild(1).localScale = new Vector3(1, 1, 1);
                }
            }
        }

        private void droppingWater()
        {
            ac.Play();
            ps.Play();
            rotatePoint.localEulerAngles = new Vector3(0, 0, 45);
            // Setting alreadyCalled here stops HandleMouseDrag from restarting the pour every
            // frame.
            alreadyCalled = true;
        }

        public void Stop()
        {
            StopAllCoroutines();
        }

        public void StartFilling()
        {
            // Stops any emptying coroutine first, so the two never change levelIndex at the same
            // time.
            StopAllCoroutines();
            StartCoroutine(filling());
        }

        private IEnumerator filling()
        {
            // With 4 level sprites and levelIndex 0, this enables sprites 1 to 3 at 0.3-second
            // intervals, then toggles the tap. The tap is on while the can fills, so the toggle
            // turns it off.
            while (levelIndex < level.Length - 1)
            {
                levelIndex++;
                level[levelIndex].enabled = true;

                yield return new WaitForSeconds(0.3f);
            }


            tap.HandleMouseDown();
        }

        private IEnumerator emptying()
        {
            // Hides the current level every 2 seconds, down to and including sprite 0. Starting
            // from 3, the can is dry after four steps and levelIndex ends at -1.
            while (levelIndex >= 0)
            {
                level[levelIndex].enabled = false;
                levelIndex--;
                yield return new WaitForSeconds(2);
            }
        }
    }
}
