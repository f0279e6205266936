// Plain stand-in for the leaderboard service: it prints the scores it is sent; Host.Printed keeps them.
using UnityEngine;

public static class GameAnywhere
{
	public static void reportScore(int score, string board) { Host.Print("GameAnywhere: score " + score + " on " + board); }
}
