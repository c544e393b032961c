/*
 * Shows preview plants in planting holes while a seed is dragged, and snaps the seed onto a hole
 * it hovers over. isBush decides which holes take part: bush seeds use Bush holes, and other seeds
 * use Flowers and FlowerOnDoor holes. Pressing, or moving over no hole, lights a preview in every
 * empty matching hole. Releasing hides the previews again. Hovering the same hole on a second drag
 * callback snaps the seed above it. lastContainer holds the hash code of the last hovered hole, so
 * the first callback on a new hole only refreshes the previews.
 */
using UnityEngine;

namespace Zalmera
{
    public class SeedsJumping : MonoBehaviour
    {

        /// <summary>
        /// Set in the inspector. It makes every handler work with bush holes instead of flower
        /// holes.
        /// </summary>
        public bool                             isBush                      ;

        private PickController                  pc                          ;
        private int                             lastContainer               ;

        private void Start()
        {
            pc = GetComponent<PickController>();

            pc.OnMouseDown                      += HandleMouseDown          ;
            pc.OnMouseDragNoCollHit             += HandleMouseNoCollHit     ;

            pc.OnMouseUp                        += HandleMouseUp            ;
            pc.OnMouseDragCollHit               += HandleCollHit            ;
        }


        /// <summary>
        /// Hides the preview in every matching hole, whether the hole is empty or not.
        /// </summary>
        private void HandleMouseUp()
        {
            foreach (Container con in GameManager.Instance.holesForFlowers)
            {
                if ((con.tagName == TagName.FlowerOnDoor ||
                con.tagName == TagName.Flowers) && !isBush)
                {
                    if (con.GetComponent<HolesWithPlants>().plant.activeSelf)
                    {
                        con.GetComponent<HolesWithPlants>().plant.SetActive(false);
                    }
                }
                else if(con.tagName == TagName.Bush && isBush)
                {
                    if (con.GetComponent<HolesWithPlants>().plant.activeSelf)
                    {
                        con.GetComponent<HolesWithPlants>().plant.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Only empty holes with no preview showing get one. Flower holes are first set to this
        /// seed's flower, while bush holes just show their plant.
        /// </summary>
        private void HandleMouseDown()
        {
            foreach (Container con in GameManager.Instance.holesForFlowers)
            {
                if ((con.tagName == TagName.FlowerOnDoor ||
                con.tagName == TagName.Flowers) && !isBush)
                {
                    if (con.IsEmpty)
                    {
                        if (!con.GetComponent<HolesWithPlants>().plant.activeSelf)
                        {
                            con.GetComponent<HolesWithPlants>().setCorrectFlower(GetComponent<GarageSeeds>().seed);
                            con.GetComponent<HolesWithPlants>().plant.SetActive(true);
                        }
                    }
                }
                else if (con.tagName == TagName.Bush && isBush)
                {
                    if (con.IsEmpty)
                    {
                        if (!con.GetComponent<HolesWithPlants>().plant.activeSelf)
                        {
                            con.GetComponent<HolesWithPlants>().plant.SetActive(true);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Does the same work as HandleMouseDown, so moving off every hole restores any preview
        /// that a snap had hidden.
        /// </summary>
        private void HandleMouseNoCollHit()
        {
            foreach (Container con in GameManager.Instance.holesForFlowers)
            {
                if ((con.tagName == TagName.FlowerOnDoor ||
                con.tagName == TagName.Flowers) && !isBush)
                {
                    if (con.IsEmpty)
                    {
                        if (!con.GetComponent<HolesWithPlants>().plant.activeSelf)
                        {
                            con.GetComponent<HolesWithPlants>().setCorrectFlower(GetComponent<GarageSeeds>().seed);
                            con.GetComponent<HolesWithPlants>().plant.SetActive(true);
                        }
                    }
                }
                else if (con.tagName == TagName.Bush && isBush)
                {
                    if (con.IsEmpty)
                    {
                        if (!con.GetComponent<HolesWithPlants>().plant.activeSelf)
                        {
                            con.GetComponent<HolesWithPlants>().plant.SetActive(true);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// A hole is acted on only from the second callback in a row on it. The first callback
        /// records its hash code and re-shows all previews.
        /// </summary>
        private void HandleCollHit(Container con)
        {
            if(lastContainer == con.GetHashCode())
            {
                if (!isBush)
                {
                    if (con.tagName == TagName.Flowers ||
                    con.tagName == TagName.FlowerOnDoor)
                    {
                        if (con.IsEmpty)
                        {
                            // Places the seed 0.5 above the hole and hides that hole's preview,
                            // because the seed now stands in its place.
                            transform.position = con.transform.position + new Vector3(0, 0.5f, 0);
                            con.GetComponent<HolesWithPlants>().plant.SetActive(false);
                        }
                    }
                }
                if (isBush)
                {
                    if (con.tagName == TagName.Bush)
                    {
                        // A bush hole also needs its dirt sprite enabled before the seed snaps to
                        // it.
                        if (con.GetComponent<BushSocket>().dirt.enabled)
                        {
                            if (con.IsEmpty)
                            {
                                con.GetComponent<HolesWithPlants>().plant.SetActive(false);
                                transform.position = con.transform.position + new Vector3(0, 0.5f, 0);
                            }
                        }
                    }
                }
            }
            else
            {
                HandleMouseNoCollHit();
                lastContainer = con.GetHashCode();
            }
        }
    }
}
