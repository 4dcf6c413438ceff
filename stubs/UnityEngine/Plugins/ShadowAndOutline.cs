// Stand-in for the project's ShadowAndOutline plugin (outside code, not in this repository): GUI text drawn with
// an outline. Nothing is drawn here, so the text is shown once, as a label in the text colour.
using UnityEngine;

public static class ShadowAndOutline
{
	// isButton: the text is a caption over a button just drawn on the same rect.
	public static void DrawOutline (Rect rect, string text, GUIStyle style, Color outlineColor, Color textColor, float outlineSize, bool isButton)
	{
		GUIStyle s = new GUIStyle (style);
		s.normal.textColor = textColor;
		GUI.Label (rect, text, s);
	}
}
