/*
 * Clicking the chalk copies its color, sound clip and brush size onto the shared painter and plays
 * a short hop.
 */
using UnityEngine;
using System.Collections;
using Zalmera;

namespace Zalmera
{

    public class Chalk : MonoBehaviour
    {
        private PickController pc;

        public Painter painter;

        public Color color;
        public float brushSize = 3f;
        public AudioClip soundClip;

        bool animationPlaying;

        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnMouseDown += HandleOnMouseDown;
        }

        void HandleOnMouseDown()
        {
            painter.color = color;
            painter.ac.SoundClip = soundClip;
            painter.theWidth = brushSize;

            //Run the animation only if its not playing currently.
            if (!animationPlaying)
            {
                StartCoroutine(YPickUpAnim());
            }
        }

        /// <summary>
        /// The timer runs from 0 to π at ten per second, so the hop lasts about 0.31 s and peaks
        /// 0.5 units up at timer π/2. The animationPlaying guard stops a second hop from taking a
        /// mid-air position as its base.
        /// </summary>
        IEnumerator YPickUpAnim()
        {
            animationPlaying = true;
            float timer = 0;

            Vector3 initPos = transform.position;
            while (timer<Mathf.PI)
            {
                transform.position = new Vector3(initPos.x, initPos.y + Mathf.Sin(timer) * 0.5f, initPos.z);
                timer += Time.deltaTime * 10;
                yield return null;
            }

            transform.position = initPos;
            animationPlaying = false;
        }
    }

}
