/*
 * When dragged over the trash can while its container holds something, hands the egg's
 * PickController to the trash container.
 */
namespace Zalmera
{
	using UnityEngine;
	
	public class SmallPlateEgg : MonoBehaviour {


		PickController pc;
		
		// Use this for initialization
		void Start () {

			pc = GetComponent<PickController>();

			pc.OnMouseDragCollHit += HandleCollHit;
		}
	
		void HandleCollHit ( Container con )
		{
			
			if(con.tagName == TagName.TrashCan)
			{
				if(pc.GetComponentInChildren<Container>().IsEmpty == false )
				{
					con.Receive( pc.GetComponentInChildren<Egg>().GetComponent<PickController>() );
				}
				
			}
		}

	}
}
