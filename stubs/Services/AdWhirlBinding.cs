// Plain stand-in for the ad banner plug-in: it prints what it is asked; Host.Printed keeps it.
using UnityEngine;

public static class AdWhirlBinding
{
	public static void init(string appKey) { Host.Print("AdWhirl: init " + appKey); }
	public static void createBanner(float x, float y) { Host.Print("AdWhirl: banner at " + x + ", " + y); }
	public static void rotateToOrientation(DeviceOrientation orientation) { Host.Print("AdWhirl: rotate to " + orientation); }
	public static void destroyBanner() { Host.Print("AdWhirl: banner removed"); }
}
