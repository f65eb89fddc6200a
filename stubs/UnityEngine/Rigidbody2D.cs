// Stand-in for UnityEngine's Rigidbody2D (engine stand-in): velocity, mass, drag and forces, moved by Physics2D.
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public float mass = 1f;
        public float drag = 0f;
        Vector2 mVelocity;
        Vector2 mForce;

        public Vector2 velocity
        {
            get { return mVelocity; }
            set { mVelocity = value; }
        }

        // Force mode: gathered and applied at the next physics step as v += F / m * dt.
        public void AddForce(Vector2 force)
        {
            mForce += force;
        }

        internal float InverseMass
        {
            get { return mass > 0f ? 1f / mass : 0f; }
        }

        internal void Step(float dt)
        {
            mVelocity += mForce * (InverseMass * dt);
            mForce = Vector2.zero;
            if (drag > 0f)
                mVelocity *= 1f / (1f + drag * dt);
            Move(mVelocity * dt);
        }

        internal void Move(Vector2 d)
        {
            Vector3 p = transform.position;
            transform.position = new Vector3(p.x + d.x, p.y + d.y, p.z);
        }
    }
}
