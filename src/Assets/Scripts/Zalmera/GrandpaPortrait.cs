/*
 * A click plays a laugh, hides the ghost face, disables the collider and runs the ghost animation.
 * After 5.25 s the sound stops and the ghost hides, and after 20 s the face and collider return.
 */
using UnityEngine;

namespace Zalmera{
public class GrandpaPortrait : MonoBehaviour {

	public Animator ghost;
	public AudioClip laugh;
	public Animator ghostFace;
	PickController pc;
	AudioController ac;
	bool isAnimated;
	void Start(){
		pc = GetComponent<PickController> ();
		pc.OnMouseDown += HandleMouseDown;
		ac = SoundManager.Instance.Init (SoundManager.SoundType.Effect, laugh ? laugh.name : "no sound", 1f,true, transform,true);
	}

	void HandleMouseDown ()
	{
		if (!isAnimated) {
			ac.Play ();
			ghostFace.gameObject.SetActive (false);
			// With the collider off, clicks cannot reach HandleMouseDown until Reset turns it back
			// on.
			pc.GetComponent<BoxCollider2D> ().enabled = false;
			isAnimated = true;	
			ghost.gameObject.SetActive (true);
			ghost.Play ("GhostMoving");
			Invoke ("Reset", 20);
			Invoke ("StopSound", 5.25f);
		}
	}

	void BoolReset(){
	}
	void Reset(){
		pc.GetComponent<BoxCollider2D> ().enabled = true;
		isAnimated = false;
		ghostFace.gameObject.SetActive (true);
		ghostFace.enabled = true;
	}

	void StopSound(){
		ac.Stop ();
		ghost.gameObject.SetActive (false);
	}
}
}
