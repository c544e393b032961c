/*
 * Sets the yard's look and sound each time a scene loads. A random tint is applied to all listed
 * sprites, and the last colour in rgb means rain. Rain turns on the particle system and the rain
 * loop and stops the bird loop; any other colour does the reverse. Loading any other scene type
 * changes nothing.
 */
using UnityEngine;

namespace Zalmera
{
    public class Weather : MonoBehaviour
    {
        public AudioClip rain;
        public AudioClip birds;

        public bool raining { get; set; }
        /// <summary>
        /// Set in Awake, so other components can read raining through it.
        /// </summary>
        public static Weather instance;

        public ParticleSystem ps;
        public SpriteRenderer[] sprite;
        private AudioController birdsLoop;
        private AudioController rainLoop;


        public Color[] rgb;

        private void Awake()
        {
            instance = this;
        }

        private void Start()
        {
            EventsManager.Instance.OnLoadScene += HandleWeather;
            // A sound loop is created only when its clip is set. The handlers check for null
            // before using either loop.
            if (birds != null)
            {
                birdsLoop = SoundManager.Instance.Init(SoundManager.SoundType.Effect, birds ? birds.name : "no sound", 1, true, transform, true);
            }
            else
            {
                birdsLoop = null;
            }
            if (rain != null)
            {
                rainLoop = SoundManager.Instance.Init(SoundManager.SoundType.Effect, rain ? rain.name : "no sound", 1, true, transform, true);
            }
            else
            {
                rainLoop = null;
            }
        }

        private void HandleWeather(Scene.Type room)
        {
            if (room == Scene.Type.Yard)
            {
                // The upper bound is exclusive, so each colour is equally likely. With 4 colours,
                // rain comes on about one load in four.
                var i = Random.Range(0, rgb.Length);

                for (int j = 0; j < sprite.Length; j++)
                {
                    sprite[j].color = rgb[i];
                }

                if (i == rgb.Length - 1)
                {
                    ps.gameObject.SetActive(true);
                    ps.Play();
                    raining = true;

                    // The IsPlaying checks keep a loop that is already running from being
                    // restarted.
                    if ((birdsLoop != null) && (birdsLoop.IsPlaying))
                    {
                        birdsLoop.Stop();
                    }

                    if ((rainLoop != null) && (!rainLoop.IsPlaying))
                    {
                        rainLoop.Play();
                    }
                }
                else
                {
                    raining = false;
                    ps.Stop();
                    ps.gameObject.SetActive(false);
                    if ((birdsLoop != null) && (!birdsLoop.IsPlaying))
                    {
                        birdsLoop.Play();
                    }

                    if ((rainLoop != null) && (rainLoop.IsPlaying))
                    {
                        rainLoop.Stop();
                    }

                }
            }
        }
    }
}
