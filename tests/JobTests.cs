/*
 * Drives the game's scripts through whole jobs, one test each, asserting on what the player or the
 * saved data would show. Scenes.Boot starts a run, optionally after writing preferences or
 * adjusting the manager, and can swap out the builder of a build index; Scenes.Goto loads a build
 * index; and Host.Run and Host.Frame advance simulated time so timers, fades, tweens and physics
 * steps happen before the asserts. Results are read from object activity, the manager's fields,
 * Scenes.Saved for stored preferences and Scenes.Log, which holds the Debug lines the stubs write,
 * such as the "[sound]" line from AudioSource.Play. Scenes.LevelExtra places extra objects, such
 * as colliders, mines or a laser, in the next level that is loaded.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using VRStandardAssets.Utils;
using Xunit;

/// <summary>
/// One test a job, each through the game's own scripts as scene 0's GameManager joins them.
/// </summary>
public class JobTests
{
	/// <summary>
	/// GetActiveScene gives a build index of -1 until a scene has been made active, so tests only
	/// read this after Boot.
	/// </summary>
	static int Active { get { return SceneManager.GetActiveScene().buildIndex; } }

	[Fact]
	public void BootReachesTheIntroWithTheSavedSettings()
	{
		// The preferences are written before the scripts start, so the manager must load them and
		// not keep its defaults.
		GameManager manager = Scenes.Boot(saved: () => {
			PlayerPrefs.SetInt("mobileControlType", 2);
			PlayerPrefs.SetInt("replaysEnabled", 1);
			PlayerPrefs.SetFloat("sensitivityLevel", 1.3f);
		});

		// Booting begins at build index 0 and the run has already moved on to the intro at index
		// 1.
		Assert.Equal(1, Active);
		Assert.Equal(2, manager.mobileControlType);
		Assert.True(manager.replaysEnabled);
		// An exact float comparison holds because 1.3f is stored and read back as the same float.
		Assert.Equal(1.3f, manager.sensitivityLevel);
	}

	[Fact]
	public void StartingInALevelGoesThroughSceneZeroAndBack()
	{
		// Only a Bootstrapper is put in scene 7, so the run has to build the manager in scene 0
		// and come back to reach the asserts.
		Scenes.Boot(start: 7, replace: new Dictionary<int, System.Action> { { 7, () => new GameObject("Bootstrapper").AddComponent<Bootstrapper>() } });

		Assert.Equal(7, Active);
		Assert.NotNull(GameManager.manager);
		string log = Scenes.Log.ToString();
		// IndexOf finds the first load of scene 0 and LastIndexOf the last load of scene 7, so the
		// order holds even when scene 7 appears twice in the log, once at the start and once on
		// the return.
		Assert.True(log.IndexOf("[scene] loaded 0 Boot") < log.LastIndexOf("[scene] loaded 7 Level3"));
	}

	[Fact]
	public void IntroTouchdownRevealsTheMenuAndLaunchOpensLevelSelect()
	{
		// With the tutorial already marked as played, the intro skips it and 2.5 s is enough for
		// the menu buttons to appear.
		Scenes.Boot(saved: () => PlayerPrefs.SetInt("tutorialHasPlayed", 1));
		Host.Run(2.5f);

		Assert.True(Scenes.Get("btn_launch").activeSelf);
		Assert.True(Scenes.Get("btn_tutorial").activeSelf);
		Assert.True(Scenes.Get("btn_settings").activeSelf);
		// The replays button stays hidden because replays were not enabled in the saved settings.
		Assert.False(Scenes.Get("btn_watchReplays").activeSelf);

		Scenes.Get<IntroPlatform>("IntroPlatform").launch();
		Host.Run(2f);
		Assert.Equal(2, Active);
	}

	[Fact]
	public void FirstMobileLaunchStartsTheControlSelection()
	{
		// Nothing is saved here, so the tutorial has not played; on mobile the launch button then
		// stays hidden after the same 2.5 s.
		Scenes.Boot(manager => manager.isMobileVersion = true);
		Host.Run(2.5f);
		Assert.False(Scenes.Get("btn_launch").activeSelf);

		Scenes.Get<IntroPlatform>("IntroPlatform").launch();
		Host.Run(2f);

		// Launching stays in the intro scene, index 1, and shows the control choice, instead of
		// going to level select as in the test above.
		Assert.Equal(1, Active);
		Assert.True(Scenes.Get("tutorial_control_selection").activeSelf);
	}

	[Fact]
	public void ChoosingTiltShowsItsControlsAndOverlayAndSavesIt()
	{
		GameManager manager = Scenes.Boot(settings => settings.isMobileVersion = true);
		Scenes.Get<IntroPlatform>("IntroPlatform").launch();
		Host.Run(2f);

		Scenes.Get<IntroGUI>("IntroGUI").onTiltControlSelected();
		Host.Run(2.5f);

		Assert.Equal((int)MobileControlType.TILT, manager.mobileControlType);
		Assert.True(Scenes.Get("control_tilt").activeSelf);
		Assert.False(Scenes.Get("control_touch").activeSelf);
		Assert.True(Scenes.Get("tutorial_tilt").activeSelf);
		Assert.False(Scenes.Get("tutorial_control_selection").activeSelf);
		Assert.True(Scenes.Get("lander").activeSelf);
		// The manager and the stored value agree after the choice, and the tutorial is marked as
		// played so the choice comes up only once.
		Assert.Equal(0, Scenes.Saved("mobileControlType"));
		Assert.Equal(1, Scenes.Saved("tutorialHasPlayed"));
	}

	[Fact]
	public void ChoosingButtonsShowsItsButtonsAndOverlayAndSavesIt()
	{
		GameManager manager = Scenes.Boot(settings => settings.isMobileVersion = true);
		Scenes.Get<IntroPlatform>("IntroPlatform").launch();
		Host.Run(2f);

		// The log length is taken here so the final check only looks at lines written after the
		// choice, not at anything earlier in the boot.
		int seen = Scenes.Log.ToString().Length;
		Scenes.Get<IntroGUI>("IntroGUI").onButtonsControlSelected();
		Host.Run(2.5f);

		Assert.False(Scenes.Get("tutorial_control_selection").activeSelf);
		Assert.True(Scenes.Get("tutorial_buttons").activeSelf);
		Assert.True(Scenes.Get("input_thrust").activeInHierarchy);
		Assert.True(Scenes.Get("input_left").activeInHierarchy);
		Assert.True(Scenes.Get("input_right").activeInHierarchy);
		Assert.False(Scenes.Get("control_touch").activeSelf);
		Assert.NotNull(manager.inputKeyThrust_button);
		Assert.Equal(2, Scenes.Saved("mobileControlType"));
		Assert.Equal(1, Scenes.Saved("tutorialHasPlayed"));

		// Held thrust fades the overlay out 4 s later, and points to the pad.
		Scenes.Press("input_thrust");
		// Checking at 3.5 s and again at 6 s brackets the fade: the overlay is still up before the
		// 4 s mark and gone within 2 s after it.
		Host.Run(3.5f);
		Assert.True(Scenes.Get("tutorial_buttons").activeSelf);
		Host.Run(2.5f);
		Assert.False(Scenes.Get("tutorial_buttons").activeSelf);
		Assert.True(Scenes.Get("LandingIndicator_arrow").activeSelf);
		Assert.True(Scenes.Get<TweenScale>("LandingIndicator").enabled);
		Assert.DoesNotContain("Exception", Scenes.Log.ToString().Substring(seen));
	}

	[Fact]
	public void SettingsTogglesChangeLabelsAndSavedValuesAndClearDataResets()
	{
		GameManager manager = Scenes.Boot(saved: () => PlayerPrefs.SetFloat("sensitivityLevel", 1.3f));
		Scenes.Goto(3);
		Settings settings = Scenes.Get<Settings>("Settings");
		// The controls label starts at "SLIDE" when no control type has been saved.
		Assert.Equal("SLIDE", settings.text_controls.text);

		settings.CycleAudio();
		settings.CycleReplays();
		settings.CycleControls();
		// Each cycle moves its setting one step: audio from on to OFF, which also drops the
		// listener volume to 0, replays from off to ON, and controls from SLIDE to BUTTONS, which
		// is stored as 2.
		Assert.Equal("OFF", settings.text_audio.text);
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal("ON", settings.text_replays.text);
		Assert.Equal("BUTTONS", settings.text_controls.text);
		Assert.Equal(1, Scenes.Saved("replaysEnabled"));
		Assert.Equal(2, Scenes.Saved("mobileControlType"));

		manager.levelLockStates[1] = false;
		// Saving the unlocked level first gives ClearData something to undo.
		manager.SaveData();
		settings.ClearData();
		Assert.True(manager.levelLockStates[1]);
		Assert.Equal("OFF", settings.text_replays.text);
		// After clearing, the lock key reads -1 rather than the 0 an unlocked level stores.
		Assert.Equal(-1, Scenes.Saved("levelLockState_1"));
		// The control type and sensitivity the screen shows outlive clearing.
		Assert.Equal(2, manager.mobileControlType);
		Assert.Equal(1.3f, manager.sensitivityLevel);
		Assert.Equal(2, Scenes.Saved("mobileControlType"));
		// A default of -1 is passed so that a deleted key would fail this check instead of quietly
		// reading 0.
		Assert.Equal(1.3f, PlayerPrefs.GetFloat("sensitivityLevel", -1));
	}

	[Fact]
	public void LevelSelectFollowsSavedProgress()
	{
		Scenes.Boot(saved: () => {
			PlayerPrefs.SetInt("levelLockState_1", 0);
			// Level 1 is saved as unlocked (a lock state of 0) and the first level as rated two
			// stars.
			PlayerPrefs.SetInt("levelRating_0", 2);
		});
		Scenes.Goto(2);

		Transform level1 = Scenes.Get("btn_level_1").transform;
		Assert.False(level1.Find("lock").gameObject.activeSelf);
		Assert.True(level1.Find("stars/rating_2").gameObject.activeSelf);
		Assert.False(level1.Find("stars/rating_3").gameObject.activeSelf);
		Assert.True(Scenes.Get("btn_level_3").transform.Find("lock").gameObject.activeSelf);
		// Levels beyond the unlocked range keep their lock, and the button for level 6 is not
		// shown at all.
		Assert.False(Scenes.Get("btn_level_6").activeSelf);

		LevelSelect select = Scenes.Get<LevelSelect>("LevelSelect");
		select.gotoLevel_3();
		// Choosing a level that still shows its lock leaves the active scene at 2 even after 2 s;
		// level 2 then loads build index 6 within 1.2 s.
		Host.Run(2f);
		Assert.Equal(2, Active);
		select.gotoLevel_2();
		Host.Run(1.2f);
		Assert.Equal(6, Active);
	}

	[Fact]
	public void ThrustLiftsTheLanderAndSteeringTurnsIt()
	{
		Scenes.Boot();
		Scenes.Goto(5);
		Scenes.Get<InGameGUI>("GUI").OnPlayPressed();
		Transform ship = Scenes.Get("Lander").transform;
		Transform camera = Scenes.Get("Main Camera").transform;
		float cameraStart = camera.position.y;

		Host.SetAxis("Vertical", 1);
		Host.Run(1f);
		// A full second of thrust from the pad has to beat gravity and lift the lander above y =
		// 1.
		Assert.True(ship.position.y > 1f);
		Assert.True(Scenes.Get<ParticleSystem>("Flame").enableEmission);
		Assert.True(ship.GetComponent<AudioSource>().isPlaying);
		// The stub writes "(no clip)" because the lander's AudioSource has no clip assigned.
		Assert.Contains("[sound] (no clip) plays on Lander", Scenes.Log.ToString());
		Assert.True(camera.position.y > cameraStart);

		// Held thrust meets drag beyond the top speed, on a device that renders slower than its
		// physics steps too.
		Rigidbody body = ship.GetComponent<Rigidbody>();
		Host.Run(1f);
		// Vertical speed stays between 5 and 15 after two seconds of thrust, and again at 30
		// rendered frames a second, so the thrust and drag must not depend on the frame rate.
		Assert.InRange(body.velocity.y, 5f, 15f);
		Host.FrameTime = 1f / 30f;
		Host.Run(1f);
		Assert.InRange(body.velocity.y, 5f, 15f);
		Host.FrameTime = 1f / 60f;

		Host.SetAxis("Vertical", 0);
		Host.SetAxis("Horizontal", 1);
		Host.Run(0.5f);
		// A quaternion's z component is sin(θ/2) along the z axis, so z < -0.1 means at least
		// about 11.5° of clockwise roll within half a second.
		Assert.True(ship.rotation.z < -0.1f);

		// Climbing far from the world's origin is not taken for being stuck: rotation stays free.
		ship.GetComponent<SpaceshipMove>().Reset();
		// Reset comes first so that the earlier flight leaves no state behind; the lander is then
		// moved 100 units from the origin.
		ship.position = new Vector3(100, 0, 0);
		Host.SetAxis("Horizontal", 0);
		Host.Run(0.1f);
		Host.SetAxis("Vertical", 1);
		Host.Run(1f);
		// FreezeRotationZ is bit 64; masking it out and comparing with 0 checks that the bit
		// stayed clear.
		Assert.Equal(0, (int)(body.constraints & RigidbodyConstraints.FreezeRotationZ));
	}

	[Fact]
	public void PlayButtonStartsTimerControlsAndCamera()
	{
		GameManager manager = Scenes.Boot();
		Scenes.Goto(5);
		Assert.False(manager.controlsAreEnabled);
		// Before Play, the controls are off and the camera waits at the overview position (0, 10,
		// -40).
		Assert.Equal(new Vector3(0, 10, -40), Scenes.Get("Main Camera").transform.position);

		Scenes.Get<InGameGUI>("GUI").OnPlayPressed();
		Vector3 ship = Scenes.Get("Lander").transform.position;
		// After Play, the camera sits 3 units above the lander at the manager's far zoom depth.
		Assert.Equal(new Vector3(ship.x, ship.y + 3, manager.zoomFarLevel), Scenes.Get("Main Camera").transform.position);
		Assert.True(manager.controlsAreEnabled);
		Assert.False(Scenes.Get("btn_play").activeSelf);
		Assert.Equal("Level1", Scenes.Get<Animator>("Main Camera").playedState);

		Host.Run(1f);
		// The timer is checked with 0.1 s of slack either side of one second, so frame rounding
		// does not fail the test.
		Assert.InRange(manager.gameTimer.GetElapsedTime(), 0.9f, 1.1f);
	}

	[Fact]
	public void FlyingIntoAStarCountsItAndPlaysTheNextNote()
	{
		Scenes.Boot();
		// The star is placed where the lander starts, so loading the level alone collects it and
		// no flight is needed.
		Scenes.LevelExtra = () => Scenes.Sphere<Transform>("CollectableStar", 0, -0.5f, 0.5f, true);
		Scenes.Goto(5);

		Assert.Equal(1, GameManager.manager.stars);
		Assert.False(Scenes.Get("CollectableStar").activeSelf);
		Assert.Equal("1/5", Scenes.Get("StarsText").GetComponentInChildren<Text>().text);
		// The pattern requires two digits, an underscore, a note letter A to G, an optional sharp
		// and an octave digit, as in "01_C#4".
		Assert.Matches(new Regex(@"\[sound\] \d\d_[A-G]#?\d"), Scenes.Log.ToString());
	}

	[Fact]
	public void HardHitCostsShieldAndLosingItRespawnsAtTheCheckpoint()
	{
		GameManager manager = Scenes.Boot();
		Scenes.LevelExtra = () => {
			Scenes.Obj("Rock").AddComponent<BoxCollider>().size = new Vector3(4, 1, 1);
			Scenes.Get("Rock").transform.position = new Vector3(0, -3, 0);
			GameObject point = Scenes.Obj("Checkpoint1");
			Scenes.Sphere<Checkpoint>("trigger", 0, 0, 1, true, point);
			Scenes.Obj("spawn", point).transform.position = new Vector3(3, 1, 0);
		};
		Scenes.Goto(5);
		// Loading the level records the spawn point as the checkpoint and removes the Checkpoint1
		// object, which is why it then looks up as null.
		Assert.Equal(new Vector3(3, 1, 0), manager.checkpoint);
		Assert.True(Scenes.Get("Checkpoint1") == null);

		Transform ship = Scenes.Get("Lander").transform;
		ship.position = Vector3.zero;
		ship.GetComponent<Rigidbody>().velocity = new Vector3(0, -15, 0);
		// From y = 0 at 15 units a second downward, the lander covers 3 units in 0.2 s, which
		// brings it to the rock's top face at y = -2.5 (centre -3, half height 0.5); the hit costs
		// 20 of the shield's 100.
		Host.Run(0.2f);
		Assert.Equal(80, manager.shield);

		Host.Run(3f);
		// With the shield set to 20, one more hit of the same strength uses it up and destroys the
		// ship.
		manager.shield = 20;
		ship.position = Vector3.zero;
		ship.GetComponent<Rigidbody>().velocity = new Vector3(0, -15, 0);
		Host.Run(0.2f);
		Assert.True(manager.shipIsDestroyed);
		Assert.Equal(1, manager.crashes);
		Assert.False(Scenes.Get("Container").activeSelf);

		Host.Run(4f);
		Assert.False(manager.shipIsDestroyed);
		Assert.Equal(100, manager.shield);
		Assert.True(Scenes.Get("Container").activeSelf);
		Assert.True(manager.controlsAreEnabled);
		// Four seconds after the crash the ship is back at the spawn's x = 3, within two decimal
		// places, with full shield and controls.
		Assert.Equal(3, ship.position.x, 2);
	}

	[Fact]
	public void ExplodingMineChainsBreaksGlassAndDamagesTheShip()
	{
		GameManager manager = Scenes.Boot();
		Scenes.LevelExtra = () => {
			Scenes.Mine("MineA", 4);
			Scenes.Mine("MineB", 8);
			GameObject glass = Scenes.Obj("Glass");
			Scenes.Sphere<GlassPlatform>("unbroken_glass", 4, 5, 1, true, glass);
			Scenes.Obj("broken_pieces", glass).SetActive(false);
		};
		Scenes.Goto(5);

		Scenes.Get<MineNew>("MineA").Explode();
		// Exploding MineA breaks the glass within 0.1 s and takes 20 shield from the lander.
		Host.Run(0.1f);
		Assert.True(Scenes.Get("MineA") == null);
		Assert.True(Scenes.Get("broken_pieces").activeSelf);
		Assert.Equal(80, manager.shield);
		Assert.True(Scenes.Get("MineB") != null);

		Host.Run(0.3f);
		// The chain reaction is not instant: MineB survives the first 0.1 s and is gone within the
		// following 0.3 s.
		Assert.True(Scenes.Get("MineB") == null);
	}

	[Fact]
	public void LaserBeamThatReachesTheShipDestroysIt()
	{
		GameManager manager = Scenes.Boot();
		Scenes.LevelExtra = () => {
			GameObject emitter = Scenes.Obj("emitter", Scenes.Obj("base", Scenes.Obj("LaserTurret")));
			emitter.transform.position = new Vector3(-5, 0, 0);
			// A 90° turn about y points the emitter's forward from +z to +x, so the beam runs from
			// x = -5 toward the lander near the origin.
			emitter.transform.rotation = Quaternion.Euler(0, 90, 0);
			emitter.AddComponent<LineRenderer>();
			Laser laser = emitter.AddComponent<Laser>();
			laser.alwaysOn = true;
			// The mask 1 << 10 = 1024 admits only colliders on layer 10.
			laser.layerMask = 1 << 10;
			laser.endEffect = Scenes.Obj("LaserEnd");
		};
		Scenes.Goto(5);

		Assert.True(manager.shipIsDestroyed);
		Assert.Equal(1, manager.crashes);
		Assert.Contains("[sound] laser_blast", Scenes.Log.ToString());
	}

	[Fact]
	public void LandingCompletesTheLevelRatesItUnlocksTheNextAndSaves()
	{
		GameManager manager = Scenes.Boot();
		Scenes.LevelExtra = () => Scenes.Obj("LandedTarget").AddComponent<BoxCollider>().isTrigger = true;
		Scenes.Goto(5);
		// Making the lander kinematic keeps it still inside the trigger box at the origin, so it
		// stays landed for the whole wait.
		Scenes.Get<Rigidbody>("Lander").isKinematic = true;
		Scenes.Get("Lander").transform.position = Vector3.zero;
		Scenes.Get<InGameGUI>("GUI").OnPlayPressed();

		Host.Run(0.7f);
		Assert.True(Scenes.Get("LandedEffect").activeSelf);
		Host.Run(3.5f);
		Assert.True(Scenes.Get("level_completed_panel").activeSelf);
		// The time target shown is 40 s.
		Assert.Equal("00:40", Scenes.Get<UILabel>("level_complete_time_target").text);
		Host.Run(2.5f);

		// Crashes and time met, stars missed: a rating of two, earned rows first.
		Assert.True(Scenes.Get("rating_star_2").activeSelf);
		Assert.False(Scenes.Get("rating_star_3").activeSelf);
		Assert.Equal("1", Scenes.Get("level_complete_crashes").name);
		// With crashes and time earned, the stars row comes third, at row index 2, which is two
		// row heights down.
		Assert.Equal(-2 * UITable.RowHeight, Scenes.Get("level_complete_stars_count").transform.localPosition.y);
		Assert.False(manager.levelLockStates[1]);
		Assert.Equal(0, Scenes.Saved("levelLockState_1"));
		// The rating is stored under the completed level's index 0, while the unlock goes to index
		// 1.
		Assert.Equal(2, Scenes.Saved("levelRating_0"));
		Assert.True(manager.isNextLevelReady);
	}

	[Fact]
	public void PauseStopsTimeAndContinueResumesAndSoundToggles()
	{
		GameManager manager = Scenes.Boot();
		Scenes.Goto(5);
		AudioSource music = MusicManager.Instance.GetComponent<AudioSource>();

		Scenes.Press("btn_pause");
		Assert.True(manager.isPaused);
		Assert.True(Scenes.Get("pause_panel").activeSelf);
		// Pausing sets the time scale to 0, which also stops timers that run on scaled time.
		Assert.Equal(0, Time.timeScale);
		Assert.False(music.isPlaying);

		Scenes.Press("btn_sound");
		Assert.Equal(0, AudioListener.volume);
		// The sound button shows the off sprite once the listener volume drops to 0.
		Assert.Equal("sound_off_button", Scenes.Get<UISprite>("btn_sound").spriteName);

		Scenes.Press("btn_continue");
		Assert.False(manager.isPaused);
		Assert.False(Scenes.Get("pause_panel").activeSelf);
		Assert.Equal(1, Time.timeScale);
		Assert.True(music.isPlaying);
	}

	[Fact]
	public void InspectModeFreezesShowsTheOverviewPansAndCloses()
	{
		GameManager manager = Scenes.Boot();
		Scenes.Goto(5);
		Scenes.Get<InGameGUI>("GUI").OnPlayPressed();
		Host.Run(0.5f);
		Transform camera = Scenes.Get("Main Camera").transform;
		Vector3 playPosition = camera.position;

		Scenes.Press("btn_zoom");
		Assert.True(manager.inInspectMode);
		Assert.Equal(0, Time.timeScale);
		// Inspect mode freezes time and moves the camera to the same overview position it has
		// before Play.
		Assert.Equal(new Vector3(0, 10, -40), camera.position);

		// The pan hint fades in; a drag pans and dismisses it, and the zoom hint follows.
		Host.Run(2.1f);
		UIButton drag = Scenes.Get<UIButton>("inspect_touch_full_screen");
		drag.isPressed = true;
		drag.deltaTotal = new Vector2(-40, 0);
		Host.Frame();
		// A 40-pixel drag to the left moves the camera 2 units in x, which is 20 pixels per unit.
		Assert.Equal(new Vector3(2, 10, -40), camera.position);
		drag.deltaTotal = new Vector2(-1000, 0);
		Host.Frame();
		// At 20 pixels per unit, a 1000-pixel drag would move the camera 50 units, but it stops at
		// x = 10.
		Assert.Equal(10, camera.position.x);
		drag.isPressed = false;
		Assert.Equal(1, Scenes.Saved("inspectModeTutorialPanHasPlayed"));
		Host.Run(3.6f);
		Assert.Equal(0, Scenes.Get<UIWidget>("inspect_tutorial_pan").alpha);
		Assert.Equal(1, Scenes.Get<UIWidget>("inspect_tutorial_zoom").alpha);

		// A pinch brings the camera nearer, no nearer than the close level, and back out no further
		// than the overview; it dismisses the zoom hint.
		Host.SetTouches(new Vector2(100, 100), new Vector2(200, 100));
		Host.Frame();
		Host.SetTouches(new Vector2(100, 100), new Vector2(300, 100));
		Host.Frame();
		// Spreading the touches from 100 to 200 pixels apart brings the camera 5 units nearer,
		// from z = -40 to -35.
		Assert.Equal(-35, camera.position.z, 3);
		Host.SetTouches(new Vector2(0, 100), new Vector2(2000, 100));
		Host.Frame();
		// A 2000-pixel spread stops at the close zoom level instead of going past it.
		Assert.Equal(manager.zoomCloseLevel, camera.position.z);
		Host.SetTouches(new Vector2(100, 100), new Vector2(101, 100));
		Host.Frame();
		// Pinching to 1 pixel apart moves the camera back out only as far as the overview depth, z
		// = -40.
		Assert.Equal(-40, camera.position.z);
		Host.SetTouches();
		Assert.Equal(1, Scenes.Saved("inspectModeTutorialZoomHasPlayed"));
		Host.Run(1.6f);
		Assert.False(Scenes.Get("inspect_tutorial").activeSelf);

		Scenes.Press("btn_close");
		Assert.False(manager.inInspectMode);
		Assert.Equal(1, Time.timeScale);
		Assert.True(Vector3.Distance(playPosition, camera.position) < 0.1f);
		Scenes.Press("btn_zoom");
		// Both hints are saved as played, so entering inspect mode a second time shows no
		// tutorial.
		Assert.False(Scenes.Get("inspect_tutorial").activeSelf);
	}

	[Fact]
	public void FirstWatchReplayPressTurnsReplaysOnAndShowsTheMessage()
	{
		GameManager manager = Scenes.Boot();
		Scenes.Goto(5);
		manager.LevelCompleted(0);
		// One frame lets the level-complete screen come up before its replay button is pressed.
		Host.Frame();

		Scenes.Press("btn_watchReplay");
		Assert.True(manager.replaysEnabled);
		Assert.True(Scenes.Get("watchReplay_first_time_message").activeSelf);
		Assert.Equal(1, Scenes.Saved("replaysEnabled"));
	}

	[Fact]
	public void MenuMusicOutsideLevelsInGameMusicInLevelsPausedWithTheGame()
	{
		GameManager manager = Scenes.Boot();
		AudioSource music = MusicManager.Instance.GetComponent<AudioSource>();
		// Outside levels, the music manager plays the menu track.
		Assert.Equal("menu_music", music.clip.name);

		Scenes.Goto(5);
		Assert.Equal("ingame_music", music.clip.name);
		Assert.True(music.isPlaying);
		manager.Pause(true);
		Assert.False(music.isPlaying);
		manager.Unpause();
		Assert.True(music.isPlaying);

		manager.Pause(true);
		Scenes.Press("btn_replay");
		Host.Run(1.2f);
		// Replaying a level keeps the in-game track and plays it again, even though the level was
		// paused when the button was pressed.
		Assert.Equal("ingame_music", music.clip.name);
		Assert.True(music.isPlaying);
		manager.Pause(true);
		Scenes.Press("btn_menu");
		Host.Run(1.2f);
		Assert.Equal("menu_music", music.clip.name);
		Assert.True(music.isPlaying);
	}

	[Fact]
	public void RefusedEntitlementMakesATapQuitAndUnpaidDonationStaysPut()
	{
		GameObject play = null, quit = null;
		VRInteractiveItem donate = null;
		GameManager manager = Scenes.Boot(replace: new Dictionary<int, System.Action> { { 4, () => {
			VRInput input = new GameObject("VRInput").AddComponent<VRInput>();
			play = new GameObject("TapToPlay");
			quit = new GameObject("TapToQuit");
			quit.SetActive(false);
			OculusApplicationEntitlement check = new GameObject("Entitlement").AddComponent<OculusApplicationEntitlement>();
			Host.Set(check, "m_TapToPlay", play);
			Host.Set(check, "m_TapToQuit", quit);
			TapToContinue tap = new GameObject("Tap").AddComponent<TapToContinue>();
			Host.Set(tap, "m_VRInput", input);
			Host.Set(tap, "m_Function", "GoToIntro");
			donate = Scenes.Donate();
		} } });
		Scenes.Goto(4);

		// The entitlement check fails, so the quit prompt is shown in place of the play prompt.
		Assert.False(manager.isOculusApplicationEntitled);
		Assert.True(quit.activeSelf);
		Assert.False(play.activeSelf);

		donate.Down();
		Assert.False(SceneTransitionManager.Instance.IsReady);
		Host.Frame();
		// The transition manager becomes ready only one frame after the donate press.
		Assert.True(SceneTransitionManager.Instance.IsReady);
		Assert.False(manager.demo_hasDonated);
		Host.Run(1f);
		// Without payment the donation does not go through, and a second later the run is still in
		// scene 4.
		Assert.Equal(4, Active);

		Host.PressButton("Fire1");
		Host.Frame();
		Host.ReleaseButton("Fire1");
		Host.Frame();
		// A release of Fire1 raises both OnUp and OnClick in the VRInput stub, so the single match
		// shows that one tap asks to quit once, not twice.
		Assert.True(Application.quitRequested);
		Assert.Single(Regex.Matches(Scenes.Log.ToString(), "Application.Quit"));
	}

	[Fact]
	public void UpdateManagerTurnsSwaysAndAttracts()
	{
		Scenes.Boot();
		Scenes.LevelExtra = () => {
			Scenes.Ambient();
			Scenes.Obj("Sparks").AddComponent<ParticleSystem>().gameObject.AddComponent<ParticleUnscaled>();
			Scenes.Obj("RigidRotator").AddComponent<RotateThreeAxis>().z = 90;
			// The second rotator carries a gravity-free rigidbody, so its turning is checked along
			// with the plain rotator.
			Scenes.Get("RigidRotator").AddComponent<Rigidbody>().useGravity = false;
		};
		Scenes.Goto(5);
		float angle = Scenes.Get("Rotator").transform.eulerAngles.z;
		float rigidAngle = Scenes.Get("RigidRotator").transform.eulerAngles.z;
		Host.Run(1f);

		Assert.InRange(Scenes.Get("Rotator").transform.eulerAngles.z - angle, 80f, 100f);
		// A rate of 90° a second gives about 90° after one second; the range allows for frame
		// rounding.
		Assert.InRange(Scenes.Get("RigidRotator").transform.eulerAngles.z - rigidAngle, 80f, 100f);
		Assert.NotEqual(0, Scenes.Get("Swayer").transform.localPosition.y);
		Assert.True(Vector3.Distance(Scenes.Get("Attracted").transform.position, Scenes.Get("Magnet").transform.position) < 0.1f);

		// An unscaled effect plays on while time stands still.
		ParticleSystem sparks = Scenes.Get<ParticleSystem>("Sparks");
		float played = sparks.time;
		Time.timeScale = 0;
		Host.Run(0.5f);
		// With the time scale at 0, the sparks still advance by the full 0.5 s of real time,
		// checked to two decimal places.
		Assert.Equal(played + 0.5f, sparks.time, 2);
	}

	[Fact]
	public void StressButtonParksTheCameraAndASecondPressRestoresIt()
	{
		Scenes.Boot();
		Scenes.LevelExtra = () => {
			StressTest stress = Scenes.Obj("Stress").AddComponent<StressTest>();
			stress.stressButton = Scenes.Obj("StressButton").AddComponent<Button>();
			stress.smoothFollow = Scenes.Get<SmoothFollow>("Main Camera");
			stress.cameraContainerTransform = stress.smoothFollow.transform;
			stress.stressPosition = new Vector3(100, 100, -50);
		};
		Scenes.Goto(5);
		Transform camera = Scenes.Get("Main Camera").transform;
		Vector3 before = camera.position;
		Button button = Scenes.Get<Button>("StressButton");

		button.onClick.Invoke();
		Assert.Equal(new Vector3(100, 100, -50), camera.position);
		// The first press moves the camera to the stress position and turns off its follow script,
		// so the camera stays parked.
		Assert.False(Scenes.Get<SmoothFollow>("Main Camera").enabled);

		button.onClick.Invoke();
		// The second press puts the camera back exactly where it was and turns following on again.
		Assert.Equal(before, camera.position);
		Assert.True(Scenes.Get<SmoothFollow>("Main Camera").enabled);
	}
}
