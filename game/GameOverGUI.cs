using UnityEngine;

/// <summary>
/// Runs in edit mode too, so Update and OnGUI also execute in the editor.
/// </summary>
[ExecuteInEditMode]
public class GameOverGUI : MonoBehaviour {	
	
	public GUISkin skin; //override skin for game over GUI
	
	private Vector2 platformScale;
	//showGUI is set to true when the player crashed, false when he wants to restart
	public bool showGUI = false;
	public bool showPlate = false; //whether to show the plate animation
	//for when the player hits ESC or clicks the pause button, same as showGUI = true
	public bool pauseMenu = false;
	
	public Texture2D facebookButtonTexture;
	public Texture2D moneyIcon;
	private float iAdOffset;
	public FontSwitcher fontSwitcher;
	public float scaleFactor = 0.7f;
	public float plateScale = 1.0f; //for plate animation, currently unused
	public Vector2 plateOffset = new Vector2(0,0); //for plate animation, currently unused
	private float alpha = 0.0f;
	private float oldTimeScale;//restores the time scale when transitioning between the game and menu
	private GameController controller; //player score, cash, etc when the game is over
	//variables that help display the score/cash in the game over screen
	private float displayCash; 
	private float displayPrize;
	public float prizeTransferRatio = 0;
	private string[] licenses = new string[]{
		"SPLATTRD", "2BAD4YOU", "ROADKILL", "YOU LOSE", "CREM8TED",
		"BIT DUST", "MASSACRE", "DEPARTED", "DONE FOR", "6FTUNDER",
		"FINISHED", "INCINR8D", "D3ADL4ST", "MAKERMET", "CADAVERD",
		"CUINHELL", "WNTBMISD", "NURGRAVE", "CEASE2B", "URHISTRY",
		"D3CE4SED", "FFFUUUUU", "SNUFTOUT", "DSNTGR8D", "VAN1SHED",
		"DSNTGR8D", "PERMABAN", "EPICFAIL", "KAB00M"
	};
	private string licenseString;
	public bool outOfTime = false;
	
	//early init 
	public virtual void Start() {
		// GameController must be on this same object.
		controller = (GameController)GetComponent(typeof(GameController));
		
		// In the free version the plate, labels and buttons are shifted up by fractions of 0.15.
		if(controller.isFree)
			iAdOffset = 0.15f;
		
		
		platformScale = Platform.Scale();
		platformScale.x = platformScale.y;
	int platform = Platform.GetPlatform();
		//customize offsets too:
		if (platform == Platform.iPad) {
			// iPad keeps the inspector scaleFactor; iPhone4 doubles it.
			return;
		} else if( platform == Platform.iPhone4) {
			scaleFactor *= 2;
		}
		
	}
		
	public virtual void PickLicenseString() {
		// Running out of time always shows this plate text, never a random one.
		if (outOfTime) {
			licenseString = "OUTATIME";
			return;
		}
		// The integer Range excludes its maximum, so every entry can be picked; an entry listed
		// twice is twice as likely.
		int whichOne = Random.Range(0,licenses.Length);
		licenseString = licenses[whichOne];
	}
public virtual void ShowPaused() {
		//turn off safety screen about to lock when paused
		int timeout = 10;
		Screen.sleepTimeout = timeout;
		pauseMenu = true;
		licenseString = "PAUSED";
		// Saved before OnGUI forces timeScale to 0, so Continue can restore it.
		oldTimeScale = Time.timeScale;
		showPlate = true; //show the flying license plate
		showGUI = true;
		displayPrize = controller.GetScore();
		// The ratio is forced to 0 below, so the total shown equals the stored cash alone.
		displayCash = PlayerPrefs.GetInt("PlayerCash");
		//don't let player add to his cash if he paused the game
		prizeTransferRatio = 0;
	}
	
	public virtual void ShowGameOver() {
		PickLicenseString();
		showGUI = true;
		pauseMenu = false;
		// Each call adds the prize to stored cash again, so it should run once per game over.
		displayPrize = controller.GetScore();
		displayCash = PlayerPrefs.GetInt("PlayerCash");
		
		//save the cash ...
		PlayerPrefs.SetInt("PlayerCash",(int)(displayCash + displayPrize));
		// Stored cash always gets the full prize, but the reported score uses the ratio: cash 100,
		// prize 40 and ratio 0 store 140 and report 100.
		float display = Mathf.Round(displayCash + displayPrize * prizeTransferRatio);
		AchievementManager.ReportScore ((int) display );
		//and play the GUI transition animations
		animation.Play("GameOverAnimation");
	}
	
	public virtual void PostScoreToFacebook(float score) {
		// Rounds to one decimal: 12.345 becomes 12.3.
		float scoreToPost = Mathf.Round(score*10)/10;
		// Posting happens only when not free.
		if(!controller.isFree)
		{
		FacebookBinding.init("YOUR_FACEBOOK_APP_ID");//sends your api key as parameter
 		FacebookBinding.login();//basic connection to facebook
 		FacebookBinding.showPostMessageDialogWithOptions("http://store.example/app/racing-game"
										,"Drankenstein"
										,"http://images.example/ads/icon_114x114.png"
										,"Drove " + scoreToPost + " miles in Drankenstein, an explosive 3D thrillride for iPhone and iPad!");
		}
	}
	
