// Stand-in for UnityEngine's Coroutine and yield instructions: YieldInstruction, WaitForSeconds, CustomYieldInstruction (engine stand-in).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float mSeconds;
		public WaitForSeconds(float seconds) => mSeconds = seconds;
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public virtual void Reset() { }
	}

	// Runs one IEnumerator (and the ones it yields) for its MonoBehaviour; Host resumes it after Update.
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour mOwner;
		internal readonly IEnumerator mRoot;
		internal readonly string mMethod;
		internal bool mDone;
		readonly Stack<IEnumerator> mStack = new Stack<IEnumerator>();
		int mFrame = -1;
		float mWakeAt;
		object mWait;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			mOwner = owner;
			mRoot = routine;
			mMethod = method;
			mStack.Push(routine);
		}

		internal bool Ready()
		{
			if (mFrame == Time.frameCount) return false;
			var c = mWait as CustomYieldInstruction;
			if (c != null) return !c.keepWaiting;
			var co = mWait as Coroutine;
			if (co != null) return co.mDone;
			return Time.time + 1e-5f >= mWakeAt;
		}

		internal void Step()
		{
			mFrame = Time.frameCount;
			mWait = null;
			mWakeAt = 0;
			while (!mDone)
			{
				IEnumerator top = mStack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); mDone = true; return; }
				if (!more)
				{
					mStack.Pop();
					if (mStack.Count == 0) mDone = true;
					continue;
				}
				object y = top.Current;
				var w = y as WaitForSeconds;
				if (w != null) { mWakeAt = Time.time + w.mSeconds; return; }
				if (y is CustomYieldInstruction || y is Coroutine) { mWait = y; return; }
				var e2 = y as IEnumerator;
				if (e2 != null) { mStack.Push(e2); continue; }
				return;
			}
		}
	}
}
