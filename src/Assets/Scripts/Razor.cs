/*
 * Turns a dragged razor sideways while it is near a visible character mouth and runs a looping
 * sound during that time. Away from every mouth, the sound stops and the razor returns to no
 * rotation. Releasing the mouse stops the sound.
 */
using UnityEngine;

namespace Zalmera {
public class Razor : MonoBehaviour {
	
	public AudioClip loop;
	private PickController pc;
	private AudioController ac;
	
	
	void Start () {
		pc = GetComponent<PickController>();
		// No clip leaves ac null, which every later use checks.
		if(loop!=null) ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, loop ? loop.name : "no sound", 1, true, transform, true);
		else ac = null;
		pc.OnMouseDrag += HandleDrag;
		pc.OnMouseUp += HandleMouseUp;
	}
	
	void HandleMouseUp(){
		if(ac != null && ac.IsPlaying) ac.Stop();
	}
	void HandleDrag(){
		
		Container cont = null;
		// A mouth counts when it is under 1 unit away in x and under 0.5 in y and is active; if
		// several match, the last one in allCharacters wins.
		foreach(CharController cc in GameManager.Instance.allCharacters){
			if(Mathf.Abs(cc.Mouth.container.transform.position.x - transform.position.x) <1){
				if(Mathf.Abs(cc.Mouth.container.transform.position.y - transform.position.y) <0.5f && cc.Mouth.container.gameObject.activeInHierarchy){
					cont = cc.Mouth.container;
				}
			}
		}
		
		if(cont != null){
			if(ac != null && !ac.IsPlaying) ac.Play();
			// A razor right of the mouth gets 90 degrees; one to the left or level with it gets
			// -90.
			if(transform.position.x > cont.transform.position.x){
				pc.transform.localEulerAngles = new Vector3(0,0,90);	
			}else{
				pc.transform.localEulerAngles = new Vector3(0,0,-90);	
			}
		}else{
			if(ac != null && ac.IsPlaying) ac.Stop();
			pc.transform.localEulerAngles = new Vector3(0,0,0);	
		}
	}
	
	
}
}
