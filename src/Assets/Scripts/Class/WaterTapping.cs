/*
 * Toggles a tap on click and starts or stops water into the watering can and the hose. The tap
 * only toggles when the can holder or the hose holder has something in it. Turning it on runs the
 * can stream only when nothing is plugged, and runs the hose stream when something is. The sound
 * controllers and particle systems are public because TapContainer and WateringCan drive the same
 * state; WateringCan calls HandleMouseDown to shut the tap once the can is full.
 */
using UnityEngine;

namespace Zalmera
{
    public class WaterTapping : MonoBehaviour
    {

        public AudioClip waterSoundPipe, waterSound;
        public Container  plugged, wateringHoseContainer;
        public Container wateringCanContainer;
        public SpriteRenderer onTap, offTap;
        public ParticleSystem ps_water, ps_hose;
        public SpriteRenderer tap_mask;
        public bool isOn = false;
        public AudioController ac1, ac2;
        public string caller;

        private PickController pc;

        private void Start()
        {
            pc = GetComponent<PickController>();

            pc.OnMouseDown += HandleMouseDown;
            caller = string.Empty;

            // Sound controllers are created under the tap's parent. A missing clip is passed as
            // the name "no sound".
            ac1 = SoundManager.Instance.Init(SoundManager.SoundType.Effect, waterSound ? waterSound.name : "no sound", 1, true, transform.parent, true);
            ac2 = SoundManager.Instance.Init(SoundManager.SoundType.Effect, waterSoundPipe ? waterSoundPipe.name : "no sound", 1, true, transform.parent, true);
        }

        public void HandleMouseDown()
        {
            // With both holders empty, a click does nothing and isOn stays as it was.
            if (!(wateringCanContainer.IsEmpty && wateringHoseContainer.IsEmpty))
            {
                isOn = !isOn;
                if (isOn)
                {
                    onTap.enabled = true;
                    offTap.enabled = false;
                    tap_mask.enabled = true;

                    if ((!wateringCanContainer.IsEmpty) && plugged.IsEmpty)
                    {

                        ps_water.gameObject.SetActive(true);
                        ps_water.Play();

                        if (wateringCanContainer.GetComponentInChildren<WateringCan>() != null)
                        {
                            ac1.Play();
                            // Disabling the can's collider keeps it from being picked up while it
                            // fills.
                            wateringCanContainer.GetComponentInChildren<WateringCan>().GetComponent<BoxCollider2D>().enabled = false;
                            wateringCanContainer.GetComponentInChildren<WateringCan>().StartFilling();
                        }
                    }

                    if (!plugged.IsEmpty)
                    {
                        ac2.Play();
                        ps_hose.gameObject.SetActive(true);
                        ps_hose.Play();
                    }
                }
                else
                {
                    onTap.enabled = false;
                    offTap.enabled = true;
                    tap_mask.enabled = false;
                    ps_water.Stop();
                    ps_water.gameObject.SetActive(false);

                    if (wateringCanContainer.GetComponentInChildren<WateringCan>() != null)
                    {
                        ac1.Stop();
                        wateringCanContainer.GetComponentInChildren<WateringCan>().GetComponent<BoxCollider2D>().enabled = true;
                        wateringCanContainer.GetComponentInChildren<WateringCan>().Stop();
                    }
                    // The hose is stopped only when the hose holder has something in it.
                    if (!wateringHoseContainer.IsEmpty)
                    {
                        ac2.Stop();
                        ps_hose.Stop();
                        ps_hose.gameObject.SetActive(false);
                    }
                }
            }
        }
    }
}
