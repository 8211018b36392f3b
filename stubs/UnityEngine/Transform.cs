// Part of the Unity engine stand-in: Transform, kept plain (world position = parent's world position +
// parent's scale x local position; rotations are not composed).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent { get { return parentT; } set { SetParent(value, true); } }
		public Transform root { get { return parentT == null ? this : parentT.root; } }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		public Vector3 lossyScale
		{
			get
			{
				Vector3 p = parentT == null ? new Vector3(1f, 1f, 1f) : parentT.lossyScale;
				return new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
			}
		}
		public Vector3 position
		{
			get
			{
				if (parentT == null) return localPosition;
				Vector3 s = parentT.lossyScale, p = parentT.position;
				return new Vector3(p.x + s.x * localPosition.x, p.y + s.y * localPosition.y, p.z + s.z * localPosition.z);
			}
			set
			{
				if (parentT == null) { localPosition = value; return; }
				Vector3 s = parentT.lossyScale, p = parentT.position;
				localPosition = new Vector3(Div(value.x - p.x, s.x), Div(value.y - p.y, s.y), Div(value.z - p.z, s.z));
			}
		}
		static float Div(float a, float b) { return b == 0f ? a : a / b; }

		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 world = position;
			parentT?.children.Remove(this);
			parentT = p;
			p?.children.Add(this);
			if (worldPositionStays) position = world;
		}
		public void SetAsFirstSibling() { if (parentT != null) { parentT.children.Remove(this); parentT.children.Insert(0, this); } }

		// Find by a child's name or a path of names ("a/b/c"); inactive children are found too, as in Unity
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.gameObject.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public void Translate(Vector3 v) { position = position + v; }
		/// <summary>
		/// relativeTo is ignored, so moves are always along world axes. Unity's Space.Self, which
		/// is Translate's default, moves along the object's rotated axes.
		/// </summary>
		public void Translate(Vector3 v, Space relativeTo) { Translate(v); }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		/// <summary>
		/// This stub adds Euler angles where Unity composes rotations, so turns about more than one
		/// axis can end up elsewhere.
		/// </summary>
		public void Rotate(Vector3 euler) { localEulerAngles = localEulerAngles + euler; }
	}
}
