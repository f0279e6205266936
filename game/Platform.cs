using UnityEngine;

/// <summary>Tells the device by the screen's size; the GUI scripts lay out for 480x320.</summary>
public static class Platform {
	public const int iPhone = 0;
	public const int iPhone4 = 1;
	public const int iPad = 2;
	public const int Other = 3;
	
	public static int GetPlatform() {
		int longSide = System.Math.Max(Screen.width, Screen.height);
		int shortSide = System.Math.Min(Screen.width, Screen.height);
		if (longSide == 480 && shortSide == 320)
			return iPhone;
		if (longSide == 960 && shortSide == 640)
			return iPhone4;
		if (longSide == 1024 && shortSide == 768)
			return iPad;
		return Other;
	}
	
	public static Vector2 Scale() {
		return new Vector2(Screen.width / 480f, Screen.height / 320f);
	}
}
