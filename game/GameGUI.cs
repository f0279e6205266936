using UnityEngine;

[RequireComponent( typeof(GameController) )]
public class GameGUI : MonoBehaviour {	
	public bool touchBoostButton = true;
	public GUISkin skin; //override skin used
	public float scaleFactor = 1.0f;
	public Texture2D healthFillImage; //health bar fill
	public Texture2D healthFrameImage;//health bar frame
    public Texture2D pauseButton;
	public GUIStyle scoreStyle; //score style
	public GUIStyle healthStyle; //health style
	public GUIStyle boostStyle;//boost style
	public GUIStyle timerStyle; //timer style
    public GUIStyle pauseStyle;
	public GameObject healthBar;
	private bool iAdShowing;
	//must use chance GUISkins to change appearance
	public ParticleEmitter boostFireworks;
	public Material boostGUImaterial;
	public Texture2D[] boostTextures;//boost textures, could be upgraded to a reloadable array whenever the boost count changes
	public GUIStyle  boostButtonStyle;
	private int lastBoostCount;
	
	public bool showGUI;
	//whether to always show game timer, i.e. time mode
	public bool alwaysShowTimer = false;
	public float timerOffset = 0;
	public GameController controller;
	//a FontSwitcher class, an example how to set application language.
	public FontSwitcher timerFontSwitcher;
	private PlayerCarControllerC playerCar;
	private int iAdOffset;
	private int barWidth = 64;//for health bar : currently not used
	
	//early init 
public virtual void Start() {
	if(!controller.isFree)
		iAdShowing = false;
	else
		iAdShowing = true;
	
	//get the player's car, so that we can get the players score, health and boost count
	playerCar = controller.PlayerCar.GetComponent(typeof(PlayerCarControllerC)) as PlayerCarControllerC;	
		
	// iPad forces scale 1, while iPhone4 doubles whatever the inspector set, once per Start.
	int platform = Platform.GetPlatform();
	
	if( platform == Platform.iPad)
	{
		iAdOffset = 110;
		scaleFactor = 1;
	}
	else if (platform == Platform.iPhone4)
	{
		iAdOffset = 66;
		scaleFactor *= 2;
	}
	else
		iAdOffset = 50;
	// boostTextures needs an entry for every index from 0 to the highest boost count.
	boostGUImaterial.mainTexture = boostTextures[playerCar.BoostCount];
		
	if (!controller)
		Debug.Log("GameGUI: No GameControler found!");
	if (!playerCar)
		Debug.Log("GameGUI: No Player Car found!");	
}

	
public virtual void drawPauseButton () {
	ScaleRect pauseButtonScaleRect = ScaleRect.newScaleRect(0,0,0.1f,0.15f);
    // The texture is drawn first, and the button with empty text over the same rect catches the
    // press.
    GUI.DrawTexture(pauseButtonScaleRect.PixelRect(),pauseButton, ScaleMode.ScaleToFit, true);
    if(GUI.Button(pauseButtonScaleRect.PixelRect(), string.Empty, pauseStyle))
    {
        // isPaused is set before PauseGame runs.
        controller.isPaused = true;
        controller.PauseGame();
    }
}

public virtual void OnGUI () {
	if (showGUI)
		drawPauseButton();
}

public virtual void Update () {
	//check if any think changed while updating the gui

		//update remaining health
	if (!playerCar) return;
		if (healthBar) {
		// Bar height is the health fraction: 30 of 120 health gives a y scale of 0.25.
		float newYScale = playerCar.Health / playerCar.MaxHealth;
		Vector3 barScale = healthBar.transform.localScale;
		barScale.y = newYScale;
		healthBar.transform.localScale = barScale;
		}
		
	//see if we have to update the boost count
	if (playerCar.BoostCount != lastBoostCount) {
		boostGUImaterial.mainTexture = boostTextures[playerCar.BoostCount];
		lastBoostCount = playerCar.BoostCount;
	}
		
	}
}
