/*
 * Toggles a clock's watch door on each click, playing the open or close sound and animation.
 */
using UnityEngine;

namespace Zalmera
{
    public class WatchDoor : MonoBehaviour
    {
        public bool isOn;
        public PickController pendulum;
        PickController pc;
        public AudioClip openSound, closeSound;
        // Use this for initialization
        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnMouseDown += HandleMouseDown;
        }

        void HandleMouseDown()
        {
            isOn = !isOn;
            if (isOn)
            {
                SoundManager.Instance.Play(SoundManager.SoundType.Effect, openSound ? openSound.name : "no sound");

                pc.GetComponent<Animator>().Play("Open");
                // The pendulum is made pickable only when the door opens while the pendulum has
                // stopped.
                if(pendulum.GetComponent<Pendulum>().malfunctioning)
                {
                    pendulum.EnablePick();
                }
            }
            else
            {
                // Closing leaves the pendulum's pick state unchanged.
                SoundManager.Instance.Play(SoundManager.SoundType.Effect, closeSound ? closeSound.name : "no sound");
                pc.GetComponent<Animator>().Play("Close");

            }
        }
    }
}
