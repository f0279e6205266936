/*
 * Forwards game statistics to leaderboards through GameAnywhere and to achievements through
 * GameCenterBinding. Every key is gameID followed by a suffix, and each achievement is reported at
 * 100 percent.
 */
using UnityEngine;

public static class AchievementManager
{
public static bool showAchievementAlert = false;
public static string gameID = "Drank";

	public static void ReportScore(int score)
	{
        GameAnywhere.reportScore(score,gameID + "_score");
	}

	public static void ReportTimesPlayed(int plays)
	{
        // The thresholds add up: 60 plays reports both plays20 and plays50.
        if (plays>=20)
        {
            GameCenterBinding.reportAchievement (gameID+"_plays20", 100);
        }
        if (plays>=50)
        {
            GameCenterBinding.reportAchievement (gameID+"_plays50", 100);
        }
        if (plays>=100)
        {
            GameCenterBinding.reportAchievement (gameID+"_plays100", 100);
        }
    }

    public static void ReportDistance(float distance)
	{
        // Distance is multiplied by 100 and cut to an int, so 12.345 is sent as 1234.
        GameAnywhere.reportScore((int)(distance * 100), gameID+"_distance");
	}

    public static void ReportKills(float kills)
    {
        GameAnywhere.reportScore((int)kills, gameID + "_kills");
    }

    public static void ReportTransforms(int transforms)
	{
        if (GameCenterBinding.isPlayerAuthenticated())
        {
            
            // Values 1 to 4 report only transform1, and 5 or more report both achievements.
            if (transforms > 0)
            {
                ReportAchievement("_transform1");
                if (transforms > 4)
                {
                    ReportAchievement("_transform5");
                }
            }
        }
	}

    public static void ReportAchievement(string AchName)
    {
        if (GameCenterBinding.isPlayerAuthenticated())
        {
            GameCenterBinding.reportAchievement(gameID + AchName, 100);
        }
    }
}
