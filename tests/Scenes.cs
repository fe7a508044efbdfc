/*
 * Builds, in code, every scene the tests load, and registers each created object by name so tests
 * can fetch it. Boot clears shared state, gives the run its own saved-data file, sends console
 * output into Log, and registers one builder per entry of Program.SceneNames: boot, intro, level
 * select, settings, an empty scene 4, and a level for each index from 5 up. A test may replace any
 * builder by index, or add objects to a level through LevelExtra, which Boot clears. Objects
 * created later under a name already used replace the earlier entry in the lookup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one process-wide world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The scenes the tests play, holding the objects their scripts look up as the game's scenes do.
/// Every run boots through the example's scene 0 with a saved-data file of its own.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Captures all console and error output for the run, so tests can search for sounds, purchases
	/// or exceptions.
	/// </summary>
	public static StringWriter Log;
	/// <summary>
	/// A fresh temporary file per Boot, so saved data from one test never reaches another.
	/// </summary>
	public static string PrefsPath;
	// Added to the level scene after its standard contents, for one test.
	public static Action LevelExtra;
	/// <summary>
	/// Name-keyed registry filled by Obj. A repeated name keeps only the latest object, so
	/// Get("dimmer") returns the level GUI's dimmer once a level is built, and the per-button
	/// label, lock, stars and rating children of LevelSelection resolve only to the tenth button.
	/// </summary>
	static readonly Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();

	public static GameManager Boot(Action<GameManager> settings = null, Action saved = null, Dictionary<int, Action> replace = null, int start = 0)
	{
		Host.Reset();
		made.Clear();
		LevelExtra = null;
		PrefsPath = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
		Host.SetPlayerPrefsPath(PrefsPath);
		// Saved values are written and flushed before any scene starts, so the game reads them
		// during boot.
		if (saved != null)
		{
			saved();
			PlayerPrefs.Save();
		}
		Log = new StringWriter();
		Console.SetOut(Log);
		Console.SetError(Log);

		for (int i = 0; i < Program.SceneNames.Length; i++)
		{
			// Only the boot scene receives the settings callback, applied to the first GameManager
			// found once that scene is built.
			Action build = i == 0 ? () => { Program.BuildBootScene(); if (settings != null) settings(UnityEngine.Object.FindObjectOfType<GameManager>()); }
				: i == 1 ? Intro : i == 2 ? LevelSelection : i == 3 ? (Action)SettingsMenu : i == 4 ? () => { } : Level;
			// An entry in replace wins over the standard builder for that index.
			Host.AddScene(Program.SceneNames[i], replace != null && replace.ContainsKey(i) ? replace[i] : build);
		}
		Host.Start(start);
		// 1.5 seconds lets the boot scene finish and hand over before the caller goes on.
		Host.Run(1.5f);
		return GameManager.manager;
	}

	/// <summary>
	/// Loads the given build index, waits 1.2 seconds and fails the test at once if that scene is
	/// not active.
	/// </summary>
	public static void Goto(int scene)
	{
		GameManager.manager.GotoLevel(scene);
		Host.Run(1.2f);
		Assert.Equal(scene, SceneManager.GetActiveScene().buildIndex);
	}

	/// <summary>
	/// An unknown key throws from the dictionary indexer instead of returning null. The typed form
	/// returns whatever GetComponent gives for the registered object.
	/// </summary>
	public static GameObject Get(string key) { return made[key]; }
	public static T Get<T>(string key) { return made[key].GetComponent<T>(); }

	// What the saved-data file holds now (-1 when the key is missing).
	public static int Saved(string key)
	{
		// Points preferences at this run's file again before reading, so the value comes from that
		// file.
		Host.SetPlayerPrefsPath(PrefsPath);
		return PlayerPrefs.GetInt(key, -1);
	}

	/// <summary>
	/// Marks the button as pressed and advances one frame, so its handler runs within this call.
	/// </summary>
	public static void Press(string button)
	{
		Get<UIButton>(button).isPressed = true;
		Host.Frame();
	}

	public static GameObject Obj(string name, GameObject parent = null, string tag = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		if (tag != null) go.tag = tag;
		// Registration happens on every creation, so this is where a repeated name replaces the
		// earlier entry.
		made[name] = go;
		return go;
	}

	// A tagged object named after its tag, with one component.
	public static T Tagged<T>(string tag, GameObject parent) where T : Component
	{
		// The object's name and tag are both the tag, so it can be found either way.
		return Obj(tag, parent, tag).AddComponent<T>();
	}

	// Tweens in the scenes wait for the scripts to play them.
	static T Tween<T>(GameObject go) where T : UITweener
	{
		T tween = go.AddComponent<T>();
		// Disabled so nothing animates until the game's scripts start the tween.
		tween.enabled = false;
		return tween;
	}

	static GameObject Widget(string tag, GameObject parent)
	{
		// A tagged widget carrying a disabled alpha tween, matching the tween rule above.
		GameObject go = Obj(tag, parent, tag);
		go.AddComponent<UIWidget>();
		Tween<TweenAlpha>(go);
		return go;
	}

	static GameObject Prefab(string name, params string[] children)
	{
		GameObject go = Obj(name);
		// Each child gets a Rigidbody, and the root is left inactive, so these objects act as
		// templates.
		foreach (string child in children) Obj(child, go).AddComponent<Rigidbody>();
		go.SetActive(false);
		return go;
	}

	public static T At<T>(T component, float x, float y) where T : Component
	{
		component.transform.position = new Vector3(x, y, 0);
		return component;
	}

	public static T Sphere<T>(string name, float x, float y, float radius, bool trigger = false, GameObject parent = null) where T : Component
	{
		GameObject go = Obj(name, parent);
		go.transform.position = new Vector3(x, y, 0);
		SphereCollider sphere = go.AddComponent<SphereCollider>();
		sphere.radius = radius;
		sphere.isTrigger = trigger;
		// Every GameObject already has a Transform, so that case returns the existing one instead
		// of adding a component.
		return typeof(T) == typeof(Transform) ? go.GetComponent<T>() : go.AddComponent<T>();
	}

	/**************************************/
	// THE SCENES

	public static MineNew Mine(string name, float x)
	{
		// The mine is placed at (x, 0) with a gravity-free body, a spikes child and a 0.5-radius
		// collider child at the same spot. These are the parts the mine tests rely on.
		MineNew mine = At(Obj(name).AddComponent<MineNew>(), x, 0);
		mine.gameObject.AddComponent<Rigidbody>().useGravity = false;
		Obj("spikes", mine.gameObject);
		Sphere<Transform>("mine_collider", x, 0, 0.5f, false, mine.gameObject);
		mine.p_explosion = Obj("MineExplosion");
		return mine;
	}

	// The VR donate button, clicked through its gaze item.
	public static VRStandardAssets.Utils.VRInteractiveItem Donate()
	{
		VRStandardAssets.Utils.VRInteractiveItem donate = new GameObject("Donate").AddComponent<VRStandardAssets.Utils.VRInteractiveItem>();
		VRGUIInteractive button = donate.gameObject.AddComponent<VRGUIInteractive>();
		// Host.Set fills the button's m_VRInteractiveItem and m_Function, so that pressing the
		// item calls DoDonate.
		Host.Set(button, "m_VRInteractiveItem", donate);
		Host.Set(button, "m_Function", "DoDonate");
		return donate;
	}

	// A rotator, a sine mover and an object near the attracting target, on one update manager.
	public static void Ambient()
	{
		MultiUpdateManager updater = Obj("Updater").AddComponent<MultiUpdateManager>();
		// The magnet sits at x = 20 and the attracted object at x = 22, so the two start 2 units
		// apart.
		Host.Set(updater, "m_moveTowardsLanderTarget", At(Obj("Magnet").transform, 20, 0));
		Obj("Rotator").AddComponent<RotateThreeAxis>().z = 90;
		SineMove sine = Obj("Swayer").AddComponent<SineMove>();
		sine.amplitude_y = 1;
		sine.frequency_y = 1;
		At(Obj("Attracted").AddComponent<MoveTowardsLander>(), 22, 0).gameObject.AddComponent<Rigidbody>().useGravity = false;
	}

	static void Controls(GameObject parent)
	{
		// Builds the three control layouts (tilt, touch and buttons), each tagged, with its input
		// buttons beneath.
		GameObject tilt = Obj("control_tilt", parent, "control_tilt");
		Tagged<UIButton>("input_touch_full_screen", tilt);
		GameObject touch = Obj("control_touch", parent, "control_touch");
		Tagged<UIButton>("input_touch_left_screen", touch);
		Tagged<UIButton>("input_touch_right_screen", touch);
		Tween<TweenAlpha>(Tagged<UIScrollBar>("steer_indicator", touch).gameObject);
		GameObject buttons = Obj("control_buttons", parent, "control_buttons");
		foreach (string tag in new[] { "input_thrust", "input_left", "input_right" }) Tagged<UIButton>(tag, Obj(tag + "_pad", buttons));
	}

	static void Intro()
	{
		GameObject gui = Obj("IntroGUI");
		Tween<TweenAlpha>(Tagged<UISprite>("dimmer", gui).gameObject);
		Controls(gui);
		foreach (string kind in new[] { "touch", "tilt", "buttons" })
		{
			GameObject tutorial = Obj("tutorial_" + kind, gui, "tutorial_" + kind);
			Tween<TweenAlpha>(Obj("tutorial_" + kind + "_container", tutorial, "tutorial_" + kind + "_container"));
			Widget("tutorial_" + kind + "_continue_message", tutorial);
		}
		// The thumb and device-tilt animations hang under their tutorials, fetched by name just
		// after the loop creates them.
		Tween<TweenColor>(Obj("tutorial_thumb_left", Get("tutorial_touch"), "tutorial_thumb_left"));
		Tween<TweenColor>(Obj("tutorial_device_tilt", Get("tutorial_tilt"), "tutorial_device_tilt"));
		GameObject selection = Obj("tutorial_control_selection", gui, "tutorial_control_selection");
		Tween<TweenAlpha>(Obj("tutorial_control_selection_container", selection, "tutorial_control_selection_container"));
		GameObject marker = Obj("LandingIndicator", gui);
		Tween<TweenScale>(marker);
		Obj("LandingIndicator_arrow", marker).SetActive(false);
		IntroGUI intro = gui.AddComponent<IntroGUI>();
		// The landing marker's arrow child starts inactive.
		intro.landingPlatfromIndicator = marker.AddComponent<ObjectiveIndicator>();

		foreach (string tag in new[] { "btn_launch", "btn_settings", "tutorial_continue_btn", "btn_tutorial", "btn_watchReplays", "tutorial_skip_button" })
			Tween<TweenScale>(Obj(tag, gui, tag));
		GameObject platform = Obj("IntroPlatform");
		platform.transform.position = new Vector3(0, -2, 0);
		platform.AddComponent<BoxCollider>().size = new Vector3(6, 1, 1);
		IntroPlatform pad = platform.AddComponent<IntroPlatform>();
		intro.introPlatform = pad;

		// An AI-driven lander sphere at (0, 3) sits above the intro platform at (0, -2), whose box
		// is 6 wide.
		SpaceshipMoveAI ai = Sphere<SpaceshipMoveAI>("lander_intro", 0, 3, 0.5f);
		ai.gameObject.AddComponent<Rigidbody>();
		ai.positiveThrustEffect = Obj("IntroThrust", ai.gameObject).AddComponent<ThrustEffectHandler>();
		pad.lander_intro = ai.gameObject;
		pad.lander = Obj("lander");
		pad.lander.AddComponent<Rigidbody>().useGravity = false;
		pad.lander.AddComponent<AudioSource>();
		SpaceshipMove move = pad.lander.AddComponent<SpaceshipMove>();
		move.positiveThrustEffect = Obj("LanderThrust", pad.lander).AddComponent<ThrustEffectHandler>();
		move.leftThrustEffect = Obj("LanderLeftThrust", pad.lander);
		move.rightThrustEffect = Obj("LanderRightThrust", pad.lander);
		// The player lander starts inactive, with gravity off and its thrust effects attached.
		pad.lander.SetActive(false);
		SmoothFollow follow = Obj("IntroCamera").AddComponent<SmoothFollow>();
		follow.isZoomReady = true;
		follow.target = ai.transform;
		pad.theCamera = follow.gameObject;
		pad.donateButton = Obj("btn_donate");
		Host.Set(pad, "m_VRInput", Obj("VRInput").AddComponent<VRStandardAssets.Utils.VRInput>());
	}

	static void LevelSelection()
	{
		GameObject root = Obj("LevelSelect");
		Obj("NewVersionNotification");
		// Ten level buttons, each with a label, a lock and three rating marks.
		for (int i = 1; i <= 10; i++)
		{
			GameObject button = Obj("btn_level_" + i, root);
			Obj("label", button);
			Obj("lock", button);
			GameObject stars = Obj("stars", button);
			for (int s = 1; s <= 3; s++) Obj("rating_" + s, stars);
		}
		root.AddComponent<LevelSelect>();
	}

	static void SettingsMenu()
	{
		GameObject menu = Obj("Settings");
		Settings settings = menu.AddComponent<Settings>();
		settings.text_audio = Obj("text_audio", menu).AddComponent<UILabel>();
		settings.text_controls = Obj("text_controls", menu).AddComponent<UILabel>();
		settings.text_replays = Obj("text_replays", menu).AddComponent<UILabel>();
	}

	static void Level()
	{
		// The Bootstrapper is not registered by name, so tests cannot reach it through Get.
		new GameObject("Bootstrapper").AddComponent<Bootstrapper>();
		Ship();
		SmoothFollow follow = Obj("Main Camera").AddComponent<SmoothFollow>();
		// The camera starts at (0, 10, -30), the point the inspect-mode test measures its pan and
		// zoom from.
		follow.transform.position = new Vector3(0, 10, -30);
		follow.target = Get("Lander").transform;
		follow.rigidTarget = Get<Rigidbody>("Lander");
		follow.replacementTarget = Obj("ReplacementTarget").transform;
		follow.farPosition = new Vector3(0, 10, -40);
		// The inspect borders span x from -10 to 10 and y from 0 to 20.
		follow.inspectModeCameraBorders = new Rect(-10, 0, 20, 20);
		follow.gameObject.AddComponent<Animator>();

		GameObject hearts = Obj("Hearts");
		hearts.AddComponent<FollowObject>();
		SpaceshipHearts heartsScript = hearts.AddComponent<SpaceshipHearts>();
		heartsScript.container = Obj("HeartsContainer", hearts);
		heartsScript.heartRenderer_1 = Obj("heart_1", heartsScript.container).AddComponent<MeshRenderer>();
		heartsScript.heartRenderer_2 = Obj("heart_2", heartsScript.container).AddComponent<MeshRenderer>();
		heartsScript.heartRenderer_3 = Obj("heart_3", heartsScript.container).AddComponent<MeshRenderer>();
		// The heart materials are named, so tests can tell the on and off state by material name.
		heartsScript.heartOn_material = new Material { name = "heart_on" };
		heartsScript.heartOff_material = new Material { name = "heart_off" };

		Obj("StarsSFX").AddComponent<StarsSequenceSFXManager>();
		GameObject text = Obj("StarCollectText");
		text.AddComponent<Text>();
		text.AddComponent<Animator>();
		text.SetActive(false);
		Host.Set(Obj("StarsText").AddComponent<StarsCollectTextManager>(), "m_starCollect_prefab", text);

		Gui();
		// Test additions run last, after the standard level contents exist, so they can look up
		// and change them.
		if (LevelExtra != null) LevelExtra();
	}

	static void Ship()
	{
		// The ship is registered as Lander but tagged lander.
		GameObject ship = Obj("Lander", null, "lander");
		ship.layer = 10;
		ship.AddComponent<Rigidbody>();
		ship.AddComponent<AudioSource>();
		GameObject container = Obj("Container", ship);
		GameObject face = Obj("face", container);
		Obj("blinking_eyes", face);
		Obj("expression", face).AddComponent<MeshRenderer>();
		face.AddComponent<SpaceshipExpressions>();
		Obj("body", container);
		Obj("ship_shield", container).SetActive(false);
		Obj("ship_frozen", container).SetActive(false);
		Obj("CamTarget", container);
		Sphere<Transform>("lander_collider", 0, 0, 0.5f, false, ship).gameObject.tag = "lander_collider";
		// The collider child shares layer 10 with the ship itself.
		Get("lander_collider").layer = 10;

		ThrustEffectHandler thrust = Obj("Thrust", ship).AddComponent<ThrustEffectHandler>();
		Obj("Flame", thrust.gameObject).AddComponent<ParticleSystem>();
		SpaceshipMove move = ship.AddComponent<SpaceshipMove>();
		move.positiveThrustEffect = thrust;
		move.leftThrustEffect = Obj("LeftThrust", ship);
		move.rightThrustEffect = Obj("RightThrust", ship);

		SpaceshipCollision collision = ship.AddComponent<SpaceshipCollision>();
		// Ship pieces are a template holding an Explosion child and a piece child, each with a
		// Rigidbody.
		collision.shipPieces = Prefab("ShipPieces", "Explosion", "piece");
		collision.p_hit = Prefab("HitEffect");
		collision.p_star = Prefab("StarEffect");
		collision.shipSpawn_fx = Obj("SpawnEffect", ship);
		collision.shipSpawn_fx.SetActive(false);
		// The landed and spawn effects start inactive.
		ship.AddComponent<SpaceshipLandedCheck>().shipLanded_fx = Obj("LandedEffect");
		Get("LandedEffect").SetActive(false);
	}

	static void Gui()
	{
		GameObject gui = Obj("GUI");
		Obj("gui_hud", gui, "gui_hud");
		Obj("gui_gameButtons", gui, "gui_gameButtons");
		GameObject indicator = Obj("gui_indicator", gui, "gui_indicator");
		Tween<TweenScale>(indicator);
		indicator.AddComponent<ObjectiveIndicator>();
		Obj("btn_play", gui, "btn_play");

		GameObject inspect = Obj("inspect_mode", gui, "inspect_mode");
		Tagged<UIButton>("inspect_touch_full_screen", inspect);
		GameObject tutorial = Obj("inspect_tutorial", inspect, "inspect_tutorial");
		Widget("inspect_tutorial_pan", tutorial);
		Widget("inspect_tutorial_zoom", tutorial);
		Tween<TweenAlpha>(Obj("inspectMode_photoEffect", inspect, "inspectMode_photoEffect"));
		Obj("inspectMode_camera_lines", inspect, "inspectMode_camera_lines");

		Tagged<UILabel>("star_counter", gui);
		Tween<TweenScale>(Obj("star_counter_icon", gui, "star_counter_icon"));
		Widget("dimmer", gui);
		// These four buttons include btn_zoom, the button Press uses to open inspect mode.
		foreach (string tag in new[] { "btn_close", "btn_share_photo", "btn_pause", "btn_zoom" }) Tagged<UIButton>(tag, gui);
		Widget("inspect_level_text", gui);

		GameObject pause = Obj("pause_panel", gui, "pause_panel");
		foreach (string tag in new[] { "btn_continue", "btn_replay", "btn_menu", "btn_sound", "btn_pause_controls", "btn_pause_replays" }) Tagged<UIButton>(tag, pause);
		Get("btn_sound").AddComponent<UISprite>();
		Tagged<UILabel>("label_pause_controls", pause);
		Tagged<UILabel>("label_pause_replays", pause);

		GameObject completed = Obj("level_completed_panel", gui, "level_completed_panel");
		foreach (string tag in new[] { "btn_menu_level_complete", "btn_replay_level_complete", "btn_next_level_complete", "btn_watchReplay", "watchReplay_first_time_message" })
			Tagged<UIButton>(tag, completed);
		// Three rating stars, then one table row per result, each with a player label and a target
		// label. The rating test reads these labels.
		for (int i = 1; i <= 3; i++) Obj("rating_star_" + i, completed, "rating_star_" + i);
		GameObject table = Tagged<UITable>("level_complete_ratings_table", completed).gameObject;
		foreach (string row in new[] { "level_complete_stars_count", "level_complete_time", "level_complete_crashes" })
		{
			GameObject rowObject = Obj(row, table, row);
			Tagged<UILabel>(row + "_player", rowObject);
			Tagged<UILabel>(row + "_target", rowObject);
		}
		// InGameGUI is added last, after every object it may look up already exists.
		gui.AddComponent<InGameGUI>();
	}
}
