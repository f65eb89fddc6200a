// Stand-in for the Spine runtime (Spine, Spine.Unity): a named animation of set length that reports each end; draws nothing.
using System;
using UnityEngine;

namespace Spine
{
	public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);

	public class AnimationState
	{
		public event CompleteDelegate Complete;

		internal void RaiseComplete(int trackIndex, int loopCount)
		{
			if (Complete != null)
				Complete(this, trackIndex, loopCount);
		}
	}
}

namespace Spine.Unity
{
	/// <summary>Marks a string field as an animation name (inspector only).</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class SpineAnimationAttribute : Attribute
	{
		public SpineAnimationAttribute(string startsWith = "", string dataField = "") { }
	}

	/// <summary>Plays AnimationName for `duration` seconds a time; state.Complete fires at each end.</summary>
	public class SkeletonAnimation : MonoBehaviour
	{
		public bool loop;
		public float timeScale = 1f;
		public float duration = 1f;
		[NonSerialized] Spine.AnimationState mState = new Spine.AnimationState();
		string mAnimationName;
		float mTime;
		int mLoops;
		bool mStopped;

		public Spine.AnimationState state { get { return mState; } }

		/// <summary>Setting a different name starts that animation from its beginning.</summary>
		public string AnimationName
		{
			get { return mAnimationName; }
			set
			{
				if (value == mAnimationName)
					return;
				mAnimationName = value;
				mTime = 0f;
				mLoops = 0;
				mStopped = false;
			}
		}

		void Update()
		{
			if (string.IsNullOrEmpty(mAnimationName) || mStopped || duration <= 0f)
				return;
			mTime += Time.deltaTime * timeScale;
			string name = mAnimationName;
			while (mTime >= duration && !mStopped && name == mAnimationName)
			{
				mLoops++;
				if (loop)
					mTime -= duration;
				else
				{
					mTime = duration;
					mStopped = true;
				}
				mState.RaiseComplete(0, mLoops);
			}
		}
	}
}
