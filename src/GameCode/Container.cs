/*
 * Holds picked-up objects as child transforms, snaps each one by the placement flags, gives it
 * this container's sorting order and notifies listeners. Receive runs the accept checks, may
 * discard the previous item, then parents and positions the object, optionally through the YMove
 * coroutine, restacks child depth and fires callbacks. lastPC is shared by these paths as the most
 * recently placed object. Start registers the container with GameManager and OnDestroy unregisters
 * it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Zalmera
{
	[RequireComponent(typeof(BoxCollider2D)),RequireComponent(typeof(Rigidbody2D))]
	public class Container : MonoBehaviour
	{
		public Action<PickController> OnReceivedObject;
		public Action<PickController> OnRemovedObject;
		public Action<PickController> OnDiscardObject;
		public Action<PickController> OnReceivedObjectAfterAnim;

		public TagName tagName;

		public bool setZtoZero = true;
		public bool AcceptMultipleObj;
		public bool descardLastItem;
		public bool moveAnimation;
		public bool goToAnchorY;
		public bool goToAnchorX;
		public bool destroyObj;
		public bool CalcFromBase;
		public bool scanOnStart = true;
		public bool checkHeightSize;
		public bool checkWidthSize;
		public bool doNotAcceptAnything;

		public Vector2 dropPoint;
		public float insertFromAboveDistance;
		public AudioClip ClipOnAdd;
		public AudioClip ClipOnRemoved;

		public bool IgnoreBack;

		[HideInInspector]
		public bool isAnimating;

		public float zOffset;
		float sitOffset;
		Collider2D _coll;
		PickController lastPC;

		/// <summary>
		/// Colliders switched off by HideContent, kept so that showing the content again re-enables
		/// exactly those.
		/// </summary>
		List<BoxCollider2D> BoxCol2DList;

		public bool ContentHidden { get { return _contentHidden; } }
		bool _contentHidden;

		/// <summary>
		/// Counts every child transform, not only PickController objects.
		/// </summary>
		public bool IsEmpty { get { return transform.childCount > 0 ? false : true; } }
		public bool Disabled { get { return !_coll.enabled; } set { _coll.enabled = !value; } }
		/// <summary>
		/// Local size of this BoxCollider2D, read once in Awake and compared with an incoming
		/// object's box; for example, with checkWidthSize set, width 1 rejects an object whose box
		/// is 1.2 wide.
		/// </summary>
		float width, height;

		void Awake()
		{
			this.GetComponent<Rigidbody2D>().isKinematic = true;
			_coll = this.GetComponent<Collider2D>();
			width = ((BoxCollider2D)_coll).size.x;
			height = ((BoxCollider2D)_coll).size.y;

		}

		void Start()
		{
			GameManager.Instance.allContainers.Add ( this );
			this.gameObject.layer = LayerMask.NameToLayer("L_INTERACT");

			if(scanOnStart)
				RefreshObjPositon();
		}

		void OnDestroy()
		{
			GameManager.Instance.allContainers.Remove ( this );
		}

		void OnDrawGizmosSelected()
		{
			this.gameObject.layer = LayerMask.NameToLayer("L_INTERACT");
			Gizmos.DrawSphere(transform.position + new Vector3(dropPoint.x, dropPoint.y, 0), 0.1f);
		}

		/// <summary>
		/// Applies Receive's placement and sorting rules to children already present, leaving
		/// lastPC as the last child in transform order; when both sorting sources exist, the
		/// OverriderSortOrder loop runs second and wins.
		/// </summary>
		void RefreshObjPositon()
		{
			foreach (Transform obj in transform)
			{
				Vector3 target = obj.localPosition;

				float y = 0;

				// The negated base point lowers the object so its collider base rests on the
				// anchor; this only takes effect when goToAnchorY is also set.
				if(CalcFromBase)
					y = -obj.GetComponent<PickController>().PolyCollBasePoint;

				if(goToAnchorX)
					target = new Vector3 (0, target.y, target.z);

				if(goToAnchorY)
					target = new Vector3 (target.x, y, target.z);

				if(setZtoZero)
					target = new Vector3(target.x, target.y, 0);

				obj.localPosition = target;

				lastPC = obj.GetComponent<PickController>();
			}

			if(GetComponent<SpriteRenderer>() != null)
			{
				foreach (Transform obj in transform)
				{
					obj.GetComponent<PickController>().SetSortingOrderTo(GetComponent<SpriteRenderer>().sortingOrder, GetComponent<SpriteRenderer>().sortingLayerName);
				}
			}

			if(GetComponent<OverriderSortOrder>() != null)
			{
				foreach (Transform obj in transform)
				{
					obj.GetComponent<PickController>().SetSortingOrderTo(GetComponent<OverriderSortOrder>().sortingOrder, GetComponent<OverriderSortOrder>().sortingLayerName.ToString());
				}	
			}
		}

		/// <summary>
		/// Rejects the object when doNotAcceptAnything is set, or when the container is occupied,
		/// single-item and not discarding; with destroyObj it also rejects an object if any
		/// Container on it or its descendants holds a child.
		/// </summary>
		public void Receive(PickController pc)
		{
			if ( ( descardLastItem == false && ( IsEmpty ==false && AcceptMultipleObj == false ) )  ||  doNotAcceptAnything == true )
			{
				return;
			}
			else
			{
				if(destroyObj == true)
				{
					foreach(Container o in pc.GetComponentsInChildren<Container>())
					{
						if(o.transform.childCount > 0)
						{
							return;
						}
					}
				}
			}

			// Check if size is bigger than this container can holde
			if(checkWidthSize)
			{
				if(width < pc.BoxColliderObj.size.x)
				{
					return;
				}
			}

			if(checkHeightSize)
			{
				if(height < pc.BoxColliderObj.size.y)
				{
					return;
				}
			}

			// A single-item discarding container swaps items: the newcomer's collider is switched
			// off and the previous item is released, and Discard does nothing when lastPC is null.
			if ( descardLastItem == true && AcceptMultipleObj == false )
			{
				pc.BoxColliderObj.enabled = false;

				Discard(lastPC);
			}

			lastPC = pc;

			pc.transform.SetParent(transform);
			pc.RigidbodyObj.isKinematic = true; 


			if(GetComponent<SpriteRenderer>() != null)
			{
				pc.SetSortingOrderTo(GetComponent<SpriteRenderer>().sortingOrder, GetComponent<SpriteRenderer>().sortingLayerName);
			}

			if(GetComponent<OverriderSortOrder>() != null)
				pc.SetSortingOrderTo(GetComponent<OverriderSortOrder>().sortingOrder, GetComponent<OverriderSortOrder>().sortingLayerName.ToString());
			
			Vector3 target = pc.transform.localPosition;

			float y = 0;
			if(CalcFromBase)
				y = -pc.GetComponent<PickController>().PolyCollBasePoint;

			if(goToAnchorX)
				target = new Vector3 (0, target.y, target.z);

			if(goToAnchorY)
				target = new Vector3 (target.x, y, target.z);

			if(setZtoZero)
				target = new Vector3(target.x, target.y, 0);

			if(tagName== TagName.CharHandL || tagName == TagName.CharHandR)
			{
				target.y += pc.HoldingOffsetY;
				target.x += pc.HoldingOffsetX;
			}
			
			if(moveAnimation)
				StartCoroutine(YMove(pc.transform, target));
			else
				pc.transform.localPosition = target;

			pc.TriggerWasAccepted(this);

			// Restacks depth by child index: with zOffset 0.01 the third child (i = 2) gets z =
			// -0.02, so later children get lower z.
			for (int i = 0; i < transform.childCount; i++)
			{
				transform.GetChild(i).localPosition = new Vector3(transform.GetChild(i).localPosition.x, transform.GetChild(i).localPosition.y, i * -zOffset);
			}

			if(OnReceivedObject != null)
			{
				OnReceivedObject(pc);
			}
			if(ClipOnAdd != null)
			{
				SoundManager.Instance.Play (SoundManager.SoundType.Effect, ClipOnAdd.name);
			}

			if(destroyObj == true && !moveAnimation)
			{
				print("2");
				DestroyRecivedObj();
			}
		}

		/// <summary>
		/// Clears lastPC and notifies listeners, but does not change the object's parent itself.
		/// </summary>
		public void Remove(PickController pc)
		{
			lastPC = null;
			pc.TriggerWasRemoved(this);


			if(OnRemovedObject != null)
			{
				OnRemovedObject(pc);
			}
			if(ClipOnRemoved != null)
			{
				SoundManager.Instance.Play (SoundManager.SoundType.Effect, ClipOnRemoved.name);
			}
		}

		/// <summary>
		/// Releases an item into the scene: it is unparented, made dynamic so physics acts on it
		/// again, and its collider and own sorting orders are restored before listeners are told.
		/// </summary>
		public void Discard(PickController pc)
		{
			if ( pc != null )
			{
				pc.transform.parent = null;
				pc.RigidbodyObj.isKinematic = false; 
				pc.BoxColliderObj.enabled = true;

				pc.SetSpritesSortingOrders();
				
				lastPC = null;
				
				if ( OnDiscardObject != null )
				{
					OnDiscardObject ( pc );
				}
				
				pc.TriggerWasDiscarded ( this );
			}
		}

		/// <summary>
		/// Each leg takes about ten frames because counter rises by 0.1 per frame, and a nonzero
		/// insertFromAboveDistance adds a first leg to a point that far above the target. The
		/// object's collider stays off during the move and afterwards for CharOutfit containers.
		/// </summary>
		IEnumerator YMove(Transform obj, Vector3 to)
		{
			isAnimating = true;
			BoxCollider2D objBoxColl = obj.GetComponent<BoxCollider2D>();
			objBoxColl.enabled = false;
			Vector3 from = obj.localPosition;
			
			float counter = 0;
			float speed = 0.1f;


			if(insertFromAboveDistance != 0)
			{
				while(counter < 1)
				{ 
					counter += speed;
			 		obj.localPosition = Vector3.Lerp(from, new Vector3(to.x, to.y + insertFromAboveDistance, to.z), counter); 
					yield return null;
				}

				counter = 0;
				from = obj.localPosition;
			}

			while(counter < 1)
			{
				counter += speed;

				obj.localPosition = Vector2.Lerp(from, to, counter); 
				obj.localPosition = new Vector3(obj.localPosition.x, obj.localPosition.y, to.z);

				if(destroyObj == true)
				{					
					obj.localScale = Vector3.Lerp(Vector3.one, Vector3.zero, counter);
				}

				yield return null;
			}
		
			if(tagName != TagName.CharOutfit)
				objBoxColl.enabled = true;
				
			if(destroyObj == true)
			{
				DestroyRecivedObj();
			}

			if(GetComponent<SpriteRenderer>() != null)
			{
				obj.GetComponent<PickController>().SetSortingOrderTo(GetComponent<SpriteRenderer>().sortingOrder, GetComponent<SpriteRenderer>().sortingLayerName);
			}

			isAnimating = false;

			// The loop above pins the moving object's z to the target on every frame, which
			// overrides the depth Receive set, so depth is reapplied here.
			for (int i = 0; i < transform.childCount; i++)
			{
				transform.GetChild(i).localPosition = new Vector3(transform.GetChild(i).localPosition.x, transform.GetChild(i).localPosition.y, i * -zOffset);
			}

			if(OnReceivedObjectAfterAnim != null)
			{
				OnReceivedObjectAfterAnim(obj.GetComponent<PickController>());
			}
		}

		/// <summary>
		/// Destroys whatever lastPC points to, which Receive set to the object just received.
		/// </summary>
		void DestroyRecivedObj()
		{
			lastPC.SelfDestroy();
			lastPC = null;

		}

		/// <summary>
		/// Hiding records only colliders that are still enabled, this container's own among them,
		/// and a repeated hide adds to the first list; showing re-enables that list plus this
		/// collider.
		/// </summary>
		public void HideContent(bool hide)
		{
			if(hide)
			{
				if(!_contentHidden)
					BoxCol2DList = new List<BoxCollider2D>();

				foreach (BoxCollider2D obj in GetComponentsInChildren<BoxCollider2D>()) 
				{
					if(obj.enabled)
					{
						BoxCol2DList.Add(obj);
						obj.enabled = false;
					}
				}

				this.GetComponent<BoxCollider2D>().enabled = false;

				_contentHidden = true;
			}
			else
			{
				if(BoxCol2DList != null)
				{
					foreach (BoxCollider2D obj in BoxCol2DList) 
					{
						obj.enabled = true;
					}
				}

				this.GetComponent<BoxCollider2D>().enabled = true;
				
				_contentHidden = false;				
			}
		}
	}
}