    public virtual void OnGUI () {
        // Fonts are set before the early returns, so the skin always carries them.
        GUI.skin = skin;
    	GUI.skin.font = fontSwitcher.GetFont();
    	GUI.skin.customStyles[1].font = fontSwitcher.GetFont(); //score, and bonus is done using the customStyle
    	GUI.skin.label.font = GUI.skin.font;
		if(!showGUI && pauseMenu) return;
		// Nothing is drawn until the fade passes 0.25, which keeps the screen from popping in.
		if(!(alpha >= 0.25)) return;
		//using alpha to avoid popping
		Color guiColor = GUI.color;
		guiColor.a = alpha;
		GUI.color = guiColor;
		//draw our backgroound plate
		GUI.Label(ScaleRect.newScaleRect(0.6f, 0-iAdOffset/2, 0.3f, 0.65f-iAdOffset/4).PixelRect(), licenseString, skin.customStyles[2]);
		
		//draw the score strings
		GUIUtilities.DrawShadowLabel(
			ScaleRect.newScaleRect(0.6f, 0-iAdOffset/3, 0.3f, 0.2f).PixelRect(), 
			"Distance: \n" + controller.GetDistance() + " Miles",
			skin.customStyles[1]
		);
		
		GUIUtilities.DrawShadowLabel(
			ScaleRect.newScaleRect(0.6f, 0.2f-iAdOffset/2, 0.3f, 0.2f).PixelRect(), 
			"Earnings:\n$" + displayPrize,
			skin.customStyles[1]
		);
		
		GUIUtilities.DrawShadowLabel(
			ScaleRect.newScaleRect(0.6f, 0.4f-iAdOffset/2, 0.3f, 0.1f).PixelRect(), 
			"Total Cash:",
			skin.customStyles[1]
		);
		
		GUIUtilities.DrawShadowLabel(
			ScaleRect.newScaleRect(0.6f, 0.45f-iAdOffset/2, 0.3f, 0.1f).PixelRect(), 
			new GUIContent(" $" + Mathf.Round(displayCash + displayPrize * prizeTransferRatio),moneyIcon),
			skin.customStyles[1]
		);
		//the ScaleRect class simplifies rect scaling based on screen resolution

		//draw the restart / pause buttons
		if (pauseMenu) {
			// timeScale 0 makes Time.deltaTime 0, which would stall the Lerp fade, so alpha is
			// forced to 1 and time is frozen again every frame.
			alpha = 1;
			Time.timeScale = 0;
			if (GUI.Button(ScaleRect.newScaleRect(0.1f, 0.7f-iAdOffset, 0.25f, 0.25f).PixelRect(), "Continue")) 
			{
				controller.isPaused = false;//for some reason the game received updates while paused even in the GAMEOVER state...
				showGUI = false;
				showPlate = false;
				// Restores the scale captured in ShowPaused.
				Time.timeScale = oldTimeScale;
				controller.ShowGUI();				
			}
		}
		else {
         if (GUI.Button(ScaleRect.newScaleRect(0.1f, 0.7f-iAdOffset, 0.25f, 0.25f).PixelRect(), "Try Again!")) 
			{
				// Time is reset before reloading so the restarted level does not keep a frozen
				// scale.
				Time.timeScale = 1;
				showGUI = false;
				LevelLoadFade.FadeAndLoadLevel(Application.loadedLevel, Color.white, 0.5f);
			}
		}
		
		//main menu level always 0 (designer choice).  Could refer to a "LEVELS" class here.
         if (GUI.Button(ScaleRect.newScaleRect(0.375f, 0.7f-iAdOffset, 0.3f, 0.12f).PixelRect(), "Main Menu")) 
			{
				//remove time freeze if set
				Time.timeScale = 1;
				showGUI = false;
				// The free version's banner is removed before leaving.
				if(controller.isFree)
					AdWhirlBinding.destroyBanner();
				LevelLoadFade.FadeAndLoadLevel(0, Color.white, 0.5f);
			}
            if (GUI.Button(ScaleRect.newScaleRect(0.375f, 0.83f-iAdOffset, 0.3f, 0.12f).PixelRect(), "Achievements")) {
				if (GameCenterBinding.isPlayerAuthenticated())
					GameCenterBinding.showAchievements();
				else {
					// The achievements view is requested right after authentication starts,
					// without waiting for it to finish.
					GameCenterBinding.authenticateLocalPlayer();
					GameCenterBinding.showAchievements();
				}
			}
			// Sharing is offered only on game over, not on pause.
			if (!pauseMenu) {
        	if (GUI.Button(ScaleRect.newScaleRect(0.7f, 0.7f-iAdOffset, 0.2f, 0.25f).PixelRect(), new GUIContent(facebookButtonTexture)))
				PostScoreToFacebook(controller.GetDistance());
			}
    }
	
public virtual void Update() {
		//fade in/out depending on whether the GUI should be showing
		//(to avoide popping)
		if (showGUI) {
			FadeIn();
		} else {
			FadeOut();
		}
	}
	
public virtual void FadeIn() { 
		float FadeSpeed = 5.0f;
		// Closes deltaTime*5 of the remaining gap per frame and never reaches 1 exactly; at 60 fps
		// that is about 8%, so 0.25 is reached in about 4 frames.
		alpha = Mathf.Lerp(alpha, 1, Time.deltaTime * FadeSpeed);
	}
	
public virtual void FadeOut() { 
		float FadeSpeed = 5.0f;
		alpha = Mathf.Lerp(alpha, 0, Time.deltaTime * FadeSpeed);
	}
}
