/*
 * Tracks which tools have been applied to a placed log and turns it into a finished toy once a
 * matching pair of tool flags is set. Tool scripts such as Sawing and ScrewDriver set one flag
 * plus hasBeenWorked and then call WoodToy, which spawns a toy prefab at the parent container and
 * destroys this log. The PickController's accept and remove events switch between three child
 * sprites: child 0 while loose and unworked, child 1 while placed and unworked, and child 2 once
 * worked.
 */
using UnityEngine;

namespace Zalmera
{
    public class Log : MonoBehaviour
    {

        /// <summary>
        /// Cached in Start. Its accept and remove events drive the sprite swaps, and its
        /// SelfDestroy removes this log when a toy is made.
        /// </summary>
        PickController pc;

        /// <summary>
        /// Toy prefabs, one per recipe in WoodToy. Each must carry a PickController, because
        /// WoodToy sets the toy's sorting order right after spawning it.
        /// </summary>
        public GameObject log_bear, log_boat, log_dwarf, log_plane, log_pony, log_train, log_truck;

        /// <summary>
        /// Tool flags. WoodToy reads them in pairs and clears both flags of the pair it uses.
        /// </summary>
        public bool axe { get; set; }
        public bool hammer { get; set; }
        public bool planer { get; set; }
        public bool saw { get; set; }
        public bool handSaw { get; set; }
        public bool screwDriver { get; set; }

        /// <summary>
        /// Set by a tool before it calls WoodToy. It decides whether the worked sprite (child 2) or
        /// one of the raw sprites is shown.
        /// </summary>
        public bool hasBeenWorked { get; set; }

        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnWasAccepted += HandleAccepted;
            pc.OnWasRemoved += HandleRemoved;
        }

        /// <summary>
        /// Inside a CabinetKitchen container the sprites are left as they were. Any other container
        /// gets the placed look. Needs at least three children, each with a SpriteRenderer.
        /// </summary>
        void HandleAccepted(Container con)
        {
            if (con.tagName != TagName.CabinetKitchen)
            {

                if (!hasBeenWorked)
                {
                    transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                }
                else
                {
                    transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                    transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
                }
            }
        }

        /// <summary>
        /// Runs on removal from any container, with no tag check. A raw log falls back to child 0,
        /// and a worked log keeps child 2.
        /// </summary>
        void HandleRemoved(Container con)
        {
            if (!hasBeenWorked)
            {
                transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
            }
            else
            {
                transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
            }
        }

        /// <summary>
        /// Every recipe spawns at GetComponentInParent&lt;Container&gt;() position, so this log
        /// must sit under a Container when a pair matches.
        /// </summary>
        public void WoodToy()
        {
            // Shows the worked sprite first, so a log with only one tool applied already looks
            // worked.
            if (hasBeenWorked)
            {
                transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
            }
            GameObject log;


            // Plane is tested on its own, outside the else-if chain below, so the chain is still
            // evaluated afterwards.
            if (saw == true && hammer == true)
            {
                log = Instantiate(log_plane, GetComponentInParent<Container>().transform.position, Quaternion.identity);
                log.transform.position += new Vector3(0, 0.5f, 0);
                // Order 770 on the S_PICK layer is the sorting order every spawned toy receives.
                log.GetComponent<PickController>().SetSortingOrderTo(770, "S_PICK");
                pc.SelfDestroy();
                saw = false;
                hammer = false;
            }

            // The remaining recipes form one else-if chain, so only the first matching pair
            // spawns. For example, with axe, screwDriver and saw all set, the pony branch wins
            // over boat and bear because it comes first.
            if (screwDriver == true && planer == true) //train
            {
                pc.SelfDestroy();
                log = Instantiate(log_train, GetComponentInParent<Container>().transform.position, Quaternion.identity);
                log.transform.position += new Vector3(0, 0.5f, 0);
                log.GetComponent<PickController>().SetSortingOrderTo(770, "S_PICK");
                screwDriver = false;
                planer = false;
            }
            else if (axe == true && screwDriver == true) //pony
            {

                pc.SelfDestroy();
                log = Instantiate(log_pony, GetComponentInParent<Container>().transform.position, Quaternion.identity);
                // Each toy gets its own lift above the container: 0.5 for most, 0.7 for pony and
                // bear, and 1 for dwarf.
                log.transform.position += new Vector3(0, 0.7f, 0);
                log.GetComponent<PickController>().SetSortingOrderTo(770, "S_PICK");
                axe = false;
                screwDriver = false;


            }
            else if (axe == true && saw == true) //boat
            {

                pc.SelfDestroy();
                log = Instantiate(log_boat, GetComponentInParent<Container>().transform.position, Quaternion.identity);
                log.transform.position += new Vector3(0, 0.5f, 0);
                log.GetComponent<PickController>().SetSortingOrderTo(770, "S_PICK");
                saw = false;
                axe = false;
            }
            else if (screwDriver == true && handSaw == true) //dwarf
            {

                log = Instantiate(log_dwarf, GetComponentInParent<Container>().transform.position, Quaternion.identity);
                log.GetComponent<PickController>().SetSortingOrderTo(770, "S_PICK");
                log.transform.position += new Vector3(0, 1f, 0);
                pc.SelfDestroy();
                screwDriver = false;
                handSaw = false;
            }

            else if (hammer == true && planer == true) //truck
            {

                pc.SelfDestroy();
                log = Instantiate(log_truck, GetComponentInParent<Container>().transform.position, Quaternion.identity);
                log.transform.position += new Vector3(0, 0.5f, 0);
                log.GetComponent<PickController>().SetSortingOrderTo(770, "S_PICK");
                planer = false;
                hammer = false;
            }

            else if (screwDriver == true && saw == true) //bear
            {

                pc.SelfDestroy();
                log = Instantiate(log_bear, GetComponentInParent<Container>().transform.position, Quaternion.identity);
                log.transform.position += new Vector3(0, 0.7f, 0);
                log.GetComponent<PickController>().SetSortingOrderTo(770, "S_PICK");
                screwDriver = false;
                saw = false;

            }
        }
    }
}
