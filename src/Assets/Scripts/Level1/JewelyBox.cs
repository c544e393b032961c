/*
 * Opens and closes a jewellery box on each click of its own PickController, with isOn deciding
 * which branch runs. Opening plays the Open animation, shows the dancing ballerina after a short
 * delay, reveals the jewel in the socket and makes it pickable, lets the socket accept items, and
 * starts the loop audio. Closing reverses each of these steps. The audio controller is created
 * once in Start, and only when a loop clip is assigned, so every later use checks ac for null.
 */
using UnityEngine;

namespace Zalmera
{
    public class JewelyBox : MonoBehaviour
    {
        public Animator ballerina;
        public PickController jewelspc;
        public Container jewelSocket;
        public AudioClip openSound, closeSound, loop;
        public AudioController ac;
        PickController pc;
        bool isOn;
        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnMouseDown += HandleMouseDown;

            // Without a loop clip, ac stays null, and the play and stop checks in HandleMouseDown
            // rely on that.
            if (loop != null)
            {
                ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, loop ? loop.name : "no sound", 1, true, transform, true);
            }else
            {
                ac = null;
            }

            // The inspector-assigned jewel starts unpickable and becomes pickable only while the
            // box is open.
            jewelspc.DisablePick();
        }

        void HandleMouseDown()
        {
            isOn = !isOn;
            if (isOn)
            {
                pc.GetComponent<Animator>().Play("Open"); 
                // BallerinaDancer runs 0.1 s later; closing within that time cancels it, so the
                // ballerina is never shown on a closed box.
                Invoke("BallerinaDancer",0.1f);
               
                if (!jewelSocket.IsEmpty)
                {
                    // The jewel is looked up again from the socket on each toggle, because the
                    // item sitting in it may have changed.
                    jewelspc = jewelSocket.GetComponentInChildren<PickController>();
                    jewelspc.GetComponentInChildren<SpriteRenderer>().enabled = true;
                    jewelspc.EnablePick();
                }
                // The socket accepts drops only while the box is open; the close branch sets this
                // back to true.
                jewelSocket.doNotAcceptAnything = false;
                if (ac != null && !ac.IsPlaying)
                {
                    ac.Play();
                }
                SoundManager.Instance.Play(SoundManager.SoundType.Effect, openSound ? openSound.name : "no sound");
            }
            else
            {
                CancelInvoke("BallerinaDancer");
                pc.GetComponent<Animator>().Play("Close");
                ballerina.GetComponentInChildren<SpriteRenderer>().enabled = false;
                ballerina.Play("Default");

                if (ac != null && ac.IsPlaying)
                {
                    ac.Stop();

                }
                SoundManager.Instance.Play(SoundManager.SoundType.Effect, closeSound ? closeSound.name : "no sound");
                jewelSocket.doNotAcceptAnything = true;
                if (!jewelSocket.IsEmpty)
                {
                    jewelspc = jewelSocket.GetComponentInChildren<PickController>();
                    jewelspc.GetComponentInChildren<SpriteRenderer>().enabled = false;
                    jewelspc.DisablePick();
                }
            }
        }

        void BallerinaDancer()
        {
            ballerina.GetComponentInChildren<SpriteRenderer>().enabled = true;
            ballerina.Play("Dancing");
        }
    }

}
