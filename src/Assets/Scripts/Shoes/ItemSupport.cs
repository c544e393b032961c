/*
 * Defines a segment between two transforms that items can snap to. It adds itself to
 * SnapToSupport's shared list on Awake and measures how far a point lies from the segment.
 */
using UnityEngine;

namespace Zalmera {
    public class ItemSupport:MonoBehaviour{
        public Transform start;
        public int start_order;
        public Transform end;
        public int end_order;
        public bool FlipOnSnap;

        void Awake() {
            SnapToSupport.supports.Add(this);
        }

        //! distance from point to the segment start-end (in x and y); closest: the nearest point on the segment
        public float FindDistanceToSegment(Vector3 point, out Vector3 closest) {
            Vector2 a = start.position;
            Vector2 ab = (Vector2)end.position - a;
            // t is the point's projection along the segment, clamped to 0..1. For example, start
            // (0,0), end (4,0) and point (6,3) give t 1.5, clamped to 1, so closest is (4,0) and
            // the distance is about 3.61. z is interpolated into closest but ignored in the
            // distance.
            float t = Mathf.Clamp01(Vector2.Dot((Vector2)point - a, ab) / ab.sqrMagnitude);
            closest = Vector3.Lerp(start.position, end.position, t);
            return Vector2.Distance(point, closest);
        }

        void OnDrawGizmos() {
            // The blue line is drawn only when both ends are assigned.
            if(start!=null && end!=null) {
                Gizmos.color = Color.blue;
                Gizmos.DrawLine(start.position, end.position);
                GUIStyle s = new GUIStyle();
                s.normal.textColor = Color.blue;
            }
        }
    }
}
