// Stand-in for Unity UI (UnityEngine.UI, UnityEngine.EventSystems.UIBehaviour, RectTransform, Canvas, UnityEvent;
// the Unity engine is not available here). Nothing is drawn: Texts are listed by GUI.ScreenLines at their
// RectTransform's screen rect and Buttons are pressed by GUI.QueuePress.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction ();
	public delegate void UnityAction<T0, T1> (T0 arg0, T1 arg1);

	public class UnityEvent
	{
		readonly List<UnityAction> calls = new List<UnityAction> ();
		public void AddListener (UnityAction call) { calls.Add (call); }
		public void Invoke () { foreach (UnityAction c in calls.ToArray ()) c (); }
	}

	public class UnityEvent<T0, T1>
	{
		readonly List<UnityAction<T0, T1>> calls = new List<UnityAction<T0, T1>> ();
		public void AddListener (UnityAction<T0, T1> call) { calls.Add (call); }
		public void Invoke (T0 arg0, T1 arg1) { foreach (UnityAction<T0, T1> c in calls.ToArray ()) c (arg0, arg1); }
	}
}

namespace UnityEngine.Sprites
{
	// Only here so the namespace exists for the scripts' `using`.
	public static class DataUtility { }
}

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine
{
	// The object's rect in its parent RectTransform's rect (the screen for the topmost one), Unity's anchored
	// model without rotation or scale. Kept beside the object's Transform, whose members it forwards.
	public sealed class RectTransform : Component
	{
		public Vector2 anchorMin = new Vector2 (0.5f, 0.5f), anchorMax = new Vector2 (0.5f, 0.5f), pivot = new Vector2 (0.5f, 0.5f);
		public Vector2 sizeDelta = new Vector2 (100f, 100f);
		// The pivot's place from the anchors; the Transform's localPosition is the same place from the parent's pivot.
		public Vector2 anchoredPosition {
			get { return (Vector2)transform.localPosition - AnchorsFromParentPivot (); }
			set { Vector2 at = value + AnchorsFromParentPivot (); transform.localPosition = new Vector3 (at.x, at.y, transform.localPosition.z); }
		}

		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		public Vector3 localScale { get { return transform.localScale; } set { transform.localScale = value; } }

		// The parent's rect on the screen, and its pivot.
		Rect ParentRect (out Vector2 parentPivot)
		{
			Transform up = transform.parent;
			RectTransform p = null;
			while (up != null && (p = up.GetComponent<RectTransform> ()) == null) up = up.parent;
			parentPivot = p == null ? new Vector2 (0.5f, 0.5f) : p.pivot;
			return p == null ? new Rect (0f, 0f, Screen.width, Screen.height) : p.Placed ();
		}

		Vector2 AnchorsFromParentPivot ()
		{
			Vector2 pp;
			Rect pr = ParentRect (out pp);
			return new Vector2 ((anchorMin.x + pivot.x * (anchorMax.x - anchorMin.x) - pp.x) * pr.width, (anchorMin.y + pivot.y * (anchorMax.y - anchorMin.y) - pp.y) * pr.height);
		}

		// The rect on the screen, origin bottom left as Unity's screen.
		Rect Placed ()
		{
			if (GetComponent<Canvas> () != null) return new Rect (0f, 0f, Screen.width, Screen.height);
			Vector2 pp;
			Rect pr = ParentRect (out pp);
			Vector2 lo = new Vector2 (pr.x + anchorMin.x * pr.width, pr.y + anchorMin.y * pr.height);
			Vector2 hi = new Vector2 (pr.x + anchorMax.x * pr.width, pr.y + anchorMax.y * pr.height);
			Vector2 size = hi - lo + sizeDelta;
			Vector2 at = new Vector2 (lo.x + pivot.x * (hi.x - lo.x), lo.y + pivot.y * (hi.y - lo.y)) + anchoredPosition;
			return new Rect (at.x - pivot.x * size.x, at.y - pivot.y * size.y, size.x, size.y);
		}

		// The GUI-coordinates screen rect (origin top left) of an object's RectTransform, or of its nearest parent's.
		internal static Rect ScreenRect (Transform t)
		{
			for (; t != null; t = t.parent) {
				RectTransform rt = t.GetComponent<RectTransform> ();
				if (rt == null) continue;
				Rect r = rt.Placed ();
				return new Rect (r.x, Screen.height - r.yMax, r.width, r.height);
			}
			return new Rect (0f, 0f, Screen.width, Screen.height);
		}
	}

	// The root of a Unity UI: it covers the screen.
	public sealed class Canvas : Behaviour { }
}

namespace UnityEngine.UI
{
	[RequireComponent (typeof (RectTransform))]
	public class Graphic : EventSystems.UIBehaviour
	{
		public Color color = Color.white;
		public RectTransform rectTransform { get { return GetComponent<RectTransform> (); } }
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class RawImage : Graphic
	{
		public Texture texture;
	}

	[RequireComponent (typeof (RectTransform))]
	public class Selectable : EventSystems.UIBehaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }
		// Each button (clones too) starts with its own listeners; the start adds them.
		[System.NonSerialized] public ButtonClickedEvent onClick = new ButtonClickedEvent ();
	}

	public class InputField : Selectable
	{
		public string text = "";
	}

	[RequireComponent (typeof (RectTransform))]
	public class ScrollRect : EventSystems.UIBehaviour
	{
		public enum MovementType { Unrestricted, Elastic, Clamped }
		public MovementType movementType = MovementType.Elastic;
	}
}
