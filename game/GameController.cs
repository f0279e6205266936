/*
 * Runs one endless-driving session. Start sets up the screen, optional ads and counters, and fills
 * a ring of road sections; eight seconds later, BeginGame starts the player and the
 * DifficultyIncreaser coroutine. Each Update recycles the oldest road once the player passes the
 * current section, refreshes the distance readout, moves the back plane and calls SpawnCars.
 * GameOver freezes score and distance into fields that GetScore and GetDistance then return, and
 * reports them to AchievementManager. Pausing and showing the GUI share the GameGUI component, the
 * GUI camera and the player's canBoost flag.
 */
using System;
using System.Collections;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[Serializable]
public class GameController : MonoBehaviour
{
	public bool isFree;

	public int LevelID;

	public TextMesh DistanceText;

	public GameObject gameOverGUI;

	public ObjectPool NPCPool;

	public GameObject PlayerCar;

	public float PlayerSpeed;

	public float gateDistance;

	public float gateDistanceIncrease;

	public float carSpawnDistance;

	public float carSpawnDecrease;

	public float carSpawnMin;

	public int backPlaneDistance;

	public bool backPlaneEnabled;

	public Transform BackPlaneTransform;

	public EnvironmentStyleScript environmentStyle;

	public RoadSectionController RoadSectionPrefab;

	public GameObject TiltToSteerObject;

	public GameObject TapToShootObject;

	public GameObject TimeGatePrefab;

	public bool isPaused;

	public float _destroyZValue;

	public bool _gameOver;

	public GameObject EnemyCarHandlerPrefab;

	public AudioSource EnemyBulletSound;

	public Camera guiCamera;

	public GlobalScore globalScore;

	public TextMesh finalScoreText;

	public TextMesh finalDistanceText;

	public NumberRoller highScoreRoller;

	private GameGUI guiController;

	/// <summary>
	/// This is the player z at which SpawnCars next fires. It advances by carSpawnDistance each
	/// time, so car spacing tightens as DifficultyIncreaser lowers that distance.
	/// </summary>
	private float _nextCarSpawnZ;

	public bool createdBanner;

	private PlayerCarControllerC PlayerScript;

	private int finalScore;

	private float finalDistance;

	private bool gameStarted;

	public Transform playerTransform;

	private Transform currentRoadTransform;

	public int roadArraySize;

	/// <summary>
	/// Index 0 holds the newest section, furthest ahead, and the last index holds the oldest.
	/// SpawnRoad shifts entries up by one and recycles the oldest.
	/// </summary>
	private RoadSectionController[] roads;

	private int roadIndex;

	private RoadSectionController currentRoad;

	public AudioSource beepPlayer;

	private bool didBeep1;

	private bool didBeep2;

	private bool didBeep3;

	public Transform adAnywherePrefab;

	public GameController()
	{
		gateDistance = 800f;
		gateDistanceIncrease = 100f;
		carSpawnDistance = 50f;
		carSpawnDecrease = 0.1f;
		carSpawnMin = 0.1f;
		backPlaneDistance = 380;
		_nextCarSpawnZ = 50f;
		roadArraySize = 4;
	}

	public virtual void Awake()
	{
	}

