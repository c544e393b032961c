/*
 * Clicking this object's PickController creates a prefab from prefabToSpawn, either inside
 * generateInThis or at the pointer as the held object. nrOfSpawns counts down unless infiniteStack
 * is set, and the prefab index cycles. With spawnWhenDistoryed or spawnOnlyIfEmpty, the spawned
 * object's destruction or first press schedules RetrySpawn after respawnTimer, which waits for an
 * empty slot and then reruns the click path.
 */
using UnityEngine;
using System;

namespace Zalmera
{
	[RequireComponent(typeof(PickController))]
	public class ObjectSpawner : MonoBehaviour 
	{
		
		/// <summary>
		/// On Objec Spawn and the object instance will be returned. 
		/// </summary>
		public Action<GameObject> OnObjSpawn;

		public PickController[] prefabToSpawn;
		public bool random;
		public bool infiniteStack;
		public bool spawnWhenDistoryed;
		public bool generateInHand;
		public bool spawnOnlyIfEmpty;
		public float respawnTimer;
		public int nrOfSpawns;
		public Transform generateInThis;
		public int objectIndexToGenerated;

		PickController pc;
		Container container;
		public GameObject spawnedObj;

		void Start()
		{
			GameManager.Instance.allObjectSpawners.Add ( this );
			objectIndexToGenerated = 0;
			pc = this.GetComponent<PickController>();

			pc.OnMouseDown += HandleMouseDown;

			if(generateInThis == null)
				generateInThis = transform;

			container = generateInThis.GetComponent<Container>();

			// An object already in generateInThis at start is adopted as spawnedObj and hooked for
			// respawning.
			if(generateInThis.childCount > 0  && spawnWhenDistoryed && generateInThis.GetChild(0).GetComponent<PickController>() != null)
			{
				spawnedObj = generateInThis.GetChild(0).gameObject;
				spawnedObj.GetComponent<PickController>().OnSelfDestroy += HandleOnSelfDestroy;
			}

			if(generateInThis.childCount > 0  && spawnOnlyIfEmpty && generateInThis.GetChild(0).GetComponent<PickController>() != null)
			{
				spawnedObj = generateInThis.GetChild(0).gameObject;
				spawnedObj.GetComponent<PickController>().OnMouseDown += HandleObjMouseDown;
			}
		}

		/// <summary>
		/// With nrOfSpawns 3 and no infiniteStack, three clicks spawn and later ones do nothing;
		/// only an exact 0 stops it. It also refuses when a single-item container is occupied and
		/// not spawning to the hand.
		/// </summary>
		void HandleMouseDown()
		{
			// return if nr of spawn == 0 && infiniteStack == false OR if container not empty
			if ((nrOfSpawns == 0 && !infiniteStack) || 
				( 
					container != null &&
					!container.AcceptMultipleObj &&
					!container.IsEmpty &&
			 		!generateInHand
				)
				|| (spawnOnlyIfEmpty && generateInThis.childCount > 0))
				return;

			if(generateInHand)
				AttacheToMouse();
			else
				GeneratePrefab();
		

			// Decrease Spawner count if not infiniteStack
			if(!infiniteStack)
				nrOfSpawns --;

			// With three prefabs the index runs 0, 1, 2, 0; with random, the next GeneratePrefab
			// overwrites it anyway.
			objectIndexToGenerated ++;
			if(objectIndexToGenerated == prefabToSpawn.Length)
				objectIndexToGenerated = 0;
		}

		/// <summary>
		/// Unsubscribes so only the first press on the spawned object schedules a respawn.
		/// </summary>
		void HandleObjMouseDown()
		{
			// unregister
			spawnedObj.GetComponent<PickController>().OnMouseDown -= HandleObjMouseDown;
			Invoke("RetrySpawn", respawnTimer);
		}

		void HandleOnSelfDestroy()
		{
			Invoke("RetrySpawn", respawnTimer);
		}

		/// <summary>
		/// While the slot is occupied it waits again; with respawnTimer 2 it checks every 2 s.
		/// </summary>
		void RetrySpawn()
		{
			if(generateInThis.childCount > 0)
				HandleOnSelfDestroy();
			else
				HandleMouseDown();
		}

		/// <summary>
		/// Making the new object the topmost input target and pressing it means it starts out held
		/// at the pointer.
		/// </summary>
		void AttacheToMouse ()
		{
			GeneratePrefab();
			spawnedObj.transform.position = new Vector3 (InputManager.Instance.GetMousePosition.x , InputManager.Instance.GetMousePosition.y, 0);
			InputManager.Instance.TopMost = spawnedObj.GetComponent<PickController>();
			spawnedObj.GetComponent<PickController>().MouseDown();

		}


		public void GeneratePrefab()
		{
			if (random)
				objectIndexToGenerated = UnityEngine.Random.Range(0, prefabToSpawn.Length);
			
            spawnedObj = Instantiate(prefabToSpawn[objectIndexToGenerated].gameObject);
			// Requires an OverriderSortOrder on this object.
			spawnedObj.GetComponent<PickController>().SetSortingOrderTo(base.transform.GetComponent<OverriderSortOrder>().sortingOrder, "S_PICK");
			if(generateInThis != null)
				spawnedObj.transform.SetParent(generateInThis);
			else
				spawnedObj.transform.SetParent(this.transform);
			spawnedObj.transform.localPosition = Vector3.zero;

			// register to this so when it become empty, it can spawn new one.
			if(spawnOnlyIfEmpty)
				spawnedObj.GetComponent<PickController>().OnMouseDown += HandleObjMouseDown;
			if(spawnWhenDistoryed)
				spawnedObj.GetComponent<PickController>().OnSelfDestroy += HandleOnSelfDestroy;

			if (OnObjSpawn != null)
				OnObjSpawn(spawnedObj);

        }
	}
}
