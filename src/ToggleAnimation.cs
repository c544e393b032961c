/*
 * Switches between two states on each click. Opening plays the first Animator state and sound, and
 * closing plays the second. Start uses the local Animator if none is assigned and creates both
 * audio controllers once. Each click flips closed, stops the other sound and plays its own.
 */
using UnityEngine;


namespace Zalmera
{
    public class ToggleAnimation : MonoBehaviour
    {
        PickController pc;
        /// <summary>
        /// Starts closed, so the first click plays AnimatinName1 and sound1.
        /// </summary>
        public bool closed = true;
        AudioController ac1;
        AudioController ac2;
        public Animator Anim;
        public string AnimatinName1;
        public string AnimatinName2;
        public bool loopTheSound;
        public AudioClip sound1;
        public AudioClip sound2;

        // Use this for initialization
        void Start()
        {

            pc = GetComponent<PickController>();
            if (Anim == null)
            {
                Anim = GetComponent<Animator>();
            }
            pc.OnMouseDown += HandleMouseDown;
            // The flag only chooses which Init arguments are used; both controllers are created
            // either way.
            if (loopTheSound)
            {
                // A missing clip tests as false, so "no sound" is passed instead of a name.
                ac1 = SoundManager.Instance.Init(SoundManager.SoundType.Effect, sound1 ? sound1.name : "no sound", 1.0f, true, transform, true);
                ac2 = SoundManager.Instance.Init(SoundManager.SoundType.Effect, sound2 ? sound2.name : "no sound", 1.0f, true, transform, true);
            }
            else
            {
                ac1 = SoundManager.Instance.Init(SoundManager.SoundType.Effect, sound1 ? sound1.name : "no sound", 1.0f, false, null, false);
                ac2 = SoundManager.Instance.Init(SoundManager.SoundType.Effect, sound2 ? sound2.name : "no sound", 1.0f, false, null, false);
            }
        }

        void HandleMouseDown()
        {
            if (closed)
            {
                closed = false;
                Anim.Play(AnimatinName1);
                // Stops the other state's sound so a looping sound does not overlap the new one.
                if (ac2 != null)
                {
                    ac2.Stop();
                }
                ac1.Play();
            }
            else
            {
                closed = true;
                Anim.Play(AnimatinName2);
                if (ac1 != null)
                {
                    ac1.Stop();
                }
                ac2.Play();
            }
        }
    }
}
