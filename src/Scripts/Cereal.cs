/*
 * Pours cereal from a box into a dish while the box is dragged. Dragging over a container tagged
 * CerealBox snaps the box there at -47 degrees, picks the dish and the matching cereal prefab from
 * that container's parent, and schedules StartDropping one second later. StartDropping starts the
 * particles and sound, and StopParticleSystem, two seconds after that, puts a new cereal copy into
 * the dish. Releasing the mouse or dragging off a target cancels a pending pour, stops the effects
 * and resets the tilt; isDropping tracks whether the effects are running.
 */
using UnityEngine;
using UnityEngine.UI;
using Zalmera;

namespace Zalmera
{
    public class Cereal : MonoBehaviour
    {
        public ParticleSystem ps;
        public AudioClip audio;

        PickController pc;
        AudioController ac;

        public PickController cereal;
        public PickController cerealForBowl;

        Container dishContainer;

        Container lastColider;

        bool isDropping;

        PickController cerealToPour;

        void Start()
        {

            pc = GetComponent<PickController>();
            ps = GetComponentInChildren<ParticleSystem>();

            // The sound controller is looked up by the clip's name, or by a fixed name when no
            // clip is assigned.
            ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, audio ? audio.name : "No sound", 1f, true);
            pc.OnMouseDragCollHit += HandleMouseDragCollHit;
            pc.OnMouseDragNoCollHit += HandleMouseDragNoCollHit;
            pc.OnMouseUp += HandleMouseUp;
            pc.OnGround += HandleGround;
            pc.OnHitGround += HandleHitGround;
        }

        void HandleMouseUp()
        {
            ResetAngle();
            CancelInvoke("StartDropping");
            if (isDropping)
            {
                // Pausing and then clearing removes the particles already emitted, so the stream
                // disappears at once.
                ps.Pause();
                ps.Clear();

                ac.Stop();

                isDropping = false;
            }
            lastColider = null;
        }

        void HandleMouseDragCollHit(Container con)
        {
            // Unity's overloaded equality makes a destroyed component compare equal to null, so a
            // drag event that arrives after destruction is ignored.
            if (this == null){
                return;
            }

            if (!enabled){
                return;
            }

            if (con.tagName == TagName.CerealBox)
            { 
                transform.position = con.transform.position;
                transform.eulerAngles = new Vector3(0, 0, -47);
                transform.GetComponent<PickController>().RecalculateBounds();

                // The first Container found under the target's parent decides the dish:
                // BigPlateContainer selects cereal and BowlForCereal selects cerealForBowl; any
                // other tag leaves the previous dish and prefab in place.
                if (con.transform.parent.GetComponentInChildren<Container>() != null)
                {
                    if (con.transform.parent.GetComponentInChildren<Container>().tagName == TagName.BigPlateContainer
                        || con.transform.parent.GetComponentInChildren<Container>().tagName == TagName.BowlForCereal)
                    {
                        dishContainer = con.transform.parent.GetComponentInChildren<Container>();
                        if (con.transform.parent.GetComponentInChildren<Container>().tagName == TagName.BigPlateContainer)
                        {
                            cerealToPour = cereal;
                        }
                        else
                        {
                            cerealToPour = cerealForBowl;
                        }
                    }
                }
                // Mouse up and dragging off both call CancelInvoke, so the pour starts only if the
                // box stays over the target for a full second.
                Invoke("StartDropping", 1f);
            }
        }

        void HandleMouseDragNoCollHit()
        {
            if (this == null){
                return;
            }

            if (!enabled){
                return;
            }

            ResetAngle();

            CancelInvoke("StartDropping");
            if (isDropping)
            {
                ps.Pause();
                ps.Clear();

                ac.Stop();

                isDropping = false;
            }
            lastColider = null;
        }

        void HandleGround(Collider2D collider)
        {
            ResetAngle();
        }

        void HandleHitGround(Collision2D collision)
        {
            ResetAngle();
        }

        void StartDropping()
        {
            // Pouring needs a known dish that is empty and no pour already running.
            if (dishContainer != null && dishContainer.IsEmpty && !isDropping)
            {
                ps.Play();
                if (!ac.IsPlaying)
                    ac.Play();

                isDropping = true;

                Invoke("StopParticleSystem", 2f);
            }
        }

        void StopParticleSystem()
        {
            if (isDropping)
            {
                ac.Stop();
                ResetAngle();
                if (dishContainer != null)
                {
                    // The chosen prefab is cloned at the dish's position and handed to the dish
                    // through Receive.
                    var cerealPC = GameObject.Instantiate<PickController>(cerealToPour);
                    cerealPC.transform.position = dishContainer.transform.position;
                    dishContainer.Receive(cerealPC);    
                }
                
                ps.Pause();
                ps.Clear();

                isDropping = false;
            }
        }

        //reseting the angle in order to rotate again from the start
        void ResetAngle()
        {
            // When this object or one of its ancestors has a Container, the rotation is left
            // unchanged.
            if (pc.GetComponentInParent<Container>() != null)
                return;
            transform.eulerAngles = Vector3.zero;
            transform.GetComponent<PickController>().RecalculateBounds();
        }


    }
}
