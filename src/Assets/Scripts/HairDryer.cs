/*
 * Drives a dragged dryer-like tool. While the PickController reports a drag, it looks for the
 * nearest character head within range and mirrors itself and its spray to face that head. Once the
 * head is within 2 units, it starts the spray particles, the "open" animation and a sound. Moving
 * beyond 2 units, or releasing the mouse, stops all of these again. The active flag keeps the
 * start branch from rerunning on every drag event, and the single AudioController created in Start
 * is shared by the looped and the repeating playback paths.
 */
using UnityEngine;
using System.Collections;

namespace Zalmera {
	
public class HairDryer : MonoBehaviour {
	
	
	private PickController pc;
	private Container foundContainer;
	
	private Transform hair;
	
	
	private bool active;
	public ParticleSystem sprayEffect;
	
	
	public AudioClip soundToPlay;
	private Transform selectedHair;
	public bool LoopTheSound;
	private bool leftSide;
	private AudioController ac;
	public bool flip;
	public bool dontFaceTheCarachter;
	public bool flipOnY;
	private Vector3 scaleOnStart;
	private Animator Anim;
	
	void Start () {
		pc = GetComponent<PickController>();
		Anim = GetComponent<Animator>();
		pc.OnMouseDown += HandleMouseDown;
		pc.OnMouseDrag += HandleMouseDrag;
		pc.OnMouseUp += HandleMouseUp;
		// The controller is created once here and reused by every later Play and Stop; without a
		// clip the name "no sound" is passed instead.
		ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, soundToPlay ? soundToPlay.name : "no sound", 1, true, null, false);
		scaleOnStart = transform.localScale;

	}
	
	void HandleMouseDown ()
	{
		
		// Setting every child renderer to sorting order 999 draws the held tool above the rest of
		// the scene.
		foreach(Renderer r in GetComponentsInChildren<Renderer>()){
			r.sortingOrder = 999;
		}
	}
	
	void HandleMouseDrag (){
		
		// Starts high so the first qualifying character always wins; candidates are filtered by
		// their Hair container position but ranked by distance to the Hat container, which also
		// becomes selectedHair.
		float distance = 99999;
		foreach(CharController cc in GameManager.Instance.allCharacters){
			if(Mathf.Abs(cc.Hair.container.transform.position.x - transform.position.x) < 2){
				if(transform.position.y - cc.Hair.container.transform.position.y < 0.8f || cc.Hair.container.transform.position.y - transform.position.y > 1.5f){
					if(cc.Hair.container.gameObject.activeInHierarchy && Vector2.Distance(cc.Hat.container.transform.position, transform.position) < distance){
						distance = Vector2.Distance(cc.Hat.container.transform.position, transform.position);
						selectedHair = cc.Hat.container.transform;
					}
				}
			}
		}
		// selectedHair is not cleared between drag events, so once a head has been found, the
		// facing and range logic keeps running against it.
		if(selectedHair != null){
			// A target to the right and above gets one pair of scales, any other position the
			// mirrored pair; flip swaps both, and flipOnY also negates the Y scale.
			if(!dontFaceTheCarachter){
				if(selectedHair.position.x - transform.position.x>0){
					if(selectedHair.position.y - transform.position.y > 0){
						
						if(!flipOnY){
							transform.localScale = flip ? new Vector3(1,1,1) : new Vector3(-1,1,1);
							
						}else{
							transform.localScale = flip ? new Vector3(1,-1,1) : new Vector3(-1,-1,1);
						}
						if(sprayEffect != null){
							
							sprayEffect.transform.localScale = flip ? new Vector3(1,1,1) : new Vector3(1,1,-1);
						}
					}else{
						if(sprayEffect != null){
							
							sprayEffect.transform.localScale = flip ? new Vector3(1,1,-1) : new Vector3(1,1,1);
						}
						if(!flipOnY){
							transform.localScale = flip ? new Vector3(-1,1,1) : new Vector3(1,1,1);
							
						}else{
							transform.localScale = flip ? new Vector3(-1,-1,1) : new Vector3(1,-1,1);
						}
							
					}
				}else{
					
						if(sprayEffect != null){
							
							sprayEffect.transform.localScale = flip ? new Vector3(1,1,-1) : new Vector3(1,1,1);
						}
						if(!flipOnY){
							transform.localScale = flip ? new Vector3(-1,1,1) : new Vector3(1,1,1);
							
						}else{
							transform.localScale = flip ? new Vector3(-1,-1,1) : new Vector3(1,-1,1);
						}
						
				}
			}
			
			// A distance of exactly 2 matches neither branch, so the current state is kept.
			if(distance < 2 && !active){
				if(sprayEffect != null){
					hair = selectedHair.GetComponentInParent<CharController>().Hair.container.transform.GetChild(0).transform;
					sprayEffect.Play();
				}
				
				if(Anim != null){
					Anim.Play("open");
				}
				// Non-looping clips are instead restarted by PlaySound every 0.95 s.
				if(LoopTheSound){
					ac.Play();
				}else{
					StartCoroutine(PlaySound());
				}
				
				active = true;
			}else{
				if(distance > 2){
					if(sprayEffect != null){
						sprayEffect.Stop();
					}
					if(Anim != null){
						Anim.Play("close");
					}
					// StopAllCoroutines ends the PlaySound chain before the audio itself is
					// stopped.
					StopAllCoroutines();
					ac.Stop();
					active = false;
				}
				
			}
		}
	}
	
	void HandleMouseUp (){
		if(sprayEffect != null){
			sprayEffect.Stop();
		}
		if(Anim != null){
			Anim.Play("close");
		}
		
		StopAllCoroutines();
		active = false;
		ac.Stop();
	}
	
	
	/// <summary>
	/// Plays the clip, waits 0.95 s, then starts a fresh copy of itself, so it repeats until
	/// StopAllCoroutines in the drag or mouse-up handler ends it.
	/// </summary>
	IEnumerator PlaySound(){
		ac.Play();
		yield return new WaitForSeconds(0.95f);
		StartCoroutine(PlaySound());
	}
}
}
