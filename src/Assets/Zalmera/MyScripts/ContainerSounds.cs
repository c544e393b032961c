/*
 * Plays a received object's drop sound unless doNotPlaySound is set; the clip's name is used, or
 * "no sound" when DropSound is empty.
 */
using UnityEngine;

namespace Zalmera {
	public class ContainerSounds : MonoBehaviour {
		public bool doNotPlaySound = false;
		private Container con ;

		void Start ()
		{
			con = GetComponent<Container>();
			con.OnReceivedObject += HandleReceived;	
		}

		void HandleReceived(PickController pc)
		{			
			if(!doNotPlaySound)
			{
                // checkTrigger is cleared only when the sound is played.
                pc.checkTrigger = false;
                SoundManager.Instance.Play(SoundManager.SoundType.Effect, pc.DropSound ? pc.DropSound.name : "no sound", 1, false, false);
			}
		}
	}
}
