// Stand-in for the engine's player loop: the Host entry points, message dispatch, destroys, Time and Screen (engine stand-in).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1280;
		public static int height { get; internal set; } = 720;
	}

	// What the host (example/ and tests) drives: frames, reset, screen size, taps; plus the scene's bookkeeping.
	public static class Host
	{
		internal static readonly List<GameObject> sRoots = new List<GameObject>();
		internal static readonly List<Coroutine> sCoroutines = new List<Coroutine>();
		static readonly List<Behaviour> sStarts = new List<Behaviour>();
		static readonly List<KeyValuePair<Object, float>> sDestroys = new List<KeyValuePair<Object, float>>();
		static readonly List<Touch> sTaps = new List<Touch>();
		static readonly Dictionary<(Type, string, bool), MethodInfo> sMethods = new Dictionary<(Type, string, bool), MethodInfo>();
		static float sFixedTime;

		// Scene root GameObjects in hierarchy order (prefab templates are not in the scene).
		public static IList<GameObject> Roots => sRoots.AsReadOnly();

		public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }

		// One Began touch at a screen position, seen in the next frame only.
		public static void Tap(Vector2 screenPos)
		{
			sTaps.Add(new Touch { fingerId = sTaps.Count, position = screenPos, phase = TouchPhase.Began });
		}

		// Runs one frame: touches, fixed steps (FixedUpdate, physics), Start, Update, coroutines, LateUpdate, destroys.
		public static void Frame(float dt)
		{
			Time.deltaTime = dt;
			Time.time += dt;
			Time.frameCount++;
			Input.SetTouches(sTaps.ToArray());
			sTaps.Clear();
			RunStarts();
			sFixedTime += dt;
			float step = Time.fixedDeltaTime;
			// Every step owed is run, however large dt is, while Unity limits the time it catches
			// up in one frame to Time.maximumDeltaTime, a third of a second by default.
			while (step > 0 && sFixedTime >= step - 1e-5f)
			{
				sFixedTime -= step;
				Time.deltaTime = step;
				// Time.time keeps the frame's value during FixedUpdate here, while Unity reports
				// Time.fixedTime there.
				Pass("FixedUpdate");
				try { Physics2D.Simulate(step); } catch (Exception e) { Debug.LogException(e); }
				Time.deltaTime = dt;
			}
			RunStarts();
			Pass("Update");
			RunCoroutines();
			Pass("LateUpdate");
			RunDestroys();
			Input.SetTouches(new Touch[0]);
		}

		// Destroys every scene root at once and drops pending starts, destroys, coroutines and taps.
		public static void Reset()
		{
			for (int i = 0; i < 10 && sRoots.Count > 0; i++)
				foreach (var g in sRoots.ToArray()) DestroyNow(g);
			sStarts.Clear();
			sDestroys.Clear();
			foreach (var c in sCoroutines) c.mDone = true;
			sCoroutines.Clear();
			sTaps.Clear();
			sFixedTime = 0;
			Input.SetTouches(new Touch[0]);
		}

		internal static void Link(Transform t, Transform parent)
		{
			if (t.mParent != null) t.mParent.mChildren.Remove(t); else sRoots.Remove(t.mGameObject);
			t.mParent = parent;
			if (parent != null) parent.mChildren.Add(t);
			else if (t.mGameObject.mInScene) sRoots.Add(t.mGameObject);
		}

		internal static List<GameObject> ActiveObjects()
		{
			var l = new List<GameObject>();
			foreach (var g in sRoots) CollectActive(g, l);
			return l;
		}
		static void CollectActive(GameObject g, List<GameObject> l)
		{
			if (!g.mActiveSelf || g.mDying) return;
			l.Add(g);
			foreach (var t in g.transform.mChildren) CollectActive(t.mGameObject, l);
		}

		// Brings a Behaviour's messages in line with its state: Awake once active, then OnEnable/OnDisable.
		internal static void Sync(Behaviour b)
		{
			if (b.mDestroyed) return;
			GameObject g = b.mGameObject;
			bool act = g.activeInHierarchy;
			if (act && !b.mAwoken)
			{
				b.mAwoken = true;
				Send(b, "Awake", null, false);
				if (b.mDestroyed) return;
				act = g.activeInHierarchy;
			}
			if (!act)
			{
				var m = b as MonoBehaviour;
				if (m != null) m.StopAllCoroutines();
			}
			bool want = act && b.mEnabled && !b.mDying && b.mAwoken;
			if (want == b.mLive) return;
			b.mLive = want;
			if (want && !b.mStarted && !b.mStartQueued) { b.mStartQueued = true; sStarts.Add(b); }
			Send(b, want ? "OnEnable" : "OnDisable", null, false);
		}

		internal static void SyncTree(GameObject g)
		{
			foreach (var c in g.mComponents.ToArray())
			{
				var b = c as Behaviour;
				if (b != null) Sync(b);
			}
			foreach (var t in g.transform.mChildren.ToArray()) SyncTree(t.mGameObject);
		}

		// Calls a message found by name on the most-derived class declaring it (private included).
		internal static void Send(Behaviour b, string name, object arg, bool withArg)
		{
			MethodInfo m = FindMethod(b.GetType(), name, withArg);
			if (m == null) return;
			try
			{
				object r = m.Invoke(b, m.GetParameters().Length == 1 ? new[] { arg } : null);
				var e = r as IEnumerator;
				var mb = b as MonoBehaviour;
				if (e != null && mb != null) mb.StartCoroutine(e);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (ArgumentException e) { Debug.LogException(e); }
		}

		static MethodInfo FindMethod(Type type, string name, bool withArg)
		{
			var key = (type, name, withArg);
			MethodInfo found;
			if (sMethods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null && t != typeof(Object); t = t.BaseType)
			{
				MethodInfo zero = null, one = null;
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					int n = m.GetParameters().Length;
					if (n == 0) zero = m; else if (n == 1) one = m;
				}
				found = withArg && one != null ? one : zero;
			}
			sMethods[key] = found;
			return found;
		}

		static void Pass(string message)
		{
			var l = new List<Behaviour>();
			foreach (var g in ActiveObjects())
				foreach (var c in g.mComponents)
				{
					var b = c as Behaviour;
					if (b != null && b.mLive && b.mStarted && FindMethod(b.GetType(), message, false) != null) l.Add(b);
				}
			foreach (var b in l) if (b.mLive && !b.mDestroyed) Send(b, message, null, false);
		}

		static void RunStarts()
		{
			var keep = new List<Behaviour>();
			for (int i = 0; i < sStarts.Count; i++)
			{
				var b = sStarts[i];
				if (b.mDestroyed) continue;
				if (!b.mLive) { keep.Add(b); continue; }
				b.mStarted = true;
				Send(b, "Start", null, false);
			}
			sStarts.Clear();
			sStarts.AddRange(keep);
		}

		static void RunCoroutines()
		{
			// Repeats so that a coroutine waiting on one that just ended goes on in the same frame.
			for (bool stepped = true; stepped;)
			{
				stepped = false;
				foreach (var co in sCoroutines.ToArray())
				{
					if (co.mDone) continue;
					if (co.mOwner.mDestroyed || !co.mOwner.mGameObject.activeInHierarchy) { co.mDone = true; continue; }
					bool ready;
					try { ready = co.Ready(); } catch (Exception e) { Debug.LogException(e); co.mDone = true; continue; }
					if (ready) { co.Step(); stepped = true; }
				}
			}
			sCoroutines.RemoveAll(c => c.mDone);
		}

		internal static void QueueDestroy(Object obj, float delay)
		{
			if (!Object.IsNull(obj)) sDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + Math.Max(delay, 0f)));
		}

		static void RunDestroys()
		{
			for (int i = 0; i < sDestroys.Count;)
			{
				var e = sDestroys[i];
				if (e.Value <= Time.time + 1e-5f) { sDestroys.RemoveAt(i); DestroyNow(e.Key); }
				else i++;
			}
		}

		internal static void DestroyNow(Object o)
		{
			if (Object.IsNull(o)) return;
			var g = o as GameObject;
			var c = o as Component;
			if (g != null)
			{
				g.mDying = true;
				SyncTree(g);
				CallOnDestroy(g);
				var t = g.transform;
				if (t.mParent != null) t.mParent.mChildren.Remove(t); else sRoots.Remove(g);
				t.mParent = null;
				MarkDestroyed(g);
			}
			else if (c != null)
			{
				c.mDying = true;
				var b = c as Behaviour;
				if (b != null)
				{
					Sync(b);
					var m = b as MonoBehaviour;
					if (m != null) m.StopAllCoroutines();
					if (b.mAwoken) Send(b, "OnDestroy", null, false);
				}
				// A Transform is removed like any other component here, while Unity refuses to
				// destroy a Transform on its own.
				c.mGameObject.mComponents.Remove(c);
				c.mDestroyed = true;
			}
			else o.mDestroyed = true;
		}

		static void CallOnDestroy(GameObject g)
		{
			foreach (var c in g.mComponents.ToArray())
			{
				var b = c as Behaviour;
				if (b != null && b.mAwoken && !b.mDestroyed) Send(b, "OnDestroy", null, false);
			}
			foreach (var t in g.transform.mChildren.ToArray()) CallOnDestroy(t.mGameObject);
		}

		static void MarkDestroyed(GameObject g)
		{
			g.mDestroyed = true;
			foreach (var c in g.mComponents) c.mDestroyed = true;
			foreach (var t in g.transform.mChildren) MarkDestroyed(t.mGameObject);
		}
	}
}
