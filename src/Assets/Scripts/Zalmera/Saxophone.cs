/*
 * Controls a saxophone pickup held by a character. When it is accepted into a hand container it
 * subscribes to that character's stance, drag and visibility events, poses itself for the
 * character type and stance, and plays note particles plus one of two looping clips chosen at
 * random. Removal from a hand, or discarding, unsubscribes those handlers and silences notes and
 * loops. The ground events only reset sprite sorting.
 */
using UnityEngine;

namespace Zalmera{
public class Saxophone : MonoBehaviour {

	/// <summary>
	/// These note emitters are paused and cleared, not stopped, whenever the sax leaves a hand or
	/// its character is hidden.
	/// </summary>
	public ParticleSystem note_1;
	public ParticleSystem note_2;
	public AudioClip onGround;
	/// <summary>
	/// The AdultFemale values are used for CharacterType.MOM. The right hand has separate standing
	/// and sitting poses.
	/// </summary>
	[Header("RightHandAdultFemale")]
	public Vector3 rightAngleAdult;
	public Vector3 rightOffsetAdult;
	public Vector3 rightAngleAdultSitting;
	public Vector3 rightOffsetAdultSitting;
	[Header("LeftHandAdultFemale")]
	public Vector3 leftAngleAdult;
	public Vector3 leftOffsetAdult;
	/// <summary>
	/// The RightHandAdult and LeftHandAdult groups are used for CharacterType.DAD.
	/// </summary>
	[Header("RightHandAdult")]
	public Vector3 rightAngleAdultMale;
	public Vector3 rightOffsetAdultMale;
	public Vector3 rightAngleAdultSittingMale;
	public Vector3 rightOffsetAdultSittingMale;
	[Header("LeftHandAdult")]
	public Vector3 leftAngleMale;
	public Vector3 leftOffsetMale;
	/// <summary>
	/// The Teen values cover both TEENBOY and TEENGIRL.
	/// </summary>
	[Header("RightHandTeen")]
	public Vector3 rightAngleTeen;
	public Vector3 rightOffsetTeen;
	public Vector3 rightAngleTeenSitting;
	public Vector3 rightOffsetTeenSitting;
	[Header("LeftHandTeen")]
	public Vector3 leftAngleTeen;
	public Vector3 leftOffsetTeen;
	/// <summary>
	/// The Kid values cover both BOY and GIRL.
	/// </summary>
	[Header("RightHandKid")]
	public Vector3 rightAngleKid;
	public Vector3 rightOffsetKid;
	public Vector3 rightAngleKidSitting;
	public Vector3 rightOffsetKidSitting;
	[Header("LeftHandKid")]
	public Vector3 leftAngleKid;
	public Vector3 leftOffsetKid;


	/// <summary>
	/// Only one of these two loops is audible at a time; the choice is made at random on acceptance
	/// and whenever the character becomes visible.
	/// </summary>
	public AudioClip soundSaxo1;
	public AudioClip soundSaxo2;

	 /// <summary>
	 /// Both controllers are created once in Start and are only played or stopped afterwards, never
	 /// recreated.
	 /// </summary>
	 AudioController ac1;
	 AudioController ac2;

	PickController pc;
	/// <summary>
	/// Holds the character whose hand has the sax. It is set in HandleAccepted and cleared in
	/// HandleRemoved, and HandleDiscarded and HandleMouseUp unsubscribe only when it is non-null.
	/// </summary>
	CharController cc;

	/// <summary>
	/// Applied when the sax enters a hand and again by StandingPosition.
	/// </summary>
	public Vector3 rightScale;
	public Vector3 leftScale;

	void Start(){

		pc = GetComponent<PickController> ();
		// The handlers call ac1 and ac2 without null checks, so both are created before any event
		// is subscribed.
		ac1 = SoundManager.Instance.Init (SoundManager.SoundType.Effect, soundSaxo1 ? soundSaxo1.name : "no sound", 1f,true, transform,true);
		ac2 = SoundManager.Instance.Init (SoundManager.SoundType.Effect, soundSaxo2 ? soundSaxo2.name : "no sound", 1f,true, transform,true);

		pc.OnWasAccepted += HandleAccepted;
		pc.OnWasRemoved += HandleRemoved;
		pc.OnWasDiscarded += HandleDiscarded;
		pc.OnHitGround += HandleHitGround;
		pc.OnGround += HandleGround;
	}

	/// <summary>
	/// Both ground callbacks only ask the PickController to restore sprite sorting orders.
	/// </summary>
	void HandleHitGround (Collision2D col)
	{
		pc.SetSpritesSortingOrders ();
	}

	void HandleGround (Collider2D col)
	{
		pc.SetSpritesSortingOrders ();
	}

	/// <summary>
	/// This unsubscribes from the stance, drag and visibility events of the stored character, then
	/// silences both note emitters and both loops.
	/// </summary>
	void HandleDiscarded (Container con)
	{
		if (cc != null) {
			cc.OnChangeState -= HandleCharStance;
			cc.GetComponent<PickController> ().OnMouseDrag -= HandleCharDrag;
			cc.visibilityObject.OnVisibility -= HandleVisibiliti;
		}

		note_1.Pause ();
		note_1.Clear ();
		note_2.Pause ();
		note_2.Clear ();
		ac1.Stop ();
		ac2.Stop ();
	}

