/*
 * Plays the Blinking animation every 4 or 5 whole seconds until stopped. Each play schedules the
 * next one.
 */
using UnityEngine;

namespace Zalmera{
public class BinocularBlinking : MonoBehaviour
{
    private Animator blinking;
	void Start ()
    {
        blinking = GetComponent<Animator>();
	}
	public void StartBlinking ()
    {
        // Cancelling first keeps a repeated start from running two schedules.
        StopBlinking();
        Invoke("Blinker",Random.Range(4,6));
	}
    public void StopBlinking(){
        CancelInvoke("Blinker");
    }
    void Blinker(){
        blinking.Play("Blinking");
        Invoke("Blinker",Random.Range(4,6));
    }
}
}
