// Stand-in for UnityEngine's immediate-mode GUI (GUI, GUILayout, GUIStyle, GUISkin...; the Unity engine is not
// available here). Nothing is drawn: each Repaint pass records the texts shown (labels, buttons, boxes, text
// fields) with their screen rects (800x480, origin top left) so the start can list them; buttons answer the
// scripted mouse (Input.QueueMouse) and GUI.QueuePress, text fields and uGUI InputFields GUI.QueueType. GUILayout is a simple flow
// layout: a FlexibleSpace or a control of unset width in a row shares the room the group had left last pass.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public static class GUI
	{
		// One thing shown in a Repaint pass; a text shown on the rect of a button drawn without text is that button's.
		internal sealed class Shown { public string text, kind; public bool titled; public Rect rect; public MonoBehaviour owner; public Texture2D painted; }

		static List<Shown> drawing = new List<Shown> (), last = new List<Shown> ();
		static bool repainted;
		static Event pass;
		static readonly List<Vector2> origins = new List<Vector2> ();
		static string pressQueued, typeQueued, typeText, nextName, focused;
		static int typeQueuedN;
		static Shown pressAt, typeAt;
		static MonoBehaviour downOwner;
		static Rect downRect;

		public static Color color = Color.white, backgroundColor = Color.white, contentColor = Color.white;
		public static bool enabled = true;
		public static GUISkin skin = new GUISkin ();
		public static int depth {
			get { return Host.CurrentGUIOwner == null ? 0 : Host.CurrentGUIOwner.guiDepth; }
			set { if (Host.CurrentGUIOwner != null) Host.CurrentGUIOwner.guiDepth = value; }
		}

		/// <summary>The texts of the last completed frame's Repaint, each with its screen rect.</summary>
		public static List<KeyValuePair<string, Rect>> FrameTexts {
			get {
				List<KeyValuePair<string, Rect>> list = new List<KeyValuePair<string, Rect>> ();
				foreach (Shown s in Record ()) if (!string.IsNullOrEmpty (s.text)) list.Add (new KeyValuePair<string, Rect> (s.text, s.rect));
				return list;
			}
		}
		static List<Shown> Record () { return repainted ? drawing : last; }

		/// <summary>Lines "text @ x,y,w,h" for what the screen shows: GUI texts ([button], [field] marked), then
		/// active UnityEngine.UI Texts, then TextMeshes seen by Camera.main.</summary>
		public static List<string> ScreenLines ()
		{
			List<string> lines = new List<string> ();
			foreach (Shown s in Record ()) {
				if (s.painted != null) lines.AddRange (Dots (s.painted, s.rect));
				if (string.IsNullOrEmpty (s.text)) continue;
				lines.Add ((s.kind == "label" ? "" : "[" + s.kind + "] ") + s.text.Replace ('\n', ' ') + " @ " + Fmt (s.rect));
			}
			foreach (UI.InputField f in InputFields ()) lines.Add ("[field] " + f.text + " @ " + Fmt (RectTransform.ScreenRect (f.transform)));
			foreach (Object o in Object.FindObjectsOfType (typeof (UI.Text))) {
				UI.Text t = (UI.Text)o;
				if (t.enabled && !string.IsNullOrEmpty (t.text)) lines.Add (t.text + " @ " + Fmt (RectTransform.ScreenRect (t.transform)));
			}
			foreach (Object o in Object.FindObjectsOfType (typeof (TextMesh))) {
				TextMesh m = (TextMesh)o;
				Camera cam = Camera.main;
				if (string.IsNullOrEmpty (m.text) || cam == null) continue;
				Vector3 p = cam.WorldToScreenPoint (m.transform.position);
				if (p.z > 0f) lines.Add (m.text.Replace ('\n', ' ') + " @ " + Fmt (new Rect (p.x, Screen.height - p.y, 0f, 0f)));
			}
			return lines;
		}
		static string Fmt (Rect r) { return Mathf.RoundToInt (r.x) + "," + Mathf.RoundToInt (r.y) + "," + Mathf.RoundToInt (r.width) + "," + Mathf.RoundToInt (r.height); }

		/// <summary>Next frame, the first button showing exactly this text (GUI, GUILayout, or a UnityEngine.UI
		/// Button by the Text in its children) is pressed.</summary>
		public static void QueuePress (string text) { pressQueued = text; }
		/// <summary>Next frame, the n-th text field of the last frame (from 1, the order of the [field] lines of
		/// ScreenLines) returns this text once; an n past the GUI fields sets that UnityEngine.UI InputField's text.</summary>
		public static void QueueType (int n, string text) { typeQueuedN = n; typeQueued = text; }
		// The UnityEngine.UI InputFields on screen, in the scene's order.
		static List<UI.InputField> InputFields ()
		{
			return new List<UI.InputField> (System.Array.ConvertAll (Object.FindObjectsOfType (typeof (UI.InputField)), o => (UI.InputField)o)).FindAll (f => f.enabled && f.interactable);
		}
		/// <summary>No press or typing waits for the next frame.</summary>
		public static bool Idle { get { return pressQueued == null && typeQueued == null; } }

		internal static void BeginFrame ()
		{
			if (repainted) last = drawing;
			drawing = new List<Shown> ();
			repainted = false;
			pass = null;
			typeText = typeQueued;
			typeQueued = null;
			List<Shown> fields = last.FindAll (s => s.kind == "field");
			typeAt = typeText != null && typeQueuedN >= 1 && typeQueuedN <= fields.Count ? fields [typeQueuedN - 1] : null;
			// UnityEngine.UI InputFields are numbered after the GUI text fields.
			List<UI.InputField> inputs = typeText != null && typeAt == null ? InputFields () : null;
			if (inputs != null && typeQueuedN > fields.Count && typeQueuedN <= fields.Count + inputs.Count) inputs [typeQueuedN - fields.Count - 1].text = typeText;
			else if (typeText != null && typeAt == null) Host.Log ("type: no text field " + typeQueuedN);
			pressAt = null;
			string press = pressQueued;
			pressQueued = null;
			if (press == null) return;
			pressAt = last.Find (s => s.kind == "button" && s.text == press);
			if (pressAt != null) return;
			foreach (Object o in Object.FindObjectsOfType (typeof (UI.Button))) {
				UI.Button b = (UI.Button)o;
				if (b.enabled && b.interactable && System.Array.Exists (b.GetComponentsInChildren<UI.Text> (), t => t.enabled && t.text == press)) {
					b.onClick.Invoke ();
					return;
				}
			}
			Host.Log ("press: no button shows \"" + press + "\"");
		}

		internal static void BeginScript ()
		{
			color = backgroundColor = contentColor = Color.white;
			enabled = true;
			origins.Clear ();
			origins.Add (Vector2.zero);
			GUILayout.Reset ();
			nextName = null;
			if (Event.current == pass) return;
			pass = Event.current;
			if (pass.type == EventType.Repaint) repainted = true;
			if (pass.type == EventType.MouseDown) downOwner = null;
		}

		internal static Rect ToScreen (Rect r) { Vector2 o = origins [origins.Count - 1]; return new Rect (r.x + o.x, r.y + o.y, r.width, r.height); }
		internal static void PushOrigin (Vector2 local) { origins.Add (origins [origins.Count - 1] + local); }
		internal static void PopOrigin () { if (origins.Count > 1) origins.RemoveAt (origins.Count - 1); }

		static void Show (string kind, Rect screen, string text)
		{
			if (Event.current.type != EventType.Repaint) return;
			MonoBehaviour owner = Host.CurrentGUIOwner;
			if (!string.IsNullOrEmpty (text)) {
				Shown under = drawing.FindLast (s => s.kind == "button" && s.text == "" && !s.titled && s.owner == owner && s.rect == screen);
				if (under != null) { under.titled = true; kind = "button"; }
			}
			drawing.Add (new Shown { kind = kind, rect = screen, text = text ?? "", owner = owner });
		}

		public static void Label (Rect position, string text) { Label (position, text, skin.label); }
		public static void Label (Rect position, string text, GUIStyle style) { Show ("label", ToScreen (position), text); }

		// A texture is listed by its name (the start names each placeholder after the field it fills); a picture
		// the game painted itself (no name, more than one pixel, e.g. the minimap's icons) by the dots on it.
		public static void DrawTexture (Rect position, Texture image)
		{
			if (image == null) return;
			if (string.IsNullOrEmpty (image.name) && image is Texture2D painted && painted.width * painted.height > 1) {
				if (Event.current.type == EventType.Repaint) drawing.Add (new Shown { kind = "dots", rect = ToScreen (position), text = "", painted = painted, owner = Host.CurrentGUIOwner });
			} else Show ("image", ToScreen (position), image.name);
		}

		// "[dot] COLOUR @ x,y,0,0" for each patch of one opaque colour on a painted texture (row 0 at the bottom).
		static List<string> Dots (Texture2D t, Rect r)
		{
			List<string> dots = new List<string> ();
			bool[] seen = new bool[t.width * t.height];
			for (int start = 0; start < seen.Length; start++) {
				Color c = t.GetPixel (start % t.width, start / t.width);
				if (seen [start] || c.a <= 0f) continue;
				Stack<int> open = new Stack<int> ();
				open.Push (start);
				seen [start] = true;
				float sx = 0f, sy = 0f;
				int n = 0;
				while (open.Count > 0) {
					int p = open.Pop (), x = p % t.width, y = p / t.width;
					sx += x; sy += y; n++;
					foreach (int q in new[] { x > 0 ? p - 1 : -1, x < t.width - 1 ? p + 1 : -1, p - t.width, p + t.width })
						if (q >= 0 && q < seen.Length && !seen [q] && t.GetPixel (q % t.width, q / t.width) == c) { seen [q] = true; open.Push (q); }
				}
				string name = c == Color.red ? "red" : c == Color.green ? "green" : c == Color.blue ? "blue" : c == Color.yellow ? "yellow" : c == Color.white ? "white" : c == Color.black ? "black" : c.r.ToString ("0.##") + "/" + c.g.ToString ("0.##") + "/" + c.b.ToString ("0.##");
				dots.Add ("[dot] " + name + " @ " + Fmt (new Rect (r.x + (sx / n + 0.5f) * r.width / t.width, r.y + r.height - (sy / n + 0.5f) * r.height / t.height, 0f, 0f)));
			}
			return dots;
		}

		public static bool Button (Rect position, string text) { return Button (position, text, skin.button); }
		// True on the mouse release inside the rect after a press inside it, or when GUI.QueuePress names it.
		public static bool Button (Rect position, string text, GUIStyle style)
		{
			Rect r = ToScreen (position);
			MonoBehaviour owner = Host.CurrentGUIOwner;
			Event e = Event.current;
			nextName = null;
			Show ("button", r, text);
			if (!enabled) return false;
			if (pressAt != null && pressAt.owner == owner && pressAt.rect == r) {
				pressAt = null;
				return true;
			}
			if (e.type == EventType.MouseDown && r.Contains (e.mousePosition)) {
				downOwner = owner;
				downRect = r;
				e.Use ();
			} else if (e.type == EventType.MouseUp && downOwner == owner && downRect == r && r.Contains (e.mousePosition)) {
				downOwner = null;
				e.Use ();
				return true;
			}
			return false;
		}

		public static string TextField (Rect position, string text, GUIStyle style) { return TextField (position, text, -1, style); }
		// Returns the text, or once the text GUI.QueueType gave for this field; a click in it gives it the focus.
		public static string TextField (Rect position, string text, int maxLength, GUIStyle style)
		{
			Rect r = ToScreen (position);
			string name = nextName ?? "";
			nextName = null;
			if (typeAt != null && typeAt.owner == Host.CurrentGUIOwner && typeAt.rect == r) {
				text = typeText;
				typeAt = null;
			}
			if (text == null) text = "";
			if (maxLength > 0 && text.Length > maxLength) text = text.Substring (0, maxLength);
			Event e = Event.current;
			if (enabled && e.type == EventType.MouseDown && r.Contains (e.mousePosition)) {
				focused = name;
				e.Use ();
			}
			Show ("field", r, text);
			return text;
		}

		public static void BeginGroup (Rect position) { PushOrigin (position.position); }
		public static void EndGroup () { PopOrigin (); }

		public static void SetNextControlName (string name) { nextName = name; }
		public static string GetNameOfFocusedControl () { return focused ?? ""; }
		public static void FocusControl (string name) { focused = name; }
		public static void UnfocusWindow () { focused = ""; }
	}

	public sealed class GUILayoutOption
	{
		internal readonly bool width;
		internal readonly float value;
		internal GUILayoutOption (bool width, float value) { this.width = width; this.value = value; }
	}

	public static class GUILayout
	{
		// A group lays its controls down (or across, for a row) from its top left, in the clip's coordinates.
		sealed class Group { public Rect rect; public bool row, clip; public float cursor, cross, fixedUsed, unit; public int flex, key; }

		static readonly List<Group> groups = new List<Group> ();
		static readonly Dictionary<(int, int), (float, int)> lastPass = new Dictionary<(int, int), (float, int)> ();
		static int groupCount;

		internal static void Reset () { groups.Clear (); groupCount = 0; }

		public static GUILayoutOption Width (float width) { return new GUILayoutOption (true, width); }
		public static GUILayoutOption Height (float height) { return new GUILayoutOption (false, height); }

		static Group Top ()
		{
			if (groups.Count == 0) Push (new Rect (0f, 0f, Screen.width, Screen.height), false, false);
			return groups [groups.Count - 1];
		}

		// Starts a group; a FlexibleSpace in it gets its share of the room the group had left last pass.
		static Group Push (Rect rect, bool row, bool clip)
		{
			Group g = new Group { rect = rect, row = row, clip = clip, key = ++groupCount };
			int owner = Host.CurrentGUIOwner == null ? 0 : Host.CurrentGUIOwner.GetInstanceID ();
			if (lastPass.TryGetValue ((owner, g.key), out var was) && was.Item2 > 0)
				g.unit = Mathf.Max (0f, ((row ? rect.width : rect.height) - was.Item1) / was.Item2);
			groups.Add (g);
			return g;
		}

		static Group Pop ()
		{
			Group g = groups [groups.Count - 1];
			groups.RemoveAt (groups.Count - 1);
			int owner = Host.CurrentGUIOwner == null ? 0 : Host.CurrentGUIOwner.GetInstanceID ();
			lastPass [(owner, g.key)] = (g.fixedUsed, g.flex);
			if (g.clip) GUI.PopOrigin ();
			return g;
		}

		// The rect of the next control, in the coordinates of the current clip.
		internal static Rect Next (GUIContent content, GUIStyle style, GUILayoutOption[] options)
		{
			float w = style.fixedWidth > 0f ? style.fixedWidth : -1f, h = style.fixedHeight > 0f ? style.fixedHeight : -1f;
			if (options != null) foreach (GUILayoutOption o in options) if (o.width) w = o.value; else h = o.value;
			Group g = Top ();
			Rect r;
			if (g.row) {
				if (w < 0f) { w = g.unit; g.flex++; } else g.fixedUsed += w;
				r = new Rect (g.rect.x + g.cursor, g.rect.y, w, 0f);
				g.cursor += w;
			} else {
				if (w < 0f) w = g.rect.width;
				r = new Rect (g.rect.x, g.rect.y + g.cursor, w, 0f);
			}
			r.height = h >= 0f ? h : style.Height (content, w);
			if (g.row) g.cross = Mathf.Max (g.cross, r.height);
			else { g.cursor += r.height; g.fixedUsed += r.height; g.cross = Mathf.Max (g.cross, w); }
			return r;
		}

		public static void FlexibleSpace ()
		{
			Group g = Top ();
			g.flex++;
			g.cursor += g.unit;
		}

		public static void BeginArea (Rect screenRect)
		{
			GUI.PushOrigin (screenRect.position);
			Push (new Rect (0f, 0f, screenRect.width, screenRect.height), false, true);
		}
		public static void EndArea () { Pop (); }

		public static void BeginHorizontal (params GUILayoutOption[] options) { BeginNested (true); }
		public static void EndHorizontal () { EndNested (); }
		public static void BeginVertical (params GUILayoutOption[] options) { BeginNested (false); }
		public static void EndVertical () { EndNested (); }

		static void BeginNested (bool row)
		{
			Group p = Top ();
			Rect r;
			if (p.row) {
				float w = row ? p.rect.width - p.cursor : p.unit;
				if (!row) p.flex++;
				r = new Rect (p.rect.x + p.cursor, p.rect.y, w, p.rect.height);
			} else r = new Rect (p.rect.x, p.rect.y + p.cursor, p.rect.width, row ? 0f : Mathf.Max (0f, p.rect.height - p.cursor));
			Push (r, row, false);
		}

		static void EndNested ()
		{
			Group g = Pop ();
			Group p = Top ();
			float along = g.row == p.row ? g.cursor : g.cross;
			if (p.row) {
				if (g.row) p.fixedUsed += along;
				p.cursor += g.row ? along : g.rect.width;
				p.cross = Mathf.Max (p.cross, g.row ? g.cross : g.cursor);
			} else {
				p.cursor += along;
				p.fixedUsed += along;
			}
		}

		// The view fills the room left in the group and shows its content from scrollPosition.
		public static Vector2 BeginScrollView (Vector2 scrollPosition, params GUILayoutOption[] options)
		{
			Group p = Top ();
			float h = -1f;
			if (options != null) foreach (GUILayoutOption o in options) if (!o.width) h = o.value;
			if (h < 0f) h = Mathf.Max (0f, p.row ? p.rect.height : p.rect.height - p.cursor);
			GUILayoutOption[] size = { Height (h) };
			Rect view = Next (GUIContent.none, GUIStyle.none, size);
			GUI.PushOrigin (view.position - scrollPosition);
			Push (new Rect (0f, 0f, view.width, 0f), false, true);
			return scrollPosition;
		}
		public static void EndScrollView () { Pop (); }

		public static void Label (string text, params GUILayoutOption[] options) { Label (text, GUI.skin.label, options); }
		public static void Label (string text, GUIStyle style, params GUILayoutOption[] options)
		{
			GUI.Label (Next (new GUIContent (text), style, options), text, style);
		}

		public static bool Button (string text, params GUILayoutOption[] options) { return Button (text, GUI.skin.button, options); }
		public static bool Button (string text, GUIStyle style, params GUILayoutOption[] options)
		{
			return GUI.Button (Next (new GUIContent (text), style, options), text, style);
		}

		public static string TextField (string text, GUIStyle style, params GUILayoutOption[] options) { return TextField (text, -1, style, options); }
		public static string TextField (string text, int maxLength, GUIStyle style, params GUILayoutOption[] options)
		{
			return GUI.TextField (Next (new GUIContent (text), style, options), text, maxLength, style);
		}
	}

	public static class GUILayoutUtility
	{
		public static Rect GetRect (GUIContent content, GUIStyle style, params GUILayoutOption[] options) { return GUILayout.Next (content, style, options); }
	}

	public class GUIContent
	{
		internal static readonly GUIContent none = new GUIContent ("");
		public string text = "";
		public GUIContent (string text) { this.text = text; }
	}

	public class RectOffset
	{
		public int left, right, top, bottom;
		public RectOffset () { }
		public RectOffset (int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
		public int horizontal { get { return left + right; } }
		public int vertical { get { return top + bottom; } }
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor = Color.black;
	}

	public class GUIStyle
	{
		internal static GUIStyle none { get { return new GUIStyle (); } }
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public bool wordWrap;
		public float fixedWidth, fixedHeight;
		public GUIStyleState normal = new GUIStyleState (), hover = new GUIStyleState (), active = new GUIStyleState (), focused = new GUIStyleState ();
		public RectOffset margin = new RectOffset (), padding = new RectOffset (), border = new RectOffset ();

		public GUIStyle () { }
		public GUIStyle (GUIStyle other)
		{
			font = other.font; fontSize = other.fontSize; fontStyle = other.fontStyle; alignment = other.alignment;
			wordWrap = other.wordWrap; fixedWidth = other.fixedWidth; fixedHeight = other.fixedHeight;
			normal = Copy (other.normal); hover = Copy (other.hover); active = Copy (other.active); focused = Copy (other.focused);
			margin = Copy (other.margin); padding = Copy (other.padding); border = Copy (other.border);
		}
		static GUIStyleState Copy (GUIStyleState s) { return new GUIStyleState { background = s.background, textColor = s.textColor }; }
		static RectOffset Copy (RectOffset o) { return o == null ? new RectOffset () : new RectOffset (o.left, o.right, o.top, o.bottom); }

		// A rough text height: lines of 1.2 font sizes (14 if unset), wrapped at the width if wordWrap.
		internal float Height (GUIContent content, float width)
		{
			float size = fontSize > 0 ? fontSize : 14f;
			int pad = padding == null ? 0 : padding.vertical;
			int lines = 0;
			foreach (string line in (content.text ?? "").Split ('\n'))
				lines += wordWrap && width > 0f ? Mathf.Max (1, Mathf.CeilToInt (line.Length * size * 0.5f / width)) : 1;
			return lines * size * 1.2f + pad;
		}
	}

	// The legacy GUI components: kept for the scripts that set them, not drawn nor listed.
	public class GUIElement : Behaviour { }
	public sealed class GUIText : GUIElement
	{
		public string text = "";
		public TextAnchor anchor;
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public Color color = Color.white;
		public Vector2 pixelOffset;
	}
	public sealed class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color (0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
	}

	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle { wordWrap = true, normal = { textColor = Color.white } };
		public GUIStyle button = new GUIStyle { alignment = TextAnchor.MiddleCenter, normal = { textColor = Color.white }, padding = new RectOffset (6, 6, 3, 3) };
		public GUIStyle box = new GUIStyle { alignment = TextAnchor.UpperCenter, normal = { textColor = Color.white } };
		public GUIStyle textField = new GUIStyle { normal = { textColor = Color.white }, padding = new RectOffset (3, 3, 3, 3) };
		public GUIStyle verticalScrollbar = new GUIStyle { fixedWidth = 15f };
		public GUIStyle verticalScrollbarThumb = new GUIStyle { fixedWidth = 15f };
	}
}
