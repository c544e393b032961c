/*
 * Registers a discard handler on this object's PickController that takes no action.
 */
using UnityEngine;

namespace Zalmera{
public class Cane : MonoBehaviour
{
    
    private PickController pc;
	void Start ()
    {
	    pc = GetComponent<PickController>();
        pc.OnWasDiscarded += HandleDiscarded;
	}

    void HandleDiscarded(Container con)
    {
	}
}
}
