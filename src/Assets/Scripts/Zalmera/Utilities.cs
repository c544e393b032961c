/*
 * Static helpers for world and viewport mouse positions from the main camera, recursive child
 * component search, 2D point raycasts, comma splitting, linear remapping, Base64 BinaryFormatter
 * round trips and an open-interval range test.
 */
namespace Zalmera
{
	using UnityEngine;
	using System.Collections.Generic;
	using System.IO;
	using System.Runtime.Serialization.Formatters.Binary;

	public static class Utilities
	{
		public static Vector2 MousePosition { get { return Camera.main.ScreenToWorldPoint(Input.mousePosition); } }
		public static Vector2 MousePositionViewport { get { return Camera.main.ScreenToViewportPoint(Input.mousePosition); } }

		/// <summary>
		/// Searches depth-first and excludes transformForSearch itself. A child's descendants come
		/// before the child, so A with child B and grandchild C yields C, then B.
		/// </summary>
		public static List<T> GetChildsComponents<T>(Transform transformForSearch) where T : Component
		{
			List<T> list = new List<T>();

			foreach (Transform tr in transformForSearch)
			{
				list.AddRange(GetChildsComponents<T>(tr));

				T comp = tr.gameObject.GetComponent<T>();

				if (comp != null)
				{
					list.Add(comp);
				}
			}

			return list;
		}

		/// <summary>
		/// A zero direction makes the cast only hit colliders containing the point.
		/// </summary>
		public static RaycastHit2D Ray2D(LayerMask layer) { return Physics2D.Raycast(MousePosition, Vector2.zero, Mathf.Infinity, layer.value); }

		public static RaycastHit2D Ray2DCustom(LayerMask layer, Vector3 position) { return Physics2D.Raycast(position, Vector2.zero, Mathf.Infinity, layer.value); }

		/// <summary>
		/// Casts straight down from the position, unlike the zero-direction casts.
		/// </summary>
		public static RaycastHit2D Ray2DCustomDown(LayerMask layer, Vector3 position) { return Physics2D.Raycast(position, -Vector2.up, Mathf.Infinity, layer.value); }

		public static RaycastHit2D[] Ray2DAll(LayerMask layer) { return Physics2D.RaycastAll(Utilities.MousePosition, Vector2.zero, Mathf.Infinity, layer.value); }

		public static RaycastHit2D[] Ray2DAllCustom(LayerMask layer, Vector3 position) { return Physics2D.RaycastAll(position, Vector2.zero, Mathf.Infinity, layer.value); }

		public static string[] SplitStringComma(string text)
		{
			// Keeps empty entries and spaces, so "a,,b" yields "a", "", "b".
			return text.Split(',');
		}

		public static List<string> SplitStringToList(string text)
		{
			List<string> list = new List<string>();

			string[] items = text.Split(',');

			foreach (var item in items)
			{
				list.Add(item);
			}

			return list;
		}

		/// <summary>
		/// Maps linearly between ranges. For example, 5 from 0..10 to 100..200 gives 100 + 5 × 100
		/// / 10 = 150. Values outside the source range extrapolate, and equal fromMin and fromMax
		/// divide by zero.
		/// </summary>
		public static float RemapInterval(float value, float fromMin, float fromMax, float toMin, float toMax)
		{
			return toMin + (value - fromMin) * (toMax - toMin) / (fromMax - fromMin);
		}

		public static string SerializeObject<T>(T objectToSerialize)
		{
			BinaryFormatter formatter = new BinaryFormatter();
			MemoryStream stream = new MemoryStream();

			try
			{
				formatter.Serialize(stream, objectToSerialize);
				stream.Position = 0;
				return System.Convert.ToBase64String(stream.ToArray());

			}
			finally
			{
				stream.Close();
			}
		}

		public static T DeserializeObject<T>(string str)
		{
			BinaryFormatter formatter = new BinaryFormatter();

			// Text that is not valid Base64 throws a FormatException here.
			byte[] bytes = System.Convert.FromBase64String(str);
			MemoryStream stream = new MemoryStream(bytes);

			try
			{

				return (T)formatter.Deserialize(stream);
			}
			finally
			{
				stream.Close();
			}
		}

		/// <summary>
		/// Both limits are excluded, so IsInRange(1, 1, 2) returns false.
		/// </summary>
		public static bool IsInRange(float val, float minLimit, float maxLimit)
		{
			if (val > minLimit && val < maxLimit)
			{
				return true;
			}

			return false;
		}

	}
}
