/*
 * Runs a pendulum that plays TickTack with its loop audio, then after a random delay stops and
 * sets malfunctioning. Clicking it restarts the animation and audio and schedules the next stop.
 * WatchDoor reads malfunctioning to decide whether the pendulum becomes pickable.
 */
using UnityEngine;

namespace Zalmera
{
    public class Pendulum : MonoBehaviour
    {

        public PickController watchDoor;
        public bool malfunctioning;
        PickController pc;
        public AudioClip loop;
        public AudioController ac;
        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnMouseDown += HandleMouseDown;

            pc.GetComponent<Animator>().Play("TickTack");
            if (loop != null)
            {
                ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, loop ? loop.name : "no sound", 1, true, transform, true);
            }
            else
            {
                ac = null;
            }
            if (ac != null && !ac.IsPlaying)
            {
                ac.Play();
            }
            // Random.Range with int arguments excludes the upper bound, so the delay is a whole
            // number of seconds from 5 to 9.
            Invoke("Malfunction", Random.Range(5, 10));
        }

        void Malfunction()
        {
            malfunctioning = true;
            pc.GetComponent<Animator>().Play("Default");
            if (ac != null && ac.IsPlaying)
            {
                ac.Stop();
            }
        }

        void HandleMouseDown()
        {
            pc.GetComponent<Animator>().Play("TickTack");
            Invoke("Malfunction", Random.Range(5, 10));
            malfunctioning = false;
            if (ac != null && !ac.IsPlaying)
            {
                ac.Play();
            }
        }
    }

}
