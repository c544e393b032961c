/*
 * On the first consumption reported by the FoodElement on this object, drops the last entry of the
 * PickController's targetContainers list. Later consumptions change nothing, because alreadyCalled
 * guards the removal.
 */
using UnityEngine;

namespace Zalmera
{
    public class RemoveLastContainer : MonoBehaviour
    {
        PickController pc;
        bool alreadyCalled;

        // Use this for initialization
        void Start()
        {
            pc = GetComponent<PickController>();

            pc.GetComponent<FoodElement>().OnConsumed += HandleConsumed;
        }

        void HandleConsumed()
        {
            if (!alreadyCalled)
            {
                alreadyCalled = true;
                print(pc.targetContainers.Count - 1);
                pc.targetContainers.RemoveAt(pc.targetContainers.Count - 1);
            }
        }
    }
}
