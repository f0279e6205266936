/*
 * Drives the game scene in simulated time and checks the run's rules: roads laid ahead and removed
 * behind, traffic, steering, crashes and health, boosts and pickups, rising difficulty, pause,
 * game over and its saved results, the score roller, layout per screen size, scenery, pooling and
 * lane positions. Each test begins a fresh run with Play.Start and advances it with Host.Run or
 * Host.Step. The car waits about eight seconds before moving, so most tests run past 8 s before
 * checking driving. Controller and Player look up the live scripts on every use, so they stay
 * valid after a level reload.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class DriveTests
{
	static GameController Controller { get { return Play.Get<GameController>(". GameController"); } }
	static PlayerCarControllerC Player { get { return Play.Get<PlayerCarControllerC>("PlayerCar"); } }

	[Fact]
	public void DriveLaysRoadsAndStartsAfterEightSeconds()
	{
		Play.Start(1);
		// PlayCount 19 makes this run the 20th and earns the 20-plays achievement; set to 99
		// later, it makes the next run earn both the 50 and the 100 achievement.
		PlayerPrefs.SetInt("PlayCount", 19);
		Host.Run(7.9f);
		// Four roads 100 units apart from z 0 are laid before the car starts.
		Assert.Equal(new[] { 0f, 100f, 200f, 300f }, Host.Objects.Where(g => g.name == "Road").Select(g => g.transform.position.z).OrderBy(z => z));
		Assert.Equal(0, Play.Z("PlayerCar"));
		Assert.True(Play.Count("NPC") >= 4);
		Host.Run(0.3f);
		Assert.True(Play.Z("PlayerCar") > 0);
		Assert.True(Play.Get<GameGUI>(". GameController").showGUI);
		Assert.True(Play.Said("TiltHint plays") && Play.Said("BoostHint plays"));
		Assert.Equal(1, PlayerPrefs.GetInt("Play Times"));
		Assert.True(Play.Said("achievement Drank_plays20"));
		Assert.Equal(-1, Screen.sleepTimeout);
		Host.Run(10);
		string distance = Play.Get<TextMesh>("DistanceText").text;
		Assert.Matches(new Regex(@"^\d+\.\d\d MI$"), distance);
		// After 10 s of driving the distance, shown in miles with two decimals, must exceed 0.15,
		// with roads reaching z 700 and none left behind z 400.
		Assert.True(float.Parse(distance.Split(' ')[0]) > 0.15f);
		Assert.Contains(Host.Objects.Where(g => g.name == "Road"), g => g.transform.position.z >= 700);
		Assert.DoesNotContain(Host.Objects.Where(g => g.name == "Road"), g => g.transform.position.z < 400);
		Assert.Contains(Host.Objects, g => g.name == "TrafficCar");

		PlayerPrefs.SetInt("PlayCount", 99);
		Host.LoadLevel(1);
		Host.Run(8.1f);
		Assert.True(Play.Said("achievement Drank_plays50") && Play.Said("achievement Drank_plays100"));
	}

	[Fact]
	public void DifficultyRisesEveryEightSecondsUntilGameOver()
	{
		Play.Start(1);
		Host.Run(8.1f);
		// Lowering the minimum just before the next difficulty step lets the test see the spawn
		// distance held at that floor.
		Controller.carSpawnMin = 49.95f;
		Host.Run(8);
		// By the 16 s mark the speed is 61.6 and one boost pickup has dropped 5 units up over one
		// of the five lane positions; after game over no new pickup appears.
		Assert.Equal(61.6f, Player.forwardSpeed, 3);
		Assert.Equal(49.95f, Controller.carSpawnDistance, 3);
		GameObject drop = Host.Objects.Single(g => g.name == "BoostPickup");
		Assert.Equal(5, drop.transform.position.y, 0);
		Assert.Contains(drop.transform.position.x, new[] { -12f, -6f, 0f, 6f, 12f });
		Controller.GameOver();
		Player.enabled = false;
		Object.Destroy(drop);
		Host.Run(16);
		Assert.Equal(0, Play.Count("BoostPickup"));
	}

	[Fact]
	public void TrafficDrivesStopsBehindCarsAndGoesAwayWhenFar()
	{
		Play.Start(1);
		Host.Run(1);
		Assert.False(GameObject.Find("Tree") && GameObject.Find("Tree").transform.position.z < 30);
		GameObject prefab = Controller.environmentStyle.trafficCars[0];
		// The front car is stopped 6 units ahead of the back one in the same lane; it falls from y
		// 9 to the road height 4.2 while the back car waits at z 44.
		GameObject front = (GameObject)Object.Instantiate(prefab, new Vector3(-12, 9, 50), Quaternion.identity);
		GameObject back = (GameObject)Object.Instantiate(prefab, new Vector3(-12, 4.2f, 44), Quaternion.identity);
		front.GetComponent<CarScript>().carSpeed = 0;
		Host.Run(1);
		Assert.Equal(4.2f, front.transform.position.y, 3);
		Assert.Equal(44, back.transform.position.z, 3);
		// Moving the front car 200 units ahead frees the back one, which then covers between 29.9
		// and 59.1 units in a second, while the far car is removed within 0.1 s.
		front.transform.position = new Vector3(-12, 4.2f, 250);
		Host.Run(1);
		float speed = back.transform.position.z - 44;
		Assert.InRange(speed, 29.9f, 59.1f);
		Host.Run(0.1f);
		Assert.False(front);
		GameObject tree = Host.Objects.First(g => g.name == "Tree");
		// A tree and a pickup at z 401 must be deactivated and destroyed respectively within 3.1 s
		// as the run moves on.
		tree.transform.position = new Vector3(0, 0, 401);
		GameObject pickup = (GameObject)Object.Instantiate(Controller.environmentStyle.BoostPickup, new Vector3(0, 5, 401), Quaternion.identity);
		Host.Run(3.1f);
		Assert.False(tree.active);
		Assert.False(pickup);
	}

	[Fact]
	public void TiltSteersAndCrashesCostHealthUntilOneGameOver()
	{
		Play.Start(1);
		Host.Run(8.1f);
		// A tilt of 0.5 held for 1 s takes the car to x 15.
		Input.acceleration = new Vector3(0.5f, 0, 0);
		Host.Run(1);
		Assert.Equal(15, GameObject.Find("PlayerCar").transform.position.x, 1);
		Input.acceleration = Vector3.zero;
		GameObject car = Play.Crash();
		// Each crash costs 25 health and turns the car hit into wreckage without a CarScript,
		// giving 1 kill and 100 points.
		Assert.Equal(75, Player.Health);
		Assert.Null(car.GetComponent<CarScript>());
		GlobalScore score = Play.Get<GlobalScore>("GlobalScore");
		Assert.Equal((1, 100), (score.Kills, score.Score));
		GameObject npc = Host.Objects.First(g => g.name == "NPC");
		npc.transform.position = GameObject.Find("PlayerCar").transform.position;
		Host.Run(0.1f);
		Assert.Equal(1, npc.GetComponent<ParticleEmitter>().emitted);
		// These four crashes make five in all: health reaches 0 on the fourth, yet kills stop at 4
		// and the kills score is reported once, so a hit after game over must not count.
		for (int i = 0; i < 4; i++) Play.Crash();
		Assert.Equal(0, Player.Health);
		Assert.Equal(4, score.Kills);
		Assert.True(Controller._gameOver);
		Assert.Single(Host.Printed, line => line.Contains("on Drank_kills"));
	}

	[Fact]
	public void BoostPickupAndButton()
	{
		Play.Start(1);
		Host.Run(15.8f);
		// The 16 s pickup drops onto a traffic car that stands across the lanes where it falls.
		GameObject car = (GameObject)Object.Instantiate(Controller.environmentStyle.trafficCars[0]);
		car.GetComponent<CarScript>().enabled = false;
		car.transform.localScale = new Vector3(30, 2, 4);
		// For at most 30 frames the car is held 10 units before the second-farthest road until a
		// pickup exists.
		for (int frame = 0; frame < 30 && Play.Count("BoostPickup") == 0; frame++)
		{
			car.transform.position = new Vector3(0, 4.2f, Host.Objects.Where(g => g.name == "Road").Select(g => g.transform.position.z).OrderByDescending(z => z).ElementAt(1) - 10);
			Host.Step(1f / 30);
		}
		Host.Run(0.1f);
		GameObject pickup = GameObject.Find("BoostPickup");
		Assert.True(pickup);
		Object.Destroy(car);
		// Placing the pickup just ahead of the car collects it, giving 5 boosts.
		pickup.transform.position = GameObject.Find("PlayerCar").transform.position + new Vector3(0, 0.8f, 6);
		Host.Run(0.2f);
		Assert.False(pickup);
		Assert.Equal(5, Player.BoostCount);
		Assert.Equal("boost5", Play.Get<MeshRenderer>("BoostCounter").sharedMaterial.mainTexture.name);
		Assert.True(Play.Blinks("BoostIndicator"));
		float z = Play.Z("PlayerCar");
		Host.Press(GameObject.Find("BoostButton"), true);
		Assert.True(Player.boostTrail.enabled);
		Host.Run(2);
		// Holding the button for 2 s must gain more than 2 × (forwardSpeed + 30) and use 2 boosts;
		// once released the count stays at 3.
		Assert.True(Play.Z("PlayerCar") - z > 2 * (Player.forwardSpeed + 30));
		Assert.Equal(3, Player.BoostCount);
		Host.Press(GameObject.Find("BoostButton"), false);
		Assert.False(Player.boostTrail.enabled);
		Host.Run(2);
		Assert.Equal(3, Player.BoostCount);
	}

	[Fact]
	public void BoostNeedsCanBoostAndBoostsLeft_AndStopsAtTheMaximum()
	{
		Play.Start(1);
		Host.Run(8.1f);
		Player.addBoost(25);
		Assert.Equal(Player.MaxBoost, Player.BoostCount);
		// With canBoost false nothing is spent; once it is true, a single boost runs out within 3
		// s and the car is back to forwardSpeed per second.
		Player.isBoosting = true;
		Player.canBoost = false;
		Host.Run(2);
		Assert.Equal(Player.MaxBoost, Player.BoostCount);
		Player.canBoost = true;
		Player.BoostCount = 1;
		Host.Run(3);
		Assert.Equal(0, Player.BoostCount);
		float z = Play.Z("PlayerCar");
		Host.Run(1);
		Assert.Equal(Player.forwardSpeed, Play.Z("PlayerCar") - z, 0);
	}

	[Fact]
	public void HealthPickupAddsPercentCappedAtMax()
	{
		Play.Start(1);
		Host.Run(8.1f);
		// From 20 health the pickup gives 70, so it adds half of 100, and the bar scale follows as
		// 0.7; a further 0.5 would give 120 and is capped at 100.
		Player.Health = 20;
		GameObject pickup = Host.Objects.First(g => g.name == "HealthPickup");
		pickup.transform.position = GameObject.Find("PlayerCar").transform.position;
		Host.Run(0.1f);
		Assert.False(pickup);
		Assert.Equal(70, Player.Health);
		Assert.Equal(0.7f, GameObject.Find("HealthBar").transform.localScale.y, 3);
		Assert.True(Play.Blinks("HealthIndicator"));
		Player.addHealthPercent(0.5f);
		Assert.Equal(100, Player.Health);
	}

	[Fact]
	public void TimeGateMakesACheckpointAndIsRemovedBehindTheRoad()
	{
		Play.Start(1);
		Host.Run(15);
		// At 15 s one checkpoint exists; 1.2 s later it is gone while the gate remains, and 6 s on
		// the gate is removed too.
		Assert.Equal(1, Play.Count("Checkpoint"));
		Host.Run(1.2f);
		Assert.Equal(0, Play.Count("Checkpoint"));
		Assert.True(GameObject.Find("TimeGate"));
		Host.Run(6);
		Assert.False(GameObject.Find("TimeGate"));
	}

	[Fact]
	public void PauseFreezesTimeAndContinueRestoresIt()
	{
		Play.Start(1);
		Host.Run(8.5f);
		// The pause button's label is empty, hence the empty string; pausing sets timeScale to 0,
		// which holds the car still.
		Play.TapButton("");
		Host.Run(0.1f);
		Assert.Equal(0, Time.timeScale);
		Assert.True(Play.Drew("Label \"PAUSED\"") && Play.Drew("Button \"Main Menu\"") && Play.Drew("Button \"Achievements\""));
		float z = Play.Z("PlayerCar");
		Host.Run(1);
		Assert.Equal(z, Play.Z("PlayerCar"));
		Play.TapButton("Continue");
		// Continue restores timeScale 1 and sleepTimeout -1, the never-sleep setting.
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(-1, Screen.sleepTimeout);
		Assert.True(Play.Get<GameGUI>(". GameController").showGUI);
		Host.Run(0.5f);
		Assert.True(Play.Z("PlayerCar") > z);
		Assert.True(Play.Drew("Texture \"\" [pause]"));
	}

	/// <summary>
	/// Captions for the game-over screen, one of which must be drawn as a label.
	/// </summary>
	static string[] plates = { "SPLATTRD", "2BAD4YOU", "ROADKILL", "YOU LOSE", "CREM8TED", "BIT DUST", "MASSACRE", "DEPARTED", "DONE FOR", "6FTUNDER", "FINISHED", "INCINR8D", "D3ADL4ST", "MAKERMET", "CADAVERD", "CUINHELL", "WNTBMISD", "NURGRAVE", "CEASE2B", "URHISTRY", "D3CE4SED", "FFFUUUUU", "SNUFTOUT", "DSNTGR8D", "VAN1SHED", "PERMABAN", "EPICFAIL", "KAB00M" };

	[Fact]
	public void GameOverFreezesTheRunAndSavesIt()
	{
		Play.Start(1);
		Host.Run(9);
		for (int i = 0; i < 4; i++) Play.Crash();
		float distance = Controller.GetDistance();
		Host.Run(1);
		Assert.Equal(distance, Controller.GetDistance());
		// Four crashes at 100 each give 400, saved as both cash and high score; a second
		// ShowGameOver adds another 400 cash, and the next run's high-score roller starts at 400.
		Assert.Equal(400, Controller.GetScore());
		Assert.Contains(Host.Drawn, line => plates.Any(p => line.StartsWith("Label \"" + p + "\"")));
		Assert.True(Play.Drew("Distance: \\n" + distance + " Miles") && Play.Drew("Earnings:\\n$400") && Play.Drew("Total Cash:"));
		Assert.Equal(400, PlayerPrefs.GetInt("PlayerCash"));
		Assert.Equal(400, PlayerPrefs.GetInt("PlayerHighScore"));
		// The distance score is miles × 100 truncated to an int.
		Assert.True(Play.Said("score 0 on Drank_score") && Play.Said("score 4 on Drank_kills") && Play.Said("score " + (int)(distance * 100) + " on Drank_distance"));
		GameOverGUI gameOver = Play.Get<GameOverGUI>(". GameController");
		gameOver.outOfTime = true;
		gameOver.ShowGameOver();
		Host.Run(0.1f);
		Assert.True(Play.Drew("Label \"OUTATIME\""));
		Assert.Equal(800, PlayerPrefs.GetInt("PlayerCash"));
		Host.LoadLevel(1);
		Host.Run(8.1f);
		Assert.Equal(400, Controller.highScoreRoller.number);
	}

	[Fact]
	public void GameOverButtons()
	{
		Play.Start(1, free: true);
		Host.Run(9);
		for (int i = 0; i < 4; i++) Play.Crash();
		Host.Run(1);
		Play.TapButton("Achievements");
		Assert.True(Play.Said("player signed in") && Play.Said("GameCenter: achievements ["));
		// In the free build the empty-label button is expected to post nothing to Facebook, while
		// in the paid run below it posts the distance.
		Play.TapButton("");
		Assert.False(Play.Said("Facebook"));
		Play.TapButton("Main Menu");
		Assert.True(Play.Said("banner removed"));
		Host.Run(1.5f);
		Assert.Equal(0, Application.loadedLevel);
		Assert.False(GameObject.Find("Fade"));

		Play.Start(1);
		Host.Run(9);
		for (int i = 0; i < 4; i++) Play.Crash();
		Host.Run(1);
		Play.TapButton("");
		// The posted distance is rounded to one decimal as Round(d × 10) / 10.
		Assert.True(Play.Said("Facebook: post \"Drove " + Mathf.Round(Controller.GetDistance() * 10) / 10 + " miles"));
		Play.TapButton("Try Again!");
		Host.Run(1.5f);
		Assert.Equal(1, Application.loadedLevel);
		Assert.False(Controller._gameOver);
		Assert.Equal(0, Play.Z("PlayerCar"));
	}

	[Fact]
	public void ScoreRollerRollsToTheScore()
	{
		Play.Start(1);
		Host.Run(0.1f);
		Play.Get<GlobalScore>("GlobalScore").Score = 407;
		Host.Step(1f / 30);
		// One frame after the score jumps to 407 the roller shows 16 and reaches 407 within 3 s;
		// 1234567 shows only its last six digits.
		Assert.Equal("000016", Program.RollerDigits(Play.Get<MeshFilter>("ScoreRoller").mesh));
		Host.Run(3);
		Assert.Equal("000407", Program.RollerDigits(Play.Get<MeshFilter>("ScoreRoller").mesh));
		Play.Get<GlobalScore>("GlobalScore").Score = 1234567;
		Host.Run(10);
		Assert.Equal("234567", Program.RollerDigits(Play.Get<MeshFilter>("ScoreRoller").mesh));
	}

	[Fact]
	public void LayoutFollowsTheDevice()
	{
		// At 1024×768 the GUI camera size is 11.2 with the iPad font, and at 960×640 the scale
		// factor is 2, the size 10 and the speed panel scaled to 0.89.
		Play.Start(1, width: 1024, height: 768);
		Host.Run(8.1f);
		Assert.Equal(11.2f, Play.Get<Camera>("GUICamera").orthographicSize);
		Assert.Equal("font-iPad", GUI.skin.font.name);
		Assert.Equal(76.8f, GameObject.Find("Billboard").guiTexture.pixelInset.height, 3);
		Assert.Equal(new Rect(21.3f, 48, 213.3f, 106.7f).ToString(), GameObject.Find("HudFrame").guiTexture.pixelInset.ToString());
		Assert.True(Play.Drew("Button \"\" at (0, 0, 102.4 x 115.2)"));
		Assert.Equal(1, GameObject.Find("SpeedPanel").transform.localScale.x);

		Play.Start(1, width: 960, height: 640);
		Host.Run(0.1f);
		Assert.Equal(2, Play.Get<GameGUI>(". GameController").scaleFactor);
		Assert.Equal(10, Play.Get<Camera>("GUICamera").orthographicSize);
		Assert.Equal(1.756134f, GameObject.Find("BoostButton").transform.localPosition.y);
		Assert.Equal(0.89f, GameObject.Find("SpeedPanel").transform.localScale.x);
	}

	[Fact]
	public void SceneryMoves()
	{
		Play.Start(1);
		Host.Run(9);
		Assert.True(Play.Said("Sound: horn plays on Horn"));
		// The camera keeps the car's z exactly, and the spectator must face the car to within
		// 0.001.
		Assert.Equal(Play.Z("PlayerCar"), Play.Z("Main Camera"));
		Assert.Equal(0.5f, Play.Get<MeshRenderer>("Sign").material.color.a);
		Vector3 toCar = GameObject.Find("PlayerCar").transform.position - GameObject.Find("Spectator").transform.position;
		Vector3 facing = GameObject.Find("Spectator").transform.forward;
		Assert.Equal(0, (facing - toCar.normalized).magnitude, 3);
		Assert.NotEqual(Quaternion.identity, GameObject.Find("Arrow").transform.rotation);
	}

	[Fact]
	public void ObjectPoolHandsOutInTurn()
	{
		Play.Start(1);
		Host.Run(0.1f);
		ObjectPool pool = Play.Get<ObjectPool>("NPCPool");
		// The pool hands its objects out in turn, returning the first again after poolSize calls;
		// Reload destroys the old ones, and after Clear Instantiate gives null.
		GameObject first = pool.Instantiate(new Vector3(1, 2, 3), Quaternion.identity);
		Assert.True(first.active);
		Assert.Equal(new Vector3(1, 2, 3), first.transform.position);
		for (int i = 1; i < pool.poolSize; i++) Assert.NotSame(first, pool.NextObject());
		Assert.Same(first, pool.NextObject());
		pool.Reload();
		Host.Run(0.1f);
		Assert.False(first);
		Assert.True(pool.Instantiate());
		pool.Clear();
		Assert.Null(pool.Instantiate());
	}

	[Fact]
	public void LanesSpanTheRoadsWidth()
	{
		Play.Start(1);
		Host.Run(0.1f);
		RoadSectionController road = Controller.environmentStyle.chunks[0];
		// Both sets fit equal lanes centred across a 30-unit road: 30 / 5 = 6 apart from -12, and
		// 30 / 3 = 10 apart from -10.
		Assert.Equal(new[] { -12f, -6f, 0f, 6f, 12f }, Enumerable.Range(0, 5).Select(road.getLaneXPos));
		road.laneCount = 3;
		Assert.Equal(-10, road.getLaneXPos(0));
	}
}
