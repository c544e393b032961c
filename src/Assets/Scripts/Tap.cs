using UnityEngine;

namespace Zalmera
{
	public class Tap : MonoBehaviour
	{
		public Container waterSocket;
		public ParticleSystem ps;
		public AudioClip loop;
		public bool isOn;

		PickController pc;
		AudioController ac;

		void Start()
		{
			pc = GetComponent<PickController> ();
			pc.OnMouseDown += HandleMouseDown;
			waterSocket.OnReceivedObject += HandleReceived;

			ac = SoundManager.Instance.Init (SoundManager.SoundType.Effect, loop ? loop.name : "no sound", 1, true, transform, true);
		}

		public void HandleMouseDown()
		{
			isOn = !isOn;
			foreach (var item in GetComponentsInChildren<SpriteRenderer>()) {
				item.enabled = !item.enabled;
			}

			Bucket bucket = waterSocket.GetComponentInChildren<Bucket> ();
			if (isOn) {
				ps.Play ();
				ac.Play ();
				if (bucket != null) {
					bucket.Fill ();
				}
			}
			else {
				ps.Stop ();
				ac.Stop ();
				if (bucket != null) {
					bucket.StopFilling ();
				}
			}
		}

		void HandleReceived (PickController pick)
		{
			if (isOn && pick.GetComponent<Bucket> () != null) {
				pick.GetComponent<Bucket> ().Fill ();
			}
		}
	}
}
