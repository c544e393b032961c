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
        Vector3 startScale = transform.localScale;
        float count = startScale.x;
        while (count < 1f)
        {
            count += 0.003f;
            transform.localScale = new Vector3(count, count, count);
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
        Vector3 startScale = transform.localScale;
        float count = startScale.x;
        while (count - 0.003f > 0f)
        {
            count -= 0.003f;
            transform.localScale = new Vector3(count, count, count);
            if(count < 0.7f)
            {
                if(!con.IsEmpty)
                {
                    con.GetComponentInChildren<PickController>().SetSortingOrderTo(200,"S_PICK");
                    con.Discard(con.GetComponentInChildren<PickController>());
                }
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
