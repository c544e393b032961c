/*
 * A click toggles the TV. Turning it on flips every child sprite, plays static and the buzzing
 * animation, and after 0.5 s ChannelFinder unmutes the loop for the active channel while AntsOnTv
 * stops the buzz and static. Turning it off stops these, cancels pending invokes here and on the
 * ChannelFinder component, and mutes every loop.
 */
using UnityEngine;

namespace Zalmera{
public class TvSwitch : MonoBehaviour {

	PickController pc;
	public bool isOn = false;
	public AudioClip chemicalLoop;
	AudioController chemical;
	public AudioClip criminalLoop;
	AudioController criminal;
	public AudioClip noChannelLoop;
	AudioController noChannel;
	public Transform Buzzing;
	public AudioClip staticSound;
	public Transform channel;
	public Transform channelFind;
	public AudioClip isOnClip;
	public AudioClip isOffClip;
	public AudioController staticAc;
	// Use this for initialization
	void Start () {

		pc = GetComponent<PickController> ();
		pc.OnMouseDown += HandleMouseDown;


		chemical = SoundManager.Instance.Init (SoundManager.SoundType.Effect,chemicalLoop ? chemicalLoop.name : "no sound" ,1f,true,transform,true);
		criminal = SoundManager.Instance.Init (SoundManager.SoundType.Effect,criminalLoop ? criminalLoop.name : "no sound" ,1f,true, transform,true);
		noChannel = SoundManager.Instance.Init (SoundManager.SoundType.Effect,noChannelLoop ? noChannelLoop.name : "no sound" , 1f,true,transform,true);
		staticAc = SoundManager.Instance.Init (SoundManager.SoundType.Effect, staticSound ? staticSound.name : "no sound", 1f,true, transform,true);

		// The three channel loops start playing right away but muted, so a channel change only
		// flips Mute and never starts a clip.
		chemical.Play ();
		chemical.Mute = true;
		criminal.Play ();
		criminal.Mute = true;
		noChannel.Play ();
		noChannel.Mute = true;
	}

	void HandleMouseDown ()
	{
		isOn = !isOn;
		// Each child sprite is inverted rather than set, so on and off sprites must start in
		// opposite enabled states.
		foreach (SpriteRenderer sr in GetComponentsInChildren<SpriteRenderer> ()) {
			sr.enabled = !sr.enabled;
		}
		if (isOn) {

			MuteSound ();
			staticAc.Play ();
			Buzzing.gameObject.SetActive (true);
			Buzzing.GetComponent<Animator> ().enabled = true;
			Buzzing.GetComponent<Animator> ().Play ("BuzzingTv");
			Invoke ("ChannelFinder", 0.5f);
			Invoke ("AntsOnTv", 0.5f);
			SoundManager.Instance.Play (SoundManager.SoundType.Effect, isOnClip ? isOnClip.name : "no sound", 1f, false, false, true, 0, null, false);
		} else {
			staticAc.Stop ();
			channel.gameObject.SetActive (false);
			Buzzing.GetComponent<Animator> ().enabled = false;
			Buzzing.gameObject.SetActive (false);

			// CancelInvoke with no name cancels every pending invoke on this component, including
			// AntsOnTv and ChannelFinder.
			CancelInvoke ();
			channelFind.GetComponent<ChannelFinder> ().MuteSound ();
			channelFind.GetComponent<ChannelFinder> ().CancelInvoke ();
			SoundManager.Instance.Play (SoundManager.SoundType.Effect, isOffClip ? isOffClip.name : "no sound", 1f, false, false, true, 0, null, false);

			CancelInvoke ("ChannelFinder");
			MuteSound ();
		}
	}

	public void AntsOnTv(){
		Buzzing.GetComponent<Animator> ().enabled = false;
		Buzzing.gameObject.SetActive (false);
		staticAc.Stop ();
	}

	/// <summary>
	/// Child index 0 maps to chemical, 1 to criminal and 2 to noChannel. Later indices overwrite
	/// earlier ones, so if children 0 and 2 are both active, noChannel is the loop heard. With none
	/// active, the loops stay muted.
	/// </summary>
	void ChannelFinder(){

		channel.gameObject.SetActive (true);
		// Every active Animator anywhere under channel plays Channel, and the loop below replays
		// it on the active direct children.
		foreach (Animator anim in channel.GetComponentsInChildren<Animator>()) {

			if (anim.gameObject.activeSelf) {
				anim.Play ("Channel");
			}
		}	
		for (int i = 0; i < channel.childCount; i++) {
			if (channel.GetChild (i).gameObject.activeSelf) {
				channel.GetChild (i).GetComponent<Animator>().Play("Channel");
				if (i == 0) {
					chemical.Mute = false;
					criminal.Mute = true;
					noChannel.Mute = true;
				}
				if (i == 1) {
					chemical.Mute = true;
					criminal.Mute = false;
					noChannel.Mute = true;
				}
				if (i == 2) {
					chemical.Mute =true;
					criminal.Mute = true;
					noChannel.Mute = false;
				}
			}
		}

	}

	/// <summary>
	/// Stops the static and mutes the three loops without stopping them, so they keep running in
	/// the background.
	/// </summary>
	public void MuteSound(){
		staticAc.Stop ();
		chemical.Mute = true;
		criminal.Mute = true;
		noChannel.Mute = true;
	}
}

}
