/*
 * Each click on the holder changes which roll sprite is shown, based on the ObjectSpawner count on
 * the same object. Outside the 1–5 range, the click hides all rolls, lets the linked container
 * accept items again and disables this collider. It then spawns an empty roll and hands it to the
 * input system as the held object.
 */
using UnityEngine;

namespace Zalmera{
public class ToiletPapperObJectSpawner : MonoBehaviour
{
    public PickController emptyRoll;
    public SpriteRenderer[] roll;
    public Container con;
    private PickController pc;
	
    void Start ()
    {
        pc = GetComponent<PickController>();
        pc.OnMouseDown += HandleMouseDown;
    }
	
    void HandleMouseDown ()
    {
        // Counts 4–5 show roll 0. Counts 2–3 swap to roll 1, and count 1 swaps to roll 2. Any
        // other count, including 0 or 6 and above, takes the final branch.
        int nrOfSpawns = GetComponent<ObjectSpawner>().nrOfSpawns;
        if(nrOfSpawns >= 4 && nrOfSpawns < 6)
        { 
            roll[0].GetComponent<SpriteRenderer>().enabled = true;
        }
        else if(nrOfSpawns >= 2 && nrOfSpawns < 4)
        { 
            roll[0].GetComponent<SpriteRenderer>().enabled = false;
            roll[1].GetComponent<SpriteRenderer>().enabled = true;
        }
        else if(nrOfSpawns >= 1 && nrOfSpawns < 2)
        {
            roll[1].GetComponent<SpriteRenderer>().enabled = false;
            roll[2].GetComponent<SpriteRenderer>().enabled = true;
        }
        else
        {
            roll[0].GetComponent<SpriteRenderer>().enabled = false;
            roll[1].GetComponent<SpriteRenderer>().enabled = false;
            roll[2].GetComponent<SpriteRenderer>().enabled = false;
            con.doNotAcceptAnything = false;
            GetComponent<BoxCollider2D>().enabled = false;
            // The new roll is placed at the cursor, made TopMost and sent MouseDown, so the player
            // is already dragging it after the same click.
            PickController newRoll = Instantiate(emptyRoll);
            newRoll.transform.position = new Vector3(InputManager.Instance.GetMousePosition.x,InputManager.Instance.GetMousePosition.y,0);
            InputManager.Instance.TopMost = newRoll;
            newRoll.MouseDown();
        }
    }
}
}
