/*
 * Opens and closes a toilet door on click. Opening activates the toilet container. Closing is
 * allowed only while that container is empty, and it deactivates the container again.
 */
using UnityEngine;

namespace Zalmera {
public class ToiletOccupied : MonoBehaviour {
	
	public AudioClip open;
	public AudioClip close;
	
	
	public Container toilet;
	private PickController pc;
	public bool isOpen;
	
	void Start () {
		pc = GetComponent<PickController>();
		pc.OnMouseDown += HandleMouse;
	}
	
	void HandleMouse (){
		if(!isOpen){
			toilet.gameObject.SetActive(true);
			pc.GetComponent<Animator>().Play("Open");
			isOpen = true;
			SoundManager.Instance.Play(SoundManager.SoundType.Effect, open ? open.name : "no sound", 1, false, false, true, 0, null, false);
		}else{
			// A click while the toilet holds something is ignored, so the door stays open.
			if(toilet.IsEmpty){
				isOpen = false;
				pc.GetComponent<Animator>().Play("Close");
				toilet.gameObject.SetActive(false);
				SoundManager.Instance.Play(SoundManager.SoundType.Effect, close ? close.name : "no sound", 1, false, false, true, 0, null, false);
			}
		}
	}
}
}
