/*
 * When the paper socket receives an object, the dropped object is destroyed and replaced by the
 * fixed paper sprite. The socket then stops accepting more, toiletSpawner is set to 5 spawns, and
 * the collider on os is enabled.
 */
using UnityEngine;

namespace Zalmera {
public class ToiletPaperVertical : MonoBehaviour {
	
	public ObjectSpawner os;
	private Container con;
	public SpriteRenderer toiletPaper;
	
	
	public ObjectSpawner toiletSpawner;
	
	
	void Start () {
		con = GetComponent<Container>();
		con.OnReceivedObject += HandleReceived;
	}
	
	void HandleReceived (PickController pc){
		if(con.tagName == TagName.ToiletPapperSocket){
			pc.SelfDestroy();
			toiletPaper.enabled = true;
			toiletSpawner.nrOfSpawns = 5;
			con.doNotAcceptAnything=true;
			os.GetComponent<BoxCollider2D>().enabled = true;
		}
	}
	
}
}
