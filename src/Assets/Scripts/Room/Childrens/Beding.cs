/*
 * Shows a covered-bed sprite over each of two sleeping spots while that spot's container receives
 * an item, and hides it again on removal.
 */
using UnityEngine;

namespace Zalmera{
public class Beding : MonoBehaviour
{
    public SpriteRenderer coveredBed1;
    public SpriteRenderer coveredBed2;
    public Container sleepingPos1;
    public Container sleepingPos2;
	void Start ()
    {
        // Each spot has its own handlers, so the two covers toggle independently. Receiving again
        // on a filled spot just leaves its cover on.
        sleepingPos1.OnReceivedObject += HandleReceivedOne;
        sleepingPos2.OnReceivedObject += HandleReceivedSecond;
        sleepingPos1.OnRemovedObject += HandleRemovedFirst;
        sleepingPos2.OnRemovedObject += HandleRemovedSecond;
    }

    void HandleReceivedOne (PickController pc)
    {
        coveredBed1.enabled = true;
    }

    void HandleReceivedSecond (PickController pc)
    {
        coveredBed2.enabled = true;
    }

    void HandleRemovedFirst (PickController pc)
    {
        coveredBed1.enabled = false;
    }

    void HandleRemovedSecond (PickController pc)
    {
        coveredBed2.enabled = false;
    }
     
}
}
