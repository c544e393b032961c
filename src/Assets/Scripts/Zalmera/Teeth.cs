/*
 * Plays a sound and shrinks the child sprite when the teeth land in a CharMouth container, then
 * hides the sprite and self-destructs 1.5 s later. A click in that window restores the sprite and
 * cancels both steps.
 */
using UnityEngine;
using System.Collections;

namespace Zalmera{
public class Teeth : MonoBehaviour {

	public ParticleSystem ps;
	public AudioClip placingIt;

	PickController pc;
	Container con;
	SpriteRenderer sr;
	void Start(){
		pc = GetComponent<PickController> ();
		pc.OnWasAccepted += HandleAccepted;
		pc.OnMouseDown += HandleDown;
		sr = pc.GetComponentInChildren<SpriteRenderer> ();
	}

	void HandleDown ()
	{
		sr.enabled = true;
		sr.transform.localScale = Vector3.one;
		StopAllCoroutines ();
		CancelInvoke ("DestroyPc");
	}

	void HandleAccepted (Container con)
	{
		if (con.tagName == TagName.CharMouth) {
			SoundManager.Instance.Play (SoundManager.SoundType.Effect, placingIt ? placingIt.name : "no sound", 1f, false, false, true, 0, null, false);

			StartCoroutine (MakingItSmaller ());
		}
	}

	IEnumerator MakingItSmaller ()
	{
		float curr = 0;
		ps.Play ();
		while (curr < 1f) {
			sr.transform.localScale = Vector3.Lerp (Vector3.one, new Vector3 (0.7f, 0.7f, 0.7f), curr);
			// curr steps through 0, 0.3, 0.6 and 0.9, which gives four frames. The last scale is
			// 0.73, so the sprite hides without ever reaching 0.7.
			curr += 0.3f;
			yield return null;
		}
		sr.enabled = false;
		Invoke ("DestroyPc", 1.5f);
	}

	void DestroyPc ()
	{
		pc.SelfDestroy ();
	}
}
}