	/// <summary>
	/// This drops the stance and drag subscriptions but keeps the visibility one, then silences
	/// notes and loops.
	/// </summary>
	void HandleMouseUp ()
	{
		if (cc != null) {
			cc.OnChangeState -= HandleCharStance;
			cc.GetComponent<PickController> ().OnMouseDrag -= HandleCharDrag;
		}
		note_1.Pause ();
		note_1.Clear ();
		note_2.Pause ();
		note_2.Clear ();
		ac1.Stop ();
		ac2.Stop ();
	}
	/// <summary>
	/// Only hand containers matter. The character is found through the parent hierarchy rather than
	/// through cc, so the sax must still sit under that character when OnWasRemoved fires.
	/// </summary>
	void HandleRemoved (Container con)
	{
		if (con.tagName == TagName.CharHandL || con.tagName == TagName.CharHandR) {
			pc.GetComponentInParent<CharController> ().OnChangeState -= HandleCharStance;
			pc.GetComponentInParent<CharController> ().visibilityObject.GetComponent<Visibiliti> ().OnVisibility -= HandleVisibiliti;
			pc.GetComponentInParent<CharController> ().GetComponent<PickController> ().OnMouseDrag -= HandleCharDrag;
			cc = null;
			ac1.Stop ();
			ac2.Stop ();
			note_1.Pause ();
			note_1.Clear ();
			note_2.Pause ();
			note_2.Clear ();
		}
	}

	/// <summary>
	/// When the character becomes visible, one loop restarts and the notes play. When it is hidden,
	/// only the notes pause and clear, and the current loop keeps playing.
	/// </summary>
	void HandleVisibiliti (bool isVisible)
	{
		if (isVisible) {
			// The integer Random.Range(0,100) yields 0 to 99, so values 51 to 99 pick ac2 (49 of
			// 100) and 0 to 50 pick ac1 (51 of 100).
			if(Random.Range(0,100)>50){
				ac1.Stop ();
				ac2.Play ();
			}else{
				ac1.Play ();
				ac2.Stop ();
			}
			note_1.Play ();
			note_2.Play ();

		} else {
			note_1.Pause ();
			note_1.Clear ();
			note_2.Pause ();
			note_2.Clear ();
		}
	}

	/// <summary>
	/// The scale is set by which hand holds the sax. Then the character's events are subscribed.
	/// </summary>
	void HandleAccepted (Container con)
	{
		if (con.tagName == TagName.CharHandR || con.tagName == TagName.CharHandL) {
			if (con.tagName == TagName.CharHandR) {
				pc.transform.localScale = rightScale;
			}
			if (con.tagName == TagName.CharHandL) {
				pc.transform.localScale = leftScale;
			}
			cc = pc.GetComponentInParent<CharController> ();
			pc.GetComponentInParent<CharController> ().OnChangeState += HandleCharStance;
			pc.GetComponentInParent<CharController> ().GetComponent<PickController> ().OnMouseDrag += HandleCharDrag;
			pc.GetComponentInParent<CharController> ().visibilityObject.GetComponent<Visibiliti> ().OnVisibility += HandleVisibiliti;
			// Calling the stance handler at once poses the sax for the current stance without
			// waiting for a change event.
			HandleCharStance (pc.GetComponentInParent<CharController> ().CurrentStance);
			note_1.Play ();
			note_2.Play ();
			if(Random.Range(0,100)>50){
				ac1.Stop ();
				ac2.Play ();
			}else{
				ac1.Play ();
				ac2.Stop ();
			}
		}
	}
		

	/// <summary>
	/// Moves both loop controllers to the camera's z depth while keeping their x and y.
	/// </summary>
	void HandleCharDrag ()
	{
		ac1.transform.position = new Vector3 (ac1.transform.position.x, ac1.transform.position.y, Camera.main.transform.position.z);
		ac2.transform.position = new Vector3 (ac2.transform.position.x, ac2.transform.position.y, Camera.main.transform.position.z);
		print ("asd");
	}

	/// <summary>
	/// Stances other than SITTING and STANDING leave the pose untouched.
	/// </summary>
	void HandleCharStance (CharController.StanceTypes stance)
	{
		if (stance == CharController.StanceTypes.SITTING) {
			SittingPosition ();
		} else if (stance == CharController.StanceTypes.STANDING) {
			StandingPosition ();
		}
	}

