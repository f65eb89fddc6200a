// Stand-in for UnityEngine's RectTransformUtility (engine stand-in): a rect is sizeDelta times |lossyScale| around its position.
using System;

namespace UnityEngine
{
    public static class RectTransformUtility
    {
        // The camera is not used: screen points and UI positions share one space here.
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            Vector3 p = rect.position, s = rect.lossyScale;
            Vector2 size = rect.sizeDelta;
            return Math.Abs(screenPoint.x - p.x) <= Math.Abs(size.x * s.x) / 2f
                && Math.Abs(screenPoint.y - p.y) <= Math.Abs(size.y * s.y) / 2f;
        }
    }
}
