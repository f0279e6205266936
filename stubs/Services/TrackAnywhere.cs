// Plain stand-in for the analytics service: it tells the platform and prints the events it is sent.
using UnityEngine;

public static class TrackAnywhere
{
	public static AA_Platform GetPlatform()
	{
		switch (Application.platform)
		{
			case RuntimePlatform.IPhonePlayer: return AA_Platform.iOS;
			case RuntimePlatform.Android: return AA_Platform.Android;
			case RuntimePlatform.OSXPlayer: case RuntimePlatform.OSXEditor: return AA_Platform.Mac;
			case RuntimePlatform.WindowsPlayer: case RuntimePlatform.WindowsEditor: return AA_Platform.Windows;
			default: return AA_Platform.Unknown;
		}
	}

	public static void RegisterEvent(int eventID, int value) { Host.Print("TrackAnywhere: event " + eventID + " " + value); }
}
