/*
 * Reacts to objects entering or leaving the container on the tap, and switches running water
 * between the watering can and the hose. Putting something in while the tap is on stops the stream
 * into the can and its filling, then starts the hose sound and particles. Taking it out stops the
 * hose. Then, if the can holder is empty, the tap turns off; otherwise the can starts filling
 * again.
 */
using UnityEngine;

namespace Zalmera
{
    public class TapContainer : MonoBehaviour
    {

        public WaterTapping tap;
        public Container wateringCanContainer;

        private Container con;

        private void Start()
        {
            con = GetComponent<Container>();

            // Needs a Container on the same object. Both handlers do nothing while the tap is off.
            con.OnRemovedObject += HandleRemoved;
            con.OnReceivedObject += HandleReceived;
        }

        private void HandleReceived(PickController pc)
        {
            if (tap.isOn)
            {
                tap.ps_water.Stop();
                tap.ps_water.gameObject.SetActive(false);

                if (wateringCanContainer.GetComponentInChildren<WateringCan>() != null)
                {
                    tap.ac1.Stop();
                    // Re-enables the can's collider so it can be picked up again once filling
                    // stops.
                    wateringCanContainer.GetComponentInChildren<WateringCan>().GetComponent<BoxCollider2D>().enabled = true;
                    wateringCanContainer.GetComponentInChildren<WateringCan>().Stop();
                }

                tap.ac2.Play();
                tap.ps_hose.gameObject.SetActive(true);
                tap.ps_hose.Play();
            }
        }

        private void HandleRemoved(PickController pc)
        {
            if (tap.isOn)
            {
                tap.ac2.Stop();
                tap.ps_hose.Stop();
                tap.ps_hose.gameObject.SetActive(false);
                if (wateringCanContainer.IsEmpty)
                {
                    tap.onTap.enabled = false;
                    tap.offTap.enabled = true;
                    tap.tap_mask.enabled = false;
                    tap.isOn = false;
                }
                else
                {
                    tap.ps_water.gameObject.SetActive(true);
                    tap.ps_water.Play();
                    if (wateringCanContainer.GetComponentInChildren<WateringCan>() != null)
                    {
                        tap.ac1.Play();
                        wateringCanContainer.GetComponentInChildren<WateringCan>().GetComponent<BoxCollider2D>().enabled = false;
                        wateringCanContainer.GetComponentInChildren<WateringCan>().StartFilling();
                    }
                }
            }
        }
    }
}
