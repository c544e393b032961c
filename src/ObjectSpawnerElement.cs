/*
 * Watches the food object made by the sibling ObjectSpawner. If the food is eaten while still raw,
 * it asks the spawner to make a new one after 3 seconds. Start watches the first child, or the
 * spawner's spawnedObj if it has one. HandleSpawn moves the consumption subscription to each new
 * spawn, and HandleSelfDestroy drops the reference.
 */
using UnityEngine;

namespace Zalmera
{
    public class ObjectSpawnerElement : MonoBehaviour
    {


        private ObjectSpawner os;
        private GameObject spawnobj;

        void Start()
        {
            os = GetComponent<ObjectSpawner>();
            os.OnObjSpawn += HandleSpawn;
            WatchSpawned(transform.GetChild(0).gameObject);
        }

        void HandleSpawn(GameObject spawned)
        {
            // Unsubscribes from the previous object so it can no longer start a respawn.
            if (spawnobj != null && spawnobj.GetComponent<FoodElement>() != null)
            {
                spawnobj.GetComponent<FoodElement>().OnConsumed -= HandleConsumed;
                spawnobj.GetComponent<PickController>().OnSelfDestroy -= HandleSelfDestroy;
            }
            spawnobj = spawned;
            spawnobj.GetComponent<FoodElement>().OnConsumed += HandleConsumed;
        }

        void HandleConsumed()
        {
            if (spawnobj.GetComponent<FoodElement>().currentState == FoodState.Raw)
            {
                // Calls the spawner's method by name after a 3-second delay; consumed food in any
                // other state spawns nothing.
                os.Invoke("GeneratePrefab", 3.0f);
            }
        }

        void WatchSpawned(GameObject spawn)
        {
            spawnobj = spawn;
            if (os.spawnedObj != null)
            {
                spawnobj = os.spawnedObj;
            }

            spawnobj.GetComponent<FoodElement>().OnConsumed += HandleConsumed;
            spawnobj.GetComponent<PickController>().OnSelfDestroy += HandleSelfDestroy;
        }

        void HandleSelfDestroy()
        {
            spawnobj.GetComponent<PickController>().OnSelfDestroy -= HandleSelfDestroy;
            spawnobj = null;
        }

    }


}
