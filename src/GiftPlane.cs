/*
 * Flies along a Catmull-Rom path through four viewport points over 10 seconds, from beyond the
 * right edge (x 1.2) to beyond the left edge (x -0.2), then destroys itself. Each new touch is
 * converted to world space and tested against colliders; the first touch that hits this object
 * sets mHaveTouched, and later touches are ignored.
 */
using UnityEngine;
using DG.Tweening;
using GFramework;
using QuariRix.Config;
using QuariRix;

public class GiftPlane : MonoBehaviour {

	bool mHaveTouched;

	// Use this for initialization
	void Start () {
		Vector3 pos1 = Camera.main.ViewportToWorldPoint(new Vector3(1.2f, 0.7f));
		pos1.z = 0;
		transform.position = pos1;
		Vector3 pos2 = Camera.main.ViewportToWorldPoint(new Vector3(0.75f, 0.95f));
		pos2.z = 0;
		Vector3 pos3 = Camera.main.ViewportToWorldPoint(new Vector3(0.25f, 0.65f));
		pos3.z = 0;
		Vector3 pos4 = Camera.main.ViewportToWorldPoint(new Vector3(-0.2f, 0.8f));
		pos4.z = 0;
		Vector3[] path = new Vector3[]{pos1, pos2, pos3, pos4};
		transform.DOPath(path, 10f, PathType.CatmullRom, PathMode.Full3D, 10).OnComplete(OnFlyDone);
	}

	void OnFlyDone()
	{
		Destroy(gameObject);
	}

	void Update()
	{
		foreach( Touch touch in Input.touches ) {
			if( touch.phase != TouchPhase.Began ) continue;
			Vector3 pos = Camera.main.ScreenToWorldPoint(touch.position);
			Vector2 pos2d = new Vector2(pos.x, pos.y);
			ProcessTouch(pos2d);
		}
	}

	void ProcessTouch(Vector2 p)
	{
		if (mHaveTouched) {
			return;
		}
		// OverlapPoint returns a single collider, so another collider at the same point can be
		// returned instead of this one.
		Collider2D c = Physics2D.OverlapPoint( p );
		if( c == null ) return;
		if(c.gameObject != gameObject) {
			return;
		}
		OnTouch();
	}

	void OnTouch()
	{
		mHaveTouched = true;
	}
}
