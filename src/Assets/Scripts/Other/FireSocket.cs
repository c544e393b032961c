/*
 * Reacts to an object being dropped into a fire container. The object is locked in place, and the
 * linked FireIsOn is told to start burning after 0.3 seconds and to go out 300 seconds later.
 */
using UnityEngine;
namespace Zalmera
{
    public class FireSocket : MonoBehaviour
    {
        Container con;
        public Transform fire;
        public ParticleSystem ps;
        public bool isOn { set; get; }
        public AudioClip loop;
        AudioController ac;
        // Use this for initialization
        void Start()
        {
            con = GetComponent<Container>();
            con.OnReceivedObject += HandleReceived;
            if (loop != null)
            {
                // The looping controller is created on the parent transform; with no clip ac stays
                // null.
                ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, loop ? loop.name : "no sound", 1f, true, transform.parent, true);
            }
            else {
                ac = null;
            }
        }

        void HandleReceived(PickController pc)
        {
            pc.disableMove = true;
            // Each pending StartFire and StopFire call is cancelled before rescheduling, so
            // repeated drops restart both timers instead of adding extra calls.
            fire.GetComponent<FireIsOn>().CancelInvoke("StartFire");
            fire.GetComponent<FireIsOn>().Invoke("StartFire", 0.3f);
            fire.GetComponent<FireIsOn>().CancelInvoke("StopFire");
            fire.GetComponent<FireIsOn>().Invoke("StopFire", 300);           

        }
    }
}
