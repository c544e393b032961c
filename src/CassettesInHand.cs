using UnityEngine;

namespace Zalmera
{
	//! A cassette: its song plays while it sits in a switched-on cassette player.
	public class CassettesInHand : MonoBehaviour
	{
		public AudioClip music;

		PickController pc;
		AudioController ac;

		void Start ()
		{
			pc = GetComponent<PickController> ();
			pc.OnWasAccepted += HandleWasAccepted;
			pc.OnWasRemoved += HandleWasRemoved;
			ac = SoundManager.Instance.Init (SoundManager.SoundType.Effect, music ? music.name : "no sound", 1f, true, transform, true);
		}

		void HandleWasAccepted (Container con)
		{
			if (con.GetComponent<CassetesSpeakerPlaying> () != null) {
				StartMusic ();
			}
		}

		void HandleWasRemoved (Container con)
		{
			if (con.GetComponent<CassetesSpeakerPlaying> () != null) {
				StopMusic ();
			}
		}

		public void StartMusic ()
		{
			ac.Play ();
		}

		public void StopMusic ()
		{
			ac.Stop ();
		}
	}
}
