/*
 * The button toggles the flashlight, inverting every sprite under the button and playing an on or
 * off sound. The sprite bounds measured at Start are saved and put back on every pickup and every
 * toggle.
 */
using UnityEngine;

namespace Zalmera{
public class Flashlight : MonoBehaviour {
    public AudioClip offLight;
    public AudioClip onLight;
    public PickController button;
    private PickController pc;
    public bool isOn;
    private Vector4 bounds;

    void Start () 
    {
        pc = GetComponent<PickController>();
        pc.OnMouseDown += HandleMouseDown;
        button.OnMouseDown += HandleButton;
        pc.RecalculateBounds();
        // These bounds are captured once, before any sprite toggle can change them.
        bounds = pc.spritesBound;
    }

    void HandleMouseDown()
    {
        pc.spritesBound = bounds;
    }
    public void HandleButton(){
        isOn = !isOn;
        // Every child sprite is inverted, so the button's on and off sprites must start in
        // opposite states.
        foreach(SpriteRenderer s in button.GetComponentsInChildren<SpriteRenderer>()){
            s.enabled = !s.enabled;
        }
        if(isOn){
            SoundManager.Instance.Play(SoundManager.SoundType.Effect, onLight ? onLight.name : "no sound",1,false,false,true,0,null,false);
        }
        else{
            SoundManager.Instance.Play(SoundManager.SoundType.Effect, offLight ? offLight.name : "no sound",1,false,false,true,0,null,false);
        }
        HandleMouseDown();
    }
}
}
