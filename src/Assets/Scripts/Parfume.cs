/*
 * Makes a held perfume bottle spray while it is dragged over a character's mask or mouth. After a
 * 0.2 s delay, it runs bursts of two puffs, each 0.2 s long and 0.2 s apart, followed by a 1.5 s
 * pause. This repeats until the bottle leaves the target or is released.
 */
using UnityEngine;

namespace Zalmera {
public class Parfume : MonoBehaviour {
	
	
	public AudioClip soundPerfume;
	
	
	public ParticleSystem ps;
	
	
	public SpriteRenderer inHand;
	public SpriteRenderer onShelf;
	
	private PickController pc;
	/// <summary>
	/// Counts puffs left in the current burst; it is reset to 2 when a burst ends or the spray is
	/// cancelled by leaving the target.
	/// </summary>
	private int puffsLeft;
	private bool isOver;
	private bool alreadyCalled;
	
	void Start () {
		
		pc = GetComponent<PickController>();
		puffsLeft = 2;
		pc.OnMouseDown += HandleMouseDown;
		pc.OnMouseDragCollHit += HandleDragCollHit;
		pc.OnMouseDragNoCollHit += HandleNoCollHit;
		pc.OnMouseUp += HandleMouseUp;
	}
	
	void HandleDragCollHit (Container con){
		if(con.tagName==TagName.CharMask || con.tagName==TagName.CharMouth) isOver = true;
		// alreadyCalled keeps repeated drag events from scheduling extra cycles.
		if(isOver && !alreadyCalled) {
			alreadyCalled = true;
			Invoke("ParticleSystemOn", 0.2f);
			
		}
	}
	
	void ParticleSystemOn(){
		ps.Play();
		
		SoundManager.Instance.Play(SoundManager.SoundType.Effect, soundPerfume ? soundPerfume.name : "no sound", 1, false, false, true, 0, null, false);
		Invoke("ParticleSystemOff", 0.2f);
	
	}
	
	void ParticleSystemOff(){
		ps.Stop();
		// Trace: 2 becomes 1, so the next puff comes in 0.2 s; 1 becomes 0, the counter is reset
		// to 2, and the next puff comes after 1.5 s.
		puffsLeft--;
		if(puffsLeft>0){
			Invoke("ParticleSystemOn", 0.2f);
		}else{
			puffsLeft= 2;
			Invoke("ParticleSystemOn", 1.5f);
		}
	}
	
	
	void HandleNoCollHit(){
		alreadyCalled = false;
		puffsLeft = 2;
		isOver = false;
		ps.Stop();
		// CancelInvoke with no name drops both pending ParticleSystemOn and ParticleSystemOff
		// calls, ending the cycle.
		CancelInvoke();
		
	}
	
	void HandleMouseDown (){
		
			inHand.enabled=true;
			onShelf.enabled = false;
	
	}
	
	void HandleMouseUp (){
		
			inHand.enabled=false;
			onShelf.enabled = true;
			ps.Stop();
			alreadyCalled = false;
			CancelInvoke();	
	
	}
}
}
