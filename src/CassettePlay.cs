/*
 * Each press toggles a cassette player. Turning it on lets the container accept objects and either
 * starts the held cassette's music or opens the lid. Turning it off blocks the container, resets
 * the speaker, and stops the music or closes the lid.
 */
using UnityEngine;

namespace Zalmera
{
	public class CassettePlay : MonoBehaviour 
	{
		public Animator cassette;
		public Container con;
		public Animator speaker;

		PickController pc;
		public bool isOn;

		// Use this for initialization
		void Start () 
		{
			pc = GetComponent<PickController>();
			pc.OnMouseDown += HandleMouseDown;
		}

		void HandleMouseDown ()
		{
			isOn = !isOn;
			// Each renderer is inverted rather than set, so the on and off sprites must start in
			// opposite states.
			foreach (SpriteRenderer sr in pc.GetComponentsInChildren<SpriteRenderer>()) {
				sr.enabled = !sr.enabled;
			}
			if (isOn) {
				con.doNotAcceptAnything = false;
				if (con.GetComponentInChildren<CassettesInHand> () != null) {
					speaker.Play ("Speaker");
					con.GetComponentInChildren<CassettesInHand> ().StartMusic ();
				} else {
					cassette.Play ("Open");
				}

			} else {
				con.doNotAcceptAnything = true;
				speaker.Play ("Default");
				if (con.GetComponentInChildren<CassettesInHand> () != null) {
					con.GetComponentInChildren<CassettesInHand> ().StopMusic ();
				} else {
					cassette.Play ("Close");
				}
			}
		}
	}
}
