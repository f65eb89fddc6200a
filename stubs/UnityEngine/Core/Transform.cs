// Stand-in for UnityEngine's Transform and RectTransform (engine stand-in).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform mParent;
		internal List<Transform> mChildren = new List<Transform>();
		Vector3 mPos, mScale = Vector3.one;
		Quaternion mRot = Quaternion.identity;

		internal Transform() { }

		public Vector3 localPosition { get => mPos; set => mPos = value; }
		public Quaternion localRotation { get => mRot; set => mRot = value; }
		public Vector3 localScale { get => mScale; set => mScale = value; }
		public Vector3 localEulerAngles { get => mRot.eulerAngles; set => mRot = Quaternion.Euler(value); }

		public Vector3 position
		{
			get { return mParent == null ? mPos : mParent.TransformPoint(mPos); }
			set { mPos = mParent == null ? value : mParent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return mParent == null ? mRot : mParent.rotation * mRot; }
			set { mRot = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		/// <summary>
		/// Multiplies the scales axis by axis and ignores rotation, so under a rotated parent with
		/// non-uniform scale this can differ from Unity's lossyScale, which is read from the world
		/// matrix.
		/// </summary>
		public Vector3 lossyScale => mParent == null ? mScale : Vector3.Scale(mParent.lossyScale, mScale);
		public Vector3 up => rotation * Vector3.up;
		public Vector3 right => rotation * Vector3.right;

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = mPos + mRot * Vector3.Scale(mScale, p);
			return mParent == null ? v : mParent.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (mParent != null) p = mParent.InverseTransformPoint(p);
			return Div(Quaternion.Inverse(mRot) * (p - mPos), mScale);
		}
		static Vector3 Div(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
		}

		public Transform parent { get => mParent; set => SetParent(value, true); }
		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			for (var x = p; x != null; x = x.mParent) if (ReferenceEquals(x, this)) return;
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			Host.Link(this, p);
			if (worldPositionStays)
			{
				position = wp;
				rotation = wr;
				mScale = Div(ws, p == null ? Vector3.one : p.lossyScale);
			}
			if (mGameObject.mInScene) Host.SyncTree(mGameObject);
		}

		public int childCount => mChildren.Count;
		/// <summary>
		/// A bad index throws the list's ArgumentOutOfRangeException here, while Unity throws a
		/// UnityException for a child index out of bounds.
		/// </summary>
		public Transform GetChild(int index) => mChildren[index];
		public Transform FindChild(string name) => Find(name);
		public Transform Find(string name)
		{
			Transform cur = this;
			foreach (var part in name.Split('/'))
			{
				Transform next = null;
				foreach (var c in cur.mChildren) if (c.mGameObject.name == part) { next = c; break; }
				if (next == null) return null;
				cur = next;
			}
			return cur;
		}
		public void SetAsFirstSibling() => Move(true);
		void Move(bool first)
		{
			if (mParent != null)
			{
				mParent.mChildren.Remove(this);
				mParent.mChildren.Insert(first ? 0 : mParent.mChildren.Count, this);
			}
			else if (Host.sRoots.Remove(mGameObject)) Host.sRoots.Insert(first ? 0 : Host.sRoots.Count, mGameObject);
		}

		// Rotates about a local axis by an angle in radians.
		public void RotateAroundLocal(Vector3 axis, float angle) => mRot = mRot * Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis);

		internal virtual void CopyLocal(Transform s) { mPos = s.mPos; mRot = s.mRot; mScale = s.mScale; }
	}

	// Layout values are kept as stored values; no layout is computed.
	public sealed class RectTransform : Transform
	{
		internal RectTransform() { }
		public Vector2 sizeDelta { get; set; }
		public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 anchoredPosition { get; set; }
		public Vector3 anchoredPosition3D { get; set; }
		public Vector2 offsetMin { get; set; }
		public Vector2 offsetMax { get; set; }

		internal override void CopyLocal(Transform s)
		{
			base.CopyLocal(s);
			var r = s as RectTransform;
			if (r == null) return;
			sizeDelta = r.sizeDelta; pivot = r.pivot; anchorMin = r.anchorMin; anchorMax = r.anchorMax;
			anchoredPosition = r.anchoredPosition; anchoredPosition3D = r.anchoredPosition3D;
			offsetMin = r.offsetMin; offsetMax = r.offsetMax;
		}
	}
}
