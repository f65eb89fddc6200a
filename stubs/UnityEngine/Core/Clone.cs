// Stand-in for UnityEngine's Instantiate: clones a hierarchy and remaps references inside the clone (engine stand-in).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
	internal static class Cloner
	{
		static readonly Assembly sStubs = typeof(Object).Assembly;

		internal static Object Clone(Object original)
		{
			if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			var src = original as GameObject ?? (original is Component ? ((Component)original).mGameObject : null);
			if (src == null) return original.CloneAsset();
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = Build(src, null, map);
			root.name = src.name + "(Clone)";
			foreach (var kv in map)
			{
				var c = kv.Key as Component;
				if (c != null && !(c is Transform)) CopyFields(c, kv.Value, map);
			}
			Host.Link(root.transform, null);
			Host.SyncTree(root);
			return map[original];
		}

		static GameObject Build(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var g = GameObject.Make(src.name, true);
			g.tag = src.tag;
			g.mActiveSelf = src.mActiveSelf;
			map[src] = g;
			Transform st = src.transform;
			if (st is RectTransform) g.AddComponent(typeof(RectTransform));
			g.transform.CopyLocal(st);
			map[st] = g.transform;
			for (int i = 1; i < src.mComponents.Count; i++)
			{
				Component s = src.mComponents[i];
				var c = (Component)Activator.CreateInstance(s.GetType(), true);
				c.mGameObject = g;
				var b = c as Behaviour;
				if (b != null) b.mEnabled = ((Behaviour)s).mEnabled;
				g.mComponents.Add(c);
				map[s] = c;
			}
			if (parent != null) Host.Link(g.transform, parent);
			foreach (var ch in st.mChildren) Build(ch.mGameObject, g.transform, map);
			return g;
		}

		// Game types: public fields; stub types: all instance fields. Never statics,
		// delegates, readonly or [NonSerialized] ones. The engine's own base classes keep their state.
		static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				bool stub = t.Assembly == sStubs;
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					// Private fields of game types are never copied here, not even ones marked
					// [SerializeField], which Unity's Instantiate does copy.
					if (!stub && !f.IsPublic) continue;
					object v;
					if (Copy(f.GetValue(src), map, out v)) f.SetValue(dst, v);
				}
			}
		}

		static bool Copy(object v, Dictionary<Object, Object> map, out object r)
		{
			r = v;
			if (v == null || v is string || v.GetType().IsValueType) return true;
			var o = v as Object;
			if (o != null) { r = Remap(o, map); return true; }
			var ev = v as UnityEventBase;
			if (ev != null) { r = ev.ClonePersistent(x => Remap(x, map)); return true; }
			Type t = v.GetType();
			object e;
			var a = v as Array;
			if (a != null)
			{
				var na = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) { Copy(a.GetValue(i), map, out e); na.SetValue(e, i); }
				r = na;
				return true;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var nl = (IList)Activator.CreateInstance(t);
				foreach (var x in (IList)v) { Copy(x, map, out e); nl.Add(e); }
				r = nl;
				return true;
			}
			// Any other reference-typed field, such as an instance of a [Serializable] class or a
			// Dictionary, keeps whatever the clone's constructor gave it, whereas Unity
			// deep-copies instances of serializable classes.
			return false;
		}

		static Object Remap(Object o, Dictionary<Object, Object> map)
		{
			Object r;
			return o != null && map.TryGetValue(o, out r) ? r : o;
		}
	}
}
