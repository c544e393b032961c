/*
 * Lets a dragged softener snap onto a tray and switch into its working pose while held there.
 * Within 1 unit of a tray that accepts objects, the object is placed at a fixed offset. On the
 * first such frame it is rotated 90 degrees, disableThis is hidden, and the particles and loop are
 * started. Moving away or releasing restores the rotation, visibility, particles and sound.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Zalmera
{
    public class Softerner : MonoBehaviour
    {
        public AudioClip loop;
        public Container tray;
        public GameObject disableThis;
        public ParticleSystem ps;
        PickController pc;

        bool isOn;
        bool alreadyCalled;
        AudioController ac;

        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnMouseUp += HandleMouseUp;
            pc.OnMouseDrag += HandleDrag;
            ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, loop ? loop.name : " no sound", 1, true, transform, true);
        }
        void HandleDrag()
        {
            // Comparing the object's own position to the tray gives the 1 unit snap radius. A tray
            // with doNotAcceptAnything set never triggers it.
            if (Vector2.Distance(transform.position, tray.transform.position) < 1 && !tray.doNotAcceptAnything)
            {
                transform.position = tray.transform.position + new Vector3(0.7f, 0.5f, 0);

                // alreadyCalled makes the pose change and effects start once per stay, not every
                // drag frame.
                if (!alreadyCalled)
                {
                    alreadyCalled = true;
                    pc.transform.localEulerAngles = new Vector3(0, 0, 90);
                    disableThis.SetActive(false);
                    ps.gameObject.SetActive(true);
                    ps.Play();
                    ac.Play();
                }
            }
            else
            {
                // Runs every drag frame away from the tray, so the restore is repeated while the
                // object is far.
                alreadyCalled = false;
                pc.transform.localEulerAngles = new Vector3(0, 0, 0);
                disableThis.SetActive(true);
                ps.Stop();
                ps.gameObject.SetActive(false);
                ac.Stop();
            }
        }
        void HandleMouseUp()
        {
            ps.Stop();
            ps.gameObject.SetActive(false);
            disableThis.SetActive(true);
            alreadyCalled = false;
            transform.localEulerAngles = Vector3.zero;
            ac.Stop();
        }
    }
}
