using UnityEngine;

/// <summary>The run's score and kills; a score above the stored best is saved as the new best.</summary>
public class GlobalScore : MonoBehaviour {
	public int Score = 0;
	public int Kills = 0;
	
	public virtual void AddKill(int bonusPoints) {
		Kills++;
		Score += bonusPoints;
		if (Score > PlayerPrefs.GetInt("PlayerHighScore"))
			PlayerPrefs.SetInt("PlayerHighScore", Score);
	}
}
