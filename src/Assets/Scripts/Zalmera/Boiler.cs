/*
 * Drives a boiler puzzle in which two switches move a gauge arrow one step up or down, within
 * steps 0 to 8. Each move is applied 0.3 seconds after the switch animation starts. After every
 * move, Effects maps the step to one of three states: cold below 4, hot from 5 up, and balanced at
 * exactly 4. Each state sets the hot, cold and good boxes, the good or bad indicator, the ice
 * animation, the steam and the heating loop. The hasFrozen and isHot flags keep the cold and hot
 * transitions from replaying on every move, and the balanced state clears both.
 */
namespace Zalmera
{
    using UnityEngine;

    public class Boiler : MonoBehaviour
    {
        public AudioClip basementHeatingLoop;
        public AudioClip iceSound;

        public PickController hotSwitch;
        public PickController coldSwitch;

        public Animator cold;
        public Animator hot;

        public Transform arrow;

        public Animator ice;
        public ParticleSystem steam;
        public SpriteRenderer goodSituation;
        public SpriteRenderer badSituation;

        public Transform situationArrow;

        public SpriteRenderer hotBox;
        public SpriteRenderer coldBox;
        public SpriteRenderer goodBox;
        
        /// <summary>
        /// Current gauge step. A maxTimes of 9 allows steps 0 through 8, and maxTimes / 2 in
        /// integer arithmetic gives 4 as the balanced step.
        /// </summary>
        private int nrofTimesPushed;
        private int maxTimes;
        private int minTimes;

        private bool hasBeenRotated;
        private bool hasFrozen;
        private bool isHot;

        private AudioController basementLoop;
        void Start()
        {
            hotSwitch.OnMouseDown += HandleHotSwitch;
            coldSwitch.OnMouseDown += HandleColdSwitch;
            nrofTimesPushed = 0;
            maxTimes = 9;
            minTimes = 0;
            // The scene starts frozen with hasFrozen already set, so the first move within the
            // cold range does not replay the ice sound or the freezing animation.
            ice.Play("Freezing");
            hasFrozen = true;

            // The loop handle is kept so that Effects can start it on the hot side and stop it on
            // the cold and balanced sides. A missing clip passes the name "no sound" instead.
            basementLoop = SoundManager.Instance.Init(SoundManager.SoundType.Effect, basementHeatingLoop ? basementHeatingLoop.name : "no sound", 1f, true, transform, true);
        }

        void HandleHotSwitch()
        {
            // hasBeenRotated blocks both switches until the pending arrow move has run, so presses
            // during the 0.3 second delay are ignored.
            if (!hasBeenRotated)
            {
                hot.Play("Switch");
                hasBeenRotated = true;

                CancelInvoke("DownArrow");
                CancelInvoke("UpArrow");
                Invoke("UpArrow", 0.3f);
            }
        }
        void UpArrow()
        {
            // Stops at step 8, because at 8 the test becomes 9 < 9 and fails. Arrow height is 0.25
            // per step, so step 8 sits at 2.0.
            if ((nrofTimesPushed + 1) < (maxTimes))
            {
                nrofTimesPushed++;
                arrow.localPosition = new Vector3(arrow.localPosition.x, (0.25f) * nrofTimesPushed, arrow.localPosition.z);
            }
            hasBeenRotated = false;
            Effects();

        }

        void HandleColdSwitch()
        {
            if (!hasBeenRotated)
            {
                cold.Play("Switch");
                hasBeenRotated = true;

                CancelInvoke("DownArrow");
                CancelInvoke("UpArrow");
                Invoke("DownArrow", 0.3f);
            }
        }

        void DownArrow()
        {
            // Never goes below step 0. A press at step 0 still clears the lock and reruns Effects.
            if ((nrofTimesPushed - 1) >= (minTimes))
            {
                nrofTimesPushed--;
                arrow.localPosition = new Vector3(arrow.localPosition.x, (0.25f) * nrofTimesPushed, arrow.localPosition.z);

            }
            hasBeenRotated = false;
            Effects();
        }

        void Effects()
        {
            if (nrofTimesPushed < (maxTimes / 2))
            {
                if (arrow.localScale.x == -1)
                {
                    arrow.localScale = new Vector3(1f, 1f, 1f);
                }

                if (!hasFrozen)
                {
                    SoundManager.Instance.Play(SoundManager.SoundType.Effect, iceSound ? iceSound.name : "no sound", 1f, false, false, true, 0f, transform, true);
                    hotBox.enabled = false;
                    coldBox.enabled = true;
                    goodBox.enabled = false;
                    goodSituation.enabled = true;
                    badSituation.enabled = false;
                    situationArrow.localEulerAngles = new Vector3(0f, 0f, 0f);

                    basementLoop.Stop();
                    hasFrozen = true;

                    ice.Play("Freezing");

                    steam.Stop();
                }
            }
            else if (nrofTimesPushed >= ((maxTimes / 2)) + 1)
            {
                // The arrow is mirrored on the hot side and restored to normal scale on the cold
                // side.
                if (arrow.localScale.x != -1)
                {
                    arrow.localScale = new Vector3(-1f, 1f, 1f);
                }

                if (!isHot)
                {
                    isHot = true;
                    steam.Play();
                    print("itt");

                    basementLoop.Play();

                    hotBox.enabled = true;
                    coldBox.enabled = false;
                    goodBox.enabled = false;
                    goodSituation.enabled = false;
                    badSituation.enabled = true;
                    situationArrow.localEulerAngles = new Vector3(0f, 0f, 0f);
                }

            }
            else if (nrofTimesPushed == (maxTimes / 2))
            {
                // Moves are single steps, so hot and cold are always left through step 4. Clearing
                // both flags here lets the next cold or hot entry run its full transition again.
                hasFrozen = false;

                isHot = false;
                ice.Play("Melting");

                steam.Stop();
                goodSituation.enabled = true;
                badSituation.enabled = false;
                situationArrow.localEulerAngles = new Vector3(0f, 0f, 90f);

                basementLoop.Stop();

                hotBox.enabled = false;
                coldBox.enabled = false;
                goodBox.enabled = true;
            }
        }
    }
}
