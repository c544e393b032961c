/*
 * Applies a per-prefab uniform scale and local offset to a gift. SetOffset adds the offset and
 * ResetOffset subtracts it, so calling SetOffset twice without a reset shifts the gift twice.
 */
using UnityEngine;

namespace Zalmera
{
    public class GiftItem : MonoBehaviour
    {
        public enum GiftPosition { Left, Right }
        public GiftPosition position;
        public Vector3 offset;
        public float scale = 1;
        public void SetScale()
        {
            transform.localScale = Vector3.one * scale;
        }
        public void SetOffset()
        {
            transform.localPosition += offset;
        }
        public void ResetScale(float to = 1)
        {
            transform.localScale = Vector3.one * to;
        }
        public void ResetOffset()
        {
            transform.localPosition -= offset;
        }
    }
}
