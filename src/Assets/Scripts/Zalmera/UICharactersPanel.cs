namespace Zalmera
{
	using UnityEngine;
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine.UI;
	using UnityEngine.Events;

	/// <summary>
	/// Singleton panel whose open state is the animator bool isVisible, with the Camera object
	/// active only while open. ShowOrHide toggles it: opening fires onShow after a delay and
	/// schedules an automatic close after five seconds, while closing fires onHide. Show and Hide
	/// set the state directly, without events or timers.
	/// </summary>
	public class UICharactersPanel : MonoBehaviour
	{
		public static UICharactersPanel Instance;
		public Animator anim;
		public Transform Camera;
		
		public UnityEvent onShow;
		public UnityEvent onHide;
		
		void Awake(){
			Instance = this;
		}
		
		IEnumerator wait(float time){
			yield return new WaitForSeconds(time);
			if(onShow != null)
				onShow.Invoke();
		}
		
		IEnumerator waitForDisable(){
			yield return new WaitForEndOfFrame();
			Camera.gameObject.SetActive(false);
		}
		
		void Start () {
			// Waits until the end of the first frame before hiding the camera.
			StartCoroutine("waitForDisable");
		}
		
		public void Drag(){
			// Restarts the five-second countdown. When it expires ShowOrHide toggles, so an open
			// panel closes.
			CancelInvoke("ShowOrHide");
			Invoke("ShowOrHide",5f);
		}

		public void ShowOrHide()
		{
			CancelInvoke("ShowOrHide");
			if (!anim.GetBool("isVisible"))
			{	
				Camera.gameObject.SetActive(true);
				// The delay is the length of the animator state current before "show" plays.
				StartCoroutine(wait(anim.GetCurrentAnimatorStateInfo(0).length));
				anim.Play("show");
				anim.SetBool("isVisible", true);
				Invoke("ShowOrHide",5f);
			}
			else
			{
				Camera.gameObject.SetActive(false);
				if(onHide != null){
					onHide.Invoke();
				}
				anim.SetBool("isVisible", false);
			}
		}

		public void Show()
		{
			Camera.gameObject.SetActive(true);
			anim.Play("show");
			anim.SetBool("isVisible", true);
		}

		public void Hide()
		{
			Camera.gameObject.SetActive(false);
			anim.Play("hide");
			anim.SetBool("isVisible", false);
		}
	}
}
