using UnityEngine;
using System.Collections.Generic;

namespace Zalmera{
	public class SoundManager : MonoBehaviour {
		
		public static SoundManager Instance;
	
		/* AUDIOS */
		public AudioClip[] audioVoices;
		public AudioClip[] audioEffs;
		public AudioClip[] audioMusic;
	
		
	
		//lists to hold sounds on their types
	
		List<AudioController> backgrounds = new List<AudioController>();
		List<AudioController> voices = new List<AudioController>();
		List<AudioController> effects = new List<AudioController>();
	
		private AudioController target;

		
		bool _isMute;
	
		public enum SoundType{
			Music,
			Effect,
			Voice,
		}
	
		/// <summary>
		/// Muting only flags existing slots. Playback keeps running, and new slots take the flag in
		/// Init and Play.
		/// </summary>
		public bool Mute{
			get{return _isMute;}
			set{
				_isMute = value;
				if(value)
				StopAll();
				else
				PlayAll();
			}
		}
	
		void Awake () {
		
			Instance = this;
		
		}
	
	
	
	
	
	
	
	
		//the tricky part -> function that goes through the sounds list, and chooses a sound that is NOT playing right now.
		//if there are no sounds IDLE, function creates one and returns it
		AudioController GetSoundObj (List<AudioController> list) {
		
			for (int i = 0; i < list.Count; i++) {
			
				// Init sets Reuse to false, so those slots are never handed out again. Loop is
				// reset so a recycled slot does not inherit looping.
				if (!list[i].IsPlaying && list[i].Reuse == true) {
				
					list[i].Loop = false;
					return list[i];
				}
			}
		
			// No idle slot means the list grows by one GameObject. It has no upper bound.
			GameObject newSlot = new GameObject();
		
			list.Add(newSlot.AddComponent<AudioController>());
		
			return newSlot.GetComponent<AudioController>();
		}

		/// <summary>
		/// Sets up a reserved slot without playing it. The caller starts and stops it, as
		/// ScreenManager does for scene music.
		/// </summary>
		public AudioController Init(SoundType clipType, string clipName, float volume = 1, bool loop = false, Transform parentObj = null, bool makeIt3D = false)
		{
			
			
			// Only "" and a single space are rejected. Any other unknown name still yields a slot.
			if (clipName == string.Empty || clipName == " ") {
				print("No sound name!");
				return null;
			}
			else if(parentObj == null)
			{
				parentObj = transform;
			}
		
			// If no name matches, this freshly constructed clip is what the slot receives.
			AudioClip clip = new AudioClip();
		switch(clipType)
			{
			case SoundType.Voice:
			
				// With duplicate clip names the last match wins.
				foreach(AudioClip I in audioVoices)
				{
					
					if(I.name == clipName)		{clip = I; }
				}
			
				target = GetSoundObj(voices);
				target.name = "v_" + clipName;
				break;
			case SoundType.Music:
			
				foreach(AudioClip I in audioMusic)
				{
					if(I.name == clipName)		{clip = I; }
				}
				target = GetSoundObj(backgrounds);
				target.name = "bg_" + clipName;
				break;
			case SoundType.Effect:
				foreach(AudioClip I in audioEffs)
				{
					if(I.name == clipName)		{clip = I; }
				}
				target = GetSoundObj(effects);
				target.name = "eff_" + clipName;
				break;
			}
		
		
			target.transform.SetParent(parentObj);
			target.transform.localPosition = Vector3.zero;
		
			target.Mute = _isMute;
			target.Volume = volume;
			target.SoundClip = clip;
			target.Loop = loop;
			target.Reuse = false;
			target.MakeIt3D = makeIt3D;
			return target;
		}
		
	
		/// <summary>
		/// Play Sound with the given parameters
		/// </summary>
		/// <param name="clipType">Type of the clip</param>
		/// <param name="clipName">Name of the clip</param>
		/// <param name="volume">Should not be more than 1, unless you take some actions (just so you know)</param>
		/// <param name="fade">Play with 0 volume and fade up? If so, no need to change volume param</param>
		/// <param name="loop">Is clip  looping?</param>
		/// <param name="reuse">Can the slot be used if needed?</param>
		/// <param name="delay">Play after a delay</param>
		/// <param name="parentObj">If you want to place the sound to some specific object, you can give it here</param>
		public AudioController Play(SoundType clipType, string clipName, float volume = 1, bool fade = false, bool loop = false, bool reuse = true, float delay = 0, Transform parentObj = null, bool makeIt3D = false) {
		
		
			if (clipName == string.Empty || clipName == " ") {
				print("No sound name!");
				return null;
			}
			else if(parentObj == null)
			{
				parentObj = transform;
			}
		
			AudioClip clip = new AudioClip();
			switch(clipType)
			{
			case SoundType.Voice:
			
				foreach(AudioClip I in audioVoices)
				{
					
					if(I.name == clipName)		{clip = I; }
				}
			
				target = GetSoundObj(voices);
				target.name = "v_" + clipName;
				break;
			case SoundType.Music:
			
				foreach(AudioClip I in audioMusic)
				{
					if(I.name == clipName)		{clip = I; }
				}
				target = GetSoundObj(backgrounds);
				target.name = "bg_" + clipName;
				break;
			case SoundType.Effect:
				foreach(AudioClip I in audioEffs)
				{
					if(I.name == clipName)		{clip = I; }
				}
				target = GetSoundObj(effects);
				target.name = "eff_" + clipName;
				break;
			default:
			
				print("No sound with the name :");
				break;
			}
		
		
			target.transform.SetParent(parentObj);
			target.transform.localPosition = Vector3.zero;
		
			target.SoundClip = clip;
			target.Loop = loop;
			target.Reuse = reuse;
			target.Mute = _isMute;
			target.Delay = delay;
			target.MakeIt3D = makeIt3D;
		 
			// With fade the slot stays at zero volume and Play is not called here.
			if (fade == false) {
				target.Volume = volume;
				target.Play();
			} else {
				target.Volume = 0;
			
			}
		
		
		
			return target;
		}
	
		/// <summary>
		/// Swaps the clip on an existing controller. If the name is not found, the current clip
		/// stays.
		/// </summary>
		public void Replace (AudioController ac, SoundType clipType, string clipName)
		{
			if (clipName == string.Empty || clipName == " ") {
				print("No sound name!");
				return;
			}
			switch(clipType)
			{
			case SoundType.Voice:
			
				foreach(AudioClip I in audioVoices)
				{
					if(I.name == clipName)		ac.SoundClip = I; 
				}
				break;
			
			case SoundType.Music:
			
				foreach(AudioClip I in audioMusic)
				{
					if(I.name == clipName)		ac.SoundClip = I; 
				}
				break;
			case SoundType.Effect:
				foreach(AudioClip I in audioEffs)
				{
					if(I.name == clipName)		ac.SoundClip = I; 
				}
				break;
			default:
			
				print("No sound with that name");
				break;
			}
		}
	
	
	
	
		/// <summary>
		/// Mutes rather than stops, so clips keep their position and resume audibly in PlayAll.
		/// </summary>
		public void StopAll()
		{
			foreach(var I in backgrounds)
			{
				I.Mute = true;
			}
			foreach(var I in voices)
			{
				I.Mute = true;
			}
			foreach(var I in effects)
			{
				I.Mute = true;
			}
		
			
		}
	
		public void PlayAll()
		{
			foreach(var I in backgrounds)
			{
				I.Mute = false;
			}
			foreach(var I in voices)
			{
				I.Mute = false;
			}
			foreach(var I in effects)
			{
				I.Mute = false;
			}
		
		}
	
	}
}
