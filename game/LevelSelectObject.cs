using UnityEngine;

/// <summary>The menu's car selector: the arrow buttons pick a car, the play button starts the drive.</summary>
public class LevelSelectObject : MonoBehaviour {
	public int currentLevel = 0;
	public int levelCount = 3; //the cars shown
	public int driveLevel = 1;
	
	public virtual void NextLevel() {
		currentLevel = (currentLevel + 1) % levelCount;
	}
	
	public virtual void PreviousLevel() {
		currentLevel = (currentLevel + levelCount - 1) % levelCount;
	}
	
	public virtual void PlayLevel() {
		LevelLoadFade.FadeAndLoadLevel(driveLevel, Color.white, 0.5f);
	}
}
