/*
 * Drives the hand saw. When dragged over a log cell whose log has not been hand-sawn, the saw
 * snaps beside the log and, half a second later, starts its animation, sound and the log's
 * particles. WorkingWit marks the log and asks it to build a toy. Leaving the cell or releasing
 * the pointer cancels the pending start and resets the animation, particles and sorting.
 */
using UnityEngine;

namespace Zalmera
{
    public class Sawing : MonoBehaviour
    {

        public AudioClip sawingSound;
        PickController pc;
        /// <summary>
        /// isOver means the saw is snapped onto a valid log cell. alreadyCalled means the start is
        /// already scheduled. logCon is the cell being worked.
        /// </summary>
        bool isOver;
        bool alreadyCalled;
        Container logCon;
        AudioController ac;


        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnMouseDragCollHit += HandleDrag;
            pc.OnMouseDragNoCollHit += HandleNoDrag;
            pc.OnMouseUp += HandleMouseUp;
            ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, sawingSound ? sawingSound.name : "no sound");
        }


        /// <summary>
        /// HandleNoDrag runs first so any pending start is cancelled. The saw then returns to order
        /// 10 if loose, or to its container's order.
        /// </summary>
        void HandleMouseUp()
        {
            HandleNoDrag();

            if (GetComponentInParent<Container>() == null)
            {
                pc.SetSortingOrderTo(10, "S_PICK");
                pc.SetSpritesSortingOrders();
            }
            else
            {
                pc.SetSortingOrderTo(GetComponentInParent<Container>().GetComponent<OverriderSortOrder>().sortingOrder, "S_PICK");
            }
        }

        void HandleDrag(Container con)
        {
            // Logs with handSaw already set are skipped, so each log is sawn only once.
            if (con.tagName == TagName.LogSocketTableCell && !con.IsEmpty && !con.GetComponentInChildren<Log>().handSaw)
            {
                transform.position = con.transform.position + new Vector3(0.8f, 0.5f, 0);
                isOver = true;
            }

            if (isOver)
            {
                // Without this guard, every drag frame would reschedule the 0.5 second start.
                if (!alreadyCalled)
                {
                    logCon = con;

                    if (con.transform.GetChild(0) != null)
                    {
                        alreadyCalled = true;
                        pc.SetSortingOrderTo(con.GetComponent<OverriderSortOrder>().sortingOrder + 1, "S_PICK");
                        Invoke("StartAnimation", 0.5f);
                    }
                }
            }
        }

        void StartAnimation()
        {
            ac.Play();
            pc.GetComponent<Animator>().Play("SawingWithHandle");
            if (logCon != null && !logCon.IsEmpty)
                logCon.GetComponentInChildren<ParticleSystem>().Play();
        }

        public void WorkingWit()
        {
            // handSaw and hasBeenWorked are set before WoodToy, so the log sees the new flag when
            // it picks a recipe.
            logCon.GetComponentInChildren<Log>().handSaw = true;
            logCon.GetComponentInChildren<Log>().hasBeenWorked = true;
            logCon.GetComponentInChildren<Log>().WoodToy();
            logCon.GetComponentInChildren<ParticleSystem>().Stop();
        }
        /// <summary>
        /// Also runs on every drag frame without a collider hit, so moving off the cell undoes
        /// everything at once.
        /// </summary>
        void HandleNoDrag()
        {
            alreadyCalled = false;
            isOver = false;
            CancelInvoke("StartAnimation");
            ac.Stop();
            pc.GetComponent<Animator>().Play("Default");

            if (logCon != null && !logCon.IsEmpty)
                logCon.GetComponentInChildren<ParticleSystem>().Stop();
            logCon = null;

            pc.SetSortingOrderTo(10, "S_DRAG");

        }
    }
}
