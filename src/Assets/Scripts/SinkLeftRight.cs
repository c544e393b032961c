/*
 * Runs a bath filled by two taps, each clicked on its own. A click toggles that tap, plays a click
 * sound and flips the enabled state of every sprite under it. Water flows, the bath fills and a
 * loop sound plays while at least one tap is on; all of these stop only once both taps are off.
 * While WaterInBath reports bathIsFull, clicks on either tap are ignored.
 */
using UnityEngine;

namespace Zalmera {
public class SinkLeftRight : MonoBehaviour {
	
	
	
	public AudioClip sinkClip;
	
	
		
	public PickController sinkLeft;
	public PickController sinkRight;
	public ParticleSystem ps;
	public Transform waterInBath;
	
	
	public AudioClip loop;
	public bool isOnLeft;
	public bool isOnRight;
	
	public AudioController ac;
	/// <summary>
	/// Set to true when either tap starts the flow, and to false once both taps are off.
	/// </summary>
	public bool isFlowing{get; set;}
		
	
	void Start () {
		sinkLeft.OnMouseDown += HandleLeft;
		sinkRight.OnMouseDown += HandleRight;
		if(loop != null) ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, loop ? loop.name : "no sound", 1, true, transform, true);
		else ac = null;

	}
	
	public void HandleLeft ()
	{
		if(!waterInBath.GetComponent<WaterInBath>().bathIsFull ){
			isOnLeft = !isOnLeft;
			SoundManager.Instance.Play(SoundManager.SoundType.Effect, sinkClip ? sinkClip.name : "no sound", 1, false, false, true, 0, transform, true);
			// Toggling each sprite swaps the on and off images, so those images must start in
			// opposite enabled states.
			foreach(SpriteRenderer s in sinkLeft.GetComponentsInChildren<SpriteRenderer>()){
				s.enabled = !s.enabled;
			}
			// Turning this tap off while the other tap is still on matches neither branch, so the
			// flow and the filling continue.
			if(isOnLeft){
				ps.Play();
				isFlowing = true;
				waterInBath.GetComponent<WaterInBath>().GettingFull();
				if(ac != null && !ac.IsPlaying) ac.Play();
				
			}else if(!isOnLeft && !isOnRight){
				waterInBath.GetComponent<WaterInBath>().StopFilling();
				ps.Stop();
				isFlowing = false;
				if(ac != null && ac.IsPlaying) ac.Stop();
			}
		}
	}
	
	public void HandleRight ()
	{
		if(!waterInBath.GetComponent<WaterInBath>().bathIsFull){
			isOnRight = !isOnRight;
			SoundManager.Instance.Play(SoundManager.SoundType.Effect, sinkClip ? sinkClip.name : "no sound", 1, false, false, true, 0, transform, true);
			foreach(SpriteRenderer s in sinkRight.GetComponentsInChildren<SpriteRenderer>()){
				s.enabled = !s.enabled;
			}
			if(isOnRight && !waterInBath.GetComponent<WaterInBath>().bathIsFull){
				ps.Play();
				isFlowing = true;
				waterInBath.GetComponent<WaterInBath>().GettingFull();
				if(ac != null && !ac.IsPlaying) ac.Play();
			}else if(!isOnRight && !isOnLeft){
				ps.Stop();
				isFlowing = false;
				waterInBath.GetComponent<WaterInBath>().StopFilling();
				if(ac != null && ac.IsPlaying) ac.Stop();
			}	
		}
	}
	
	/// <summary>
	/// Stops only the loop sound, leaving the tap states, particles and filling untouched.
	/// </summary>
	public void StopSound(){
		if(ac != null) ac.Stop();
	}
}
}
