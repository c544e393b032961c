/*
 * Handles a shower cap that a character can wear. Dropping it on a character's wig slot hides the
 * hair, discards any hat and blocks the hat slot; taking it off reverses the hiding and the
 * blocking. Picking it up shows the on-head sprite. Releasing it shows the in-hand sprite again
 * only when it ends up outside any container, in the kitchen cabinet or in a hand.
 */
using UnityEngine;

namespace Zalmera {
public class ShowerCap : MonoBehaviour {
	
	
	public SpriteRenderer inHand;
	public SpriteRenderer onHead;
	
	private PickController pc;
	
	void Start () {
		
		pc = GetComponent<PickController>();
		pc.OnMouseDown += HandleMouseDown;
		pc.OnMouseUp += HandleMouseUp;
		pc.OnWasAccepted += HandleAccepted;	
		pc.OnWasRemoved += HandleRemoved;
	}
	
	
	void HandleAccepted (Container con){
		
		// Only wig containers inside a CharController count; a hat that is present is discarded
		// before the hat container is locked with doNotAcceptAnything.
		if(con.tagName==TagName.CharWig && con.GetComponentInParent<CharController>() != null){
			con.GetComponentInParent<CharController>().Hair.container.gameObject.SetActive(false);
			if(!con.GetComponentInParent<CharController>().Hat.container.IsEmpty) con.GetComponentInParent<CharController>().Hat.container.Discard(con.GetComponentInParent<CharController>().Hat.container.GetComponentInChildren<PickController>());
			con.GetComponentInParent<CharController>().Hat.container.doNotAcceptAnything=true;
		}
		
	}
	
	void HandleRemoved (Container con){
		
		if(con.tagName==TagName.CharWig && con.GetComponentInParent<CharController>() != null){
			// A discarded hat is not brought back; only the hair and the hat slot are restored.
			con.GetComponentInParent<CharController>().Hair.container.gameObject.SetActive(true);
			con.GetComponentInParent<CharController>().Hat.container.doNotAcceptAnything=false;
		}
		
	}
	
	void HandleMouseDown ()
	{
		
			onHead.enabled=true;
			inHand.enabled=false;
	
	}
	
	void HandleMouseUp (){
		
			// On a character's wig or any other container, the on-head sprite set in
			// HandleMouseDown stays visible.
			if((pc.GetComponentInParent<Container>()== null) || (pc.GetComponentInParent<Container>()!= null && (pc.GetComponentInParent<Container>().tagName == TagName.CabinetKitchen || pc.GetComponentInParent<Container>().tagName == TagName.CharHandL || pc.GetComponentInParent<Container>().tagName == TagName.CharHandR))){
				onHead.enabled=false;
				inHand.enabled=true;
			}
	
	}
}
}
