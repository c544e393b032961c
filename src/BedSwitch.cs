/*
 * Each press of the PickController toggles the bed open or closed, playing the Animator state
 * "Open" or "Close" with the sound. Opening shows the two sitting containers. Characters dropped
 * into the bed container are shifted by their size class.
 */
using UnityEngine;

namespace Zalmera
{
	public class BedSwitch : MonoBehaviour 
	{
		public Container bed;
		public Container blanket;
		public Container pillows1;
		public Container pillows2;
		public Container sitting1;
		public Container sitting2;
		public AudioClip openclose;
		PickController pc;

		bool isOn;

		void Start ()
		{
			pc = GetComponent<PickController>();
			bed.OnReceivedObject += HandleReceivedObject;
			pc.OnMouseDown += HandleMouseDown;
		}

		void HandleMouseDown ()
		{
			if (isOn) {
				// While open, a press does nothing unless all six linked containers are empty, so
				// the bed cannot close with anything on it.
				if (bed.IsEmpty && blanket.IsEmpty && pillows1.IsEmpty && pillows2.IsEmpty && sitting1.IsEmpty && sitting2.IsEmpty) {
					isOn = false;
					SoundManager.Instance.Play (SoundManager.SoundType.Effect, openclose? openclose.name : "no sound", 1.0f, false, false, true);
					pc.GetComponent<Animator> ().Play ("Close");
					sitting1.gameObject.SetActive(false);
					sitting2.gameObject.SetActive(false);
				}
			} else {
				isOn = true;
				pc.GetComponent<Animator> ().Play ("Open");
				sitting1.gameObject.SetActive(true);
				sitting2.gameObject.SetActive(true);
				SoundManager.Instance.Play (SoundManager.SoundType.Effect, openclose? openclose.name : "no sound", 1.0f, false, false, true);
			}
		}

		void HandleReceivedObject (PickController pc)
		{
			// Teens are placed at local x -0.5 and children at -0.7. Other types keep the position
			// the container gave them. The received object is expected to carry a CharController.
			if(pc.GetComponent<CharController>().CharType == CharController.CharacterType.TEENBOY ||
				pc.GetComponent<CharController>().CharType == CharController.CharacterType.TEENGIRL)
			{
				pc.transform.localPosition = new Vector3(-0.5f,0,0);
			}
			else if(pc.GetComponent<CharController>().CharType == CharController.CharacterType.GIRL ||
				pc.GetComponent<CharController>().CharType == CharController.CharacterType.BOY)
			{
				pc.transform.localPosition = new Vector3(-0.7f,0,0);
			}
		}
	}
}
