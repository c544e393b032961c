/*
 * While dragged within one unit of any character's mouth, the toothbrush locks its height just
 * below that mouth and clamps its x to a range around it. It also takes the configured rotation
 * and plays an optional loop. Away from a mouth, it resets its rotation and stops the loop, and
 * releasing the mouse stops the loop too.
 */
using UnityEngine;

namespace Zalmera{
public class ToothBrush : MonoBehaviour
{
    public Vector2 offset;
    public Vector3 rotation;
    public AudioClip loop;
    private PickController pc;
    private Container currmouth;
    private AudioController ac;
    void Start()
    {
        pc = GetComponent<PickController>();
        pc.OnMouseDrag += HandleDrag;
        pc.OnMouseUp += HandleMouseUp;
        if(loop != null)
        {
            // The loop controller is created once here. Later drags only call Play or Stop on it,
            // and it stays null when no clip is assigned.
            ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, loop ? loop.name : "no sound",1f, true, transform, true);
        }
        
    }

    void HandleMouseUp()
    {
        if(ac != null)
        {
            ac.Stop();
        }
    }

    void HandleDrag()
    {
        // The mouth is reset on every drag event. If several mouths are within one unit, the last
        // one found in allCharacters wins.
        currmouth = null;
        foreach(CharController c in GameManager.Instance.allCharacters)
        {
            if(Vector2.Distance(transform.position, c.Mouth.container.transform.position) < 1)
            {
                currmouth = c.Mouth.container;
            }
        }
        if(currmouth != null)
        {
            if(ac != null && !ac.IsPlaying)
            {
               ac.Play();
            }
            transform.localEulerAngles = rotation;
            // offset holds a minimum and a maximum, not a point. With the mouth at x 2 and offset
            // (-0.3, 0.3), x is kept in 1.7..2.3, and y is pinned 0.1 below the mouth.
            transform.position = new Vector3(Mathf.Clamp( transform.position.x,currmouth.transform.position.x + offset.x ,currmouth.transform.position.x + offset.y),currmouth.transform.position.y-0.1f,transform.position.z);
        }
        else
        {
            if(ac != null && ac.IsPlaying)
            {
                ac.Stop();
            }
            transform.localEulerAngles = new Vector3(0f,0f,0f);
        }
    }
}
}
