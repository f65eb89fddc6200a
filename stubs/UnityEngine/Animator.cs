// Stand-in for UnityEngine's Animator (engine stand-in): one clip of clipLength seconds whose end sends the eventFunction message once.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public float speed = 1f;
        public float clipLength = 1f;
        public string eventFunction;
        float mTime;
        bool mFired;

        void Update()
        {
            if (mFired)
                return;
            mTime += Time.deltaTime * speed;
            if (mTime < clipLength)
                return;
            mFired = true;
            if (!string.IsNullOrEmpty(eventFunction))
                gameObject.SendMessage(eventFunction);
        }
    }
}
