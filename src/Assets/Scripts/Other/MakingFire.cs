/*
 * Grows a fire as objects are dropped into its container and lets it die down as they burn out.
 * nrofFire indexes the single SpriteRenderer in fire that is shown, and -1 means none. Each drop
 * advances the index, up to the last sprite, and redraws after one second. Twelve seconds after
 * each drop the index steps back one and the sprites are redrawn. The loop sound plays while any
 * sprite is shown and stops once the index is back at -1.
 */
using UnityEngine;
namespace Zalmera
{
    public class MakingFire : MonoBehaviour
    {
        public SpriteRenderer[] fire;
        public int nrofFire;
        public AudioClip loop;
        public AudioController ac;
        Container con;
        // Use this for initialization
        void Start()
        {
            con = GetComponent<Container>();
            nrofFire = 0;
            // Starts at -1, meaning no flame is shown.
            nrofFire--;
            if (loop != null)
            {
                ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, loop ? loop.name : "no sound", 1f, true, transform.parent, true);
            }
            else {
                ac = null;
            }
            con.OnReceivedObject += HandleReceivedObject;
        }

        void HandleReceivedObject(PickController pick)
        {
            // The index stops at the last sprite, but every drop still schedules a step down. With
            // three sprites, four drops reach index 2 and the four step-downs bring it to -1.
            if (nrofFire + 1 < fire.Length)
            {
                nrofFire++;
            }
            // The dropped object is locked in place until its PickController is destroyed.
            pick.disableMove = true;
            Invoke("FiringUp", 1f);
            StartCoroutine(DestroyPc(pick));
        }

        System.Collections.IEnumerator DestroyPc(PickController pc)
        {
            yield return new WaitForSeconds(12f);
            if (pc != null)
            {
                // Destroy is given the PickController component, so the component is removed and
                // the object stays in the scene.
                Destroy(pc);
            }
            // True only when the index is already -1, which clears every sprite without going
            // lower.
            if (nrofFire - 1 < -1)
            {
                nrofFire = -1;
                foreach (SpriteRenderer sr in fire)
                {
                    sr.enabled = false;
                }
            }
            else {
                nrofFire--;
                FiringUp();
            }

            if (nrofFire == -1)
            {
                if (ac != null)
                {
                    if (ac.IsPlaying)
                    {
                        ac.Stop();
                    }
                }
            }
        }

        /// <summary>
        /// Hides every sprite and then shows only fire[nrofFire]; at -1 all stay hidden.
        /// </summary>
        void FiringUp()
        {
            foreach (SpriteRenderer s in fire)
            {
                s.enabled = false;
            }

            if (nrofFire > -1)
            {
                fire[nrofFire].enabled = true;
                if (ac != null)
                {
                    if (!ac.IsPlaying)
                    {
                        ac.Play();
                    }
                }
            }
        }
    }
}
