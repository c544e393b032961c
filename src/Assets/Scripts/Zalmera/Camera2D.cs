using UnityEngine;

namespace Zalmera
{
	// The world corners and width of the view of the orthographic camera beside it.
	[RequireComponent (typeof(Camera))]
	public class Camera2D : MonoBehaviour
	{
		public static Camera2D Instance;
		Camera cam;

		void Awake ()
		{
			Instance = this;
			cam = GetComponent<Camera> ();
		}

		public float Width {
			get { return TopRight.x - TopLeft.x; }
		}

		public Vector3 TopLeft {
			get { return cam.ViewportToWorldPoint (new Vector3 (0f, 1f, 0f)); }
		}

		public Vector3 TopRight {
			get { return cam.ViewportToWorldPoint (new Vector3 (1f, 1f, 0f)); }
		}

		public Vector3 BottomLeft {
			get { return cam.ViewportToWorldPoint (new Vector3 (0f, 0f, 0f)); }
		}

		public Vector3 MiddleLeft {
			get { return cam.ViewportToWorldPoint (new Vector3 (0f, 0.5f, 0f)); }
		}

		public Vector3 MiddleRight {
			get { return cam.ViewportToWorldPoint (new Vector3 (1f, 0.5f, 0f)); }
		}
	}
}
