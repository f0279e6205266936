// Plain stand-in for the game engine: immediate-mode GUI that records what each OnGUI draws.
namespace UnityEngine
{
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public class GUIStyle
	{
		public string name = "";
		public Font font;
	}

	public class GUISkin : Object
	{
		public Font font;
		public GUIStyle label = new GUIStyle();
		public GUIStyle[] customStyles = new GUIStyle[0];
	}

	public class GUIContent
	{
		public string text = "";
		public Texture image;
		public GUIContent(Texture image) { this.image = image; }
		public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
	}

	public static class GUI
	{
		public static GUISkin skin;
		public static Color color = Color.white;

		static void Record(string kind, string text, Texture image, Rect rect)
		{
			Host.Drawn.Add(kind + " \"" + (text ?? "").Replace("\n", "\\n") + "\"" + (image ? " [" + image.name + "]" : "") + " at " + rect + (color.a < 1 ? " alpha " + color.a.ToString("0.00") : ""));
		}

		/// <summary>
		/// Styles, scale modes and alpha blending are ignored by every call here. They only record
		/// the text, image, rect and GUI.color's alpha, and nothing is drawn.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style) { Record("Label", text, null, position); }
		public static void Label(Rect position, GUIContent content, GUIStyle style) { Record("Label", content.text, content.image, position); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { Record("Texture", "", image, position); }
		public static bool Button(Rect position, string text) { return Button(position, new GUIContent(text, null), null); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Button(position, new GUIContent(text, null), style); }
		public static bool Button(Rect position, GUIContent content) { return Button(position, content, null); }

		/// <summary>True once for a tap that the host queued inside the rect.</summary>
		public static bool Button(Rect position, GUIContent content, GUIStyle style)
		{
			Record("Button", content.text, content.image, position);
			int tap = Host.taps.FindIndex(position.Contains);
			if (tap < 0) return false;
			Host.taps.RemoveAt(tap);
			return true;
		}
	}
}
