// Stand-in for UnityEngine.Camera (the Unity engine is not available here): a plain perspective or
// orthographic projection from the camera's transform (looking along its forward) onto its part of the screen.
using System;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public float depth;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public int cullingMask = -1;
		public Rect rect = new Rect (0f, 0f, 1f, 1f);
		float setAspect = -1f;

		// The first enabled camera on an active object tagged "MainCamera".
		public static Camera main {
			get {
				foreach (GameObject go in GameObject.FindGameObjectsWithTag ("MainCamera"))
					foreach (Camera c in go.GetComponents<Camera> ()) if (c.enabled) return c;
				return null;
			}
		}

		internal Rect pixelRect { get { return new Rect (rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }
		// Width over height of the camera's screen part unless set.
		public float aspect {
			get { Rect p = pixelRect; return setAspect > 0f ? setAspect : p.height > 0f ? p.width / p.height : 1f; }
			set { setAspect = value; }
		}

		// Half the view's height at distance 1 (perspective) or in world units (orthographic).
		float HalfHeight (float z) { return orthographic ? orthographicSize : z * (float)Math.Tan (fieldOfView * Mathf.Deg2Rad / 2f); }

		public Ray ScreenPointToRay (Vector3 position)
		{
			Rect p = pixelRect;
			float vx = (position.x - p.x) / p.width * 2f - 1f, vy = (position.y - p.y) / p.height * 2f - 1f;
			float h = HalfHeight (1f);
			Quaternion rot = transform.rotation;
			if (orthographic)
				return new Ray (transform.position + rot * new Vector3 (vx * h * aspect, vy * h, nearClipPlane), rot * Vector3.forward);
			Vector3 dir = new Vector3 (vx * h * aspect, vy * h, 1f);
			return new Ray (transform.position + rot * (dir * nearClipPlane), rot * dir);
		}

		// Screen pixels (y up) and, in z, the distance in front of the camera.
		public Vector3 WorldToScreenPoint (Vector3 position)
		{
			Vector3 local = Quaternion.Inverse (transform.rotation) * (position - transform.position);
			float h = HalfHeight (local.z);
			Rect p = pixelRect;
			float vx = local.x / (h * aspect), vy = local.y / h;
			return new Vector3 (p.x + (vx + 1f) / 2f * p.width, p.y + (vy + 1f) / 2f * p.height, local.z);
		}
	}
}
