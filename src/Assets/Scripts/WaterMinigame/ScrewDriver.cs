/*
 * Drives the screwdriver in the same way as the saw. Dragged over a log cell whose log lacks the
 * screwDriver flag, it snaps beside the log and, after half a second, plays its Drilling animation
 * and the log's particles. The drilling sound is started only by MakeSound. WorkingWith marks the
 * log and builds a toy, and leaving the cell or releasing resets everything.
 */
using UnityEngine;

namespace Zalmera
{
    public class ScrewDriver : MonoBehaviour
    {

        public AudioClip drillingSound;
        PickController pc;
        bool isOver;
        bool alreadyCalled;
        AudioController ac;
        Container logCon;

        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnMouseDragCollHit += HandleDrag;
            pc.OnMouseDragNoCollHit += HandleNoDrag;
            pc.OnMouseUp += HandleMouseUp;
            // Created with the tool's transform passed in, unlike the saw's sound.
            ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, drillingSound ? drillingSound.name : "no sound", 1, false, transform, true);
        }

        void HandleMouseUp()
        {
            HandleNoDrag();

            // After the reset, a loose tool goes back to order 10, and a placed one takes its
            // container's order.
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
            // Skips logs whose screwDriver flag is already set, so each log is drilled once.
            if (con.tagName == TagName.LogSocketTableCell && !con.IsEmpty && !con.GetComponentInChildren<Log>().screwDriver)
            {
                transform.position = con.transform.position + new Vector3(0.8f, 0.5f, 0);
                isOver = true;
            }

            if (isOver)
            {
                // Records the cell and schedules the start only on the first valid frame.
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

        void MakeSound()
        {

            ac.Play();
        }
        void StartAnimation()
        {
            pc.GetComponent<Animator>().Play("Drilling");
            if (logCon != null && !logCon.IsEmpty)
                logCon.GetComponentInChildren<ParticleSystem>().Play();
        }

        public void WorkingWith()
        {
            // Does nothing if the cell was cleared by HandleNoDrag or has lost its log.
            if (logCon != null && !logCon.IsEmpty)
            {
                // The flags are set before WoodToy so the recipe check sees the screwDriver flag.
                logCon.GetComponentInChildren<Log>().screwDriver = true;
                logCon.GetComponentInChildren<Log>().hasBeenWorked = true;
                logCon.GetComponentInChildren<Log>().WoodToy();
                logCon.GetComponentInChildren<ParticleSystem>().Stop();
            }
        }

        void HandleNoDrag()
        {
            alreadyCalled = false;
            isOver = false;
            ac.Stop();
            pc.SetSortingOrderTo(10, "S_DRAG");
            if (logCon != null && !logCon.IsEmpty)
                logCon.GetComponentInChildren<ParticleSystem>().Stop();

            CancelInvoke("StartAnimation");
            pc.GetComponent<Animator>().Play("Default");
            logCon = null;
        }
    }
}
