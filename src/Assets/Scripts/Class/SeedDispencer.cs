/*
 * Fills a row of seed spawners with unlocked seed prefabs from a list that wraps around, and pages
 * through that list with two arrow buttons. ShowSeedsFrom sets each spawner's prefab and icon and
 * leaves currentSeed one past the last seed shown. Both arrow handlers page from that value.
 */
using UnityEngine;

namespace Zalmera
{
    public class SeedDispencer : MonoBehaviour
    {

        public PickController leftArrow, rightArrow;

        public ObjectSpawner[] seedPositions;
        public PickController[] seedPrefabs;

        private int currentSeed;

        private void Start()
        {
            ShowSeedsFrom(0);

            leftArrow.OnMouseDown    += leftArrowHandleMouseDown;
            rightArrow.OnMouseDown   += rightArrowHandleMouseDown;
        }

        /// <summary>
        /// Wraps at the end of the list and skips locked seeds. With 5 unlocked seeds, 3 slots and
        /// firstSeed 3, the slots get seeds 3, 4 and 0, and currentSeed ends at 1.
        /// </summary>
        private void ShowSeedsFrom    (int firstSeed)
        {
            currentSeed = firstSeed;

            foreach (ObjectSpawner os in seedPositions)
            {
                if(currentSeed == seedPrefabs.Length)
                {
                    currentSeed = 0;
                }
                else if (currentSeed < 0)
                {
                    currentSeed = seedPrefabs.Length -1;
                }

                while(seedPrefabs[currentSeed].GetComponent<GarageSeeds>().isLocked)
                {
                    currentSeed++;

                    if (currentSeed == seedPrefabs.Length)
                    {
                        currentSeed = 0;
                    }
                    else if (currentSeed < 0)
                    {
                        currentSeed = seedPrefabs.Length - 1;
                    }
                }

                os.prefabToSpawn[0] = seedPrefabs[currentSeed];

                os.GetComponentInChildren<SpriteRenderer>().sprite = seedPrefabs[currentSeed].GetComponentInChildren<SpriteRenderer>().sprite;

                currentSeed++;
            }
        }

        private void leftArrowHandleMouseDown()
        {
            // Steps back, wrapping to the end, until it has passed twice the slot count of
            // unlocked seeds. With 3 slots showing seeds 3 to 5 (currentSeed 6), it lands on 0 and
            // shows seeds 0 to 2.
            for (int back = seedPositions.Length * 2; back > 0;)
            {
                currentSeed = currentSeed > 0 ? currentSeed - 1 : seedPrefabs.Length - 1;
                if (!seedPrefabs[currentSeed].GetComponent<GarageSeeds>().isLocked) back--;
            }
            ShowSeedsFrom(currentSeed);
        }

        private void rightArrowHandleMouseDown()
        {
            // ShowSeedsFrom overwrites currentSeed, so the next page starts at the seed after the
            // last one shown.
            ShowSeedsFrom(currentSeed++);
        }
    }
}
