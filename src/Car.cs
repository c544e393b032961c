/*
 * Moves a toy car forward after its PickController reports that it has landed. Move shifts it 0.05
 * units right per frame. It stops once it has covered distance, or when a zero-length raycast at
 * targetPoint no longer finds an L_FREEZE collider.
 */
using UnityEngine;
using System.Collections;

namespace Zalmera
{
	public class Car : MonoBehaviour 
	{
		bool canMove;
		public Transform targetPoint;

		PickController pc;
		public float distance;

		// Use this for initialization
		void Start () 
		{
			pc = GetComponent<PickController>();
			pc.OnGround += HandleGround;
			pc.OnHitGround += HandleHitGround;
		}

		void HandleHitGround (Collision2D c2d)
		{
		}

		void HandleGround (Collider2D pc2D)
		{
			StartCoroutine(Move());
		}

		IEnumerator Move ()
		{
			float travelled = 0.0f;
			RaycastHit2D isOnFreeze = Physics2D.Raycast (targetPoint.position, -Vector2.up, 0, LayerMask.GetMask(new string[] {"L_FREEZE"}));
			while(travelled < distance && isOnFreeze.transform != null)
			{
				isOnFreeze = Physics2D.Raycast (targetPoint.position, -Vector2.up, 0, LayerMask.GetMask(new string[] {"L_FREEZE"}));
				transform.position += new Vector3(0.05f,0,0);
				travelled += 0.05f;
				yield return null;
			}
		}
	}
}