	public virtual IEnumerator Start()
	{
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		// -1 is SleepTimeout.NeverSleep, which keeps the screen on during play. PauseGame sets -2
		// to hand control back to the system setting.
		Screen.sleepTimeout = -1;
		if (isFree)
		{
			int adAnywhereOdds = PlayerPrefs.GetInt("AdAnywhereOdds");
			bool showAdAnywhere = false;
			// Random.Range(0, 100) yields 0 to 99. Odds of 30 pick the instantiated prefab about
			// 30% of the time, 0 or a missing key never, and 100 or more always.
			if (Random.Range(0, 100) < adAnywhereOdds)
			{
				showAdAnywhere = true;
			}
			if (!createdBanner)
			{
				if (showAdAnywhere)
				{
					Object.Instantiate(adAnywherePrefab, Vector3.zero, Quaternion.identity);
				}
				else
				{
					AdWhirlBinding.init("YOUR_ADWHIRL_APP_KEY");
					AdWhirlBinding.createBanner(0f, 272f);
					AdWhirlBinding.rotateToOrientation(DeviceOrientation.LandscapeLeft);
					Screen.orientation = ScreenOrientation.LandscapeLeft;
					createdBanner = true;
				}
			}
			// The fetched odds are only saved to PlayerPrefs, so they affect the choice made on a
			// later Start, not this one.
			StartCoroutine_Auto(UpdateAdOdds());
		}
		guiController = GetComponent("GameGUI") as GameGUI;
		roads = new RoadSectionController[roadArraySize];
		int playTimes = PlayerPrefs.GetInt("Play Times") + 1;
		PlayerPrefs.SetInt("Play Times", playTimes);
		Screen.sleepTimeout = -1;
		playerTransform = PlayerCar.transform;
		PlayerScript = (PlayerCarControllerC)PlayerCar.GetComponent(typeof(PlayerCarControllerC));
		Vector3 position = playerTransform.position;
		position.z = 0f;
		playerTransform.position = position;
		Time.timeScale = 1f;
		// Filling the ring before the first yield sets currentRoadTransform, which Update reads
		// from the first frame on. With the default size of 4, the third call already sets it.
		for (int i = 0; i < roadArraySize; i++)
		{
			SpawnRoad();
		}
		yield return new WaitForSeconds(8f);
		BeginGame();
	}

	public virtual IEnumerator UpdateAdOdds()
	{
		string url = "http://www.ads-host.example/ads/dranksettings.txt";
		WWW www = new WWW(url);
		yield return www;
		if (www.error == null)
		{
			string text = www.text;
			// A body that is not a plain integer makes int.Parse throw, which ends the coroutine
			// and leaves the stored odds unchanged.
			int newOdds = int.Parse(text);
			PlayerPrefs.SetInt("AdAnywhereOdds", newOdds);
			Debug.Log("new odds: " + newOdds);
		}
	}

	public virtual int GetScore()
	{
		int result;
		// After GameOver, the frozen finalScore is returned even if globalScore keeps changing.
		if (!_gameOver)
		{
			result = globalScore.Score;
		}
		else
		{
			result = finalScore;
		}
		return result;
	}

	public virtual float GetDistance()
	{
		float result;
		if (_gameOver)
		{
			result = finalDistance;
		}
		else
		{
			// Divides z by 1609 and then by 2, and rounds to two decimals. z = 3218 gives 1.00,
			// and z = 5000 gives 1.5538, shown as 1.55.
			result = playerTransform.position.z / 1609f / 2f;
			result = Mathf.Round(result * 100f) / 100f;
		}
		return result;
	}

	public virtual void BeginGame()
	{
		PlayerScript.StartDriving();
		guiController.showGUI = true;
		guiController.alwaysShowTimer = false;
		guiCamera.enabled = true;
		PlayerScript.canBoost = true;
		if (TiltToSteerObject)
		{
			TiltToSteerObject.animation.Play();
		}
		if (TapToShootObject)
		{
			TapToShootObject.animation.Play();
		}
		highScoreRoller.number = PlayerPrefs.GetInt("PlayerHighScore");
		Debug.Log("Retrieved High Score: " + highScoreRoller.number);
		int playCount = PlayerPrefs.GetInt("PlayCount");
		playCount++;
		PlayerPrefs.SetInt("PlayCount", playCount);
		AchievementManager.ReportTimesPlayed(playCount);
		StartCoroutine_Auto(DifficultyIncreaser());
		gameStarted = true;
	}

	public virtual void PositionAtTop(Transform moveObject, Transform alignTo)
	{
		Vector3 position = moveObject.position;
		// Treats localScale.z as each object's depth, so the two boxes touch along z. With alignTo
		// at z 10 and depth 4, a mover of depth 2 lands at 10 + 2 + 1 = 13. Abs keeps negative
		// scales working.
		position.z = alignTo.position.z + Mathf.Abs(alignTo.localScale.z) / 2f + Mathf.Abs(moveObject.localScale.z) / 2f;
		moveObject.position = position;
	}

