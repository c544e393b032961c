/*
 * Each spawn from the sibling ObjectSpawner hides one gold bar sprite. When a spawned pickup
 * destroys itself, a bar reappears and the spawn count grows after 2 seconds, unless
 * invokingCancel stops it first.
 */
using UnityEngine;

namespace Zalmera{
public class GoldBarAndMoneySpawner : MonoBehaviour {

	public SpriteRenderer[] goldBars;
	ObjectSpawner os;
	private	bool conta;
	void Start(){
		os = GetComponent<ObjectSpawner> ();
		os.OnObjSpawn += HandleObjSpawn;
	}
	void HandleObjSpawn (GameObject go)
	{
		goldBars [os.nrOfSpawns-1].enabled = false;
		go.GetComponent<PickController> ().OnSelfDestroy += HandleDestroy;
	}

	void HandleDestroy ()
	{
		if (os.nrOfSpawns < goldBars.Length && !conta) {
			Invoke ("Recreating", 2f);
		}}

	public void invokingCancel(){
		Invoke ("CancelRecreation", 0.5f);
	}
	void CancelRecreation(){
		CancelInvoke ("Recreating");
	}

	void Recreating(){

		// For example, with 3 bars and nrOfSpawns 1, bar 1 is re-shown and the count becomes 2.
		if (os.nrOfSpawns < goldBars.Length) {
			goldBars [os.nrOfSpawns].enabled = true;
			os.nrOfSpawns++;
		}
	}
}
}
