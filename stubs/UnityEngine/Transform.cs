// Stand-in for UnityEngine.Transform (the Unity engine is not available here): the parent/child tree and
// local and world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform> ();
		Transform parentTr;
		Vector3 localPos = Vector3.zero;
		Quaternion localRot = Quaternion.identity;
		Vector3 localScl = Vector3.one;

		public Transform parent { get { return parentTr; } set { SetParent (value); } }
		public Transform root { get { Transform t = this; while (t.parentTr != null) t = t.parentTr; return t; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children [index]; }
		public IEnumerator GetEnumerator () { return children.ToArray ().GetEnumerator (); }

		public void SetParent (Transform p) { SetParent (p, true); }
		public void SetParent (Transform p, bool worldPositionStays)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scl = lossyScale;
			if (parentTr != null) parentTr.children.Remove (this);
			parentTr = p;
			if (p != null) p.children.Add (this);
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScl = new Vector3 (Div (scl.x, ps.x), Div (scl.y, ps.y), Div (scl.z, ps.z));
			}
		}
		static float Div (float a, float b) { return b == 0f ? a : a / b; }

		// Finds a child by name, or by a path of names separated by '/'.
		public Transform Find (string n)
		{
			Transform t = this;
			foreach (string part in n.Split ('/')) {
				t = t.children.Find (c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		internal IEnumerable<Transform> SelfAndDescendants ()
		{
			yield return this;
			foreach (Transform c in children.ToArray ())
				foreach (Transform d in c.SelfAndDescendants ()) yield return d;
		}

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }
		public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler (value); } }
		public Vector3 lossyScale {
			get {
				Vector3 ps = parentTr == null ? Vector3.one : parentTr.lossyScale;
				return new Vector3 (ps.x * localScl.x, ps.y * localScl.y, ps.z * localScl.z);
			}
		}

		public Vector3 position {
			get { return parentTr == null ? localPos : parentTr.TransformPoint (localPos); }
			set { localPos = parentTr == null ? value : parentTr.InverseTransformPoint (value); }
		}
		public Quaternion rotation {
			get { return parentTr == null ? localRot : parentTr.rotation * localRot; }
			set { localRot = parentTr == null ? value : Quaternion.Inverse (parentTr.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value); } }
		public void SetPositionAndRotation (Vector3 pos, Quaternion rot) { position = pos; rotation = rot; }

		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation (value); } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		/// <summary>
		/// TransformPoint here scales p by this transform's own local scale only and ignores any
		/// ancestor's scale. Unity applies the full local-to-world matrix, including every
		/// ancestor's scale. So whenever a parent or grandparent is scaled, this stub returns other
		/// points than Unity, and so do the position values built on it.
		/// </summary>
		public Vector3 TransformPoint (Vector3 p)
		{
			Vector3 s = new Vector3 (p.x * localScl.x, p.y * localScl.y, p.z * localScl.z);
			return position + rotation * s;
		}
		/// <summary>
		/// Like TransformPoint, this divides by this transform's own local scale only, where Unity
		/// also undoes every ancestor's scale.
		/// </summary>
		public Vector3 InverseTransformPoint (Vector3 p)
		{
			Vector3 s = Quaternion.Inverse (rotation) * (p - position);
			return new Vector3 (Div (s.x, localScl.x), Div (s.y, localScl.y), Div (s.z, localScl.z));
		}

		public void Translate (Vector3 translation) { Translate (translation, Space.Self); }
		public void Translate (Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.Self ? rotation * translation : translation;
		}
		public void RotateAround (Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis (angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		public void LookAt (Transform target) { LookAt (target.position); }
		public void LookAt (Vector3 worldPosition) { LookAt (worldPosition, Vector3.up); }
		public void LookAt (Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 dir = worldPosition - position;
			if (dir != Vector3.zero) rotation = Quaternion.LookRotation (dir, worldUp);
		}
	}
}
