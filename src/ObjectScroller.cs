/*
 * Shows one GameObject from a list at a time and slides to a neighbour when the right or left
 * button is pressed. Start hides every object except index 0. Each button handler places the
 * neighbour one slideDistance to the side, then runs the Scroll coroutine, which moves both
 * objects, hides the old one and updates activeSet. preventClick blocks presses during a slide,
 * and loop lets loopCheck wrap indices at both ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
namespace Zalmera
{
    public class ObjectScroller : MonoBehaviour
    {
        public PickController rightButton;
        public PickController leftButton;
        public float slideDistance;
        public float slideTime;
        public List<GameObject> objects;
        public bool loop;

        /// <summary>
        /// Index of the visible object, kept in range by loopCheck when loop is on.
        /// </summary>
        public int activeSet;
        GameObject next;
        GameObject current;
        bool preventClick;

        void Start()
        {
            // Replaces a zero slideTime with 0.1 because Scroll divides by slideTime.
            if (slideTime == 0)
            {
                slideTime = 0.1f;
            }
            rightButton.OnMouseDown += HandleRightButton;
            leftButton.OnMouseDown += HandleLeftButton;
            foreach (GameObject g in objects)
            {
                g.SetActive(false);
            }
            activeSet = 0;
            // Needs at least one object in the list.
            current = objects[activeSet];
            current.SetActive(true);
        }

        void HandleRightButton()
        {
            // Without loop, pressing at the last index does nothing.
            if ((!loop && activeSet + 1 == objects.Count) || preventClick)
            {
                return;
            }
            //Prepare next object
            next = objects[loopCheck(activeSet + 1)];
            // The neighbour enters from the right, one slideDistance away from the current object.
            next.transform.position = objects[loopCheck(activeSet)].transform.position + new Vector3(slideDistance, 0, 0);
            next.SetActive(true);
            StartCoroutine(Scroll(true));
        }

        void HandleLeftButton()
        {
            if ((!loop && activeSet - 1 == -1) || preventClick)
            {
                return;
            }
            //Prepare next object
            next = objects[loopCheck(activeSet - 1)];
            next.transform.position = objects[loopCheck(activeSet)].transform.position - new Vector3(slideDistance, 0, 0);
            next.SetActive(true);
            StartCoroutine(Scroll(false));
        }

        /// <summary>
        /// Wraps only one step past either end; e.g. with 4 objects, 4 becomes 0 and -1 becomes 3.
        /// Without loop the index is returned unchanged.
        /// </summary>
        int loopCheck(int nr)
        {
            if (loop)
            {
                if (nr >= objects.Count)
                {
                    return 0;
                }
                if (nr < 0)
                {
                    return objects.Count - 1;
                }
            }
            return nr;
        }

        IEnumerator Scroll(bool slideLeft)
        {
            preventClick = true;
            Vector3 nextStartPos = next.transform.position;
            Vector3 currentStartPos = current.transform.position;
            // slideLeft is true for the right button, so both objects move one slideDistance to
            // the left.
            Vector3 nextEndPos = slideLeft ? nextStartPos - new Vector3(slideDistance, 0, 0) : nextStartPos + new Vector3(slideDistance, 0, 0);
            Vector3 currentEndPos = slideLeft ? currentStartPos - new Vector3(slideDistance, 0, 0) : currentStartPos + new Vector3(slideDistance, 0, 0);
            float endTime = Time.time + slideTime;
            while (Time.time <= endTime)
            {
                // t = 1 - (endTime - now) / slideTime rises from 0 to 1; e.g. slideTime 0.5 with
                // 0.2 s left gives t 0.6.
                next.transform.position = Vector3.Lerp(nextStartPos, nextEndPos, 1f - ((endTime - Time.time) * (1f / slideTime)));
                current.transform.position = Vector3.Lerp(currentStartPos, currentEndPos, 1f - ((endTime - Time.time) * (1f / slideTime)));
                yield return null;
            }
            // Snaps to the exact end, because the last frame can stop short of t = 1.
            next.transform.position = nextEndPos;
            current.transform.position = currentEndPos;
            current.SetActive(false);
            current = next;
            next = null;
            // A left slide comes from the right button, so the index moves up; loopCheck wraps it.
            activeSet = slideLeft ? loopCheck(activeSet += 1) : loopCheck(activeSet -= 1);
            preventClick = false;
            yield return null;
        }
    }
}
