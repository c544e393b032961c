/*
 * Reacts to a character entering or leaving the Container con, which must be assigned before
 * Start. Start creates one sound controller per character type, parented to this object's parent.
 * On receive it plays that type's sound unless it is already playing, stops eye blinking and
 * listens for visibility. After 0.1 s it also turns off the feet and outfit colliders and the feet
 * item's pick. On removal it restores these, stops every sound and clears currentCharacter.
 */
using UnityEngine;

namespace Zalmera
{
	public class HandleSleepingCharacter : MonoBehaviour
	{
        public AudioClip dadSound;
        public AudioClip momSound;
        public AudioClip kidSound;
		public Container con;
		Transform character;
		CharController currentCharacter;
        AudioController acDad;
        AudioController acMom;
        AudioController acKid;

		void Start ()
		{
			con.OnReceivedObject += HandleRecievedObject;
			con.OnRemovedObject += HandleRemovedObject;
            acDad = SoundManager.Instance.Init(SoundManager.SoundType.Effect, dadSound ? dadSound.name : "No audio", 1
                , false, transform.parent, true);
            acMom = SoundManager.Instance.Init(SoundManager.SoundType.Effect, momSound ? momSound.name : "No audio", 1
                , false, transform.parent, true);
            acKid = SoundManager.Instance.Init(SoundManager.SoundType.Effect, kidSound ? kidSound.name : "No audio", 1
                , false, transform.parent, true);
		}
		
		void HandleRecievedObject (PickController pc)
		{
			// The character is taken from the container's first child, not from pc, so the
			// container must have at least one child here.
			currentCharacter = con.transform.GetChild(0).GetComponent<CharController>();
			if ( currentCharacter.CharType == CharController.CharacterType.DAD ) {
                if (!acDad.IsPlaying)
                {
                    acDad.Play();
                }
            }
            else if (currentCharacter.CharType == CharController.CharacterType.BOY ||
                currentCharacter.CharType == CharController.CharacterType.GIRL)
            {
                if (!acKid.IsPlaying)
                {
                    acKid.Play();
                }
            }
            else if (currentCharacter.CharType == CharController.CharacterType.MOM)
            {
                if (!acMom.IsPlaying)
                {
                    acMom.Play();
                }
            }
			pc.GetComponentInChildren<EyeBlinking>().OnDisable();
			currentCharacter.visibilityObject.GetComponent<Visibiliti>().OnVisibility += HandleVisibility;

			// Both delayed steps check currentCharacter first, so if the character is removed
			// within 0.1 s they change nothing.
			Invoke("DisableFeetBoxCollider", 0.1f);
            Invoke("DisableOutfitBoxCollider", 0.1f);
		}

		void HandleRemovedObject (PickController pc)
		{
			// Blinking is re-enabled on pc even when currentCharacter is already null.
			pc.GetComponentInChildren<EyeBlinking>().OnEnable();

			if ( currentCharacter != null ) {
				currentCharacter.visibilityObject.GetComponent<Visibiliti>().OnVisibility -= HandleVisibility;
				currentCharacter.Feet.container.GetComponent<BoxCollider2D>().enabled = true;
				if ( !currentCharacter.Feet.container.IsEmpty ) {
					currentCharacter.Feet.container.GetComponentInChildren<PickController>().EnablePick();
				}
				currentCharacter.Outfit.container.GetComponent<BoxCollider2D>().enabled = true;
                StopAudio();
                currentCharacter = null;
			}
		}

		void DisableFeetBoxCollider ()
		{
			if ( currentCharacter != null ) {
				currentCharacter.Feet.container.GetComponent<BoxCollider2D>().enabled = false;
				if ( !currentCharacter.Feet.container.IsEmpty ) {
					currentCharacter.Feet.container.GetComponentInChildren<PickController>().DisablePick();
				}
			}
		}

        void DisableOutfitBoxCollider()
        {
            if (currentCharacter != null) {
                currentCharacter.Outfit.container.GetComponent<BoxCollider2D>().enabled = false;
            }
        }

		/// <summary>
		/// Runs on visibility changes while a character is in the container; becoming visible stops
		/// blinking again.
		/// </summary>
		void HandleVisibility (bool visible)
		{
			if (visible) {
				currentCharacter.GetComponentInChildren<EyeBlinking>().OnDisable();
			}
		}

        void StopAudio()
        {
            acDad.Stop();
            acMom.Stop();
            acKid.Stop();
        }
	}
}
