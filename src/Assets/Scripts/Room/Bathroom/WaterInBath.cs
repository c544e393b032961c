/*
 * Animates bath water by scaling this object. GettingFull grows the water each frame up to scale
 * 1. It then switches off whichever sink side is on, stops the sink sound, marks the bath full and
 * lets the container accept items. StopFilling halts growth and schedules a drain 200 seconds
 * later. The drain shrinks the water, ejects the held item once below 0.7, clears the full flag
 * and finally closes the container.
 */
using System.Collections;
using UnityEngine;

namespace Zalmera{
public class WaterInBath : MonoBehaviour
{
    public SinkLeftRight sink;
    public Container con; 
    private bool stop;
    public bool bathIsFull { get; set; }
    private bool alreadyCalled;
    void Start()
    {
    }
    public void GettingFull()
    {
        // Clearing the pending drain and any running coroutine first keeps filling and draining
        // from running at the same time.
        CancelInvoke("callDeScalling");
        StopAllCoroutines();
        StartCoroutine(Scaling());
    } 
    public void StopFilling(){
        StopAllCoroutines();
        CancelInvoke("callDeScalling");
        Invoke("callDeScalling",200f);
    }
    IEnumerator Scaling()
    {
        float scale = transform.localScale.x;
        while (scale < 1f)
        {
            // The water grows 0.003 per frame, so going from 0 to 1 takes about 334 frames, and
            // the real time depends on the frame rate.
            scale += 0.003f;
            transform.localScale = new Vector3(scale, scale, scale);
            yield return null;
        }
        if(sink.isOnLeft){
            sink.HandleLeft();
        }
        if(sink.isOnRight){
            sink.HandleRight();
        }
        alreadyCalled = false;
        sink.StopSound();
        bathIsFull = true;
        con.doNotAcceptAnything = false;   
    }

    IEnumerator DeScaling()
    {
        float scale = transform.localScale.x;
        // The loop stops before a step would reach zero, so the scale never turns negative. For
        // example, it ends while still at 0.002.
        while (scale - 0.003f > 0f)
        {
            scale -= 0.003f;
            transform.localScale = new Vector3(scale, scale, scale);
            if(scale < 0.7f)
            {
                if(!con.IsEmpty)
                {
                    con.GetComponentInChildren<PickController>().SetSortingOrderTo(200,"S_PICK");
                    con.Discard(con.GetComponentInChildren<PickController>());
                }
                // alreadyCalled limits the flag clear to once per drain. Scaling resets it when
                // the bath fills again.
                if(!alreadyCalled)
                {
                    bathIsFull = false;
                    alreadyCalled = true;
                }
            }
            yield return null;
        }
        con.doNotAcceptAnything = true;
    }
    void callDeScalling()
    {
        StartCoroutine(DeScaling());
    }
}
}
