/*
 * Controls a sink with two independently clicked taps that share one particle stream and one loop
 * sound. Each click toggles its tap and plays that tap's Rotate animation in both directions. The
 * water and sound stop only when neither tap is on.
 */
using UnityEngine;

namespace Zalmera {
public class SinkOnBoard : MonoBehaviour {
	public PickController sinkLeft;
	public PickController sinkRight;
	public ParticleSystem ps;
	public AudioClip loop;
	private bool isOnLeft;
	private bool isOnRight;
	
	private AudioController ac;
	
	
	
	void Start () {
		sinkLeft.OnMouseDown += HandleLeft;
		sinkRight.OnMouseDown += HandleRight;
		if(loop != null) ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, loop ? loop.name : "no sound", 1, true, transform, true);
		else ac = null;
	}
	
	void HandleLeft (){
		isOnLeft = !isOnLeft;
		// Play runs on every turn-on, and the IsPlaying check stops the second tap from restarting
		// a loop that the first tap already started.
		if(isOnLeft){
			sinkLeft.GetComponent<Animator>().Play("Rotate");
			ps.Play();
			if(ac != null && !ac.IsPlaying) ac.Play();
		}else{
			sinkLeft.GetComponent<Animator>().Play("Rotate");
			if(!isOnRight) {
				ps.Stop();
				if(ac != null && ac.IsPlaying) ac.Stop();
			}
		}
		
	}
	
	void HandleRight (){
		isOnRight = !isOnRight;
		if(isOnRight){
			sinkRight.GetComponent<Animator>().Play("Rotate");
			ps.Play();
			if(ac != null && !ac.IsPlaying) ac.Play();
		}else{
			sinkRight.GetComponent<Animator>().Play("Rotate");
			if(!isOnLeft){
				ps.Stop();
				if(ac != null && ac.IsPlaying) ac.Stop();
			}
		}
	}
}
}
