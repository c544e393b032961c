/*
 * Moves the assigned container 50 units up or down, alternating the direction on every MovingPos
 * call.
 */
using UnityEngine;

namespace Zalmera
{
	public class CabinetContainer : MonoBehaviour
	{
		public Container con;
		bool moveUp;

		void Start()
		{

		}

		public void MovingPos()
		{
			// moveUp starts false, so the first call moves the container down.
			if(moveUp)
			{
				movingUp();
				moveUp = false;
			}
			else
			{
				movingDown();
				moveUp = true;
			}
		}

		void movingUp()
		{
			con.transform.position += new Vector3(0f,50f,0f);
		}

		void movingDown()
		{
			con.transform.position += new Vector3(0f,-50f,0f);
		}
	}
}
