// Plain stand-in for the game engine: time, screen, application, prefs, log, input, enums and attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>Simulated game time; the step times timeScale.</summary>
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
		/// <summary>Simulated unscaled time.</summary>
		public static float realtimeSinceStartup { get; internal set; }
	}

	public static class Screen
	{
		/// <summary>Set by the host.</summary>
		public static int width = 480, height = 320;
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
		public static ScreenOrientation orientation;
		public static int sleepTimeout;
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.IPhonePlayer;
		/// <summary>The game's data folder; the user data folder is its app folder's sibling "Documents".</summary>
		public static string dataPath = System.IO.Path.GetFullPath("userdata/Game.app/Data");
		public static int loadedLevel { get; internal set; }
		public static void OpenURL(string url) { Host.Print("OpenURL: " + url); }
		/// <summary>Loads at the end of the frame.</summary>
		public static void LoadLevel(int level) { Host.pendingLevel = level; }
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> prefs = new Dictionary<string, int>();
		public static int GetInt(string key) { return prefs.TryGetValue(key, out int v) ? v : 0; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Print("Log: " + message); }
		public static void LogWarning(object message) { Host.Print("Warning: " + message); }
		public static void LogError(object message) { Host.Print("Error: " + message); }
	}

	public static class Input
	{
		/// <summary>The device's tilt, set by the host.</summary>
		public static Vector3 acceleration;
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }
	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }
	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }

	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal Type type;
		public RequireComponent(Type type) { this.type = type; }
	}
}
