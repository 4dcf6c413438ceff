// Stand-in for UnityEngine's physics queries (the Unity engine is not available here): rays and spheres are
// tested against the world-space bounding boxes of the enabled colliders on active objects, with the layer
// names table that the start fills (LayerMask.SetLayerName).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Bounds
	{
		public Vector3 center, extents;

		public Bounds (Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
		public Vector3 size { get { return extents * 2f; } set { extents = value * 0.5f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
		public bool Contains (Vector3 p)
		{
			Vector3 a = min, b = max;
			return p.x >= a.x && p.x <= b.x && p.y >= a.y && p.y <= b.y && p.z >= a.z && p.z <= b.z;
		}
	}

	public struct LayerMask
	{
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };
		int mask;

		public int value { get { return mask; } set { mask = value; } }
		public static implicit operator int (LayerMask m) { return m.mask; }
		public static implicit operator LayerMask (int v) { return new LayerMask { mask = v }; }

		/// <summary>Names a layer (0..31), as the project's tag manager did; the start calls it.</summary>
		public static void SetLayerName (int layer, string name) { names [layer] = name; }
		public static int NameToLayer (string layerName) { return string.IsNullOrEmpty (layerName) ? -1 : Array.IndexOf (names, layerName); }
		public static int GetMask (params string[] layerNames)
		{
			int m = 0;
			foreach (string n in layerNames) if (NameToLayer (n) >= 0) m |= 1 << NameToLayer (n);
			return m;
		}
	}

	public class Collider : Component
	{
		bool on = true;
		public bool enabled { get { return on; } set { on = value; } }
		// The world-space box around the collider.
		public Bounds bounds { get { return WorldBounds (); } }
		/// <summary>
		/// Any collider kind other than BoxCollider is a point at its transform's position in this
		/// stub, so rays and spheres can touch it only there, while Unity tests the collider's real
		/// shape.
		/// </summary>
		internal virtual Bounds WorldBounds () { return new Bounds (transform.position, Vector3.zero); }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		// The box turned and scaled with the transform, then boxed again along the world axes.
		internal override Bounds WorldBounds ()
		{
			Vector3 s = transform.lossyScale, e = Vector3.zero;
			Quaternion r = transform.rotation;
			foreach (Vector3 axis in new[] { new Vector3 (size.x * s.x, 0f, 0f), new Vector3 (0f, size.y * s.y, 0f), new Vector3 (0f, 0f, size.z * s.z) }) {
				Vector3 w = r * axis * 0.5f;
				e += new Vector3 (Math.Abs (w.x), Math.Abs (w.y), Math.Abs (w.z));
			}
			return new Bounds (transform.TransformPoint (center), e * 2f);
		}
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		internal const int DefaultRaycastLayers = ~(1 << 2);
		internal const int AllLayers = -1;

		static List<Collider> Active (int layerMask)
		{
			List<Collider> list = new List<Collider> ();
			foreach (GameObject go in GameObject.all.ToArray ())
				if (go.activeInHierarchy && (layerMask & (1 << go.layer)) != 0)
					foreach (Component c in go.components) if (c is Collider col && col.enabled && !col.destroyed) list.Add (col);
			return list;
		}

		// The nearest collider the ray enters within maxDistance; a collider around the origin is not hit.
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = new RaycastHit ();
			Vector3 d = direction.normalized;
			bool found = false;
			foreach (Collider c in Active (layerMask)) {
				Bounds b = c.bounds;
				if (b.Contains (origin)) continue;
				float near = 0f, far = maxDistance;
				Vector3 normal = Vector3.zero;
				bool miss = false;
				for (int i = 0; i < 3 && !miss; i++) {
					float o = Axis (origin, i), v = Axis (d, i), lo = Axis (b.min, i), hi = Axis (b.max, i);
					if (Math.Abs (v) < 1e-8f) { miss = o < lo || o > hi; continue; }
					float t1 = (lo - o) / v, t2 = (hi - o) / v;
					if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
					if (t1 > near) {
						near = t1;
						normal = Vector3.zero;
						// The normal is always a world axis, the face of the world-aligned box
						// that the ray enters, so for a turned box it differs from the face normal
						// Unity reports.
						if (i == 0) normal.x = -Math.Sign (v); else if (i == 1) normal.y = -Math.Sign (v); else normal.z = -Math.Sign (v);
					}
					far = Math.Min (far, t2);
					miss = near > far;
				}
				if (miss || (found && near >= hitInfo.distance)) continue;
				found = true;
				hitInfo = new RaycastHit { point = origin + d * near, normal = normal, distance = near, collider = c };
			}
			return found;
		}
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Raycast (ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
		}

		// The colliders whose box reaches into the sphere.
		public static Collider[] OverlapSphere (Vector3 position, float radius, int layerMask = AllLayers)
		{
			return Active (layerMask).FindAll (c => {
				Bounds b = c.bounds;
				Vector3 a = b.min, z = b.max;
				Vector3 p = new Vector3 (Mathf.Clamp (position.x, a.x, z.x), Mathf.Clamp (position.y, a.y, z.y), Mathf.Clamp (position.z, a.z, z.z));
				return (p - position).sqrMagnitude <= radius * radius;
			}).ToArray ();
		}

		static float Axis (Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }
	}
}
