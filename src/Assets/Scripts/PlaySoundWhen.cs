/*
 * Plays a landing sound whenever the object hits the ground: the onTable clip if the collider
 * struck has a SoftEdgeCollider flagged isOnTable, otherwise the anywhereElse clip.
 */
namespace Zalmera
{
	using UnityEngine;
	
	public class PlaySoundWhen : MonoBehaviour {

		public AudioClip onTable;
		public AudioClip anywhereElse;

		private PickController pc;
		
		// Use this for initialization
		void Start () {

			pc = GetComponent<PickController>();

			pc.OnHitGround += HandleGroundHit;
		}
		
		void HandleGroundHit (Collision2D col)
		{
			if(col.transform.GetComponent<SoftEdgeCollider>() != null && col.transform.GetComponent<SoftEdgeCollider>().isOnTable == true)
			{
				SoundManager.Instance.Play(SoundManager.SoundType.Effect, onTable ? onTable.name : "no sound", 1, false, false, true, 0, null, false);
			}else{
					SoundManager.Instance.Play(SoundManager.SoundType.Effect, anywhereElse ? anywhereElse.name : "no sound", 1, false, false, true, 0, null, false);
			}
		}
	}
}