	public virtual void PositionAtTop2(GameObject moveObject, GameObject alignTo)
	{
		Vector3 position = moveObject.transform.position;
		position.z = alignTo.transform.position.z + Mathf.Abs(alignTo.transform.localScale.z) / 2f + Mathf.Abs(moveObject.transform.localScale.z) / 2f;
		moveObject.transform.position = position;
	}

	public virtual void PositionAtLeft(Transform moveObject, Transform alignTo)
	{
		Vector3 position = moveObject.position;
		// This is the same abutting rule along x, toward the negative side; PositionAtRight
		// mirrors it toward the positive side.
		position.x = alignTo.position.x - Mathf.Abs(alignTo.localScale.x) / 2f - Mathf.Abs(moveObject.localScale.x) / 2f;
		moveObject.position = position;
	}

	public virtual void PositionAtRight(Transform moveObject, Transform alignTo)
	{
		Vector3 position = moveObject.position;
		position.x = alignTo.position.x + Mathf.Abs(alignTo.localScale.x) / 2f + Mathf.Abs(moveObject.localScale.x) / 2f;
		moveObject.position = position;
	}

	public virtual RoadSectionController MakeRoadSegment(RoadSectionController previousRoad, RoadSectionController reuseSection)
	{
		RoadSectionController roadSectionController = null;
		// A passed section is reused in place rather than instantiated. Either way it gets this
		// style, five lanes and ResetPosition before SpawnRoad sets its z.
		if (reuseSection)
		{
			roadSectionController = reuseSection;
		}
		else
		{
			roadSectionController = (RoadSectionController)Object.Instantiate(environmentStyle.randomChunk());
		}
		roadSectionController.environmentStyle = environmentStyle;
		roadSectionController.laneCount = 5;
		roadSectionController.ResetPosition();
		return roadSectionController;
	}

	public virtual void SpawnRoad()
	{
		// The oldest entry is taken for reuse before the shift overwrites its slot, and its z is
		// kept in _destroyZValue.
		RoadSectionController reuseSection = roads[roadArraySize - 1];
		if (roads[roadArraySize - 1])
		{
			_destroyZValue = roads[roadArraySize - 1].roadTransform.position.z;
		}
		int num = roadArraySize - 1;
		while (num > 0)
		{
			roads[num] = roads[num - 1];
			num--;
		}
		// After the shift, roads[1] is the previous newest section, so the new one is placed 100
		// units beyond it. On the very first call roads[1] is null, and the section keeps the
		// position ResetPosition gave it.
		roads[0] = MakeRoadSegment(roads[1], reuseSection);
		if (roads[1] != null)
		{
			Vector3 position = roads[0].transform.position;
			position.z = roads[1].transform.position.z + 100f;
			roads[0].transform.position = position;
		}
		// Update watches this second-oldest section, and once the player passes its far end
		// another section is recycled.
		if (roads[roadArraySize - 2])
		{
			currentRoad = roads[roadArraySize - 2];
			currentRoadTransform = currentRoad.transform;
		}
		SpawnNPCs(roads[0].gameObject);
	}

	public virtual void SpawnNPCs(GameObject road)
	{
		// Integer Range(0, 2) returns 0 or 1, so xOffset ends as -5 or 5. The z offset jitters by
		// up to ±5 around the road's centre.
		int xOffset = Random.Range(0, 2);
		xOffset = xOffset * 10 - 5;
		float z = Random.Range(-5f, 5f);
		int num2 = Random.Range(0, 499);
		num2 = ((num2 > 400) ? 2 : ((num2 > 200) ? 1 : 0));
		NPCPool.Instantiate(road.transform.position + new Vector3(xOffset, 0.2f, z), Quaternion.identity);
	}

	public virtual void Update()
	{
		// The far end is z plus half the z scale. For example, a current section at z 200 with z
		// scale 100 triggers SpawnRoad once the player passes z 250.
		if (playerTransform.position.z > currentRoadTransform.position.z + currentRoadTransform.localScale.z / 2f)
		{
			SpawnRoad();
		}
		DistanceText.text = GetDistance().ToString("F2") + " MI";
		if (backPlaneEnabled)
		{
			Vector3 position = BackPlaneTransform.position;
			position.z = playerTransform.position.z + backPlaneDistance;
			BackPlaneTransform.position = position;
		}
		SpawnCars();
	}

