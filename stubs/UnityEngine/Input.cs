// Stand-in for UnityEngine's Input and Event (the Unity engine is not available here): the start feeds the
// mouse and keys as scripted input; each press shows for one frame, then its release on a later frame. A pinch
// is two touches, a step a frame (began, moves, ended), with no mouse.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum EventType { MouseDown = 0, MouseUp = 1, MouseDrag = 3, KeyDown = 4, KeyUp = 5, Repaint = 7, Layout = 8, Used = 12, Ignore = 11 }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public class Event
	{
		public static Event current = new Event { type = EventType.Ignore };
		public EventType type;
		public Vector2 mousePosition;
		public KeyCode keyCode;
		public char character;
		public void Use () { type = EventType.Used; }
	}

	public static class Input
	{
		static readonly Queue<(string kind, Vector2 pos, KeyCode key, char ch, float spread)> pending = new Queue<(string, Vector2, KeyCode, char, float)> ();
		static readonly List<Touch> touches = new List<Touch> ();
		static readonly List<Event> events = new List<Event> ();
		static bool mouseHeld, mouseDown, mouseUp;
		static KeyCode keyDown;
		static Vector3 mouse;

		public static Vector3 mousePosition { get { return mouse; } }
		public static bool GetMouseButton (int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonDown (int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp (int button) { return button == 0 && mouseUp; }
		public static bool GetKeyDown (KeyCode key) { return key != KeyCode.None && keyDown == key; }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch (int index)
		{
			if (index < 0 || index >= touches.Count) throw new System.ArgumentException ("Index out of bounds.");
			return touches [index];
		}

		/// <summary>Queues a mouse press (down) or release at a point in GUI coordinates (origin top left).</summary>
		public static void QueueMouse (bool down, float x, float y) { pending.Enqueue ((down ? "down" : "up", new Vector2 (x, y), KeyCode.None, '\0', 0f)); }
		/// <summary>Queues a mouse move, the button held or not, in GUI coordinates.</summary>
		public static void QueueMove (float x, float y) { pending.Enqueue (("move", new Vector2 (x, y), KeyCode.None, '\0', 0f)); }
		/// <summary>Queues a key press and release.</summary>
		public static void QueueKey (KeyCode key, char ch) { pending.Enqueue (("key", Vector2.zero, key, ch, 0f)); }
		/// <summary>Queues a pinch of two fingers side by side around a GUI point: 100 pixels apart, then spread by delta
		/// (negative: closer) over ten frames, then lifted.</summary>
		public static void QueuePinch (float x, float y, float delta)
		{
			pending.Enqueue (("began", new Vector2 (x, y), KeyCode.None, '\0', 100f));
			for (int i = 1; i <= 10; i++) pending.Enqueue (("moved", new Vector2 (x, y), KeyCode.None, '\0', 100f + delta * i / 10f));
			pending.Enqueue (("ended", new Vector2 (x, y), KeyCode.None, '\0', 100f + delta));
		}
		public static bool Idle { get { return pending.Count == 0; } }

		// Takes the next scripted input step: one press, release, move or key a frame.
		internal static void BeginFrame ()
		{
			mouseDown = mouseUp = false;
			keyDown = KeyCode.None;
			events.Clear ();
			touches.Clear ();
			if (pending.Count == 0) return;
			var step = pending.Dequeue ();
			Vector2 gui = step.pos;
			if (step.kind == "began" || step.kind == "moved" || step.kind == "ended") {
				TouchPhase phase = step.kind == "began" ? TouchPhase.Began : step.kind == "moved" ? TouchPhase.Moved : TouchPhase.Ended;
				foreach (float side in new[] { -0.5f, 0.5f })
					touches.Add (new Touch { position = new Vector2 (gui.x + side * step.spread, Screen.height - gui.y), phase = phase });
				return;
			}
			if (step.kind != "key") mouse = new Vector3 (gui.x, Screen.height - gui.y, 0f);
			Event e = new Event { mousePosition = gui, keyCode = step.key, character = step.ch };
			switch (step.kind) {
			case "down": mouseDown = mouseHeld = true; e.type = EventType.MouseDown; break;
			case "up": mouseUp = true; mouseHeld = false; e.type = EventType.MouseUp; break;
			case "move": if (!mouseHeld) return; e.type = EventType.MouseDrag; break;
			default: keyDown = step.key; e.type = EventType.KeyDown; e.mousePosition = new Vector2 (mouse.x, Screen.height - mouse.y); break;
			}
			events.Add (e);
		}

		internal static List<Event> FrameEvents ()
		{
			List<Event> list = new List<Event> ();
			foreach (Event e in events) list.Add (new Event { type = e.type, mousePosition = e.mousePosition, keyCode = e.keyCode, character = e.character });
			return list;
		}
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 480;
	}
}
