/*
 * Lets the player draw chalk lines on a blackboard texture. Start sizes baseTex and fills it with
 * blackBoardColor. Each Update maps the mouse from screen space into 0..1 across the collider's
 * on-screen bounds, mirrored on x when flip is set. It then scales the result to texture pixels,
 * and while the left button is held after a press on the board, it paints a line from the previous
 * frame's point to the current one. The mouse handlers drive a looping chalk sound that is audible
 * only while the pointer keeps moving.
 */
namespace Zalmera
{
	using UnityEngine;

	public class Painter : MonoBehaviour
	{

		public bool flip;
		public Texture2D [] splatter1;
		public Texture2D [] splatter2;
		public Texture2D [] splatter3;
		public Texture2D baseTex;
		public Color blackBoardColor;

		Vector2 min, max;
		BoxCollider2D colider;

		public BrushTool brush = new BrushTool ();
		public Color color { get; set; }

		public float theWidth { get; set; }

		PickController pc;

		public AudioController ac;

		private Vector3 mousePos;
		private bool onBoard;
		Vector2 preDrag;
		Vector2 dragStart;
		Vector2 dragEnd;
		Vector2 lastSplatPos;
		float threshold;
		
		void Start ()
		{
			ac = SoundManager.Instance.Init (SoundManager.SoundType.Effect, "chalk on board", 1, true, transform, true);

			color = Color.black;
			theWidth = 3;
			// The loop below overwrites every pixel, so the texture's contents after Resize do not
			// matter.
			baseTex.Resize (750, 435);
			colider = GetComponent<BoxCollider2D> ();

		
			Color[] colorArray = baseTex.GetPixels ();
						
			for (int i = 0; i < colorArray.Length; ++i) {
				colorArray [i] = blackBoardColor; 
			}

			baseTex.SetPixels (colorArray);
			baseTex.Apply ();
			
		}

		void OnMouseDown(){

			mousePos = InputManager.Instance.GetMousePosition;
			ac.Play();

			onBoard = true;
	
		}

		void OnMouseDrag ()
		{
			

			// mousePos is only updated on moves larger than 0.1, so a slow drag stays silent until
			// the total movement since the last sample crosses that distance.
			if((mousePos - InputManager.Instance.GetMousePosition).magnitude > 0.1f)
			{
					ac.Volume = 1;
					mousePos = InputManager.Instance.GetMousePosition;
			}else{
				ac.Volume = 0;
			}


		}	

		void OnMouseUp(){
			ac.Stop();
			onBoard = false;
		}
		
		void OnDestroy ()
		{
			baseTex = null;
		}
		
		void HandleChangeBrushSize (BrushSize size)
		{
			brush.width = (int)size;
		}
		
		/// <summary>
		/// Maps value linearly from the range low1..high1 to low2..high2. For example, 150 in
		/// 100..300 gives 0.25 when mapped to 0..1, and 0.75 when mapped to 1..0.
		/// </summary>
		public static float Remap (float value, float low1, float high1, float low2, float high2)
		{
			return low2 + (value - low1) * (high2 - low2) / (high1 - low1);
		}
		
		void Update ()
		{
					
	
			//--- calculating borders
		
			if (colider) {
				min = Camera.main.WorldToScreenPoint (colider.bounds.min);
				max = Camera.main.WorldToScreenPoint (colider.bounds.max);
			}
			
			Vector2 touchPos = Input.mousePosition;
		
			// With flip set, x runs from 1 at the left edge to 0 at the right; y always runs from
			// 0 at the bottom to 1 at the top.
			touchPos = 	new Vector2 (Remap (touchPos.x, min.x, max.x, flip ? 1 : 0, flip ? 0 : 1), Remap (touchPos.y, min.y, max.y, 0, 1));
			
			dragEnd = touchPos;

			Vector3 point3 = new Vector2 (dragEnd.x * baseTex.width, dragEnd.y * baseTex.height);
			// preDrag holds the previous frame's dragEnd, so each frame's segment joins the last
			// one and a fast stroke stays continuous.
			Vector3 point3Old = new Vector2 (preDrag.x * baseTex.width, preDrag.y * baseTex.height);
			
		
			if (Input.GetKey ("mouse 0")  && onBoard) {
				Brush(point3, point3Old);
			}
			if (Input.GetKeyUp ("mouse 0") && dragStart != Vector2.zero) {
				dragStart = Vector2.zero;
				dragEnd = Vector2.zero;
			}
		
			if (Application.isMobilePlatform && Input.touchCount == 0) {
				dragStart = Vector2.zero;
				dragEnd = Vector2.zero;
			}
		
			// This runs every frame, even when nothing is drawn, so a new stroke starts from
			// wherever the pointer was on the frame before.
			preDrag = dragEnd;
		}
		
		void Brush (Vector2 p1, Vector2 p2)
		{
			// Nothing is drawn while InputManager reports a topmost object.
			if(InputManager.Instance.TopMost == null)
			{
		
				// A zero previous point, as preDrag holds before its first update, skips the
				// segment rather than drawing from the texture corner.
				if (p2 == Vector2.zero) {
					return;
				}

				Drawing.NumSamples = Drawing.Samples.None;
				// Equal endpoints get a 0.1 pixel offset so a click without movement still leaves
				// a dot.
				if (p2 == p1) {
					p2 = p1 + Vector2.up * 0.1f;
				}
				
				Drawing.PaintLine (p1, p2, theWidth, color, brush.hardness, baseTex);
				baseTex.Apply ();
		}
	}

    /// <summary>
    /// Holds brush settings; Brush passes only hardness to PaintLine, while the line width comes
    /// from theWidth.
    /// </summary>
    public class BrushTool
    {
        public float width = 3;
        public float hardness = 2;
        public float spacing = 10;
    }
}
}
