/*
 * Starts foam in a full bathtub when the shampoo is dragged over the tub water. It plays the
 * FoamOn animation and a bubble sound, repeats the sound a few times, and schedules FoamOff after
 * a random delay of two to three minutes.
 */
using UnityEngine;

namespace Zalmera {
public class Shampoo : MonoBehaviour {
	public AudioClip bubbles;
	public WaterInBath wib;
	private PickController pc;
	private bool isOn;

	private bool alreadyCalled;
	private AudioController ac;
	private int foamSoundsLeft;
	
	void Start () {
		pc = GetComponent<PickController>();
		pc.OnMouseDragCollHit += HandleCollHit;
		pc.OnMouseDragNoCollHit += HandleNoColl;
		if(bubbles != null) ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, bubbles ? bubbles.name : "no sound", 1, false, transform, true);
		else ac = null;
		foamSoundsLeft = 5;
	}
	
	void HandleCollHit (Container con){
		if(con.tagName == TagName.TubWater){
			// Over tub water with the bath not full, isOn keeps its previous value.
			if(wib.bathIsFull){
				isOn = true;
			}
		}else{
			isOn = false;
		}
		
		if(isOn && !alreadyCalled){
			if(ac != null && !ac.IsPlaying) ac.Play();
			wib.GetComponent<Animator>().Play("FoamOn");
			alreadyCalled = true;
			foamSoundsLeft = 5;
			CancelInvoke("SoundFoam");
			// SoundFoam plays at 0.3 s and then every 4.7 s while foamSoundsLeft lasts: at 0.3,
			// 5.0, 9.7, 14.4 and 19.1 s for the count of 5.
			Invoke("SoundFoam", 0.3f);
			CancelInvoke("FoamDisable");
			// The int overload of Random.Range excludes the max, so the delay is 120 to 179 whole
			// seconds; cancelling first keeps only one FoamOff pending.
			Invoke("FoamDisable", UnityEngine.Random.Range(120,180));
		}
	}
	
	void SoundFoam(){
		if(foamSoundsLeft > 0){
			if(ac != null) ac.Play();
			foamSoundsLeft--;
			Invoke("SoundFoam", 4.7f);
		}
	}
	
	void FoamDisable(){
		wib.GetComponent<Animator>().Play("FoamOff");
		alreadyCalled = false;
		if(ac != null && ac.IsPlaying) ac.Stop();
	}
	
	void HandleNoColl (){
		alreadyCalled = false;
		isOn = false;
	}
}
}
