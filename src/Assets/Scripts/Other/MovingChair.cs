/*
 * Animates and sounds a chair while its container holds an object. Receiving an object enables the
 * parent Animator, plays "MovingChair" and starts the loop. Removing it plays "Default", disables
 * the Animator and stops the sound.
 */
using UnityEngine;
namespace Zalmera
{
    public class MovingChair : MonoBehaviour
    {
        public Container con;
        public AudioClip loop;
        AudioController ac;
        // Use this for initialization
        void Start()
        {
            con.OnReceivedObject += HandleReceived;
            con.OnRemovedObject += HandleRemoved;
            if (loop != null)
            {
                ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, loop ? loop.name : "no sound", 1f, true, transform.parent, true);
            }
            else {
                // Both branches create a controller, so ac is never null in the handlers below.
                ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, "no sound", 1f, true, transform.parent, true);
            }
        }

        void HandleReceived(PickController pc)
        {
            // The parent Animator is enabled before Play so the "MovingChair" state can run.
            con.GetComponentInParent<Animator>().enabled = true;
            con.GetComponentInParent<Animator>().Play("MovingChair");
            ac.Play();
        }

        void StopSound() {
            ac.Stop();
        }

        void HandleRemoved(PickController pc)
        {
            // "Default" is played before the Animator is disabled, so the chair is left in that
            // pose.
            con.GetComponentInParent<Animator>().Play("Default");
            con.GetComponentInParent<Animator>().enabled = false;
            ac.Stop();
        }
    }
}
