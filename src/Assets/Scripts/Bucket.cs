/*
 * Tracks a bucket's water level and dye colours. Fill runs a per-frame coroutine that raises the
 * water sprite until it reaches its top, then marks the bucket full, opens the pour socket and
 * turns off the tap if it is on. Taking the bucket off a water socket stops filling. Emptying
 * counts down pours and resets water, colours and full state only once the count runs out.
 */
using UnityEngine;
using System.Collections;

namespace Zalmera
{
	public class Bucket : MonoBehaviour
	{
		public Tap tap;
		public bool isFull;
		public bool isGreen{ get; set;}
		public bool isBlue{ get; set;}
		public Transform growThis;
		public Animator colorGreen;
		public Animator colorBlue;
		public Container canPour;
		public int times;

		PickController pc;
		Vector3 defaultWaterPosition;
		Vector3 defaultWaterScale;

		void Start()
		{
			pc = GetComponent<PickController> ();
			pc.OnWasRemoved += HandleRemoved;

			defaultWaterPosition = growThis.localPosition;
			defaultWaterScale = growThis.localScale;

			// Zero from the inspector is replaced by two.
			if (times == 0) {
				times = 2;
			}
			isFull = false;
		}

		public void Emptying()
		{	
			// With times 2, the first two calls drop it to 1 and then 0, and only the third call
			// resets the bucket.
			if (times < 1) {
				times = 2;
				growThis.localPosition = defaultWaterPosition;
				growThis.localScale = defaultWaterScale;
				isFull = false;
				isGreen = false;
				isBlue = false;
				DecoloringGreen ();
				colorGreen.transform.localScale = new Vector3 (0.01f, 0.01f, 0.01f);
				DecoloringBlue ();
				colorBlue.transform.localScale = new Vector3 (0.01f, 0.01f, 0.01f);
			}
			else {
				times--;
			}
		}

		void HandleRemoved (Container con)
		{
			if (con.tagName == TagName.WaterSocket)
			{
				StopFilling();
			}
		}

		public void Fill()
		{
			StartCoroutine (filling ());
		}

		public void StopFilling()
		{
			StopAllCoroutines ();
		}

		IEnumerator filling()
		{
			// The 0.01 scale that Emptying sets marks a hidden colour layer, so filling restores
			// it to full size.
			if (colorGreen.transform.localScale.x == 0.01f) {
				colorGreen.transform.localScale = Vector3.one;
			}
			if (colorBlue.transform.localScale.x == 0.01f) {
				colorBlue.transform.localScale = Vector3.one;
			}
			// Water rises 0.01 per frame until its local y reaches -0.05, and it widens by 0.003
			// per frame only while its x scale is below 1.
			while (growThis.localPosition.y < -0.05f) {
				growThis.localPosition += new Vector3 (0, 0.01f, 0);
				if(growThis.localScale.x < 1f)
				{
					growThis.localScale += new Vector3 (0.003f, 0, 0);
				}
				yield return null;
			}
			isFull = true;
			activatingSocket ();
			if (isFull && tap.isOn) {
				tap.HandleMouseDown ();
			}

		}

		public void ColorGreen()
		{
			colorGreen.Play ("Coloring");
			isGreen = true;
		}

		public void ColorBlue()
		{
			colorBlue.Play ("Coloring");
			isBlue = true;
		}

		public void DecoloringBlue()
		{
			colorBlue.Play ("Decoloring");
			isBlue = false;
		}

		public void DecoloringGreen()
		{
			colorGreen.Play ("Decoloring");
			isGreen = false;
		}

		public void activatingSocket()
		{
			canPour.doNotAcceptAnything = false;
		}

	}
}
