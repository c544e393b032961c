/*
 * Two arrow buttons step through a list of outfit objects, disabling the active one and enabling
 * its neighbour with wrap-around.
 */
using UnityEngine;

namespace Zalmera{
public class ChangeClothes : MonoBehaviour
{
    public PickController arrowLeft;
    public PickController arrowRight;
    public GameObject[] sets;

    private void Start()
    {
        arrowLeft.OnMouseDown += HandleLeft;
        arrowRight.OnMouseDown += HandleRight;
    }
    /// <summary>
    /// Returns the index of the first active set, or -1 if none is active, in which case both
    /// arrows do nothing.
    /// </summary>
    int currentEnabled()
    {
        for (int i = 0; i < sets.Length; i++)
        {
            if (sets[i].activeSelf)
            {
                return i;
            }
        }
        return -1;
    }
    void HandleLeft()
    {
        int currentSet = currentEnabled();
        if (currentSet != -1)
        {
            int newSet = currentSet - 1;
            if (newSet == -1)
            {
                newSet = sets.Length-1;
            }
            sets[currentSet].SetActive(false);
            sets[newSet].SetActive(true);
        }
    }
    void HandleRight()
    {
        int currentSet = currentEnabled();
        if (currentSet != -1)
        {
            // With 3 sets, right from 2 wraps to 0, and left from 0 wraps to 2.
            int newSet = (currentSet + 1) % sets.Length;
            sets[currentSet].SetActive(false);
            sets[newSet].SetActive(true);
        }
    }
}
}
