/*
 * Computes a world-space rectangle around an object. Reading Rect recalculates it from the union
 * of every child SpriteRenderer's bounds, so each read reflects current positions and repeats the
 * child search. CalculateColliderView fills the same fields from the BoxCollider2D instead and
 * also stores the transform position. DrawPerimeter draws the last stored rectangle with Gizmos,
 * sized by rayPoint.
 */
using UnityEngine;

namespace Dollhouse.Core
{
	public class DHBounds : MonoBehaviour
	{
		public bool showBounds = false;
		/// <summary>
		/// Last computed rectangle; when no sprite is found, its earlier values are left as they
		/// were.
		/// </summary>
		private Rectangle _rect;

		public float rayPoint = .3f;

		public Rectangle Rect
		{
			get 
			{
				CalculateSpritesView ();
				return _rect;
			}
		}

		void CalculateSpritesView()
		{
			// Starting from opposite infinities lets the first sprite set every edge.
			float left = float.PositiveInfinity;
			float bottom = float.PositiveInfinity;
			float right = float.NegativeInfinity;
			float top = float.NegativeInfinity;

			// With no sprites every edge would stay infinite, so the method logs and returns
			// without touching _rect.
			if ( GetComponentsInChildren<SpriteRenderer>().Length == 0 ) {
				Debug.LogError("### SPRITES BOUNDS: Object [" + name + "] dosen't have any sprite!");
				return;
			}

			foreach (SpriteRenderer s in GetComponentsInChildren<SpriteRenderer>())
			{
				if (s.bounds.min.x < left)
				{
					left = s.bounds.min.x;
				}
				
				if (s.bounds.min.y < bottom)
				{
					bottom = s.bounds.min.y;
				}
				
				if (s.bounds.max.x > right)
				{
					right = s.bounds.max.x;
				}
				
				if (s.bounds.max.y > top)
				{
					top = s.bounds.max.y;
				}
			}

			// Example: sprites spanning x 0..2 and 1..4, with y 0..3, give left 0, right 4, width
			// 4, height 3 and centre (2, 1.5).
			_rect.LeftBottomCorner = new Vector2 (left, bottom);
			_rect.LeftTopCorner = new Vector2 (left, top);
			_rect.RightTopCorner = new Vector2 (right, top);
			_rect.RightBottomCorner = new Vector2 (right, bottom);
			
			
			_rect.Width = right - left;
			_rect.Height = top - bottom;
			
			_rect.Center = new Vector2 (left + _rect.Width/2, bottom + _rect.Height/2);
			// Left, Top, Right and Bottom are the midpoints of the four edges.
			_rect.Left = new Vector2 ( _rect.Center.x - _rect.Width/2,  _rect.Center.y);
			_rect.Top = new Vector2 ( _rect.Center.x,  _rect.Center.y + _rect.Height/2);
			_rect.Right = new Vector2 ( _rect.Center.x + _rect.Width/2,  _rect.Center.y);
			_rect.Bottom = new Vector2 ( _rect.Center.x,  _rect.Center.y - _rect.Height/2);
		}

		void CalculateColliderView()
		{
			if ( GetComponent<BoxCollider2D>() == null) {
				Debug.LogError("### COLLIDER BOUNDS: Object [" + name + "] dosen't have any box collider!");
				return;
			}

			var collider = GetComponent<BoxCollider2D>();

				// Collider bounds are already in world space, so no transform is applied.
				var left = collider.bounds.min.x;
				var bottom = collider.bounds.min.y;
				var right = collider.bounds.max.x;
				var top = collider.bounds.max.y;

			_rect.LeftBottomCorner = new Vector2 (left, bottom);
			_rect.LeftTopCorner = new Vector2 (left, top);
			_rect.RightTopCorner = new Vector2 (right, top);
			_rect.RightBottomCorner = new Vector2 (right, bottom);
			
			
			_rect.Width = right - left;
			_rect.Height = top - bottom;
			
			_rect.Center = new Vector2 (left + _rect.Width/2, bottom + _rect.Height/2);
			_rect.Left = new Vector2 ( _rect.Center.x - _rect.Width/2,  _rect.Center.y);
			_rect.Top = new Vector2 ( _rect.Center.x,  _rect.Center.y + _rect.Height/2);
			_rect.Right = new Vector2 ( _rect.Center.x + _rect.Width/2,  _rect.Center.y);
			_rect.Bottom = new Vector2 ( _rect.Center.x,  _rect.Center.y - _rect.Height/2);

			_rect.globalPos = transform.position;
		}

		void DrawPerimeter()
		{
			Gizmos.color = Color.magenta;
			
			Gizmos.DrawLine( _rect.LeftBottomCorner,  _rect.LeftTopCorner);
			Gizmos.DrawLine( _rect.LeftTopCorner,  _rect.RightTopCorner);
			Gizmos.DrawLine( _rect.RightTopCorner,  _rect.RightBottomCorner);
			Gizmos.DrawLine( _rect.RightBottomCorner,  _rect.LeftBottomCorner);
			
			// Spheres of radius rayPoint mark the centre, the four corners and the four edge
			// midpoints.
			Gizmos.DrawSphere( _rect.Center, rayPoint);

			Gizmos.DrawSphere( _rect.LeftBottomCorner, rayPoint);
			Gizmos.DrawSphere( _rect.LeftTopCorner, rayPoint);
			Gizmos.DrawSphere( _rect.RightTopCorner, rayPoint);
			Gizmos.DrawSphere( _rect.RightBottomCorner, rayPoint);

			Gizmos.DrawSphere( _rect.Left, rayPoint);
			Gizmos.DrawSphere( _rect.Top, rayPoint);
			Gizmos.DrawSphere( _rect.Right, rayPoint);
			Gizmos.DrawSphere( _rect.Bottom, rayPoint);
		}
	}
}
