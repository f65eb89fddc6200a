/*
 * Moves a projectile straight along the direction given to Init at mSpeed units per second while
 * it spins, and destroys it on touching an object tagged Border. Its own Update reads the shared
 * pause flag directly.
 */
using UnityEngine;
using QuariRix;

public class Bullet : BaseCharacter
{
    public float mSpeed = 3.0f;

    private Vector3 mDirection = Vector3.up;

    public void Init(Vector3 dir, float speed = 3)
    {
        mDirection = dir.normalized;
        mSpeed = speed;
    }

    void Update()
    {
        if (BaseCharacter.mIsPaused)
			return;

        float deltaSpeed = mSpeed * Time.deltaTime;
        transform.position = Vector3.MoveTowards(transform.position, transform.position + mDirection, deltaSpeed);
        transform.RotateAroundLocal(Vector3.back, 0.1f);
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Border")
            DestroyObject(this.gameObject);
    }
}
