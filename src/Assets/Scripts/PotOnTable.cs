/*
 * Shows a pot either on the wall or on the table depending on the container that holds it, and
 * keeps CupOnWallorOntable's flags in step. Start applies this to the starting parent.
 */
namespace Zalmera
{
	using UnityEngine;
	
	public class PotOnTable : MonoBehaviour {

		public SpriteRenderer onWall;
		public SpriteRenderer onTableContainer;
		public Transform GrowThis;

		PickController pc;
		// Use this for initialization
		void Start () {

			pc = GetComponent<PickController>();
		
			pc.OnWasRemoved += HandleWasRemoved;
			pc.OnWasAccepted += HandleWasAccepted;

			HandleWasAccepted( GetComponentInParent<Container>() );
		}

		void HandleWasRemoved (Container con)
		{
			if(con.tagName == TagName.CupSocket)
			{
				onTableContainer.enabled = true;
				onWall.enabled = false;
				pc.GetComponent<CupOnWallorOntable>().onWall = false;
				pc.GetComponent<CupOnWallorOntable>().onTable = true;
			}
	
		}

		void HandleWasAccepted (Container con)
		{
			// A socket only takes the pot while GrowThis is nearly unscaled. A pot with scale x
			// of, say, 0.5 falls through to the last branch and is discarded by the socket.
			if(con.tagName == TagName.CupSocket && GrowThis.localScale.x < 0.1f)
			{
					onTableContainer.enabled = false;
					onWall.enabled = true;
					pc.GetComponent<CupOnWallorOntable>().onWall = true;
					pc.GetComponent<CupOnWallorOntable>().onTable = false;
			}else if(con.tagName == TagName.CabinetKitchen)
			{
				onTableContainer.enabled = true;
				onWall.enabled = false;
			}else if(con.tagName != TagName.PotContainer && con.tagName != TagName.CharHandR)
			{
				con.Discard( pc );
			}
		}



	}
}
