using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The hub every script reads through GameManager.manager: saved settings and progress, the state
/// of the run in a level, scene navigation, pause, level start and completion, respawn, hearts,
/// inspect mode and the intro tutorial hand-offs. It lives in scene 0 and persists; a later copy
/// destroys itself.
/// </summary>
public class GameManager : MonoBehaviour
{
	public static GameManager manager;

	// Platform (inspector settings; all off is the desktop keyboard version)
	public bool isVRVersion;
	public bool isMobileVersion;
	public bool isTVVersion;
	public TVControlType tvControlType;
	public bool cpuDoesNotSupportFixedTimestep;
	public bool cheatMode;
	public string version = "1.0";
	public int fpsAux = 30;

	// Build order: 0 boot, 1 intro, 2 level select, 3 settings, 4 credits, then the levels
	public int levelsStartIndex = 4;
	public int pageToGoAfterIntro = 1;
	public int currentLevel;

	// Saved settings and progress
	public int mobileControlType = 1;
	public bool replaysEnabled;
	public bool tutorialHasPlayed;
	public bool inspectModeTutorialHasPlayed;
	public bool inspectModeTutorialPanHasPlayed;
	public bool inspectModeTutorialZoomHasPlayed;
	public float sensitivityLevel = 1;
	public bool[] levelLockStates;
	public int[] levelRatings;

	// Targets per level: stars, time and crashes
	public LevelRating[] levelRatingList = new LevelRating[] {
		new LevelRating(5, "00:40", 0),
		new LevelRating(8, "01:00", 1),
		new LevelRating(10, "01:15", 1),
		new LevelRating(12, "01:30", 2),
		new LevelRating(12, "01:45", 2),
		new LevelRating(14, "02:00", 2),
		new LevelRating(15, "02:15", 3),
		new LevelRating(16, "02:30", 3),
		new LevelRating(18, "02:45", 3),
		new LevelRating(20, "03:00", 3)
	};

	// Menus and store
	public bool hasIntroShowed;
	public bool demo_hasDonated;
	public bool showNotificationForFullVersion;
	public bool isOculusApplicationEntitled = true;

	// The run in a level
	public GameObject ship;
	public Vector3 checkpoint;
	public GameTimer gameTimer = new GameTimer();
	public int stars;
	public int crashes;
	public float shield;
	public float shieldMax = 100;
	public float fuel;
	public float fuelMax = 100;
	public float speed;
	public bool shipIsDestroyed;
	public bool isFrozen;
	public bool isPaused;
	public bool isLevelCompleted;
	public bool isNextLevelReady;
	public bool controlsAreEnabled;
	public bool tutorialPositiveBoost;

	// Camera depths (negative z); VR thrust moves them out to -14 and -18
	public float zoomCloseLevel = -12f;
	public float zoomFarLevel = -16f;
	public float zoomDistanceDifference = 4f;
	public bool doZoomOutCamera;

	// Inspect mode
	public bool inInspectMode;
	public bool inspectModeInitialised;
	public UIButton inspectFullScreen_button;

	// Mobile input, handed over by the GUI scripts
	public UIButton inputFullScreen_button;
	public UIButton inputLeftScreen_button;
	public UIButton inputRightScreen_button;
	public UIButton inputKeyThrust_button;
	public UIButton inputKeyLeft_button;
	public UIButton inputKeyRight_button;
	public GameObject steerIndicator;
	public UIScrollBar steerIndicator_bar;
	public TweenAlpha steerIndicator_tweenAlpha;

	private const int levelCount = 10;
	// World units the inspect camera moves per pixel of drag
	private const float inspectPanSpeed = 0.05f;
	// World units the inspect camera moves in per pixel that a pinch widens
	private const float inspectZoomSpeed = 0.05f;

	private bool levelStarted;
	private Vector3 playCameraPosition;
	private Vector3 panStartPosition;
	private float zoomStartDistance;
	private float zoomStartPositionZ;

