/*
 * Makes a 2D object draggable and droppable. MouseDown lifts it out of any Container parent, puts
 * its renderers on the drag sorting layer, records the grip offset and switches off the box
 * colliders of containers it does not target. MouseDrag moves it inside the camera bounds and
 * raycasts for target containers to raise hover events. MouseUp settles its physics and sorting,
 * hands it to a matching Container and turns the switched-off containers back on. The mouse
 * methods must run in order Down, Drag…, Up, because hitTarget and disabledContainers carry state
 * between them and checkTrigger then lets OnTriggerStay2D report landing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

namespace Zalmera
{
    /// <summary>
    /// The three required components let Awake's GetComponent calls find the body and both
    /// colliders.
    /// </summary>
    [RequireComponent(typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(PolygonCollider2D))]
    public class PickController : MonoBehaviour
    {
        #region Events
        /// <summary>
        /// Raised from MouseUp when released over a Container whose tag is listed in
        /// targetContainers, before Receive is attempted.
        /// </summary>
        public Action<Container> OnMouseUpCollHit;
        /// <summary>
        /// Raised on each drag frame while the interact-layer ray hits a Container whose tag is
        /// listed in targetContainers.
        /// </summary>
        public Action<Container> OnMouseDragCollHit;
        /// <summary>
        /// Raised on drag frames when the ray hits nothing, or when OnMouseDragCollHit has no
        /// subscribers; a hit on an unlisted container raises neither drag event.
        /// </summary>
        public Action OnMouseDragNoCollHit;
        public Action OnMouseDown;
        public Action OnMouseUp;
        public Action OnMouseDrag;
        /// <summary>
        /// Raised from OnTriggerStay2D with the overlapping collider once the released object has
        /// zero vertical velocity.
        /// </summary>
        public Action<Collider2D> OnGround;
        /// <summary>
        /// Raised from OnCollisionEnter2D when the other object is tagged "Collider".
        /// </summary>
        public Action<Collision2D> OnHitGround;
        public Action OnReset;
        public Action OnSelfDestroy;
        /// <summary>
        /// The three container events are raised only by the matching public Trigger… methods
        /// below.
        /// </summary>
        public Action<Container> OnWasAccepted;
        public Action<Container> OnWasRemoved;
        public Action<Container> OnWasDiscarded;
        #endregion

        #region Basic Variables
        /// <summary>
        /// When true, SetSpritesSortingOrders takes the sorting order from the screen height of the
        /// collider's bottom instead of raycasting. MouseUp sets it when that bottom rests on
        /// L_FREEZE, and MouseDrag clears it.
        /// </summary>
        public bool onFreezeLayer { get; set; }

        /// <summary>
        /// Characters keep their sorting layer while dragged, get no finger lift, have their scale
        /// reset, and have their sorting and z refreshed on every drag frame.
        /// </summary>
        public bool IsCharacter;
        /// <summary>
        /// Only parent objects probe L_FREEZE on release to decide kinematic and freeze state.
        /// </summary>
        public bool isParentObject = true;

        /// <summary>
        /// When set, the mouse methods skip moving, container handling and physics, but still play
        /// sounds and raise the mouse events.
        /// </summary>
        public bool disableMove;

        public bool isBall;
        /// <summary>
        /// With force, MouseUp leaves isKinematic untouched instead of choosing it from the freeze
        /// probe.
        /// </summary>
        public bool hasForce;
        public bool SortingOrderOnStart;

        public AudioClip PickupSound;
        public AudioClip DropSound;
        /// <summary>
        /// PickupSoundName falls back to "no sound" when no clip is set; DropSoundName stays null
        /// without a clip.
        /// </summary>
        private string PickupSoundName;
        private string DropSoundName;

        [Serializable]
        public class TargetContainer
        {
            public TagName tagName;
            /// <summary>
            /// A matching container with this flag still raises OnMouseUpCollHit but never gets
            /// Receive called.
            /// </summary>
            public bool onlyDetectHover;
        }

        public List<TargetContainer> targetContainers;

        public SpriteRenderer MainSprite;

        public SpriteRenderer[] SpritesObj { get; set; }

        public OverriderSortOrder[] OverWrite { get; set; }

        public LayerMask interactLayers;
        public LayerMask ignoredColliders;

        public Rigidbody2D RigidbodyObj { get; set; }
        public PolygonCollider2D PolyColliderObj { get; set; }
        public BoxCollider2D BoxColliderObj { get; set; }

        /// <summary>
        /// Lowest local y of the polygon's points plus the collider's y offset; set by
        /// CalculatePolyBasePoint.
        /// </summary>
        public float PolyCollBasePoint { get; set; }

        private Vector2 boundsMin;
        private Vector2 boundsMax;

        private RaycastHit2D floor;
        /// <summary>
        /// Object position minus mouse position at press, so the object keeps the spot where it was
        /// grabbed.
        /// </summary>
        private Vector3 clickOffset;
        /// <summary>
        /// Extra upward lift while dragging, eased from 0 up to pickupOffset.
        /// </summary>
        private float fingerOffset;
        public float pickupOffset = 1f;

        private int autoLayerOrder;

        /// <summary>
        /// Sprite extents relative to the transform, as CalculateSpritesBound builds them: x the
        /// right-most edge, y the left-most, z the top and w the bottom.
        /// </summary>
        public Vector4 spritesBound;

        public bool checkTrigger;

        /// <summary>
        /// Ramps from 0 to 1 at ten units per second of dragging before the finger lift starts; at
        /// 60 fps that is 0.167 per frame, so about 6 frames.
        /// </summary>
        private float delayTimeOffset;

        /// <summary>
        /// Reset on MouseDown and shared by the trigger and collision handlers, so only one drop or
        /// hit sound plays per release.
        /// </summary>
        private bool oneTimeSound = false;

        /// <summary>
        /// Containers whose box colliders MouseDown switched off; MouseUp and SelfDestroy switch
        /// them back on.
        /// </summary>
        private List<Container> disabledContainers;
        private List<OverriderSortOrder> allOverWriters;
        private Renderer[] allRenderers;
        /// <summary>
        /// Colliders that DisablePick switched off, so EnablePick restores exactly those.
        /// </summary>
        List<Collider2D> disabledColliders;

        /// <summary>
        /// OnTriggerStay2D's upward-ray fallback in SetSpritesSortingOrders runs only when the
        /// camera y equals this value exactly.
        /// </summary>
        float _camYpos = 7.68f;

        public float HoldingOffsetY;
        public float HoldingOffsetX;

        public bool IgnoreSounds;
        #endregion

        #region Unity Functions
        /// <summary>
        /// Starts the body kinematic, with fixed angle, gravity scale 12 and continuous collision
        /// detection, ready for the first drag and release.
        /// </summary>
        void Awake()
        {
            disabledColliders = new List<Collider2D>();
            checkTrigger = false;
            RigidbodyObj = GetComponent<Rigidbody2D>();
            PolyColliderObj = GetComponent<PolygonCollider2D>();
            BoxColliderObj = GetComponent<BoxCollider2D>();
            SpritesObj = GetComponentsInChildren<SpriteRenderer>(true);
            allOverWriters = new List<OverriderSortOrder>();

            RigidbodyObj.isKinematic = true;
            RigidbodyObj.fixedAngle = true;
            RigidbodyObj.gravityScale = 12;
            RigidbodyObj.collisionDetectionMode = CollisionDetectionMode2D.Continuous;

            // The box collider is a trigger, so landing is seen through OnTriggerStay2D.
            BoxColliderObj.isTrigger = true;

            IgnoredColliders();
            if (PolyColliderObj != null)
            {
                // PolyCollBasePoint starts at 0, so only points below 0 lower it. For points with
                // y {-0.5, 0.3, 1} and offset y 0.2 the result is -0.3.
                CalculatePolyBasePoint();
            }
            if (SortingOrderOnStart)
            {
                // Setting the freeze flag first makes the start-up sort use the screen-height rule
                // and skip raycasting.
                onFreezeLayer = true;
                SetSpritesSortingOrders();
            }

            PickupSoundName = "no sound";

            if (PickupSound != null)
                PickupSoundName = PickupSound.name;

            if (DropSound != null)
                DropSoundName = DropSound.name;
        }

        void OnEnable()
        {
            // IgnoredColliders only gathers objects that are active at call time, so running it
            // again on enable also covers objects activated since Awake.
            IgnoredColliders();
        }

        void OnDrawGizmosSelected()
        {
            // Selecting the object in the editor forces its layer to L_PICK.
            gameObject.layer = LayerMask.NameToLayer("L_PICK");
        }
        #endregion

        public void MouseDown()
        {
            // Renderers and overriders are re-read on each press because children may have changed
            // since the last call.
            allRenderers = GetComponentsInChildren<Renderer>(true);
            allOverWriters = GetComponentsInChildren<OverriderSortOrder>(true).ToList();

            oneTimeSound = false;

            if (transform.parent != null && transform.parent.GetComponent<Container>() != null)
            {
                // Leaves its Container through Container.Remove before being unparented below.
                transform.parent.GetComponent<Container>().Remove(this);
            }
            if (!disableMove)
            {
                checkTrigger = false;

                if (!IsCharacter)
                {
                    // Moved to the S_DRAG sorting layer while dragged; SetSpritesSortingOrders
                    // puts them back on S_PICK on release.
                    foreach (Renderer R in allRenderers)
                    {
                        R.sortingLayerName = "S_DRAG";
                    }
                    foreach (OverriderSortOrder OSO in allOverWriters)
                    {
                        OSO.sortingLayerName = OverriderSortOrder.sortNameType.S_DRAG;
                    }
                }
                fingerOffset = 0f;
                delayTimeOffset = 0f;

                // Recomputed at each press because MoveBetweenBounds clamps with these offsets
                // during the drag.
                spritesBound = CalculateSpritesBound();

                // A kinematic body is not pulled by gravity, so only MoveObject positions it while
                // dragged.
                RigidbodyObj.isKinematic = true;

                transform.SetParent(null);

                if (IsCharacter)
                {
                    transform.localScale = Vector3.one;
                }
                // An object at (2, 3) clicked at (2.5, 2) gets offset (-0.5, 1), so it stays under
                // the same grip point.
                clickOffset = (Vector2)transform.position - Utilities.MousePosition;

                // Turns off the box colliders of every container not listed in targetContainers
                // for the length of the drag.
                NonTaggedContainers(true);
            }

            #region Click Down SFX
            if (!IgnoreSounds)
            {
                // Plays even when disableMove is set.
                SoundManager.Instance.Play(SoundManager.SoundType.Effect, PickupSoundName, 1f, false, false, true, 0f);
            }

            if (OnMouseDown != null)
            {
                OnMouseDown();
            }

            SetSoundPositionZ();
            #endregion
        }

        public void MouseDrag()
        {
            #region Highlight Button Reaction
            // Only the first active button within 1 unit of the mouse, measured at the button's
            // own z, gets Over on each frame.
            foreach (ButtonGoToScene button in GameManager.Instance.buttons)
            {
                if (!button.gameObject.activeInHierarchy)
                    continue;

                var mousePos = InputManager.Instance.GetMousePosition;
                mousePos.z = button.transform.position.z;
                var dist = Vector3.Distance(button.transform.position, mousePos);
                if (dist < 1f)
                {
                    button.Over();
                    break;
                }
            }
            #endregion

            // Cleared so the next sort recomputes the freeze state from the new position.
            onFreezeLayer = false;

            if (!disableMove)
            {

                delayTimeOffset = Mathf.Clamp(delayTimeOffset + Time.deltaTime * 10, 0, 1);

                if (!IsCharacter && delayTimeOffset == 1)
                {
                    // Once the delay is full, the lift grows by ten units per second up to
                    // pickupOffset; with the default of 1 that takes about 0.1 s.
                    fingerOffset = Mathf.Clamp(fingerOffset + Time.deltaTime * 10, 0, pickupOffset);
                }

                MoveObject(Utilities.MousePosition.x, Utilities.MousePosition.y);

                if (IsCharacter)
                {
                    SetSpritesSortingOrders();
                    // Characters are placed one unit in front of the camera's z each frame.
                    transform.position = new Vector3(transform.position.x, transform.position.y, Camera.main.transform.position.z + 1f);
                }

                // Stored in a field so MouseUp can use the last drag frame's hit. MouseDown does
                // not clear it.
                hitTarget = Utilities.Ray2DCustom(LayerMask.GetMask("L_INTERACT"), transform.position);

                // Without target containers no hover events are raised at all.
                if (targetContainers.Count > 0)
                {
                    if (hitTarget.collider != null && OnMouseDragCollHit != null)
                    {
                        Container container = hitTarget.transform.GetComponent<Container>();
                        if (container != null &&
                            DoeasTargetContainersContainThis(container.tagName))
                        {
                            OnMouseDragCollHit(container);
                        }
                    }
                    else if (OnMouseDragNoCollHit != null)
                    {
                        OnMouseDragNoCollHit();
                    }
                }
            }

            if (OnMouseDrag != null)
            {
                OnMouseDrag();
            }
            EventsManager.Instance.TriggerCurrentPickedObj(this);
        }

        public void MouseUp()
        {
            if (IsCharacter)
            {
                transform.localScale = Vector3.one;
            }

            if (!disableMove)
            {

                if (isParentObject)
                {
                    // Bottom-centre of the polygon bounds; centre (0, 2) with y extent 0.5 gives
                    // (0, 1.5).
                    Vector2 checkPoint = (Vector2)PolyColliderObj.bounds.center - new Vector2(0, PolyColliderObj.bounds.extents.y);
                    Collider2D overlapCasting = Physics2D.OverlapPoint(checkPoint, LayerMask.GetMask("L_FREEZE"));

                    if (!hasForce)
                    {
                        // Resting on L_FREEZE keeps it kinematic and in place; otherwise it turns
                        // dynamic and falls under gravity scale 12.
                        RigidbodyObj.isKinematic = overlapCasting ? true : false;
                    }

                    onFreezeLayer = overlapCasting ? true : false;
                }

                // Release starts from rest, which also lets OnTriggerStay2D see zero vertical
                // velocity at once for a kinematic body.
                RigidbodyObj.velocity = Vector2.zero;

                // Runs before the container hand-off and may already reparent the object onto the
                // surface found below it.
                SetSpritesSortingOrders();

                if (hitTarget.collider != null && targetContainers.Count > 0)
                {
                    Container container = hitTarget.transform.GetComponent<Container>();
                    if (container != null &&
                        DoeasTargetContainersContainThis(container.tagName))
                    {
                        if (OnMouseUpCollHit != null)
                        {
                            OnMouseUpCollHit(container);
                        }

                        // Hover-only containers get the event but keep the object out of the
                        // container.
                        if (!OnlyDetectHover(container.tagName))
                        {
                            container.Receive(this);
                        }
                    }
                }
                // Landing detection is armed only when, after the steps above, no Container is
                // among its parents.
                if (GetComponentInParent<Container>() == null)
                {
                    checkTrigger = true;
                }

                // Turns back on the container colliders switched off in MouseDown.
                NonTaggedContainers(false);
            }

            if (OnMouseUp != null)
            {
                OnMouseUp();
            }
            EventsManager.Instance.TriggerCurrentReleasedObj(this);

            SetSoundPositionZ();
        }


        void OnTriggerStay2D(Collider2D coll)
        {
            // Active only between a free release and the first frame of zero vertical velocity;
            // clearing the flag makes this fire once.
            if (!checkTrigger)
            {
                return;
            }

            if (RigidbodyObj.velocity.y == 0)
            {
                checkTrigger = false;

                #region Place SFX
                // The drop sound plays only if OnCollisionEnter2D has not already used the one
                // sound for this release.
                if (!oneTimeSound)
                {
                    oneTimeSound = true;

                    if (!IgnoreSounds)
                        SoundManager.Instance.Play(SoundManager.SoundType.Effect, DropSoundName, 1f, false, false, true, 0f);
                }

                if (OnGround != null)
                {
                    OnGround(coll);
                }
                #endregion
            }

            
        }

        void OnCollisionEnter2D(Collision2D coll)
        {

            // Touching an object with an OverriderSortOrder copies its sorting order onto this
            // object on S_PICK.
            OverriderSortOrder OSO = coll.gameObject.GetComponent<OverriderSortOrder>();
            if (OSO != null)
            {
                SetSortingOrderTo(OSO.sortingOrder, "S_PICK");
            }

            if (!isBall)
            {
                // Any collision stops non-ball objects by making them kinematic; balls keep
                // simulating.
                RigidbodyObj.isKinematic = true;
            }

            if (coll.gameObject.tag == "Collider")
            {

                #region Hit SFX
                if (!oneTimeSound)
                {

                    oneTimeSound = true;
                    // Unlike the trigger path, this sound is skipped when DropSound is unset.
                    if (!IgnoreSounds && DropSound != null)
                    {
                        SoundManager.Instance.Play(SoundManager.SoundType.Effect, DropSound.name, 1f, false, false, true, 0f);
                    }
                }
                if (OnHitGround != null)
                {
                    OnHitGround(coll);
                }
                #endregion
            }

        }

        public void TriggerWasAccepted(Container container)
        {
            // Raised by the container side after accepting; also moves the sound sources to camera
            // z.
            SetSoundPositionZ();
            if (OnWasAccepted != null)
            {
                OnWasAccepted(container);
            }
        }

        public void TriggerWasDiscarded(Container container)
        {
            // ShoeController objects get a larger lift of 0.5 instead of 0.2.
            float placeOffset = 0.2f;

            if (GetComponent<ShoeController>() != null)
            {
                placeOffset = 0.5f;
            }

            // With PolyCollBasePoint 0.3 and y 0.35, 0.05 < 0.1, so y grows by 0.3 + 0.2 to 0.85.
            if ((transform.position.y - PolyCollBasePoint) < 0.1f)
            {
                transform.position += new Vector3(0, PolyCollBasePoint + placeOffset, 0);
            }
            SetSoundPositionZ();

            // Scale is reset to one after a discard.
            transform.localScale = Vector3.one;

            if (OnWasDiscarded != null)
            {
                OnWasDiscarded(container);
            }
        }

        public void TriggerWasRemoved(Container container)
        {
            if (OnWasRemoved != null)
            {
                OnWasRemoved(container);
            }
        }

        public void CalculatePolyBasePoint()
        {
            foreach (Vector2 point in PolyColliderObj.points)
            {
                if (point.y < PolyCollBasePoint)
                {
                    PolyCollBasePoint = point.y;
                }
            }
            PolyCollBasePoint += PolyColliderObj.offset.y;
        }

        public void EnablePick()
        {
            // Does not clear the list or change isKinematic, so calling it twice re-enables the
            // same colliders.
            foreach (Collider2D collItem in disabledColliders)
            {
                collItem.enabled = true;
            }
        }
        public void DisablePick()
        {
            // The list is replaced, so a second DisablePick before EnablePick finds nothing
            // enabled and EnablePick then restores nothing.
            disabledColliders = new List<Collider2D>();
            RigidbodyObj.isKinematic = true;


            foreach (Collider2D collItem in GetComponents<Collider2D>())
            {
                if (collItem.enabled)
                {
                    collItem.enabled = false;
                    disabledColliders.Add(collItem);
                }
            }
        }

        public void SelfDestroy()
        {
            #region Self-Destroy SFX     

            // Subscribers run before destruction, while the object still exists.
            if (OnSelfDestroy != null)
            {
                OnSelfDestroy();
            }

            if (this.gameObject != null)
            {
                // Restores the switched-off containers so destroying mid-drag does not leave them
                // disabled.
                NonTaggedContainers(false);
                Destroy(this.gameObject);
            }
            #endregion
        }

        public void SetSoundPositionZ()
        {
            // Keeps x and y but puts each AudioController child at the camera's z.
            var soundObj = GetComponentsInChildren<AudioController>();
            foreach (var sound in soundObj)
            {
                sound.transform.position = new Vector3(sound.transform.position.x, sound.transform.position.y, Camera.main.transform.position.z);
            }
        }

        public void SetSpritesSortingOrders()
        {
            // Renderer and overrider lists are refreshed, then everything returns to the S_PICK
            // sorting layer.
            allOverWriters = GetComponentsInChildren<OverriderSortOrder>(true).ToList();
            allRenderers = GetComponentsInChildren<Renderer>(true);


            foreach (Renderer R in allRenderers)
            {
                R.sortingLayerName = "S_PICK";
            }
            foreach (OverriderSortOrder OSO in allOverWriters)
            {
                OSO.sortingLayerName = OverriderSortOrder.sortNameType.S_PICK;
            }

            if (PolyColliderObj != null)
            {
                boundsMin = PolyColliderObj.bounds.min;
                boundsMax = PolyColliderObj.bounds.max;
            }

            // Freeze rule: a bounds bottom at viewport y 0.25 gives (1 - 0.25) * 1000 = 750. Lower
            // on screen gives a higher order and draws on top. This rule returns early, without
            // raycasts or reparenting.
            if (onFreezeLayer)
            {

                boundsMin.y -= MenuCanvas.Instance.bonusHeight;

                autoLayerOrder = (int)((1 - Camera.main.WorldToViewportPoint(boundsMin).y) * 1000f);

                foreach (Renderer R in allRenderers)
                {
                    R.sortingOrder = autoLayerOrder;    
                }

                foreach (OverriderSortOrder OSO in allOverWriters)
                {
                    OSO.sortingOrder = autoLayerOrder;
                }

                Debug.DrawLine(boundsMin, boundsMin, Color.yellow, 1);
                return;
            }

            // Probes interactLayers from the bottom-left and top-right bounds corners; both must
            // hit for the object to be sorted and reparented.
            RaycastHit2D hit1 = Utilities.Ray2DCustomDown(interactLayers, boundsMin);
            RaycastHit2D hit2 = Utilities.Ray2DCustomDown(interactLayers, boundsMax);

            if (hit1.collider == null || hit2.collider == null)
            {
                // Fallback only at that exact camera height: the hits are recast upward, and y
                // becomes the collider's bottom or, when the upward hit's transform is above that
                // bottom, the summed value plus 0.12. The upward hits then feed the block below.
                if (Camera.main.transform.position.y == _camYpos)
                {
                    hit1 = Physics2D.Raycast(boundsMin, Vector2.up, float.PositiveInfinity, interactLayers);
                    hit2 = Physics2D.Raycast(boundsMax, Vector2.up, float.PositiveInfinity, interactLayers);
                    float minY = PolyColliderObj.bounds.min.y;
                    if (hit1.collider != null && minY < hit1.collider.transform.position.y)
                    {
                        minY = transform.position.y + PolyColliderObj.offset.y + hit1.collider.transform.position.y + 0.12f;
                    }
                    transform.position = new Vector3(transform.position.x, minY, transform.position.z);
                }
            }

            if (hit1.collider != null && hit2.collider != null)
            {
                Transform target = null;
                OverriderSortOrder OSO1 = hit1.collider.GetComponent<OverriderSortOrder>();
                OverriderSortOrder OSO2 = hit2.collider.GetComponent<OverriderSortOrder>();

                // An OverriderSortOrder on a hit surface wins, the first corner's taking
                // precedence over the second's.
                if (OSO1 != null || OSO2 != null)
                {
                    if (OSO1 != null)
                    {
                        autoLayerOrder = OSO1.sortingOrder;
                        target = hit1.transform;
                    }
                    else if (OSO2 != null)
                    {
                        autoLayerOrder = OSO2.sortingOrder;
                        target = hit2.transform;
                    }
                }
                else
                {
                    
                    Vector2 fixedHit1 = hit1.point;
                    Vector2 fixedHit2 = hit2.point;
                    fixedHit1.y -= MenuCanvas.Instance.bonusHeight;
                    fixedHit2.y -= MenuCanvas.Instance.bonusHeight;

                    // With no overrider, the smaller order wins, which is the hit higher on
                    // screen; orders 400 and 600 pick 400 and hit1, and a tie picks hit2.
                    int layerOrder1 = (int)((1 - Camera.main.WorldToViewportPoint(fixedHit1).y) * 1000f);
                    int layerOrder2 = (int)((1 - Camera.main.WorldToViewportPoint(fixedHit2).y) * 1000f);
                    if (layerOrder1 < layerOrder2)
                    {
                        autoLayerOrder = layerOrder1;
                        target = hit1.transform;
                    }
                    else
                    {
                        autoLayerOrder = layerOrder2;
                        target = hit2.transform;
                    }
                }

                foreach (Renderer R in allRenderers)
                {
                    R.sortingOrder = autoLayerOrder;
                }

                foreach (OverriderSortOrder OSO in allOverWriters)
                {
                    OSO.sortingOrder = autoLayerOrder;
                }

                // Becomes a child of the chosen surface. Every child of that surface then gets z =
                // -order - index * 0.1; order 500 at index 2 gives z -500.2.
                transform.SetParent(target);
                for (int i = 0; i < target.childCount; i++)
                {
                    target.GetChild(i).position = new Vector3(target.GetChild(i).position.x, target.GetChild(i).position.y, -autoLayerOrder - (i * 0.1f));
                }
                // Sound sources are moved back to camera z after the z loop shifted them along
                // with their parent.
                var soundObj = GetComponentsInChildren<AudioController>();
                foreach (var sound in soundObj)
                {
                    sound.transform.position = new Vector3(sound.transform.position.x, sound.transform.position.y, Camera.main.transform.position.z);
                }
                Debug.DrawLine(boundsMin, hit1.point, Color.yellow, 1);
                Debug.DrawLine(boundsMax, hit2.point, Color.yellow, 1);
            }
        }

        public void RecalculateBounds()
        {
            spritesBound = CalculateSpritesBound();
        }

        public void SetSortingOrderTo(int SortingNr, string sortingLayer = "S_PICK")
        {
            allOverWriters = GetComponentsInChildren<OverriderSortOrder>(true).ToList();
            allRenderers = GetComponentsInChildren<Renderer>(true);

            foreach (Renderer R in allRenderers)
            {
                R.sortingOrder = SortingNr;
                R.sortingLayerName = sortingLayer;
            }
            foreach (OverriderSortOrder OSO in allOverWriters)
            {
                OSO.sortingOrder = SortingNr;
                // Enum.Parse throws if sortingLayer is not a name in sortNameType.
                OSO.sortingLayerName = (OverriderSortOrder.sortNameType)(Enum.Parse(typeof(OverriderSortOrder.sortNameType), sortingLayer));
            }

        }

        /// <summary>
        /// Clamps the target so all sprites stay on screen. x lies between the screen's left edge
        /// minus the left-most offset and its right edge minus the right-most offset.
        /// </summary>
        private Vector3 MoveBetweenBounds(float moveX, float moveY)
        {
            float spriteBound_minX = transform.position.x + spritesBound.x;
            float spriteBound_minY = transform.position.y + spritesBound.w;
            float spriteBound_maxX = transform.position.x + spritesBound.y;
            float spriteBound_maxY = transform.position.y + spritesBound.z;

            float bonusH = 0f;
            if (!IsCharacter)
            {
                // Non-characters may not sink below bonusHeight above the screen bottom.
                bonusH = MenuCanvas.Instance.bonusHeight;
            }

            return new Vector3(Mathf.Clamp(moveX,
                Camera2D.Instance.TopLeft.x - spritesBound.y,
                Camera2D.Instance.TopRight.x - spritesBound.x),

                Mathf.Clamp(moveY,
                Camera2D.Instance.BottomLeft.y + bonusH - spritesBound.w,
                Camera2D.Instance.TopLeft.y - spritesBound.z),

                0f);
        }

        private void IgnoredColliders()
        {
            List<int> layerIndexList = new List<int>();
            List<Collider2D> ignoreCollList = new List<Collider2D>();

            // Only user layers 8–31 of the mask are checked; each set bit i adds layer index i,
            // since log2 of 1 << i is i.
            for (int i = 8; i < 32; i++)
            {
                int layer = 1 << i;
                int result = ignoredColliders.value & layer;
                if (result == layer)
                {
                    layerIndexList.Add((int)Math.Log(layer, 2));
                }
            }

            foreach (var layerIndex in layerIndexList)
            {
                // Collects a collider from each active object tagged "Collider" that is on one of
                // those layers.
                foreach (GameObject colliderObj in GameObject.FindGameObjectsWithTag("Collider"))
                {
                    if (colliderObj.gameObject.layer == layerIndex && colliderObj.gameObject.activeSelf)
                    {
                        ignoreCollList.Add(colliderObj.gameObject.GetComponent<Collider2D>());
                    }
                }
            }

            foreach (var collider in ignoreCollList)
            {
                // Only the polygon collider is excluded from them, so the trigger box still
                // overlaps those objects.
                Physics2D.IgnoreCollision(PolyColliderObj, collider, true);
            }
        }

        public Vector4 CalculateSpritesBound()
        {
            // Sentinels of ±99999 are replaced by the real extremes; if no enabled sprite outside
            // "IgnoreBounds" exists, they stay and give huge offsets.
            Vector4 edgeValues = new Vector4(-99999, -99999, 99999, 99999);

            foreach (SpriteRenderer sR in GetComponentsInChildren<SpriteRenderer>())
            {
                if (sR.enabled && sR.tag != "IgnoreBounds")
                {
                    if (sR.bounds.max.x > edgeValues.x)
                    {
                        edgeValues = new Vector4(sR.bounds.max.x, edgeValues.y, edgeValues.z, edgeValues.w);
                    }
                    if (sR.bounds.max.y > edgeValues.y)
                    {
                        edgeValues = new Vector4(edgeValues.x, sR.bounds.max.y, edgeValues.z, edgeValues.w);
                    }
                    if (sR.bounds.min.x < edgeValues.z)
                    {
                        edgeValues = new Vector4(edgeValues.x, edgeValues.y, sR.bounds.min.x, edgeValues.w);
                    }
                    if (sR.bounds.min.y < edgeValues.w)
                    {
                        edgeValues = new Vector4(edgeValues.x, edgeValues.y, edgeValues.z, sR.bounds.min.y);
                    }
                }

            }
            float maxY = edgeValues.y - transform.position.y;
            float minY = edgeValues.w - transform.position.y;
            float minX = edgeValues.x - transform.position.x;
            float maxX = edgeValues.z - transform.position.x;

            // Packed as right, left, top and bottom offsets from the current position, the layout
            // that MoveBetweenBounds reads.
            return new Vector4(minX, maxX, maxY, minY);
        }

        private void SetCollidersState(bool state)
        {
            if (BoxColliderObj != null)
            {
                BoxColliderObj.enabled = state;
            }
            if (PolyColliderObj != null)
            {
                PolyColliderObj.enabled = state;
            }

        }

        private void MoveObject(float moveX, float moveY)
        {
            moveX += clickOffset.x;
            // The finger lift is added to y only, so the object rises above the grip point.
            moveY += clickOffset.y + fingerOffset;
            Vector3 handleNewPosition = MoveBetweenBounds(moveX, moveY);
            // y is scaled by 0.99 after clamping, so a clamped 5 becomes 4.95; z is kept.
            transform.position = new Vector3(handleNewPosition.x, handleNewPosition.y * 0.99f, transform.position.z);
        }

        RaycastHit2D hitTarget;
        private void NonTaggedContainers(bool hide)
        {
            if (hide)
            {
                // Records only enabled, non-target containers, so restoring never turns on a
                // collider that was already off.
                disabledContainers = new List<Container>();
                foreach (Container c in GameManager.Instance.allContainers)
                {
                    if (!DoeasTargetContainersContainThis(c.tagName) &&
                        c.GetComponent<BoxCollider2D>().enabled)
                    {
                        disabledContainers.Add(c);
                        c.GetComponent<BoxCollider2D>().enabled = false;
                    }
                }
            }
            else
            {
                if (disabledContainers == null)
                {
                    disabledContainers = new List<Container>();
                }
                foreach (Container c in disabledContainers)
                {
                    // Skips destroyed containers, which compare equal to null in Unity.
                    if (c != null)
                    {
                        c.GetComponent<BoxCollider2D>().enabled = true;

                    }
                }
            }
        }
        /// <summary>
        /// Linear scan; true if any entry in targetContainers has this tag.
        /// </summary>
        private bool DoeasTargetContainersContainThis(TagName tagName)
        {
            foreach (var tc in targetContainers)
            {
                if (tc.tagName == tagName)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True only if an entry with this tag also has onlyDetectHover set.
        /// </summary>
        private bool OnlyDetectHover(TagName tagName)
        {
            foreach (var tc in targetContainers)
            {
                if (tc.tagName == tagName && tc.onlyDetectHover)
                {
                    return true;
                }
            }
            return false;
        }

    }
}
