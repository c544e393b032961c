/*
 * Lets a dragged key lock and unlock a pair of bath doors. Hovering over a KeySocketBath container
 * swaps the in-hand sprite for the in-socket one and adopts the socket's sorting order, while
 * leaving every container restores the in-hand look. An accepted drop toggles isOpened on both
 * doors, with an animation and a sound.
 */
using UnityEngine;

namespace Zalmera {
public class KeyOnDoor : MonoBehaviour {
	public AudioClip keySound;
	public DoorBath left;
	public DoorBath right;
	public SpriteRenderer keyInHand;
	public SpriteRenderer keyOverSocket;
	private PickController pc;
	private bool isAlreadyCalled;
	private bool isOverKeySocket;
	
	void Start () {
		pc = GetComponent<PickController>();
		pc.OnMouseDragCollHit += HandleMouseDrag;
		pc.OnMouseDragNoCollHit += HandleNoDrag;
		pc.OnWasAccepted += HandleWasAccepted;	
	}
	
	void HandleMouseDrag (Container con){
		
		if(con.tagName==TagName.KeySocketBath)	isOverKeySocket=true;
		else isOverKeySocket=false;
		
		// The sorting order comes from the OverriderSortOrder on the socket, so the key draws at
		// the socket's depth.
		if(isOverKeySocket && !isAlreadyCalled){
			pc.SetSortingOrderTo(con.GetComponent<OverriderSortOrder>().sortingOrder, "S_PICK");
			keyInHand.enabled = false;	
			keyOverSocket.enabled = true;
		}
	}
	
	/// <summary>
	/// Returns the visuals to the in-hand state, rewinds the animator to "Default" and puts the key
	/// back at sorting order 10 with "S_DRAG".
	/// </summary>
	void HandleNoDrag(){
		keyInHand.enabled = true;	
		keyOverSocket.enabled = false;
		isAlreadyCalled = false;
		isOverKeySocket = false;
		transform.GetComponent<Animator>().Play("Default");
		pc.SetSortingOrderTo(10, "S_DRAG");
	}
	
	void HandleWasAccepted (Container con){
		
		// Nothing happens while the door owning the socket has isOn set; that door's isOpened
		// decides the direction, and left and right are both set to the same new value.
		if(con.tagName == TagName.KeySocketBath && !con.GetComponentInParent<DoorBath>().isOn){
		
			if(!con.GetComponentInParent<DoorBath>().isOpened){
				transform.GetComponent<Animator>().Play("Opening");
				left.isOpened = true;
				right.isOpened = true;
				SoundManager.Instance.Play(SoundManager.SoundType.Effect, keySound ? keySound.name : "no sound", 1, false, false, true, 0, transform, true);
			}else{
				transform.GetComponent<Animator>().Play("Closing");
				left.isOpened = false;
				right.isOpened = false;
				SoundManager.Instance.Play(SoundManager.SoundType.Effect, keySound ? keySound.name : "no sound", 1, false, false, true, 0, transform, true);
			}

		}
	}
}
}
