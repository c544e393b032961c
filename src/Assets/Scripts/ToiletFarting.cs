/*
 * While its container holds an object, plays one of two sounds at random intervals; removing the
 * object cancels the pending sound.
 */
using UnityEngine;

namespace Zalmera {
public class ToiletFarting : MonoBehaviour {
	
	public AudioClip fart1;
	public AudioClip fart2;
	private Container con;
	private AudioController ac1;
	private AudioController ac2;
	
	void Start () {
		con = GetComponent<Container>();
		ac1 = SoundManager.Instance.Init(SoundManager.SoundType.Effect, fart1 ? fart1.name : "no sound", 1, false, transform.parent, true);
		ac2 = SoundManager.Instance.Init(SoundManager.SoundType.Effect, fart2 ? fart2.name : "no sound", 1, false, transform.parent, true);
		con.OnReceivedObject += HandleReceived;
		con.OnRemovedObject += HandleRemoved;
	}
	
	void HandleReceived (PickController pc){
		CancelInvoke("FartingSound");
		// The int Random.Range excludes the max, giving 7 to 10 whole seconds; cancelling first
		// keeps only one chain pending.
		Invoke("FartingSound", Random.Range(7,11));
	}
	
	void HandleRemoved (PickController pc){
		CancelInvoke("FartingSound");
	}
	
	void FartingSound(){
		// Values 51 to 99 pick the first clip, 49 out of 100; values 0 to 50 pick the second.
		if(Random.Range(0,100)>50){
			ac1.Play();
		}else{
			ac2.Play();
		}
		Invoke("FartingSound", Random.Range(7,11));
	}
}
}
