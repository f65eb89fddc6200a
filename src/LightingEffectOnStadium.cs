/*
 * Stadium lightning: the Spine animation starts hidden, a coroutine turns it and its renderer on
 * every 2 to 4 seconds, and the animation's Complete event hides both again.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;
using Spine;

public class LightingEffectOnStadium : MonoBehaviour {
	SkeletonAnimation mSkeletonAnimation;
	MeshRenderer mMeshRenderer;
	// Use this for initialization
	
	void Start () {
		mSkeletonAnimation = GetComponent<SkeletonAnimation> ();
		mMeshRenderer = GetComponent<MeshRenderer> ();
		mMeshRenderer.enabled = false;
		mSkeletonAnimation.enabled = false;

		// Hiding on Complete lets each flash play once before the next random wait.
		mSkeletonAnimation.state.Complete += delegate(Spine.AnimationState state, int trackIndex, int loopCount) {
			mMeshRenderer.enabled =false;
			mSkeletonAnimation.enabled = false;
		};
		StartCoroutine("RandomPlayEffect");
	}
	IEnumerator RandomPlayEffect()
	{
		while (true) {
			yield return new WaitForSeconds(Random.Range(2.0f, 4.0f));

			mMeshRenderer.enabled = true;
			mSkeletonAnimation.enabled = true;
		}
	}
	

}
