/*
 * Starts both note particle systems and the speaker's "Speaker" animation when this
 * Cassettes-tagged Container receives an object. Removal stops them and returns the speaker to
 * "Default". The received object's collider is re-enabled.
 */
using UnityEngine;

namespace Zalmera
{
	public class CassetesSpeakerPlaying : MonoBehaviour 
	{
		public ParticleSystem note_1;
		public ParticleSystem note_2;
		public CassettePlay cs;
		public Animator speakers;
		Container con;

		void Start ()
		{
			con = GetComponent<Container>();
			con.OnReceivedObject += HandleReceivedObject;
			con.OnRemovedObject += HandleRemovedObject;
		}

		void HandleReceivedObject (PickController pc)
		{
			if (con.tagName == TagName.Cassettes) {
				pc.GetComponent<BoxCollider2D> ().enabled = true;
				note_1.Play ();
				note_2.Play ();
				speakers.Play ("Speaker");
			}
		}

		void HandleRemovedObject (PickController pc)
		{
			if (con.tagName == TagName.Cassettes) {
				note_1.Stop ();
				note_2.Stop ();
				speakers.Play ("Default");
			}
		}
	}
}
