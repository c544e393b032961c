/*
 * Handles a frying pan as it is moved between containers, using PickController events. On the
 * cooking-instruments rack an empty pan shows its wall sprite, and elsewhere it shows the in-hand
 * object upright. On a stove that is on, a loaded pan starts the egg cooking, and leaving the
 * stove stops it. Dragging the pan over a plate slot moves a cooked egg onto an empty plate, and
 * dragging it over the trash sends the egg there. Dragging also flips the egg at most once every
 * 12 seconds. On release, a raycast at targetPoint returns the pan to the rack.
 */
namespace Zalmera
{
	using UnityEngine;
	
	public class Pan : MonoBehaviour {

		public SpriteRenderer onWall;
		public GameObject inHand;
		public Transform targetPoint;

		private bool alreadyCalled = false;
		private PickController pc;
		// Use this for initialization
		void Start () {

			pc = GetComponent<PickController>();

			pc.OnMouseDown += HandleMouseDown;
			pc.OnWasAccepted += HandleAccepted;
			pc.OnMouseUp += HandleMouseUp;
			pc.OnMouseDragCollHit += HandleDragColl;
			pc.OnWasRemoved += HandleRemoved;
			pc.OnMouseDrag += HandleDrag;

			// Start applies the accept logic for the pan's starting parent, so its initial sprites
			// and rotation match where it sits.
			HandleAccepted( GetComponentInParent<Container>() );
		}

		void HandleDragColl( Container con )
		{
			
			if(con.tagName == TagName.EggContainerPan)
			{
				// The plate is found as the first Container under the slot's parent, not the slot
				// container itself.
				if(con.transform.parent.GetComponentInChildren<Container>().tagName == TagName.ToastPlate ||
				   con.transform.parent.GetComponentInChildren<Container>().tagName == TagName.BigPlateContainer)
					{
						// A transfer needs all three: an empty plate, an egg in the pan, and that
						// egg cooked.
						if(con.transform.parent.GetComponentInChildren<Container>().IsEmpty == true && 
						   pc.GetComponentInChildren<Container>().IsEmpty == false &&
						   pc.GetComponentInChildren<Container>().GetComponentInChildren<Egg>().cooked == true )
						{
							PickController newPc = pc.GetComponentInChildren<Container>().GetComponentInChildren<PickController>();
							// Cooking and flipping stop before the egg moves, and the zero local
							// position then centres it in the plate.
							newPc.GetComponent<Egg>().StopCooking();
							newPc.GetComponent<Egg>().StopFlipping();
							con.transform.parent.GetComponentInChildren<Container>().Receive(newPc);
							newPc.transform.localPosition = Vector3.zero;
						}
					}
			}

			if(con.tagName == TagName.TrashCan)
			{
				if(pc.GetComponentInChildren<Container>().IsEmpty == false )
				{
						con.Receive( pc.GetComponentInChildren<Egg>().GetComponent<PickController>() );
				}
				
			}
		}

		void HandleDrag ()
		{

			if(GetComponentInChildren<Egg>() != null)
			{
				// alreadyCalled gates the flip and setFalse clears it 12 seconds later, so a
				// continuous drag triggers Flipping once per 12 seconds.
				if(alreadyCalled == false)
				{
					alreadyCalled = true;
					Invoke("setFalse", 12);
					GetComponentInChildren<Egg>().Flipping();
				}
			}

		}

		void setFalse ()
		{
			alreadyCalled = false;
		}
		void HandleMouseDown ()
		{

			if(onWall.enabled == true)
			{
				onWall.enabled = false;
				inHand.SetActive(true);
				pc.transform.localEulerAngles = new Vector3(0,0,0);
			}

		}

		void HandleMouseUp ()
		{

			// A zero-length ray only finds colliders on the L_INTERACT layer that overlap
			// targetPoint itself.
			RaycastHit2D[] hits = 
					Physics2D.RaycastAll(targetPoint.position, Vector2.down, 0, LayerMask.GetMask("L_INTERACT")); 

			foreach (var item in hits) 
			{
				if(item.transform != null)
				{
					if(item.transform.GetComponent<Container>().tagName == TagName.CookingInstruments)
					{
						// An empty pan is received by the rack, and a loaded pan is sent back with
						// Discard.
						if(inHand.GetComponentInChildren<Container>().IsEmpty == true)
						{
							item.transform.GetComponentInChildren<Container>().Receive(pc);
						}else{
							item.transform.GetComponentInChildren<Container>().Discard(pc);
						}
					}
				}
			}

			if(GetComponentInChildren<Egg>() != null)
			{
				GetComponentInChildren<Egg>().CancelInvoke("Flipping");
			}
		
		}

		void HandleAccepted( Container con )
		{

			// includeInactive is passed because inHand is hidden in this very branch, and its
			// container would otherwise not be found.
			if(con.tagName == TagName.CookingInstruments && pc.GetComponentInChildren<Container>(true).IsEmpty == true)
			{
				inHand.SetActive(false);
				onWall.enabled = true;
				pc.transform.localEulerAngles = new Vector3(0,0,270);
			}else if(con.tagName == TagName.Stove && con.GetComponentInParent<StowContainer>().isOn == true)
			{

				if(pc.GetComponentInChildren<Container>().IsEmpty == false)
				{
					pc.GetComponentInChildren<Egg>().CallCooking();
				}
			}else if(con.tagName == TagName.CabinetKitchen)
			{
				inHand.SetActive(true);
				onWall.enabled = false;
				pc.transform.localEulerAngles = new Vector3(0,0,0);
				// This subscription is undone in HandleRemoved, so the cabinet repositions the pan
				// only while it is the pan's container.
				con.OnReceivedObject += HandleReceive;
			}else{
				inHand.SetActive(true);
				onWall.enabled = false;
				pc.transform.localEulerAngles = new Vector3(0,0,0);

				

			}
	
		}

		void HandleReceive (PickController pick)
		{
			
			if(pc == pick){
				// Only the pan itself gets this fixed offset inside the cabinet; other received
				// objects are ignored.
				pc.transform.localPosition = new Vector3(-0.55f, 0.2f, 0);
			}
		}

		void HandleRemoved( Container con )
		{
			// Leaving the stove stops both normal cooking and overcooking of a loaded pan.
			if(con.tagName == TagName.Stove && pc.GetComponentInChildren<Container>().IsEmpty == false)
			{
				pc.GetComponentInChildren<Egg>().StopCooking();
				pc.GetComponentInChildren<Egg>().StopOverCooking();
			}else if(con.tagName == TagName.CabinetKitchen)
			{
				con.OnReceivedObject -=HandleReceive;
			}
		}


	}
}
