// Stand-in for UnityEngine's GameObject (engine stand-in).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> mComponents = new List<Component>();
		internal bool mActiveSelf = true, mInScene, mDying;

		/// <summary>
		/// Any string is taken as a tag in this stub, while Unity throws for a tag that is not
		/// defined in its tag list.
		/// </summary>
		public string tag { get; set; } = "Untagged";

		GameObject(string name, bool inScene, int unused)
		{
			this.name = name;
			mInScene = inScene;
			var t = new Transform();
			t.mGameObject = this;
			mComponents.Add(t);
		}
		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components) : this(name, true, 0)
		{
			Host.Link(transform, null);
			foreach (var t in components) AddComponent(t);
		}
		internal static GameObject Make(string name, bool inScene) => new GameObject(name, inScene, 0);

		public Transform transform => (Transform)mComponents[0];
		public GameObject gameObject => this;
		public bool activeSelf => mActiveSelf;
		public bool activeInHierarchy
		{
			get { var p = transform.mParent; return mInScene && !mDying && mActiveSelf && (p == null || p.gameObject.activeInHierarchy); }
		}
		internal bool ActiveChain
		{
			get { var p = transform.mParent; return mActiveSelf && (p == null || p.gameObject.ActiveChain); }
		}

		public void SetActive(bool value)
		{
			if (mActiveSelf == value) return;
			mActiveSelf = value;
			if (mInScene) Host.SyncTree(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type))
			{
				if (type == typeof(RectTransform) && !(transform is RectTransform)) ReplaceTransform(new RectTransform());
				return transform;
			}
			var c = (Component)Activator.CreateInstance(type, true);
			c.mGameObject = this;
			mComponents.Add(c);
			var b = c as Behaviour;
			if (b != null && mInScene) Host.Sync(b);
			return c;
		}

		void ReplaceTransform(Transform n)
		{
			Transform old = transform;
			n.mGameObject = this;
			n.CopyLocal(old);
			n.mParent = old.mParent;
			n.mChildren = old.mChildren;
			foreach (var ch in n.mChildren) ch.mParent = n;
			if (old.mParent != null) old.mParent.mChildren[old.mParent.mChildren.IndexOf(old)] = n;
			mComponents[0] = n;
			old.mDestroyed = true;
		}

		public T GetComponent<T>() { foreach (var c in mComponents) if (c is T r) return r; return default(T); }
		public Component GetComponent(Type type) { foreach (var c in mComponents) if (type.IsInstanceOfType(c)) return c; return null; }

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			var a = GetComponentsInChildren<T>(includeInactive);
			return a.Length > 0 ? a[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var l = new List<T>();
			if (includeInactive || ActiveChain) Gather(this, l, includeInactive);
			return l.ToArray();
		}
		static void Gather<T>(GameObject g, List<T> l, bool inc)
		{
			foreach (var c in g.mComponents) if (c is T r) l.Add(r);
			foreach (var ch in g.transform.mChildren) if (inc || ch.gameObject.mActiveSelf) Gather(ch.gameObject, l, inc);
		}
		public T GetComponentInParent<T>()
		{
			for (var t = transform; t != null; t = t.mParent)
			{
				var c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		public void SendMessage(string methodName, object value = null)
		{
			// Nothing is logged when no Behaviour has the method, while Unity's SendMessage, with
			// its default RequireReceiver option, logs an error.
			foreach (var c in mComponents.ToArray())
			{
				var b = c as Behaviour;
				if (b != null && !b.mDestroyed) Host.Send(b, methodName, value, true);
			}
		}
	}
}
