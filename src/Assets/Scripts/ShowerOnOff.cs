/*
 * Toggles a shower on each click, switching the animator between On and Off and starting or
 * stopping a looping sound to match. The particle spray is controlled only through the two public
 * methods.
 */
using UnityEngine;

namespace Zalmera {
public class ShowerOnOff : MonoBehaviour {
	public AudioClip loop;
	public ParticleSystem ps;
	public bool isOn;
	private PickController pc;
	private AudioController ac;
	
	void Start () {

		pc = GetComponent<PickController>();
		pc.OnMouseDown += HandleMouseDown;
		if(loop != null) ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, loop ? loop.name : "no sound", 1, true, transform, true);
		else ac = null;
	}
	
	void HandleMouseDown (){
		isOn = !isOn;
		if(isOn){
			GetComponent<Animator>().Play("On");
			// The IsPlaying check keeps a loop that is already running from being restarted.
			if(ac != null && !ac.IsPlaying) ac.Play();
		}else{
			GetComponent<Animator>().Play("Off");
			if(ac != null && ac.IsPlaying) ac.Stop();
		}
		
	}
	
	
	public void StopParticleSystem(){
		ps.Stop();
	}
	public void StartParticleSystem(){
		ps.Play();
	}
}
}
