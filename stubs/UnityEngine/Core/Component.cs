// Stand-in for UnityEngine's Component, Behaviour and MonoBehaviour with its coroutines (engine stand-in).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject mGameObject;
		internal bool mDying;

		/// <summary>
		/// After the component is destroyed these still return its old GameObject, where Unity
		/// throws MissingReferenceException.
		/// </summary>
		public GameObject gameObject => mGameObject;
		public Transform transform => mGameObject.transform;
		public string tag { get => mGameObject.tag; set => mGameObject.tag = value; }
		public override string name { get => mGameObject.name; set => mGameObject.name = value; }

		public T GetComponent<T>() => mGameObject.GetComponent<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => mGameObject.GetComponentInChildren<T>(includeInactive);
		public T GetComponentInParent<T>() => mGameObject.GetComponentInParent<T>();
	}

	public class Behaviour : Component
	{
		internal bool mEnabled = true, mAwoken, mLive, mStarted, mStartQueued;

		public bool enabled
		{
			get { return mEnabled; }
			set
			{
				if (mEnabled == value) return;
				mEnabled = value;
				if (mGameObject != null && mGameObject.mInScene) Host.Sync(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Coroutine> mCoroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine) => Run(routine, null);
		public Coroutine StartCoroutine(string methodName)
		{
			for (Type t = GetType(); t != null; t = t.BaseType)
			{
				var m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null) return Run(m.Invoke(this, null) as IEnumerator, methodName);
			}
			Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
			return null;
		}
		Coroutine Run(IEnumerator e, string method)
		{
			if (e == null) return null;
			if (mDestroyed || !mGameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			mCoroutines.RemoveAll(c => c.mDone);
			var co = new Coroutine(this, e, method);
			mCoroutines.Add(co);
			Host.sCoroutines.Add(co);
			co.Step();
			return co;
		}
		public void StopAllCoroutines() { foreach (var c in mCoroutines) c.mDone = true; mCoroutines.Clear(); }
	}
}
