/*
 * Keeps a rope's end at this object's position. The rope is moved on Awake and on every drag.
 * After release, a coroutine moves it every 0.02 seconds until the object hits the ground, which
 * stops the coroutine and moves the rope one last time.
 */
using UnityEngine;
using System.Collections;

namespace Zalmera
{
    public class example : MonoBehaviour
    {
        public RopeController rc;
        private PickController pc;

        private void Awake()
        {
            pc = GetComponent<PickController>();

            HandleDrag();

            pc.OnMouseDrag += HandleDrag;
            pc.OnMouseUp += HandleUp;

            pc.OnHitGround += HandleGround;
        }

        private void HandleGround(Collision2D col)
        {
            rc.MoveRope(transform.position);

            StopAllCoroutines();

            rc.MoveRope(transform.position);
        }

        public void HandleUp()
        {
            StartCoroutine(follow());
        }

        private IEnumerator follow()
        {
            while (true)
            {
                rc.MoveRope(transform.position);

                yield return new WaitForSeconds(0.02f);
            }
        }

        private void HandleDrag()
        {
            rc.MoveRope(transform.position);
        }


    }
}
