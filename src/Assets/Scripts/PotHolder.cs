/*
 * Tilts a pot holder 35 degrees on z when it is accepted into a pot container and tilts it back
 * when it is removed, so accepts and removals must come in pairs to return to the starting angle.
 */
namespace Zalmera
{
	using UnityEngine;
	
	public class PotHolder : MonoBehaviour {
		
		PickController pc;
		
		// Use this for initialization
		void Start () {
			
			pc = GetComponent<PickController>();
	
			pc.OnWasAccepted += HandleWasAccepted;
			pc.OnWasRemoved += HandleWasRemoved;
		}
		
		void HandleWasAccepted (Container con)
		{
			
			if(con.tagName == TagName.PotContainer)
			{
				transform.localEulerAngles += new Vector3(0,0,35);
			}
		}
		
		void HandleWasRemoved (Container con)
		{
			
			if(con.tagName == TagName.PotContainer)
			{
				transform.localEulerAngles -= new Vector3(0,0,35);
			}
			
		}
		
	}
}
