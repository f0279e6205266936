// Plain stand-in for the leaderboard and achievements sign-in plug-in: it prints what it is asked and keeps it.
using System.Collections.Generic;
using UnityEngine;

public static class GameCenterBinding
{
	static bool authenticated;
	public static List<string> reported = new List<string>();

	public static bool isPlayerAuthenticated() { return authenticated; }
	public static void authenticateLocalPlayer() { authenticated = true; Host.Print("GameCenter: player signed in"); }
	public static void reportAchievement(string id, float percent) { reported.Add(id); Host.Print("GameCenter: achievement " + id + " " + percent + "%"); }
	public static void showAchievements() { Host.Print("GameCenter: achievements [" + string.Join(", ", reported) + "]"); }
	/// <summary>For a new run in the same process.</summary>
	public static void Reset() { authenticated = false; reported.Clear(); }
}
