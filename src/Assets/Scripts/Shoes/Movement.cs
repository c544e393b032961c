/*
 * Moves a transform in a straight line from where it stood to that point plus an offset, driven by
 * a 0 to 1 factor supplied by the caller, and can also spin it about z.
 */
using UnityEngine;

namespace Zalmera {
    public class Movement {

        public Transform obj;
        Vector3 start;
        Vector3 end;

        public Movement(Vector3 offset, GameObject o) {
            obj = o.transform;
            start = obj.position;
            end = start + offset;
        }

        /// <summary>
        /// Restarts from the object's current position, optionally switching to another object
        /// first.
        /// </summary>
        public void Start(Vector3 offset, GameObject o = null) {
            if (o != null)
                obj = o.transform;
            start = obj.position;
            end = start + offset;
        }

        public void Move(float factor) {
            // Vector3.Lerp clamps factor, so values past 1 stop at end and values below 0 stay at
            // start.
            obj.position = Vector3.Lerp(start, end, factor);
        }

        public void Rotate(float angle) {
            obj.transform.Rotate(Vector3.forward, angle);
        }

    }
}
