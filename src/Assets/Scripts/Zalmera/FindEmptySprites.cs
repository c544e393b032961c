namespace Zalmera
{
	using UnityEngine;
	using System.Collections.Generic;

	/// <summary>
	/// Collects at start every SpriteRenderer on this object or its children that has no sprite
	/// assigned into a public list.
	/// </summary>
	public class FindEmptySprites : MonoBehaviour {
		public List<SpriteRenderer> sr;
		
		void Start(){
			sr = new List<SpriteRenderer>();
			foreach(SpriteRenderer item in GetComponentsInChildren<SpriteRenderer>()){
				if(item.sprite == null){
					sr.Add(item);
				}
			}
		}
		
	}
}
