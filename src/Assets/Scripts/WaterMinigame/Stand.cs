/*
 * Runs a burner-and-flask reaction. Once the burner container holds a burner whose switch is on
 * and the flask container is filled, the particles start one second later in the flask's colour.
 * Four seconds after that the flask explodes, hides, loses its collider and is destroyed two
 * seconds on. Removing either item or switching the burner off cancels the pending steps and
 * restores the particle colour.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Zalmera
{
    public class Stand : MonoBehaviour
    {
        public AudioClip reaction;
        public AudioClip explosion;
        public Container burner;
        public Container flask;
        public ParticleSystem ps, explode;

        Color defaultColor;
        SwitchHandler burnerSwitch;
        AudioController reactionAc, explosionAc;

        void Start()
        {
            flask.OnReceivedObject += HandleReceivedFlask;
            // Captured once, so each reset returns the particles to their starting colour.
            defaultColor = ps.startColor;
            flask.OnRemovedObject += HandleRemovedFlask;
            burner.OnRemovedObject += HandleRemovedBurner;
            burner.OnReceivedObject += HandleReceivedBurner;


            reactionAc = SoundManager.Instance.Init(SoundManager.SoundType.Effect, reaction ? reaction.name : " no sound", 1, true, transform, true);
            explosionAc = SoundManager.Instance.Init(SoundManager.SoundType.Effect, explosion ? explosion.name : " no sound", 1, false, transform, true);

        }


        void HandleReceivedBurner(PickController pc)
        {
            // Cached for the switch-press handler. It is subscribed here and unsubscribed in
            // HandleRemovedBurner, so each placed burner has one handler.
            burnerSwitch = pc.GetComponentInChildren<SwitchHandler>();
            pc.GetComponentInChildren<SwitchHandler>().GetComponent<PickController>().OnMouseDown += HandleMouseDownBurnerTurnItOn;

            if (!flask.IsEmpty && pc.GetComponentInChildren<SwitchHandler>().isOn)
                Invoke("ParticleStart", 1f);
        }


        /// <summary>
        /// Reads isOn at mouse down. If the burner is on and a flask is present the reaction is
        /// scheduled, otherwise every effect and pending step is cancelled.
        /// </summary>
        void HandleMouseDownBurnerTurnItOn()
        {
            if (burnerSwitch.isOn && !flask.IsEmpty)
            {
                Invoke("ParticleStart", 1f);
            }
            else
            {
                ps.startColor = defaultColor;
                ps.Stop();
                reactionAc.Stop();
                CancelInvoke("Explode");
                CancelInvoke("ParticleStart");
            }
        }

        void HandleReceivedFlask(PickController pc)
        {
            // Covers the opposite order, where the burner is already on when the flask arrives.
            if (!burner.IsEmpty && burner.GetComponentInChildren<SwitchHandler>().isOn)
                Invoke("ParticleStart", 1f);
        }

        void HandleRemovedFlask(PickController pc)
        {

            ps.startColor = defaultColor;
            ps.Stop();
            CancelInvoke("ParticleStart");
            CancelInvoke("Explode");
            reactionAc.Stop();
        }

        void HandleRemovedBurner(PickController pc)
        {
            ps.startColor = defaultColor;
            ps.Stop();
            burnerSwitch = null;
            pc.GetComponentInChildren<SwitchHandler>().GetComponent<PickController>().OnMouseDown -= HandleMouseDownBurnerTurnItOn;
            CancelInvoke("ParticleStart");
            CancelInvoke("Explode");
            reactionAc.Stop();
        }

        /// <summary>
        /// Chained timers: the reaction begins here, and Explode follows 4 seconds later unless
        /// removal or switching off cancels it.
        /// </summary>
        void ParticleStart()
        {
            ps.gameObject.SetActive(true);
            ps.startColor = flask.GetComponentInChildren<Flask>().flask_Color;
            ps.Play();
            reactionAc.Play();
            Invoke("Explode", 4);
        }

        void Explode()
        {
            reactionAc.Stop();
            explosionAc.Play();
            ps.Stop();
            ps.gameObject.SetActive(false);

            // Hides every sprite under the flask container and disables the flask's collider so it
            // can't be picked during the 2 seconds before DestroyChild.
            foreach (SpriteRenderer spriteRenderer in flask.GetComponentsInChildren<SpriteRenderer>())
                spriteRenderer.enabled = false;
            flask.GetComponentInChildren<ParticleSystem>().Play();
            flask.GetComponentInChildren<PickController>().GetComponent<BoxCollider2D>().enabled = false;
            Invoke("DestroyChild", 2);
            explode.Play();
        }

        void DestroyChild()
        {
            flask.GetComponentInChildren<PickController>().SelfDestroy();
        }

    }
}
