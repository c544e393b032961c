using UnityEngine;

namespace Zalmera {
public class DoorBath : MonoBehaviour {
	//! the door is open
	public bool isOn;
	//! the door is unlocked (KeyOnDoor)
	public bool isOpened;
	public AudioClip openSound;
	public AudioClip closeSound;
	private PickController pc;
	
	void Start () {
		pc = GetComponent<PickController>();
		pc.OnMouseDown += HandleMouseDown;
	}
	
	void HandleMouseDown (){
		if(!isOpened) return;
		isOn = !isOn;
		if(isOn){
			GetComponent<Animator>().Play("Open");
			SoundManager.Instance.Play(SoundManager.SoundType.Effect, openSound ? openSound.name : "no sound");
		}else{
			GetComponent<Animator>().Play("Close");
			SoundManager.Instance.Play(SoundManager.SoundType.Effect, closeSound ? closeSound.name : "no sound");
		}
	}
}
}
