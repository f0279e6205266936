/*
 * Holds a rectangle as fractions of the screen and converts it to pixels at the current screen
 * size.
 */
using UnityEngine;

/// <summary>A rect in fractions of the screen.</summary>
public class ScaleRect {
	public float x, y, width, height;
	
	public static ScaleRect newScaleRect(float x, float y, float width, float height) {
		ScaleRect rect = new ScaleRect();
		rect.x = x;
		rect.y = y;
		rect.width = width;
		rect.height = height;
		return rect;
	}
	
	/// <summary>
	/// For example, x 0.5 on a 480-wide screen gives 240.
	/// </summary>
	public Rect PixelRect() {
		return new Rect(x * Screen.width, y * Screen.height, width * Screen.width, height * Screen.height);
	}
}
