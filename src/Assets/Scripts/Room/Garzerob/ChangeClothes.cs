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
        int curEid = currentEnabled();
        if (curEid != -1)
        {
            int newEid = curEid - 1;
            if (newEid == -1)
            {
                newEid = sets.Length-1;
            }
            sets[curEid].SetActive(false);
            sets[newEid].SetActive(true);
        }
    }
    void HandleRight()
    {
        int curEid = currentEnabled();
        if (curEid != -1)
        {
            int newEid = (curEid + 1) % sets.Length;
            sets[curEid].SetActive(false);
            sets[newEid].SetActive(true);
        }
    }
}
}
