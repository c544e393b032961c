/*
 * Blinks by enabling this sprite for 0.2 seconds. OnEnable starts repeating blinks after 5 to 9
 * seconds, every 10 to 12 seconds, since integer Random.Range excludes its maximum. Under a
 * CharController, entering the STANDING stance restarts that schedule; otherwise Start adds one
 * extra blink.
 */
using UnityEngine;

namespace Zalmera
{
	public class EyeBlinking : MonoBehaviour
	{
		private CharController cc;
		void Start(){
			if(GetComponentInParent<CharController>() != null){
				cc = GetComponentInParent<CharController>();
				if(cc != null){
					cc.OnChangeState += HandleOnStateChange;
				}
			}else{
				Invoke("Blinking",Random.Range(5,10));
			}
		}
		
		void HandleOnStateChange (CharController.StanceTypes stanceType)
		{
			if(stanceType == CharController.StanceTypes.STANDING){
				GetComponent<SpriteRenderer>().enabled = false;
				// Cancels every pending call, including a StopBlink, which is why the sprite is
				// hidden first.
				CancelInvoke();
				InvokeRepeating("Blinking",Random.Range(5,10),Random.Range(10,13));
			}
		}
		
		public void OnEnable()
		{
			GetComponent<SpriteRenderer>().enabled = false;
			InvokeRepeating("Blinking",Random.Range(5,10),Random.Range(10,13));
		}
		
		public void OnDisable(){
			CancelInvoke("Blinking");
			// Disabling leaves the sprite shown, unlike DisableBlinking, which hides it.
			GetComponent<SpriteRenderer>().enabled = true;
		}
		
		void Blinking(){
			GetComponent<SpriteRenderer>().enabled = true;
			Invoke("StopBlink",0.2f);
		}
		
		void StopBlink(){
			GetComponent<SpriteRenderer>().enabled = false;
		}
		
		public void DisableBlinking(){
			CancelInvoke("Blinking");
			GetComponent<SpriteRenderer>().enabled = false;
		}
		
	}
}
