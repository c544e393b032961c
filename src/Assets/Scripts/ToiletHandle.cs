/*
 * Each click on the handle plays its Handle animation and a one-shot flush sound.
 */
using UnityEngine;

namespace Zalmera {
public class ToiletHandle : MonoBehaviour {
	
	public AudioClip toiletFlush;
	private PickController pc;
	
	void Start () {
		pc = GetComponent<PickController>();
		pc.OnMouseDown += HandleMouseDown;
	}
	
	void HandleMouseDown (){
		pc.GetComponent<Animator>().Play("Handle");	
		SoundManager.Instance.Play(SoundManager.SoundType.Effect, toiletFlush ? toiletFlush.name : "no sound", 1, false, false, true, 0, transform, true);
	}
	
}
}
