// Stand-in for UnityEngine's Input, Touch and TouchPhase (engine stand-in): this frame's touches, fed by the host.
namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static Touch[] sTouches = new Touch[0];

        public static Touch[] touches
        {
            get { return (Touch[])sTouches.Clone(); }
        }

        internal static void SetTouches(Touch[] touches)
        {
            sTouches = touches == null ? new Touch[0] : (Touch[])touches.Clone();
        }
    }
}
