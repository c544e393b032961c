/*
 * Tunes a TV when the linked TvSwitch is on. Clicking the knob mutes every channel loop, hides all
 * channel pictures, shows a buzzing animation with static and turns the knob to a random angle.
 * Half a second later it shows one random channel and unmutes that channel's loop. The three loops
 * start in Start and keep playing muted, so changing channels only toggles Mute.
 */
using UnityEngine;

namespace Zalmera{
public class ChannelFinder : MonoBehaviour {
    public AudioClip chemicalLoop;
    public AudioClip criminalLoop;
    public AudioClip noChannelLoop;
    public Transform Buzzing;
    public AudioClip staticSound;
    public Transform[] channels;
    private PickController pc;
    public Transform rotate;
    public TvSwitch canBeRotated;
    public Animator rotateSwitch;
    AudioController chemical;
    AudioController criminal;
    AudioController noChannel;
    AudioController staticAc;

	void Start () 
    {
        pc = GetComponent<PickController>();
        pc.OnMouseDown += HandleMouseDown;
        // Each controller is created looping and attached to this transform. A missing clip passes
        // the name "no sound".
        chemical = SoundManager.Instance.Init(SoundManager.SoundType.Effect, chemicalLoop ? chemicalLoop.name : "no sound",1f, true, transform, true);
        criminal = SoundManager.Instance.Init(SoundManager.SoundType.Effect, criminalLoop ? criminalLoop.name : "no sound",1f, true, transform, true);
        noChannel = SoundManager.Instance.Init(SoundManager.SoundType.Effect, noChannelLoop ? noChannelLoop.name : "no sound", 1f, true, transform, true );
        staticAc = SoundManager.Instance.Init(SoundManager.SoundType.Effect, staticSound ? staticSound.name : "no sound", 1f, true, transform, true);
        chemical.Play();
        chemical.Mute = true;
        criminal.Play();
        criminal.Mute = true;
        noChannel.Play();
        noChannel.Mute = true;
    }
    void HandleMouseDown()
    {
        if(canBeRotated.isOn)
        {
            MuteSound();
            canBeRotated.MuteSound();
            rotateSwitch.Play("Find") ;
            rotate.localEulerAngles = new Vector3(0,0,Random.Range(-20,20));
            for (int i = 0; i < channels.Length; i++)
            {
                channels[i].gameObject.SetActive(false);
            }
            Buzzing.gameObject.SetActive(true);
            Buzzing.GetComponent<Animator>().enabled = true;
            Buzzing.GetComponent<Animator>().Play("BuzzingTV");
            // Also cancels the switch's pending AntsOnTv call and stops its static, so only this
            // knob's static plays.
            canBeRotated.CancelInvoke("AntsOnTv");
            canBeRotated.staticAc.Stop();
            // Cancelling first makes rapid clicks restart the half-second delay instead of
            // queueing several channel picks.
            CancelInvoke("FindingChannels");
            staticAc.Stop();
            staticAc.Play();
            Invoke("FindingChannels",0.5f);

        }
    }
    void FindingChannels(){
        // Only picks 0, 1 and 2 set the audio. A higher pick shows its picture while all loops
        // stay muted from the click.
        int nr = Random.Range(0,channels.Length);
        channels[nr].gameObject.SetActive(true);
        channels[nr].GetComponent<Animator>().Play("Channel");
        staticAc.Stop() ;
        if (nr == 0)
        {
            chemical.Mute = false;
            criminal.Mute = true;
            noChannel.Mute = true;
        }
        if (nr == 1)
        {
            chemical.Mute = true;
            criminal.Mute = false;
            noChannel.Mute = true;
        }
        if (nr == 2)
        {
            chemical.Mute = true;
            criminal.Mute = true;
            noChannel.Mute = false;
        }
        Buzzing.GetComponent<Animator>().enabled = false;
        Buzzing.gameObject.SetActive(false);
    }
    /// <summary>
    /// Stops the static and mutes the three loops without stopping them, so unmuting later resumes
    /// them.
    /// </summary>
    public void MuteSound()
{
    staticAc.Stop();
    chemical.Mute = true;
    criminal.Mute = true;
    noChannel.Mute = true;
}
}
}
