// Stand-in for the DOTween tweening package (DG.Tweening): paths, scale, text fade and sequences.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public enum PathType { Linear, CatmullRom }
	public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D }
	public delegate void TweenCallback();

	/// <summary>Plays its loops (1 unless SetLoops; -1 = forever), then calls OnComplete. Dropped once its target is destroyed.</summary>
	public abstract class Tween
	{
		internal TweenCallback onComplete;
		internal int loops = 1;
		internal bool nested, finished, done; // done: ended inside its sequence's current loop
		internal float offset;      // start time inside its sequence
		bool mStarted;
		int mLoopsDone;
		float mElapsed;

		internal abstract float Duration { get; }
		internal abstract bool Alive { get; }
		internal virtual void Begin() { }           // captures start values, once
		internal abstract void Goto(float seconds); // state at this time of one loop
		internal virtual void Rewind() { Goto(0f); }

		internal void StartOnce()
		{
			if (!mStarted)
				Begin();
			mStarted = true;
		}

		// Advances by dt; true once every loop is done.
		internal bool Advance(float dt)
		{
			StartOnce();
			mElapsed += dt;
			while (true)
			{
				float d = Duration;
				Goto(Math.Min(mElapsed, d));
				if (mElapsed < d)
					return false;
				if (loops >= 0 && ++mLoopsDone >= loops)
				{
					finished = true;
					if (onComplete != null)
						onComplete();
					return true;
				}
				if (d <= 0f)
					return false;
				mElapsed -= d;
				Rewind();
			}
		}
	}

	/// <summary>One value from its start to an end value (DOTween's default ease, out-quad).</summary>
	public class Tweener : Tween
	{
		readonly UnityEngine.Object mTarget;
		readonly float mDuration;
		readonly Action mBegin;
		readonly Action<float> mApply;

		internal Tweener(UnityEngine.Object target, float duration, Action begin, Action<float> apply)
		{
			mTarget = target;
			mDuration = duration;
			mBegin = begin;
			mApply = apply;
			DOTweenUpdater.Add(this);
		}

		internal override float Duration { get { return mDuration; } }
		internal override bool Alive { get { return mTarget != null; } }
		internal override void Begin() { mBegin(); }

		internal override void Goto(float seconds)
		{
			float t = mDuration <= 0f ? 1f : Math.Min(1f, Math.Max(0f, seconds / mDuration));
			mApply(1f - (1f - t) * (1f - t));
		}
	}

	/// <summary>Tweens played one after another; each child's OnComplete fires as it ends.</summary>
	public class Sequence : Tween
	{
		readonly List<Tween> mChildren = new List<Tween>();
		float mDuration;

		internal Sequence() { DOTweenUpdater.Add(this); }

		internal override float Duration { get { return mDuration; } }
		internal override bool Alive { get { return mChildren.TrueForAll(t => t.Alive); } }

		internal void AppendTween(Tween t)
		{
			t.nested = true;
			t.offset = mDuration;
			mDuration += t.Duration;
			mChildren.Add(t);
		}

		internal override void Goto(float seconds)
		{
			foreach (Tween c in mChildren)
			{
				if (seconds < c.offset)
					break;
				if (c.done)
					continue;
				c.StartOnce();
				float local = Math.Min(seconds - c.offset, c.Duration);
				c.Goto(local);
				c.done = local >= c.Duration;
				if (c.done && c.onComplete != null)
					c.onComplete();
			}
		}

		internal override void Rewind()
		{
			for (int i = mChildren.Count - 1; i >= 0; i--)
			{
				mChildren[i].done = false;
				mChildren[i].StartOnce();
				mChildren[i].Rewind();
			}
		}
	}

	public static class DOTween
	{
		public static Sequence Sequence() { return new Sequence(); }
	}

	public static class TweenSettingsExtensions
	{
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
		public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops == 0 ? 1 : loops; return t; }
		public static Sequence Append(this Sequence s, Tween t) { s.AppendTween(t); return s; }
	}

	public static class ShortcutExtensions
	{
		/// <summary>Moves at even speed through the points (from the current position when that is not the first).</summary>
		public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10)
		{
			// pathMode is never read here, whereas DOTween uses it to orient the target when a
			// look-at is set; resolution matters only for CatmullRom in both.
			List<Vector3> line = new List<Vector3>();
			List<float> len = new List<float>();
			Action begin = delegate
			{
				List<Vector3> p = new List<Vector3>(path);
				if (p.Count == 0 || p[0] != target.position)
					p.Insert(0, target.position);
				int steps = pathType == PathType.CatmullRom ? Math.Max(1, resolution) : 1;
				line.Add(p[0]);
				for (int i = 0; i + 1 < p.Count; i++)
				{
					Vector3 p0 = p[Math.Max(0, i - 1)], p1 = p[i], p2 = p[i + 1], p3 = p[Math.Min(p.Count - 1, i + 2)];
					for (int s = 1; s <= steps; s++)
					{
						float t = (float)s / steps;
						line.Add(steps == 1 ? p2 : (p1 * 2f + (p2 - p0) * t + (p0 * 2f - p1 * 5f + p2 * 4f - p3) * (t * t)
							+ (p1 * 3f - p0 - p2 * 3f + p3) * (t * t * t)) * 0.5f);
					}
				}
				len.Add(0f);
				for (int i = 1; i < line.Count; i++)
					len.Add(len[i - 1] + Vector3.Distance(line[i - 1], line[i]));
			};
			return new Tweener(target, duration, begin, f =>
			{
				float want = f * len[len.Count - 1];
				int i = 1;
				while (i < line.Count - 1 && want > len[i])
					i++;
				float seg = i < line.Count ? len[i] - len[i - 1] : 0f;
				target.position = seg <= 0f ? line[Math.Min(i, line.Count - 1)] : Vector3.Lerp(line[i - 1], line[i], (want - len[i - 1]) / seg);
			});
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			Vector3 from = Vector3.zero;
			return new Tweener(target, duration, () => from = target.localScale, f => target.localScale = from + (endValue - from) * f);
		}

		public static Tweener DOFade(this Text target, float endValue, float duration)
		{
			float from = 0f;
			return new Tweener(target, duration, () => from = target.color.a, f =>
			{
				Color c = target.color;
				c.a = from + (endValue - from) * f;
				target.color = c;
			});
		}
	}

	/// <summary>Runs the live tweens each frame by Time.deltaTime; made on demand, and re-made once destroyed.</summary>
	public class DOTweenUpdater : MonoBehaviour
	{
		static DOTweenUpdater sInstance;
		readonly List<Tween> mTweens = new List<Tween>();

		internal static void Add(Tween t)
		{
			// The [DOTween] object is not marked DontDestroyOnLoad here, unlike DOTween's own. A
			// scene load therefore destroys it along with its list, so tweens made before the load
			// stop, and only later ones run on the new updater.
			if (sInstance == null)
				sInstance = new GameObject("[DOTween]").AddComponent<DOTweenUpdater>();
			sInstance.mTweens.Add(t);
		}

		void Update()
		{
			float dt = Time.deltaTime;
			foreach (Tween t in mTweens.ToArray())
				if (t.nested || t.finished || !t.Alive || t.Advance(dt))
					mTweens.Remove(t);
		}
	}
}
