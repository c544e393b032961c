using System.Collections.Generic;
using UnityEngine;

namespace Zalmera
{
	// The last scroll deltas, at most size of them, whose average carries the scroll on by inertia.
	public class FixedScrollQueue
	{
		readonly Queue<float> deltas = new Queue<float> ();
		readonly int size;

		public FixedScrollQueue (int size)
		{
			this.size = size;
		}

		public void Clear ()
		{
			deltas.Clear ();
		}

		public void EnqueueFloat (float delta)
		{
			deltas.Enqueue (delta);
			while (deltas.Count > size) {
				deltas.Dequeue ();
			}
		}

		public float AverageInertia ()
		{
			float total = 0f;
			foreach (float delta in deltas) {
				total += delta;
			}
			return deltas.Count == 0 ? 0f : total / deltas.Count;
		}

		public bool HasScrollHistory ()
		{
			return Mathf.Abs (AverageInertia ()) > 0.001f;
		}
	}
}
