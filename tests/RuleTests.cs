/*
 * Tests that boot the game through Scenes, move to a level, then drive it by pressing buttons,
 * placing the lander, running simulated time with Host.Run and calling GameManager methods
 * directly, before asserting on scene objects, saved data and the captured log. Each test begins
 * with Scenes.Boot, so each starts from a fresh boot with its own saved-data file. Within a test
 * the order of steps matters, because later asserts read state left by earlier ones. Objects are
 * reached by name through Scenes.Get, so the names used here must match those the scene builders
 * register.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules, branches and error paths the jobs rest on.
/// </summary>
public class RuleTests
{
	/// <summary>
	/// Plays the current level for the given time, then forces the stars and crash counts before
	/// reporting completion, so the rating depends only on these three values. The final 3 seconds
	/// let the completion panel fill in before the caller asserts.
	/// </summary>
	static void CompleteAfter(float seconds, int stars, int crashes)
	{
		Scenes.Get<InGameGUI>("GUI").OnPlayPressed();
		Host.Run(seconds);
		GameManager.manager.stars = stars;
		GameManager.manager.crashes = crashes;
		GameManager.manager.LevelCompleted(0);
		Host.Run(3f);
	}

	/// <summary>
	/// Reads a label's colour, used to tell which result rows were drawn as missed.
	/// </summary>
	static Color Colour(string label) { return Scenes.Get<UILabel>(label).color; }

	[Fact]
	public void RatingTargetsAreMetAtTheirEdgesAndMissedJustPast()
	{
		Scenes.Boot();
		// Scene 5 is a level scene built by Scenes.Level, as for every index from 5 up.
		Scenes.Goto(5);
		// 40.9 s floors to the 40 s target; exactly the stars wanted and the crashes allowed.
		CompleteAfter(40.9f, 5, 0);
		Assert.True(Scenes.Get("rating_star_3").activeSelf);
		Assert.Equal("00:40", Scenes.Get<UILabel>("level_complete_time_player").text);

		// Reloading and waiting 1.2 s, the same wait Goto uses, gives a fresh run of the same
		// level before the second completion.
		GameManager.manager.ReloadLevel();
		Host.Run(1.2f);
		// Here 41.1 s is past the time target and 1 crash is past the crashes allowed, while 5
		// stars still meets the stars target, so one star is expected. The two missed rows are
		// expected to show 0.88 red, while the met stars row keeps 1.
		CompleteAfter(41.1f, 5, 1);
		Assert.True(Scenes.Get("rating_star_1").activeSelf);
		Assert.False(Scenes.Get("rating_star_2").activeSelf);
		Assert.Equal(0.88f, Colour("level_complete_time_player").r);
		Assert.Equal(0.88f, Colour("level_complete_crashes_player").r);
		Assert.Equal(1f, Colour("level_complete_stars_count_player").r);
	}

	[Fact]
	public void CompletingTheLastLevelSavesItsRating()
	{
		GameManager manager = Scenes.Boot();
		// Scene 14 is the last level scene registered here, and its rating lands in
		// levelRatings[9].
		Scenes.Goto(14);
		manager.LevelCompleted(0);
		Host.Run(0.1f);

		Assert.True(Scenes.Get("level_completed_panel").activeSelf);
		Assert.True(manager.levelRatings[9] > 0);
		// Scenes.Saved reads the saved-data file, so this checks that the rating was written out
		// and not only held in memory.
		Assert.Equal(manager.levelRatings[9], Scenes.Saved("levelRating_9"));
		Assert.DoesNotContain("Exception", Scenes.Log.ToString());
	}

	[Fact]
	public void HeartsKeepTheirStateWhenTheShieldMapsOutsideTheirRange()
	{
		GameManager manager = Scenes.Boot();
		Scenes.Goto(5);
		// heart_2 is the middle of the three heart renderers that Scenes.Level builds.
		Renderer second = Scenes.Get<Renderer>("heart_2");

		manager.shield = 70;
		manager.UpdateHearts(false);
		Assert.Equal("heart_on", second.material.name);
		manager.shield = 40;
		manager.UpdateHearts(false);
		Assert.Equal("heart_off", second.material.name);
		// 150 of 100 maps to 4.5 hearts, which no case matches.
		manager.shield = 150;
		manager.UpdateHearts(false);
		Assert.Equal("heart_off", second.material.name);
	}

	[Fact]
	public void MineAndDynamiteRespawnAwayFromTheLanderBesideThem()
	{
		Scenes.Boot();
		Scenes.LevelExtra = () => {
			GameObject target = Scenes.At(Scenes.Obj("Target").transform, 50, 0).gameObject;
			Scenes.Obj("broken_pieces", target).SetActive(false);
			// The mine sits at x = 0 and the dynamite at x = -2, with the lander placed between
			// them at x = -1 below.
			MineNew mine = Scenes.Mine("Mine", 0);
			mine.objectToDestroy = target;
			Dynamite dynamite = Scenes.At(Scenes.Obj("Dynamite").AddComponent<Dynamite>(), -2, 0);
			dynamite.gameObject.AddComponent<Rigidbody>().useGravity = false;
			Scenes.Obj("Particles", dynamite.gameObject);
			Scenes.Sphere<Transform>("Dynamite_collider", -2, 0, 0.3f, false, dynamite.gameObject);
			dynamite.p_explosion = mine.p_explosion;
			dynamite.objectToDestroy = target;
		};
		Scenes.Goto(5);
		// A kinematic lander holds its position, so the two respawns are measured against a fixed
		// x of -1.
		Scenes.Get<Rigidbody>("Lander").isKinematic = true;
		Scenes.Get("Lander").transform.position = new Vector3(-1, 0, 0);

		Scenes.Get<MineNew>("Mine").Explode();
		Scenes.Get<Dynamite>("Dynamite").Explode();
		Host.Run(0.1f);
		Assert.False(Scenes.Get("Mine").activeSelf);
		Assert.False(Scenes.Get("Dynamite").activeSelf);

		// After respawning, each object is 4 units further from the lander on its own side: the
		// mine moves from 0 to 4 and the dynamite from -2 to -6.
		Host.Run(2f);
		Assert.True(Scenes.Get("Mine").activeSelf);
		Assert.Equal(4, Scenes.Get("Mine").transform.position.x);
		Assert.True(Scenes.Get("Dynamite").activeSelf);
		Assert.Equal(-6, Scenes.Get("Dynamite").transform.position.x);
	}

	[Fact]
	public void TouchingAMineArmsItAndItGoesOffAsItsOwnCodeSays()
	{
		GameManager manager = Scenes.Boot();
		Scenes.LevelExtra = () => {
			Scenes.Mine("MineNew", 6);
			// The spikes are made small; this test then expects the second touch to set the mine
			// off.
			Scenes.Get("spikes").transform.localScale = Vector3.one * 0.1f;
			Mine old = Scenes.Obj("OldMine").AddComponent<Mine>();
			Rigidbody body = Scenes.Sphere<Rigidbody>("spacemine", -6, 0, 0.5f, false, old.gameObject);
			body.useGravity = false;
			body.gameObject.AddComponent<MeshRenderer>();
			Scenes.Obj("halo", body.gameObject);
			old.explosion = Scenes.Obj("OldMineExplosion").transform;
		};
		Scenes.Goto(5);
		Transform ship = Scenes.Get("Lander").transform;
		ship.GetComponent<Rigidbody>().isKinematic = true;

		// The new mine arms on the first touch and goes off on the next, once its spikes are out.
		ship.position = new Vector3(5.2f, 0, 0);
		Host.Run(0.1f);
		Assert.True(Scenes.Get<MineNew>("MineNew").isOn);
		Assert.Equal(100, manager.shield);
		// Moving away and waiting lets the spikes come out, and the return gives a second,
		// separate touch.
		ship.position = Vector3.zero;
		Host.Run(1.5f);
		ship.position = new Vector3(5.2f, 0, 0);
		Host.Run(0.1f);
		Assert.True(Scenes.Get("MineNew") == null);
		// Each explosion takes 20 off the shield, from 100 to 80 here and to 60 below.
		Assert.Equal(80, manager.shield);

		// The old mine counts down from the touch.
		ship.position = new Vector3(-5.2f, 0, 0);
		Host.Run(0.1f);
		Assert.True(Scenes.Get<Mine>("OldMine").isOn);
		// Together these waits place the old mine's blast between 3.6 and 4.6 seconds after the
		// touch.
		Host.Run(3.5f);
		Assert.Equal(80, manager.shield);
		Host.Run(1f);
		Assert.True(Scenes.Get("OldMine") == null);
		Assert.Equal(60, manager.shield);
	}

	[Fact]
	public void PaidDonationIsConsumedRememberedAndGoesHome()
	{
		VRStandardAssets.Utils.VRInteractiveItem donate = null;
		// Scene 4 is replaced by a scene holding only the donate button, which the lambda captures
		// so the test can press it.
		GameManager manager = Scenes.Boot(replace: new Dictionary<int, System.Action> { { 4, () => donate = Scenes.Donate() } });
		Scenes.Goto(4);

		// Marks the next checkout as paid, so pressing Down below goes through a successful
		// purchase.
		Oculus.Platform.IAP.PayNextCheckout();
		donate.Down();
		Host.Run(2f);
		Assert.True(manager.demo_hasDonated);
		// Build index 1 is the intro scene, reached after the donation.
		Assert.Equal(1, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
		Assert.Contains("purchased donation", Scenes.Log.ToString());
	}

	[Fact]
	public void CheckpointWaitsUntilItsRequiredObjectIsDestroyed()
	{
		GameManager manager = Scenes.Boot();
		Scenes.LevelExtra = () => {
			GameObject point = Scenes.At(Scenes.Obj("Checkpoint1").transform, 10, 0).gameObject;
			// The trigger at (10, 0) with radius 1 needs the object named Gate to be destroyed
			// before it counts.
			Scenes.Sphere<Checkpoint>("trigger", 10, 0, 1, true, point).optionalRequiredDestroyed = Scenes.Obj("Gate");
			// The spawn child at (10, 2) is the position the checkpoint is expected to record.
			Scenes.At(Scenes.Obj("spawn", point).transform, 10, 2);
		};
		Scenes.Goto(5);
		Transform ship = Scenes.Get("Lander").transform;
		ship.GetComponent<Rigidbody>().isKinematic = true;
		Vector3 start = manager.checkpoint;

		ship.position = new Vector3(10, 0, 0);
		Host.Run(0.1f);
		Assert.Equal(start, manager.checkpoint);

		Object.Destroy(Scenes.Get("Gate"));
		// Leaving and returning makes the lander enter the trigger again once Gate is gone.
		ship.position = Vector3.zero;
		Host.Run(0.1f);
		ship.position = new Vector3(10, 0, 0);
		Host.Run(0.1f);
		Assert.Equal(new Vector3(10, 2, 0), manager.checkpoint);
	}

	[Fact]
	public void UpdateManagerFallsBackToFifteenCallsWithoutAFrameRate()
	{
		// The settings callback runs on the boot scene's GameManager before the first level loads.
		Scenes.Boot(manager => manager.fpsAux = 0);
		Scenes.LevelExtra = Scenes.Ambient;
		Scenes.Goto(5);
		float angle = Scenes.Get("Rotator").transform.eulerAngles.z;
		Host.Run(1f);

		// Scenes.Ambient sets the rotator's z to 90, and one second is expected to turn it by 80
		// to 100 degrees.
		Assert.InRange(Scenes.Get("Rotator").transform.eulerAngles.z - angle, 80f, 100f);
	}

	[Fact]
	public void InspectModeOpensPansAndZoomsInALevelWithoutItsTutorial()
	{
		// The saved flag and the deactivated inspect tutorial together keep the tutorial out of
		// the way of the pan and zoom.
		GameManager manager = Scenes.Boot(saved: () => PlayerPrefs.SetInt("inspectModeTutorialPanHasPlayed", 1));
		Scenes.LevelExtra = () => Scenes.Get("inspect_tutorial").SetActive(false);
		Scenes.Goto(5);
		Transform camera = Scenes.Get("Main Camera").transform;

		Scenes.Press("btn_zoom");
		Assert.True(manager.inInspectMode);
		Assert.True(Scenes.Get("btn_close").activeSelf);
		UIButton drag = Scenes.Get<UIButton>("inspect_touch_full_screen");
		drag.isPressed = true;
		// A one-frame drag of -40 on the full-screen inspect button pans the camera.
		drag.deltaTotal = new Vector2(-40, 0);
		Host.Frame();
		drag.isPressed = false;
		Host.SetTouches(new Vector2(100, 100), new Vector2(200, 100));
		Host.Frame();
		// Two touches whose gap widens from 100 to 200 pixels between frames make a pinch.
		// Together with the drag, this is expected to move the camera from its start at (0, 10,
		// -30) in Scenes.Level to (2, 10, -35).
		Host.SetTouches(new Vector2(100, 100), new Vector2(300, 100));
		Host.Frame();
		Assert.Equal(new Vector3(2, 10, -35), camera.position);
		Assert.DoesNotContain("Exception", Scenes.Log.ToString());
	}

	[Fact]
	public void AnEffectSwitchedOffEarlyCountsDownAgainWhenReused()
	{
		Scenes.Boot();
		Scenes.LevelExtra = () => Scenes.Obj("Effect").AddComponent<AutoDeactivateAfter>();
		Scenes.Goto(5);
		GameObject effect = Scenes.Get("Effect");

		// Switching the effect off and on again restarts its countdown, which is expected to have
		// deactivated it within 4.5 seconds.
		effect.SetActive(false);
		effect.SetActive(true);
		Host.Run(4.5f);
		Assert.False(effect.activeSelf);
	}

	[Fact]
	public void StarSequenceWrapsToItsStartAfterTheLastNote()
	{
		Scenes.Boot();
		// Level 4 plays the second sequence: C4 C4 G4 G4 A4 A4 G4 F4 F4 E4 E4 D4 D4 C4.
		Scenes.Goto(8);
		// Only log text written after this point is parsed, so sounds from loading the level are
		// not counted.
		int before = Scenes.Log.ToString().Length;
		for (int i = 0; i < 17; i++) StarsSequenceSFXManager.Instance.PlayNextInSequene();

		List<string> notes = new List<string>();
		foreach (Match m in Regex.Matches(Scenes.Log.ToString().Substring(before), @"\[sound\] (\S+)")) notes.Add(m.Groups[1].Value);
		// The sequence has 14 notes, so plays 0 to 13 cover it once and play 14 starts again.
		// Index 2 is G4, index 13 is the last C4, index 14 wraps to the first C4, and index 16 is
		// G4 again.
		Assert.Equal("29_G4", notes[2]);
		Assert.Equal("22_C4", notes[13]);
		Assert.Equal("22_C4", notes[14]);
		Assert.Equal("29_G4", notes[16]);
	}
}
