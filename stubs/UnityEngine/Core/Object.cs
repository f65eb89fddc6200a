// Stand-in for UnityEngine's Object base class and the HideInInspector attribute (engine stand-in).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool mDestroyed;
		string mName = "";

		public virtual string name { get => mName; set => mName = value; }

		internal static bool IsNull(Object o) => ReferenceEquals(o, null) || o.mDestroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);
		public override bool Equals(object other) => (other == null || other is Object) && this == (Object)other;
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name + " (" + GetType().FullName + ")";

		/// <summary>
		/// This is a shallow copy that keeps the original's name, while Unity's Instantiate copies
		/// the object's data and appends "(Clone)" to the name of every clone.
		/// </summary>
		internal Object CloneAsset() => (Object)MemberwiseClone();

		public static Object Instantiate(Object original) => Cloner.Clone(original);
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

		public static void Destroy(Object obj, float t = 0f) => Host.QueueDestroy(obj, t);
		public static void DestroyObject(Object obj, float t = 0f) => Host.QueueDestroy(obj, t);
		public static void DestroyImmediate(Object obj) => Host.DestroyNow(obj);

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type) { var l = Find(type, true); return l.Count > 0 ? l[0] : null; }
		public static T[] FindObjectsOfType<T>() where T : Object { return Find(typeof(T), false).ConvertAll(o => (T)o).ToArray(); }

		static List<Object> Find(Type type, bool first)
		{
			var l = new List<Object>();
			foreach (var g in Host.ActiveObjects())
			{
				if (type.IsInstanceOfType(g)) l.Add(g);
				foreach (var c in g.mComponents) if (type.IsInstanceOfType(c)) l.Add(c);
				if (first && l.Count > 0) break;
			}
			return l;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
}