	void Awake()
	{
		if (manager != null && manager != this)
		{
			Destroy(gameObject);
			return;
		}

		manager = this;
		DontDestroyOnLoad(gameObject);
		LoadData();
		SceneManager.sceneLoaded += OnSceneLoaded;
	}

	/**************************************/
	// SAVED DATA

	private void LoadData()
	{
		mobileControlType = PlayerPrefs.GetInt("mobileControlType", 1);
		replaysEnabled = PlayerPrefs.GetInt("replaysEnabled", 0) == 1;
		tutorialHasPlayed = PlayerPrefs.GetInt("tutorialHasPlayed", 0) == 1;
		inspectModeTutorialHasPlayed = PlayerPrefs.GetInt("inspectModeTutorialHasPlayed", 0) == 1;
		inspectModeTutorialPanHasPlayed = PlayerPrefs.GetInt("inspectModeTutorialPanHasPlayed", 0) == 1;
		inspectModeTutorialZoomHasPlayed = PlayerPrefs.GetInt("inspectModeTutorialZoomHasPlayed", 0) == 1;
		sensitivityLevel = PlayerPrefs.GetFloat("sensitivityLevel", 1);

		// Only the first level is unlocked on a fresh install.
		levelLockStates = new bool[levelCount];
		levelRatings = new int[levelCount];
		for (int i = 0; i < levelCount; i++)
		{
			levelLockStates[i] = PlayerPrefs.GetInt("levelLockState_" + i, i == 0 ? 0 : 1) == 1;
			levelRatings[i] = PlayerPrefs.GetInt("levelRating_" + i, 0);
		}
	}

