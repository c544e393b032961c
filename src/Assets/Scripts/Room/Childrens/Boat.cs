/*
 * Each click on the boat plays its sound effect attached to this transform. An unassigned clip
 * passes the name "no sound".
 */
using UnityEngine;

namespace Zalmera{
public class Boat : MonoBehaviour
{
    public AudioClip boat;
    private AudioController ac;
    private PickController pc;
    void Start()
    {
        pc = GetComponent<PickController>();
        pc.OnMouseDown += HandleMouseDown;
    }

    void HandleMouseDown()
    {
        SoundManager.Instance.Play(SoundManager.SoundType.Effect, boat ? boat.name : "no sound",1,false,false,true,0,transform,true);
    }
}
}