	public virtual void SpawnCars()
	{
		// This fires at most once per frame, so even a very short carSpawnDistance spawns no more
		// than one car per frame.
		if (!(playerTransform.position.z <= _nextCarSpawnZ))
		{
			_nextCarSpawnZ += carSpawnDistance;
			if (!_gameOver)
			{
				// While playing, cars go onto roads[roadArraySize - 3], which is index 1 with four
				// sections. After game over they go onto the oldest section instead.
				if (roads[roadArraySize - 3])
				{
					roads[roadArraySize - 3].SpawnCar();
				}
			}
			else if (roads[roadArraySize - 1])
			{
				roads[roadArraySize - 1].SpawnCar();
			}
		}
	}

	public virtual IEnumerator DifficultyIncreaser()
	{
		while (!_gameOver)
		{
			yield return new WaitForSeconds(8f);
			PlayerScript.forwardSpeed = PlayerScript.forwardSpeed + 1.6f;
			int dropLane = Random.Range(0, roads[0].laneCount);
			float dropXPos = roads[0].getLaneXPos(dropLane);
			// The speed bump above still applies if the game ended during the wait; only the
			// pickup and the spacing change are skipped.
			if (_gameOver)
			{
				break;
			}
			GameObject newDrop = null;
			newDrop = (GameObject)Object.Instantiate(environmentStyle.BoostPickup);
			Vector3 position = newDrop.transform.position;
			// The pickup sits 10 units before roads[1], 5 units up, and centred on the chosen
			// lane.
			position.z = roads[1].transform.position.z - 10f;
			newDrop.transform.position = position;
			position = newDrop.transform.position;
			position.y = 5;
			newDrop.transform.position = position;
			position = newDrop.transform.position;
			position.x = dropXPos;
			newDrop.transform.position = position;
			// Each tick lowers the spacing by carSpawnDecrease, clamped at carSpawnMin. With the
			// defaults, 50 falls to 49.9, 49.8 and so on, reaching 0.1 after about 499 ticks,
			// roughly 66 minutes.
			if (carSpawnDistance > carSpawnMin)
			{
				carSpawnDistance -= carSpawnDecrease;
				if (carSpawnDistance < carSpawnMin)
				{
					carSpawnDistance = carSpawnMin;
				}
			}
		}
	}

	public virtual void ShowGUI()
	{
		GameGUI gameGUI = null;
		gameGUI = (GameGUI)GetComponent(typeof(GameGUI));
		gameGUI.showGUI = true;
		guiCamera.enabled = true;
		PlayerScript.canBoost = true;
		Screen.sleepTimeout = -1;
	}

	public virtual void PauseGame()
	{
		GameGUI gameGUI = null;
		isPaused = true;
		gameGUI = (GameGUI)GetComponent(typeof(GameGUI));
		gameGUI.showGUI = false;
		// -2 is SleepTimeout.SystemSetting, which lets the device sleep while paused; ShowGUI
		// restores -1.
		Screen.sleepTimeout = -2;
		PlayerScript.canBoost = false;
		guiCamera.enabled = false;
		if (gameOverGUI)
		{
			gameOverGUI.SendMessage("ShowPaused", SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void GameOver()
	{
		GameGUI gameGUI = null;
		// Score and distance are captured before _gameOver is set, because afterwards GetScore and
		// GetDistance return these very fields.
		finalScore = GetScore();
		finalDistance = Mathf.Round(GetDistance() * 100f) / 100f;
		_gameOver = true;
		gameGUI = (GameGUI)GetComponent(typeof(GameGUI));
		gameGUI.showGUI = false;
		guiCamera.enabled = false;
		finalDistanceText.text = finalDistance.ToString();
		if (gameOverGUI)
		{
			gameOverGUI.SendMessage("ShowGameOver", finalDistance, SendMessageOptions.DontRequireReceiver);
		}
		AchievementManager.ReportKills(globalScore.Kills);
		AchievementManager.ReportDistance(finalDistance);
		AchievementManager.ReportTransforms(PlayerScript.TransformCount);
	}
}