	/// <summary>
	/// The nearest parent Container's tag picks the hand, and the character type picks the offset
	/// and angle pair. Each check is independent, so a type matching none of them keeps its current
	/// pose.
	/// </summary>
	private void StandingPosition(){
		if (pc.GetComponentInParent<Container> ().tagName == TagName.CharHandR) {
			pc.transform.localScale = rightScale;
			if (pc.GetComponentInParent<CharController> ().CharType == CharController.CharacterType.MOM) {
				pc.transform.localPosition = rightOffsetAdult;
				pc.transform.localEulerAngles = rightAngleAdult;
			}
			if (pc.GetComponentInParent<CharController>().CharType ==CharController.CharacterType.DAD){
				pc.transform.localPosition = rightOffsetAdultMale;
				pc.transform.localEulerAngles = rightAngleAdultMale;
			}
			if (pc.GetComponentInParent<CharController> ().CharType == CharController.CharacterType.TEENBOY ||
				pc.GetComponentInParent<CharController>().CharType == CharController.CharacterType.TEENGIRL) {
				pc.transform.localPosition = rightOffsetTeen;
				pc.transform.localEulerAngles = rightAngleTeen;
			}
			if (pc.GetComponentInParent<CharController> ().CharType == CharController.CharacterType.BOY ||
				pc.GetComponentInParent<CharController>().CharType == CharController.CharacterType.GIRL) {
				pc.transform.localPosition = rightOffsetKid;
				pc.transform.localEulerAngles = rightAngleKid;
			}

		}
		if (pc.GetComponentInParent<Container> ().tagName == TagName.CharHandL) {
			// pc lives on this same GameObject, so transform and pc.transform refer to the same
			// Transform here.
			transform.localScale = leftScale;
			if (pc.GetComponentInParent<CharController> ().CharType == CharController.CharacterType.MOM) {
				pc.transform.localPosition = leftOffsetAdult;
				pc.transform.localEulerAngles = leftAngleAdult;
			}
			if (pc.GetComponentInParent<CharController>().CharType ==CharController.CharacterType.DAD){
				pc.transform.localPosition = leftOffsetMale;
				pc.transform.localEulerAngles = leftAngleMale;
			}
			if (pc.GetComponentInParent<CharController> ().CharType == CharController.CharacterType.TEENBOY ||
				pc.GetComponentInParent<CharController>().CharType == CharController.CharacterType.TEENGIRL) {
				pc.transform.localPosition = leftOffsetTeen;
				pc.transform.localEulerAngles = leftAngleTeen;
			}
			if (pc.GetComponentInParent<CharController> ().CharType == CharController.CharacterType.BOY ||
				pc.GetComponentInParent<CharController>().CharType == CharController.CharacterType.GIRL) {
				pc.transform.localPosition = leftOffsetKid;
				pc.transform.localEulerAngles = leftAngleKid;
			}

		}

	}

	/// <summary>
	/// The right hand uses the sitting variants and keeps its current scale. The left hand reuses
	/// the standing left pose values.
	/// </summary>
	private void SittingPosition(){
		if (pc.GetComponentInParent<Container> ().tagName == TagName.CharHandR) {
			if (pc.GetComponentInParent<CharController> ().CharType == CharController.CharacterType.MOM) {
				pc.transform.localPosition = rightOffsetAdultSitting;
				pc.transform.localEulerAngles = rightAngleAdultSitting;
			}
			if (pc.GetComponentInParent<CharController>().CharType ==CharController.CharacterType.DAD){
				pc.transform.localPosition = rightOffsetAdultSittingMale;
				pc.transform.localEulerAngles = rightAngleAdultSittingMale;
			}
			if (pc.GetComponentInParent<CharController> ().CharType == CharController.CharacterType.TEENBOY ||
				pc.GetComponentInParent<CharController>().CharType == CharController.CharacterType.TEENGIRL) {
				pc.transform.localPosition = rightOffsetTeenSitting;
				pc.transform.localEulerAngles = rightAngleTeenSitting;
			}
			if (pc.GetComponentInParent<CharController> ().CharType == CharController.CharacterType.BOY ||
				pc.GetComponentInParent<CharController>().CharType == CharController.CharacterType.GIRL) {
				pc.transform.localPosition = rightOffsetKidSitting;
				pc.transform.localEulerAngles = rightAngleKidSitting;
			}

		}
		if (pc.GetComponentInParent<Container> ().tagName == TagName.CharHandL) {
			transform.localScale = leftScale;
			if (pc.GetComponentInParent<CharController> ().CharType == CharController.CharacterType.MOM) {
				pc.transform.localPosition = leftOffsetAdult;
				pc.transform.localEulerAngles = leftAngleAdult;
			}
			if (pc.GetComponentInParent<CharController>().CharType ==CharController.CharacterType.DAD){
				pc.transform.localPosition = leftOffsetMale;
				pc.transform.localEulerAngles = leftAngleMale;
			}
			if (pc.GetComponentInParent<CharController> ().CharType == CharController.CharacterType.TEENBOY ||
				pc.GetComponentInParent<CharController>().CharType == CharController.CharacterType.TEENGIRL) {
				pc.transform.localPosition = leftOffsetTeen;
				pc.transform.localEulerAngles = leftAngleTeen;
			}
			if (pc.GetComponentInParent<CharController> ().CharType == CharController.CharacterType.BOY ||
				pc.GetComponentInParent<CharController>().CharType == CharController.CharacterType.GIRL) {
				pc.transform.localPosition = leftOffsetKid;
				pc.transform.localEulerAngles = leftAngleKid;
			}

		}}
}
}
