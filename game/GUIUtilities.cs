using UnityEngine;

public static class GUIUtilities {
	public static Color shadowColor = Color.black;
	
	/// <summary>Draws the label a little offset in the shadow colour, then in place.</summary>
	public static void DrawShadowLabel(Rect rect, GUIContent content, GUIStyle style) {
		Color color = GUI.color;
		Color shadow = shadowColor;
		shadow.a *= color.a;
		GUI.color = shadow;
		GUI.Label(new Rect(rect.x + 2, rect.y + 2, rect.width, rect.height), content, style);
		GUI.color = color;
		GUI.Label(rect, content, style);
	}
	
	public static void DrawShadowLabel(Rect rect, string text, GUIStyle style) {
		DrawShadowLabel(rect, new GUIContent(text, null), style);
	}
}
