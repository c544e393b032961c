/*
 * Plain value type grouping a rectangle's center, size, named corner and side points, and a
 * position. It holds no logic, so whoever fills it must keep the fields consistent, and copies are
 * independent values.
 */
using UnityEngine;

namespace Dollhouse.Core
{
    public struct Rectangle
    {
        public Vector2 Center;
        public float Width;
        public float Height;
        public Vector2 LeftBottomCorner;
        public Vector2 LeftTopCorner;
        public Vector2 RightTopCorner;
        public Vector2 RightBottomCorner;
        public Vector2 Left;
        public Vector2 Top;
        public Vector2 Right;
        public Vector2 Bottom;
        public Vector3 globalPos;
    }
}
