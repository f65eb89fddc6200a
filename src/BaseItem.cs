/*
 * Pickup items take their type from the inspector and destroy themselves when mTime runs out or
 * ForceDelete is set. They can also pop out along a short arc inside the stadium.
 */
using UnityEngine;
using QuariRix;
using DG.Tweening;
using GFramework;
using RalraLia;

public class BaseItem : BaseCharacter
{
	public eObjectType mType;
	public float mTime = 10f;
    public int mValue = 10;
	/// <summary>
	/// Static, so once it is set every item still counting down destroys itself on its next update.
	/// </summary>
	public static bool ForceDelete = false;

	void Awake()
	{
		if (mType == eObjectType.UNKNOWN) {
			Debug.LogError ("Must select an item type");
		}

		mObjectType = mType;
	}

	public override void CharacterUpdate(float dt)
	{
		// A negative timer means destruction was already requested, so it is not requested again.
		if (mTime < 0)
			return;

		mTime -= dt;
		if (mTime < 0 || ForceDelete)
			DestroyObject (this.gameObject);
	}

    public void PopCoin()
    {
        Vector3 startPos = transform.position;
        startPos.z = 0;

        Vector3 endPos = Random.insideUnitCircle;
        // The landing offset is 0.25 + r/3 for a sample of length r, so between 0.25 and about
        // 0.58 units.
        endPos = startPos + (endPos.normalized * 0.25f + endPos/3);
        float posOffset = GetComponent<Collider2D> ().bounds.size.x * 1.5f;

        Bounds bound = (GFramework.SingletonMono<RalraLia.GameStateManager>.instance.CurrentState as ActionPhaseState).GetStadium().GetStadiumBox();
        if (endPos.x < bound.min.x + posOffset)
            endPos.x = bound.min.x + posOffset;
        else if (endPos.x > bound.max.x - posOffset)
            endPos.x = bound.max.x - posOffset;

        if (endPos.y < bound.min.y + posOffset)
            endPos.y = bound.min.y + posOffset;
        else if (endPos.y > bound.max.y - posOffset)
            endPos.y = bound.max.y - posOffset;

        // A control point one unit above the midpoint makes the path arc upward.
        Vector3 midPos = (startPos + endPos) / 2 + Vector3.up;

        transform.DOPath(new Vector3[] { startPos, midPos, endPos }, 0.7f, PathType.CatmullRom, PathMode.Full3D);

        Vector3 prevScale = transform.localScale;
        // The item starts at a tenth of its size and grows back over 0.8 seconds while it travels.
        transform.localScale *= 0.1f; 
        transform.DOScale(prevScale, 0.8f);
    }
}
