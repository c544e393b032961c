/*
 * Toggles a moving-balls toy between its MovingBalls and Default animations on each click. isOn is
 * public so MovingBallsPickController can read it. The audio controller made in Start is played
 * through SoundPlayer or directly through ac.
 */
using UnityEngine;

namespace Zalmera
{
    public class MovingBalls : MonoBehaviour
    {

        PickController pc;
        public AudioClip loop;
        public AudioController ac;
        public bool isOn;
        // Use this for initialization
        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnMouseDown += HandleMouseDown;
            ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, loop ? loop.name : "no sound", 1, false, transform, true);
        }

        void HandleMouseDown()
        {
            isOn = !isOn;
            if (isOn)
            {
                pc.GetComponent<Animator>().Play("MovingBalls");
            }
            else {
                pc.GetComponent<Animator>().Play("Default");
            }
        }

        public void SoundPlayer() {
            ac.Play();
        }
    }
}
