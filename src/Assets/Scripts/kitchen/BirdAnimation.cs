/*
 * Makes a bird chirp and animate on click. One random clip plays at once, then SoundBird repeats a
 * random chirp every second until CancelSounds ends the loop five seconds after the last click.
 * Being accepted into the bird cage stops the chirping, and a sitting area sets the bird's local
 * position 0.5 up.
 */
using UnityEngine;

namespace Zalmera
{
    public class BirdAnimation : MonoBehaviour
    {
        public Animator playBird;
        public AudioClip[] chip;
        PickController pc;
        bool isOn;

        // Use this for initialization
        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnMouseDown += HandleMouseDown;
            pc.OnWasAccepted += HandleWasAccepted;
        }

        void HandleMouseDown()
        {
			isOn = true;
			int audioClipNumber = Random.Range(0, chip.Length);
			SoundManager.Instance.Play(SoundManager.SoundType.Effect, chip[audioClipNumber] ? chip[audioClipNumber].name : "no sound");
            if (isOn)
            {
                playBird.Play("Play");
                // Each click cancels and reschedules both invokes, so rapid clicks restart the
                // five-second window instead of stacking chirp loops.
                CancelInvoke("SoundBird");
                Invoke("SoundBird", 1);
                CancelInvoke("CancelSounds");
                Invoke("CancelSounds", 5);
            }
        }

        void CancelSounds()
        {
            CancelInvoke("SoundBird");
            playBird.Play("Default");
        }

        void SoundBird()
        {
			// Cancelling first leaves only one pending SoundBird when it reschedules itself.
			CancelInvoke("SoundBird");
            // With int arguments the upper bound is excluded, so the index runs from 0 to
            // chip.Length - 1.
            int audioClipNumber = Random.Range(0, chip.Length);
			SoundManager.Instance.Play(SoundManager.SoundType.Effect, chip[audioClipNumber] ? chip[audioClipNumber].name : "no sound",1,false,false,true,0,transform,true);
            Invoke("SoundBird", 1);
        }

        void HandleWasAccepted(Container con)
        {
			//! if the bird is moved in cage!
            if (con.tagName == TagName.BirdCage)
            {
                // Only SoundBird is cancelled here, so a pending CancelSounds still runs and sets
                // Default again.
                CancelInvoke("SoundBird");
                isOn = false;
                playBird.Play("Default");
            }
			else if (con.tagName == TagName.SittingArea) {
				pc.transform.localPosition = new Vector3 (0, 0.5f, 0);
			}
        }
    }
}
