/*
 * Drives a curtain that the player opens and closes by dragging sideways: each drag frame compares
 * the mouse x with the previous frame's x and steps the object's x scale up or down by speed
 * within 0.2 to 1. Start subscribes the drag handlers to the sibling PickController and creates
 * one looping AudioController. The edge collider's end point is rebuilt from the new scale on
 * every step. Crossing 0.95 lifts every transform in disables by 50 units, and shrinking back into
 * 0.25 to 0.95 drops them again. The alreadyCalled flag keeps each of these moves to one per
 * crossing.
 */
using UnityEngine;
namespace Zalmera
{
    public class CurtainSlide : MonoBehaviour
    {
        private PickController pc;
        /// <summary>
        /// Transforms shifted 50 units up when the curtain is fully stretched and shifted back down
        /// when it shrinks again.
        /// </summary>
        public Transform[] disables;
        public EdgeCollider2D edgeCol;
        /// <summary>
        /// Mouse position from the end of the previous drag frame, used only to pick the scaling
        /// direction; it is not reset on mouse down, so the first frame of a new drag compares
        /// against where the last drag ended.
        /// </summary>
        Vector2 lastPos;
        /// <summary>
        /// Scale change per drag frame, so going from 0.2 to 0.95 takes at least fifteen frames of
        /// steady motion.
        /// </summary>
        float speed = 0.05f;
        float defaultYforEdge;
        /// <summary>
        /// Mirrors the gesture: when false, moving the mouse left stretches the curtain; when true,
        /// moving right stretches it and the edge point lies on the negative x side.
        /// </summary>
        public bool ifLeft;
        /// <summary>
        /// True while the disables have been lifted, so the 50-unit shift is applied once per open
        /// and once per close.
        /// </summary>
        bool alreadyCalled;
        /// <summary>
        /// Mouse position from mouse down or the last drag frame, used only to decide whether the
        /// pointer moved enough to keep the sliding sound going.
        /// </summary>
        Vector2 lastMousePosition;
        public AudioClip loop;
        AudioController ac;
        // Use this for initialization
        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnMouseDown += HandleMouseDown;
            pc.OnMouseUp += HandleMouseUp;
            pc.OnMouseDrag += HandleMouseDrag;
            // A single looping AudioController is created up front and only started and stopped
            // afterwards; with no clip assigned it is requested under the name "no sound".
            ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, loop ? loop.name : "no sound", 1f, true, transform, true);

        }

        void HandleMouseUp()
        {
            // Releasing always silences the loop, whatever the curtain's scale.
            ac.Stop();
        }

        void HandleMouseDown()
        {
            lastMousePosition = InputManager.Instance.GetMousePosition;
        }

        void HandleMouseDrag()
        {
            float scale = 0.2f;
            // The sound plays only while the pointer moved more than 0.01 since the last frame and
            // the scale is between 0.25 and 0.95, so it stops at either end of travel or when the
            // drag pauses.
            if ((Vector2.Distance(lastMousePosition, InputManager.Instance.GetMousePosition) > 0.01f) && transform.localScale.x < 0.95f && transform.localScale.x >= 0.25f)
            {
                if (!ac.IsPlaying)
                {
                    ac.Play();
                }
            }
            else
            {
                ac.Stop();
            }

            if (!ifLeft)
            {
                if (InputManager.Instance.GetMousePosition.x < lastPos.x)
                {
                    // Leftward motion on a right-hand curtain stretches it; Clamp keeps the scale
                    // within 0.2 to 1.
                    scale = Mathf.Clamp(transform.localScale.x + speed, .2f, 1f);
                    transform.localScale = new Vector3(scale, 1, 1);
                    if (edgeCol != null)
                    {
                        // The edge runs from the origin to x = 4 - 4 * scale, for example (2, 0)
                        // at scale 0.5 and (0, 0) at scale 1. In this branch the disables toggle
                        // is nested inside this null check, so without an edge collider those
                        // transforms never move.
                        Vector2[] points = { Vector2.zero, new Vector2(4 - 1 * 4 * scale, 0) };
                        edgeCol.points = points;
                        if (!alreadyCalled)
                        {
                            // Reaching 0.95 counts as fully stretched: the sound stops and the
                            // disables are lifted out of the way.
                            if (transform.localScale.x >= 0.95f)
                            {
                                ac.Stop();
                                alreadyCalled = true;
                                foreach (Transform c in disables)
                                {
                                    c.position = new Vector3(c.position.x, c.position.y + 50, c.position.z);
                                }
                            }
                        }
                    }
                }
                else if (InputManager.Instance.GetMousePosition.x > lastPos.x)
                {
                    scale = Mathf.Clamp(transform.localScale.x - speed, 0.2f, 1f);
                    transform.localScale = new Vector3(scale, 1, 1);
                    if (edgeCol != null)
                    {
                        Vector2[] points = { Vector2.zero, new Vector2(4 - 1 * 4 * scale, 0) };
                        edgeCol.points = points;

                        // Dropping below 0.25 silences the loop; the clamp floor of 0.2 still
                        // leaves a small further range.
                        if (transform.localScale.x < 0.25f)
                        {
                            ac.Stop();
                        }
                        if (alreadyCalled)
                        {
                            // Once the scale is back inside 0.25 to 0.95 the lifted transforms
                            // return by the same 50 units and the flag clears, so stretching again
                            // repeats the lift.
                            if (transform.localScale.x < 0.95f && transform.localScale.x >= .25f)
                            {
                                alreadyCalled = false;
                                foreach (Transform c in disables)
                                {
                                    c.position = new Vector3(c.position.x, c.position.y - 50, c.position.z);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                if (InputManager.Instance.GetMousePosition.x > lastPos.x)
                {
                    scale = Mathf.Clamp(transform.localScale.x + speed, 0.2f, 1f);
                    transform.localScale = new Vector3(scale, 1, 1);
                    // Mirror of the right-hand edge: x = -4 + 4 * scale, for example (-2, 0) at
                    // scale 0.5. Unlike the other branch, the points are built and the disables
                    // toggled even when edgeCol is null.
                    Vector2[] points = { Vector2.zero, new Vector2(-4 + 1 * 4 * scale, 0) };
                    if (edgeCol != null)
                    {
                        edgeCol.points = points;
                    }
                    if (!alreadyCalled)
                    {
                        if (transform.localScale.x >= 0.95f)
                        {
                            ac.Stop();
                            alreadyCalled = true;
                            foreach (Transform c in disables)
                            {
                                c.position = new Vector3(c.position.x, c.position.y + 50, c.position.z);
                            }
                        }
                    }
                }
                else if (InputManager.Instance.GetMousePosition.x < lastPos.x)
                {
                    scale = Mathf.Clamp(transform.localScale.x - speed, 0.2f, 1f);
                    transform.localScale = new Vector3(scale, 1, 1);
                    Vector2[] points = { Vector2.zero, new Vector2(-4 + 1 * 4 * scale, 0) };
                    if (edgeCol != null)
                    {
                        edgeCol.points = points;
                    }
                    if (transform.localScale.x < 0.25f)
                    {
                        ac.Stop();
                    }
                    if (alreadyCalled)
                    {
                        if (transform.localScale.x < 0.95f && transform.localScale.x >= .25f)
                        {
                            alreadyCalled = false;
                            foreach (Transform c in disables)
                            {
                                c.position = new Vector3(c.position.x, c.position.y - 50, c.position.z);
                            }
                        }
                    }
                }
            }
            // Both stored positions advance to the current mouse position, so the next frame
            // compares against this one.
            lastPos = InputManager.Instance.GetMousePosition;
            lastMousePosition = InputManager.Instance.GetMousePosition;
        }
    }
}
