// The start's levels, built in code from the game's classes with the values that a scene would hold
// and blank placeholder art. Level 0 is the menu, level 1 the drive.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Obj, Shown and Box hand back the object they made or were given, so calls can add components to
/// it straight away.
/// </summary>
public static class Levels
{
	/// <summary>The free build, with ads.</summary>
	public static bool Free;
	/// <summary>
	/// The base of the menu's song URLs. DrankSongCache saves each song under the last segment of
	/// its URL path, for example NewSong1.mp3, and counts a song as pending until that file exists.
	/// </summary>
	public const string SongHost = "http://www.ads-host.example/songs/";

	public static void Register()
	{
		// Program loads level 0 at start, and LevelSelectObject.driveLevel, which defaults to 1,
		// is the level its PlayLevel fades to. Renumbering here means changing those values as
		// well.
		Host.RegisterLevel(0, Menu);
		Host.RegisterLevel(1, Drive);
	}

	static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, Transform parent = null)
	{
		GameObject g = new GameObject(name);
		// The parent is set before the local position, so x, y and z are relative to the parent.
		// With no parent they are world coordinates.
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	/// <summary>An object drawn with a blank placeholder texture of its own name.</summary>
	static GameObject Shown(string name, float x, float y, float z, float sx = 1, float sy = 1, float sz = 1, Transform parent = null)
	{
		GameObject g = Obj(name, x, y, z, parent);
		g.transform.localScale = new Vector3(sx, sy, sz);
		// The texture is named after the lower-cased object name and is always 1x1. PlayButton
		// therefore shows in Program's output as texture playbutton 1x1.
		g.AddComponent<MeshRenderer>().sharedMaterial = new Material { name = name, mainTexture = Tex(name.ToLower()) };
		return g;
	}

	static Texture2D Tex(string name) { return new Texture2D(1, 1) { name = name }; }

	static GameObject Box(GameObject g, bool trigger = false)
	{
		// With trigger set, the collider reports overlaps instead of blocking. The pickups and the
		// time gate use triggers, while the cars, the NPC, the ad board and the boost button keep
		// solid colliders.
		g.AddComponent<Collider>().isTrigger = trigger;
		return g;
	}

	static AnimationClip Clip(string name, float length, string eventMethod = null, float eventTime = 0)
	{
		AnimationClip clip = new AnimationClip { name = name, length = length };
		// The optional event calls the named method eventTime seconds into the clip. The
		// checkpoint's event fires at 1 s, the end of its 1 s clip, and the horn's fires at 0.5 s.
		if (eventMethod != null) clip.AddEvent(new AnimationEvent { time = eventTime, functionName = eventMethod });
		return clip;
	}

	/// <summary>An Animation with these clips; the first is its default clip when it plays on its own.</summary>
	static Animation Anim(GameObject g, bool playAutomatically, params AnimationClip[] clips)
	{
		Animation a = g.AddComponent<Animation>();
		a.playAutomatically = playAutomatically;
		// At least one clip is needed, because with none clips[0] throws. Each clip is also added
		// under its own name so that it can be played by name.
		a.clip = clips[0];
		foreach (AnimationClip c in clips) a.AddClip(c, c.name);
		return a;
	}

	static AdAnywhereManager AdManager(GameObject g, float waitTime)
	{
		AdAnywhereManager manager = g.AddComponent<AdAnywhereManager>();
		manager.waitTime = waitTime;
		// Every manager gets one backup ad for each of the two formats the ad objects ask for.
		// Their AA_AdFormat numbers, 1 and 2, are the formatIDs for which the local ad server
		// reads serve-1.txt and serve-2.txt.
		manager.backupAds.Add(new BackupAd { format = AA_AdFormat.Banner300x250, linkURL = "http://store.example/app/backup-board", texture = Tex("backup300x250") });
		manager.backupAds.Add(new BackupAd { format = AA_AdFormat.Banner320x50, linkURL = "http://store.example/app/backup-banner", texture = Tex("backup320x50") });
		return manager;
	}

	static void Menu()
	{
		AdAnywhereManager manager = AdManager(Obj("AdAnywhereManager"), 5);
		LevelSelectObject selector = Obj("CarSelector").AddComponent<LevelSelectObject>();
		// Three cars, matching LevelSelectObject.levelCount's default of 3. As children of the
		// selector they sit at x 11 and z 0, 6 and 12, with carID 0, 1 and 2.
		for (int i = 0; i < 3; i++)
			Shown("Car" + i, 11, 0, i * 6, 4, 2, 2, selector.transform).AddComponent<CarMoveForward>().carID = i;
		GameObject playButton = Shown("PlayButton", 0, -5, 0);

		GameObject musicObject = Obj("MusicPlayer");
		// Neither fade clip plays on its own. MusicFadeIn is the default clip because it is listed
		// first.
		Anim(musicObject, false, Clip("MusicFadeIn", 2), Clip("MusicFadeOut", 2));
		MusicPlayer music = musicObject.AddComponent<MusicPlayer>();
		music.player = musicObject.AddComponent<AudioSource>();
		music.nowPlayingRoot = Obj("NowPlaying", 0, 6, 0);
		Anim(music.nowPlayingRoot, false, Clip("NowPlayingAnimation", 3));
		music.nowPlayingText = Obj("NowPlayingText", 0, 0, 0, music.nowPlayingRoot.transform).AddComponent<TextMesh>();
		music.playlist = new List<MusicInfo>();
		// Two songs, song1 and song2, with trackIDs 101 and 102, each 40 s long.
		for (int i = 1; i <= 2; i++)
			music.playlist.Add(new MusicInfo { clip = new AudioClip { name = "song" + i }, title = "Song " + i, clipLength = 40, trackID = 100 + i, buyURL = "http://store.example/music/song" + i });
		music.playOnAwake = true;

		NewSongScreen screen = Shown("NewSongScreen", 0, 0, 1).AddComponent<NewSongScreen>();
		screen.progressBar = Shown("ProgressBar", 0, -2, 0, 4, 0.5f, 1, screen.transform);
		// The pivot is a child of the bar and starts with an x scale of 0.
		screen.downloadProgressPivot = Shown("ProgressPivot", -2, 0, 0, 0, 1, 1, screen.progressBar.transform);
		screen.DeactivateWhileAnnouncing = new[] { playButton };
		// The cache and the screen refer to each other. The cache's Start sends
		// ShowAnnouncementScreen to the screen when any song file is missing, and after its
		// download coroutine has tried every pending song it sends DownloadComplete, failed
		// downloads included.
		screen.songCache = Obj("SongCache").AddComponent<DrankSongCache>();
		screen.songCache.songURLs = new[] { SongHost + "NewSong1.mp3", SongHost + "NewSong2.mp3" };
		screen.songCache.newSongScreen = screen;

		AdAnywhereAnnouncement announcement = Shown("Announcement", 0, 0, 1).AddComponent<AdAnywhereAnnouncement>();
		announcement.newSongAnnouncer = screen;
		announcement.adDisplaySize = AA_AdFormat.Banner300x250;
		announcement.adManager = manager;
		announcement.DeactivateWhileAnnouncing = new[] { playButton };
		// Links the song screen to the announcement object, which shares its play button list.
		screen.announcementMessageScreen = announcement.gameObject;

		// The board is drawn in the world with a solid collider, while the banner is a GUITexture.
		// The two ask for the 300x250 and 320x50 sizes respectively.
		Box(Shown("AdBoard", 0, 0, 20, 2, 1, 0.1f)).AddComponent<AdAnywhereAdObject>().adDisplaySize = AA_AdFormat.Banner300x250;
		GameObject banner = Obj("AdBanner");
		banner.AddComponent<GUITexture>();
		banner.AddComponent<AdAnywhereAdObject>().adDisplaySize = AA_AdFormat.Banner320x50;

		Shown("Logo", 0, 8, 30).AddComponent<JustSpinScript>();
		Shown("Coin", 5, 1, 10).AddComponent<SpinScript>();
	}

	static void Drive()
	{
		GlobalScore score = Obj("GlobalScore").AddComponent<GlobalScore>();
		// The NPC, traffic car, boost pickup, road chunk, checkpoint and second ad manager are
		// each built in full, then passed to Host.Prefab. The object it returns is what the other
		// fields refer to.
		GameObject npc = Host.Prefab(Box(Shown("NPC", 0, 0, 0, 1, 8, 1)));
		npc.AddComponent<BleedScript>().emitter = npc.AddComponent<ParticleEmitter>();
		ObjectPool pool = Obj("NPCPool").AddComponent<ObjectPool>();
		pool.prefabs = new List<GameObject> { npc };

		PickupIndicatorController indicator = Obj("PickupIndicator", 0, 8, 0).AddComponent<PickupIndicatorController>();
		// Four indicators sit in a row at x -1 to 2 under a parent 8 units up, and that parent is
		// then set to follow the car.
		indicator.healthIndicator = Shown("HealthIndicator", -1, 0, 0, 1, 1, 1, indicator.transform);
		indicator.boostIndicator = Shown("BoostIndicator", 0, 0, 0, 1, 1, 1, indicator.transform);
		indicator.dangerIndicator = Shown("DangerIndicator", 1, 0, 0, 1, 1, 1, indicator.transform);
		indicator.timeIndicator = Shown("TimeIndicator", 2, 0, 0, 1, 1, 1, indicator.transform);

		// The player car and the traffic car are both 2x2x4 at y 4.2, the height that
		// RoadSectionController.SpawnCar also uses, so spawned traffic is level with the player.
		GameObject car = Box(Shown("PlayerCar", 0, 4.2f, 0, 2, 2, 4));
		PlayerCarControllerC player = car.AddComponent<PlayerCarControllerC>();
		player.boostTrail = Obj("BoostTrail", 0, 0, -2, car.transform).AddComponent<TrailRenderer>();
		player.boostTrail.enabled = false;
		player.pickupIndicator = indicator;
		indicator.followObject = car;

		GameObject traffic = Host.Prefab(Box(Shown("TrafficCar", 0, 4.2f, 0, 2, 2, 4)));
		traffic.layer = 8;
		traffic.AddComponent<Rigidbody>();
		// Each crash into traffic adds 100 to the score through AddKill and costs 25 of the car's
		// default 100 health. Health falls 75, 50, 25, 0, so the fourth crash calls GameOver with
		// a score of 400.
		traffic.AddComponent<CarScript>().bonusPoints = 100;
		GameObject boost = Host.Prefab(Box(Shown("BoostPickup", 0, 5, 0, 2, 2, 2), true));
		boost.AddComponent<BoostPickup>();
		boost.AddComponent<DieWhenFarAway>();
		boost.AddComponent<SpinScript>();
		GameObject chunk = Obj("RoadChunk");
		chunk.transform.localScale = new Vector3(1, 1, 100);
		RoadSectionController section = chunk.AddComponent<RoadSectionController>();
		// Lanes come from the road's local x scale of 30, split into 5 lanes 6 wide. With the
		// chunk at the origin the lane centres are -12, -6, 0, 6 and 12, so the health pickup at x
		// 6 is in lane 3 and the tree at -20 is off the road.
		section.roadTransform = Shown("Road", 0, 0, 0, 30, 0.1f, 100, chunk.transform).transform;
		Box(Shown("HealthPickup", 6, 5, 20, 2, 2, 2, chunk.transform), true).AddComponent<HealthPickup>();
		GameObject tree = Shown("Tree", -20, 5, 25, 2, 8, 2, chunk.transform);
		tree.AddComponent<DeactivateWhenFarAway>();
		tree.AddComponent<DeactivateWhenTooCloseAtStart>();
		Host.Prefab(chunk);
		EnvironmentStyleScript environment = Obj("Environment").AddComponent<EnvironmentStyleScript>();
		// With this single entry, randomChunk always returns this section.
		environment.chunks = new[] { section };
		environment.trafficCars = new[] { traffic };
		environment.BoostPickup = boost;

		GameObject checkpoint = Host.Prefab(Shown("Checkpoint", 0, 10, 400, 30, 2, 1));
		checkpoint.AddComponent<CheckPointScript>();
		// The checkpoint plays its 1 s clip by itself and calls animationDone at the clip's end.
		// The time gate at the same z, 400, holds it as checkpointPrefab.
		Anim(checkpoint, true, Clip("CheckpointAnimation", 1, "animationDone", 1));
		Box(Shown("TimeGate", 0, 5, 400, 30, 10, 1), true).AddComponent<TimeGateController>().checkpointPrefab = checkpoint;

		// The name must stay exactly as written, because PlayerCarControllerC.Start finds this
		// object by it. Since commands split on spaces, the name also can't be typed at the
		// command line.
		GameObject controllerObject = Obj(". GameController");
		Anim(controllerObject, false, Clip("GameOverAnimation", 1));
		// There is one font per screen kind, the same four cases that Platform.GetPlatform tells
		// apart by screen size.
		FontSwitcher fonts = controllerObject.AddComponent<FontSwitcher>();
		fonts.iPhoneFont = new Font { name = "font-iPhone" };
		fonts.iPhone4Font = new Font { name = "font-iPhone4" };
		fonts.iPadFont = new Font { name = "font-iPad" };
		fonts.DefaultFont = new Font { name = "font-default" };
		GameController controller = controllerObject.AddComponent<GameController>();
		controller.isFree = Free;
		// This one object holds the game-over animation, the fonts, the controller, GameGUI and
		// GameOverGUI.
		controller.gameOverGUI = controllerObject;
		controller.NPCPool = pool;
		controller.PlayerCar = car;
		controller.environmentStyle = environment;
		controller.globalScore = score;
		controller.DistanceText = Obj("DistanceText", -8, 9, 0).AddComponent<TextMesh>();
		controller.finalScoreText = Obj("FinalScoreText", 4, 4, 0).AddComponent<TextMesh>();
		controller.finalDistanceText = Obj("FinalDistanceText", 4, 3, 0).AddComponent<TextMesh>();
		controller.TiltToSteerObject = Shown("TiltToSteer", 0, 2, 0);
		Anim(controller.TiltToSteerObject, false, Clip("TiltHint", 3));
		controller.TapToShootObject = Shown("TapToShoot", 0, 1, 0);
		Anim(controller.TapToShootObject, false, Clip("BoostHint", 3));
		controller.BackPlaneTransform = Shown("BackPlane", 0, 20, 380, 200, 60, 1).transform;
		controller.backPlaneEnabled = true;
		NumberRoller scoreRoller = Obj("ScoreRoller", 6, 9, 0).AddComponent<NumberRoller>();
		// Only the score roller is tied to GlobalScore; the high-score roller gets just its digit
		// count. Program.RollerDigits reads six digits back from each roller's mesh.
		scoreRoller.digits = 6;
		scoreRoller.globalScore = score;
		controller.highScoreRoller = Obj("HighScoreRoller", 6, 8, 0).AddComponent<NumberRoller>();
		controller.highScoreRoller.digits = 6;

		GameObject guiCamera = Obj("GUICamera");
		controller.guiCamera = guiCamera.AddComponent<Camera>();
		controller.guiCamera.enabled = false;
		// The boost button is a child of the disabled GUI camera and has a solid collider.
		// GUICameraAdjust holds its transform.
		GameObject boostButton = Box(Shown("BoostButton", 8, 1, 0, 2, 2, 1, guiCamera.transform));
		boostButton.AddComponent<BoostButtonScript>().player = player;
		GUICameraAdjust adjust = guiCamera.AddComponent<GUICameraAdjust>();
		adjust.gamecontroller = controller;
		adjust.boostButtonTrans = boostButton.transform;
		GameObject mainCamera = Obj("Main Camera", 0, 12, -15);
		// The MainCamera tag is what Unity's Camera.main looks for.
		mainCamera.tag = "MainCamera";
		mainCamera.AddComponent<Camera>();
		FollowTarget follow = mainCamera.AddComponent<FollowTarget>();
		follow.targetTransform = car.transform;
		follow.followY = false;

		GameGUI gui = controllerObject.AddComponent<GameGUI>();
		gui.controller = controller;
		gui.skin = new GUISkin();
		gui.pauseButton = Tex("pause");
		gui.timerFontSwitcher = fonts;
		gui.healthBar = Shown("HealthBar", -8, 1, 0, 0.5f, 1, 1, guiCamera.transform);
		// There is one texture for each boost count from 0 to MaxBoost, 11 by default. addBoost
		// caps BoostCount at MaxBoost, which keeps the count a valid index. The player must
		// already exist here, since MaxBoost is read from it.
		gui.boostTextures = new Texture2D[player.MaxBoost + 1];
		for (int i = 0; i <= player.MaxBoost; i++) gui.boostTextures[i] = Tex("boost" + i);
		gui.boostGUImaterial = Shown("BoostCounter", 6, 1, 0, 2, 1, 1, guiCamera.transform).renderer.material;
		GameOverGUI gameOver = controllerObject.AddComponent<GameOverGUI>();
		// GameOverGUI's skin carries three custom styles, named timer, score and plate.
		gameOver.skin = new GUISkin { customStyles = new[] { new GUIStyle { name = "timer" }, new GUIStyle { name = "score" }, new GUIStyle { name = "plate" } } };
		gameOver.fontSwitcher = fonts;
		gameOver.facebookButtonTexture = Tex("facebook");
		gameOver.moneyIcon = Tex("money");

		GameObject adPrefab = Obj("AdAnywhereManager");
		GameObject adBanner = Obj("AdBanner", 0, 0, 0, adPrefab.transform);
		adBanner.AddComponent<GUITexture>();
		AdAnywhereGUITexture bannerAd = adBanner.AddComponent<AdAnywhereGUITexture>();
		bannerAd.adDisplaySize = AA_AdFormat.Banner320x50;
		// This second manager waits 0 s, against the menu's 5 s. It carries a 320x50 banner child,
		// and GameController receives only the prefab's transform.
		bannerAd.adManager = AdManager(adPrefab, 0);
		controller.adAnywherePrefab = Host.Prefab(adPrefab).transform;

		GameObject billboard = Obj("Billboard", 0.1f, 0.9f, 0);
		// A GUITexture is placed by its x and y as fractions of the screen, so the billboard sits
		// near the top left.
		billboard.AddComponent<GUITexture>().texture = Tex("billboard");
		billboard.AddComponent<GUIScalingScript>().percentScreenY = 0.1f;
		GameObject frame = Obj("HudFrame", 0.5f, 0.5f, 0);
		frame.AddComponent<GUITexture>().pixelInset = new Rect(10, 20, 100, 50);
		frame.guiTexture.texture = Tex("hudframe");
		Anim(frame, false, Clip("FrameSlide", 1));
		frame.AddComponent<GUIScaling2Script>();
		Shown("SpeedPanel", 0.2f, 0.1f, 0, 1, 0.2f, 1).AddComponent<TexturePercentScale>();
		Shown("Arrow", 0, 8, 60).AddComponent<throbscript>();
		Shown("Spectator", 20, 5, 60, 1, 2, 1).AddComponent<LookAtTarget>().target = car.transform;
		GameObject sign = Shown("Sign", -20, 8, 80, 4, 4, 1);
		MaterialAnimate fade = sign.AddComponent<MaterialAnimate>();
		fade.material = sign.renderer.material;
		fade.alpha = 0.5f;
		GameObject horn = Obj("Horn", 0, 0, 0, car.transform);
		// The horn is a child of the car with no renderer. Its 1 s clip plays by itself and calls
		// a method named Play on the horn half a second in.
		horn.AddComponent<PlaySound>().sound = horn.AddComponent<AudioSource>();
		horn.GetComponent<PlaySound>().sound.clip = new AudioClip { name = "horn" };
		Anim(horn, true, Clip("HornCue", 1, "Play", 0.5f));
	}
}
