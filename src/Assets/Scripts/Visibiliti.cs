/*
 * Tracks renderer visibility: becoming visible reports true at once, while becoming invisible
 * reports false only after one second unless visibility returns first.
 */
using UnityEngine;

public class Visibiliti : MonoBehaviour {

	public System.Action<bool> OnVisibility;
	public bool isVisible;
	void Invisible()
	{
		if (OnVisibility != null)
		{
			OnVisibility(false);
		}
	}

	private void OnBecameVisible()
	{
		isVisible = true;
		CancelInvoke("Invisible");
		if (OnVisibility != null)
		{
			OnVisibility(true);
		}

	}

	private void OnBecameInvisible()
	{
		isVisible = false;
		Invoke("Invisible", 1);
	}
}