	public void SaveData()
	{
		for (int i = 0; i < levelCount; i++)
		{
			PlayerPrefs.SetInt("levelLockState_" + i, Utils.BoolToInt(levelLockStates[i]));
			PlayerPrefs.SetInt("levelRating_" + i, levelRatings[i]);
		}
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Clears progress, replays and the tutorial flags; the control type and sensitivity that the
	/// settings screen shows keep their values.
	/// </summary>
	public void ClearData()
	{
		int controlType = mobileControlType;
		float sensitivity = sensitivityLevel;
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("mobileControlType", controlType);
		PlayerPrefs.SetFloat("sensitivityLevel", sensitivity);
		PlayerPrefs.Save();
		LoadData();
	}

	/**************************************/
	// SCENES

	public int gameLevelIndex
	{
		get { return currentLevel - levelsStartIndex - 1; }
	}

	public void GotoLevel(int scene, float delay = 0)
	{
		SceneTransitionManager.Instance.LoadScene(scene, false, true, delay);
	}

	public void GotoHome(float delay = 0)
	{
		GotoLevel(1, delay);
	}

	public void GotoLevelSelect(float delay = 0)
	{
		GotoLevel(2, delay);
	}

	public void GotoSettings(float delay = 0)
	{
		GotoLevel(3, delay);
	}

	public void GotoCredits(float delay = 0)
	{
		GotoLevel(4, delay);
	}

	public void ReloadLevel(float delay = 0)
	{
		GotoLevel(currentLevel, delay);
	}

	private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
	{
		currentLevel = scene.buildIndex;
		// Pending calls belong to the scene that was left.
		CancelInvoke();

		bool inLevel = currentLevel > levelsStartIndex;
		MusicManager.Instance.PlayMusic(inLevel ? "ingame" : "menu");
		// A scene loaded from the pause menu keeps the same clip, which is still paused.
		MusicManager.Instance.Resume();

		if (!inLevel)
			return;

		stars = 0;
		crashes = 0;
		shield = shieldMax;
		fuel = fuelMax;
		speed = 0;
		shipIsDestroyed = false;
		isFrozen = false;
		isPaused = false;
		isLevelCompleted = false;
		isNextLevelReady = false;
		controlsAreEnabled = false;
		levelStarted = false;
		gameTimer = new GameTimer();

		ship = GameObject.FindWithTag("lander");
		if (ship != null)
		{
			checkpoint = ship.transform.position;
		}

		if (StarsSequenceSFXManager.Instance != null)
		{
			StarsSequenceSFXManager.Instance.ResetAll();
		}
		if (StarsCollectTextManager.Instance != null)
		{
			StarsCollectTextManager.Instance.Reset();
		}
	}

	void Update()
	{
		// The timer stops counting once the level is completed.
		if (!isLevelCompleted)
		{
			gameTimer.UpdateTimer();
		}

		if (!inInspectMode || inspectFullScreen_button == null)
			return;

		SmoothFollow follow = FindObjectOfType<SmoothFollow>();

		// Two fingers moving apart bring the camera nearer, moving together take it back, between
		// the overview's depth and the close zoom level.
		if (Input.touchCount != 2)
		{
			zoomStartDistance = 0;
		}
		else
		{
			float distance = (Input.GetTouch(0).position - Input.GetTouch(1).position).magnitude;
			if (zoomStartDistance == 0)
			{
				zoomStartDistance = distance;
				zoomStartPositionZ = follow.transform.position.z;
			}
			Vector3 zoomed = follow.transform.position;
			zoomed.z = Mathf.Clamp(zoomStartPositionZ + (distance - zoomStartDistance) * inspectZoomSpeed, follow.farPosition.z, zoomCloseLevel);
			if (zoomed != follow.transform.position)
			{
				follow.transform.position = zoomed;
				panStartPosition.z = zoomed.z;
				FindObjectOfType<InGameGUI>().HideInspectModeTutorialZoomAfter(0.5f);
			}
		}

		// Dragging pans the overview camera from where the drag began, inside the level's borders.
		if (!inspectFullScreen_button.isPressed)
		{
			panStartPosition = follow.transform.position;
			return;
		}

		Vector3 position = panStartPosition - (Vector3)inspectFullScreen_button.deltaTotal * inspectPanSpeed;
		Rect borders = follow.inspectModeCameraBorders;
		position.x = Mathf.Clamp(position.x, borders.xMin, borders.xMax);
		position.y = Mathf.Clamp(position.y, borders.yMin, borders.yMax);
		if (position != follow.transform.position)
		{
			follow.transform.position = position;
			FindObjectOfType<InGameGUI>().HideInspectModeTutorialPanAfter(0.5f);
		}
	}

	/**************************************/
	// LEVEL FLOW

	/// <summary>
	/// Runs once per level: from the play button (true) or from the end of the walkthrough (false),
	/// whichever comes first.
	/// </summary>
	public void InitStartLevel(bool playPressed)
	{
		if (levelStarted)
			return;

		levelStarted = true;
		gameTimer.StartTimer();
		EnableControls();
		FindObjectOfType<SmoothFollow>().InitStartLevel();

		if (!playPressed)
		{
			FindObjectOfType<InGameGUI>().HidePlayButton();
		}

		if (isVRVersion)
		{
			VRGUIManager.Instance.Init();
		}
	}

	public void Pause(bool showMenu)
	{
		isPaused = true;
		Time.timeScale = 0;
		gameTimer.Pause();
		MusicManager.Instance.Pause();

		if (!showMenu)
			return;

		FindObjectOfType<InGameGUI>().Pause();
		if (isVRVersion)
		{
			VRGUIManager.Instance.Show(true);
		}
	}

	public void Unpause()
	{
		isPaused = false;
		Time.timeScale = 1;
		gameTimer.Unpause();
		MusicManager.Instance.Resume();

		FindObjectOfType<InGameGUI>().Unpause();
		if (isVRVersion)
		{
			VRGUIManager.Instance.Hide();
		}
	}

	public void LevelCompleted(float delay)
	{
		isLevelCompleted = true;
		DisableControls();
		Invoke("inv_LevelCompleted", delay);
	}

	private void inv_LevelCompleted()
	{
		FindObjectOfType<InGameGUI>().LevelCompleted();
		if (isVRVersion)
		{
			VRGUIManager.Instance.Show(true);
		}
	}

	public void HideLander(float delay)
	{
		Invoke("inv_HideLander", delay);
	}

	private void inv_HideLander()
	{
		ship.GetComponent<SpaceshipCollision>().HideLander();
		FindObjectOfType<SpaceshipHearts>().HideHearts();
	}

	/**************************************/
	// RESPAWN

	/// <summary>
	/// Called by DestroyShip: the hearts stay where the ship blew up, and after the delay the ship
	/// spawns again at the last checkpoint with a full shield.
	/// </summary>
	public void ResetToCheckpoint(float delay)
	{
		FindObjectOfType<SpaceshipHearts>().StopFollowing();
		Invoke("inv_ResetToCheckpoint", delay);
	}

	private void inv_ResetToCheckpoint()
	{
		ship.transform.position = checkpoint;
		ship.GetComponent<SpaceshipMove>().Reset();
		ship.transform.Find("Container").gameObject.SetActive(true);
		shield = shieldMax;
		shipIsDestroyed = false;

		// SpawnLander slides the parts back in; its PostSpawnLander enables the controls again.
		SpaceshipCollision collision = ship.GetComponent<SpaceshipCollision>();
		collision.ShowSpawnLanderEffect();
		collision.SpawnLander();
		Invoke("inv_HideSpawnLanderEffect", 1f);

		FindObjectOfType<SpaceshipHearts>().Reset();
		FindObjectOfType<InGameGUI>().ResetGUI();
	}

	private void inv_HideSpawnLanderEffect()
	{
		ship.GetComponent<SpaceshipCollision>().HideSpawnLanderEffect();
	}

	public void UpdateHearts(bool animate)
	{
		SpaceshipHearts hearts = FindObjectOfType<SpaceshipHearts>();
		hearts.UpdateHearts();
		if (animate)
		{
			hearts.ShowHearts();
		}
		FindObjectOfType<InGameGUI>().UpdateHearts(animate);
	}

	public void DisableControls()
	{
		controlsAreEnabled = false;
	}

	public void EnableControls()
	{
		controlsAreEnabled = true;
	}

	/**************************************/
	// INSPECT MODE

	/// <summary>
	/// Freezes play and moves the camera back to the whole-level view; the GUI's fades run on real
	/// time for this.
	/// </summary>
	public void GoToInspectMode()
	{
		Time.timeScale = 0;
		gameTimer.Pause();

		SmoothFollow follow = FindObjectOfType<SmoothFollow>();
		playCameraPosition = follow.transform.position;
		follow.transform.position = follow.farPosition;
		panStartPosition = follow.farPosition;
	}

	public void ExitInspectMode()
	{
		Time.timeScale = 1;
		gameTimer.Unpause();

		FindObjectOfType<SmoothFollow>().transform.position = playCameraPosition;
	}

	/**************************************/
	// INTRO TUTORIAL

	public void ShowControlSelection(float delay)
	{
		FindObjectOfType<IntroGUI>().ShowControlSelection(delay);
	}

	public void ShowTiltTutorial(float delay)
	{
		FindObjectOfType<IntroGUI>().ShowTiltTutorial(delay);
	}

	public void ShowButtonsTutorial(float delay)
	{
		FindObjectOfType<IntroGUI>().ShowButtonsTutorial(delay);
	}

	public void HideTiltTutorial(float delay)
	{
		FindObjectOfType<IntroGUI>().HideTiltTutorial(delay);
	}

	public void HideTouchTutorial(float delay)
	{
		FindObjectOfType<IntroGUI>().HideTouchTutorial(delay);
	}

	public void HideButtonsTutorial(float delay)
	{
		FindObjectOfType<IntroGUI>().HideButtonsTutorial(delay);
	}
}
