/*
 * Runs the in-game NGUI overlay. Awake looks up every widget once by tag and hides the panels, and
 * Update then polls button press flags each frame, turning each press into a click sound and a
 * call on GameManager.manager. That manager is the shared state throughout: its flags (paused,
 * level completed, inspect mode, VR, mobile, control type) decide which buttons are polled and
 * which panels show, and this component writes some of those flags and several input button
 * references back into it. LevelCompleted scores the run against the level's targets, saves, and
 * reveals rating stars one at a time on a repeating invoke. Inspect mode chains tween callbacks to
 * fade in a pan hint and then a zoom hint, and PlayerPrefs records which hints have been
 * dismissed.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;

/*******************************************/

public class InGameGUI : MonoBehaviour
{

	/// <summary>
	/// Optional: both dimmer fields stay null when the scene has no "dimmer" tag, and ResetDimmer
	/// then does nothing.
	/// </summary>
	private GameObject dimmer = null;
	private TweenAlpha dimmer_tween = null;

	/// <summary>
	/// Pause and zoom buttons are hidden while inspect mode is open and shown again when it closes.
	/// </summary>
	private UIButton inputKeyZoom_button = null;
	private UIButton inputKeyPause_button = null;

	/// <summary>
	/// Shown only on the first mobile run, and faded out by HideInspectLevelText when inspect mode
	/// is entered.
	/// </summary>
	private GameObject inspectLevelText = null;
	private TweenAlpha inspectLevelText_tweenAlpha = null;

	/// <summary>
	/// Close and share are active only while inspect mode is open; share is also hidden for the
	/// length of a photo capture.
	/// </summary>
	private UIButton close_button;
	private UIButton photo_share_button;

	/// <summary>
	/// The camera lines are hidden during a capture so they are not drawn into the frame that is
	/// read back.
	/// </summary>
	private GameObject inspectMode_cameraLines;
	private GameObject inspectMode_photoEffect;

	/// <summary>
	/// Assigned at runtime in Awake from a tagged object; it is public but not serialized, so no
	/// Inspector value is kept.
	/// </summary>
	[NonSerialized]
	public UILabel starCounter_label = null;

	[NonSerialized]
	public TweenScale starCounter_tween = null;

	/// <summary>
	/// Three alternative mobile control groups, any of which may be missing; UpdateControls
	/// activates at most the one matching the chosen control type.
	/// </summary>
	private GameObject control_tilt = null;
	private GameObject control_buttons = null;
	private GameObject control_touch = null;

	private SmoothFollow cameraFollow;

	// inspect mode
	private GameObject inspect_mode;

	// game HUD
	private GameObject gui_hud;
	/// <summary>
	/// Hidden and shown together with the HUD by HideGUI and ShowGUI.
	/// </summary>
	private GameObject gui_gameButtons;
	/// <summary>
	/// Looked up only outside VR, so every use below is guarded by the VR flag.
	/// </summary>
	private ObjectiveIndicator gui_indicator;


	// play button
	private GameObject btn_play = null;

	// lives
	UISprite heart_icon_1;
	UISprite heart_icon_2;
	UISprite heart_icon_3;
	TweenScale heart_icon_1_tween;
	TweenScale heart_icon_2_tween;
	TweenScale heart_icon_3_tween;

	// pause
	private GameObject pause_panel = null;

	/// <summary>
	/// Pause panel buttons, found only when the scene has a pause panel, and polled in Update while
	/// the game is paused.
	/// </summary>
	private UIButton gameContinue_button = null;
	private UIButton gameReplay_button = null;
	private UIButton gameMenu_button = null;
	private UIButton gameHome_button = null;
	private UIButton gameSound_button = null;
	private UISprite gameSound_sprite = null;
	/// <summary>
	/// Cycles the mobile control type; the label shows the current choice.
	/// </summary>
	UIButton gameControls_button = null; 
	UILabel gameControls_label = null;
	/// <summary>
	/// Toggles replays; the label shows ON or OFF.
	/// </summary>
	UIButton gameReplays_button = null; 
	UILabel gameReplays_label = null;

	// level completed panel
	private GameObject level_completed_panel = null;

	private UIButton levelCompletedMenu_button = null;
	private UIButton levelCompletedReplay_button = null;
	private UIButton levelCompletedNext_button = null;
	private UIButton levelCompletedHome_button = null;
	private UIButton levelCompletedWatchReplay_button = null;
	private GameObject watchReplay_first_time_message = null;
	private UIButton watchReplay_first_time_message_button = null;
	/// <summary>
	/// The three rating stars, hidden when a level completes and revealed in order by
	/// inv_showNextRatingStar.
	/// </summary>
	private GameObject levelCompletedRating_1 = null;
	private GameObject levelCompletedRating_2 = null;
	private GameObject levelCompletedRating_3 = null;
	/// <summary>
	/// Rows of the ratings table; a row whose target was met is renamed to the running count, so
	/// the sorted table orders met rows in the order they were counted.
	/// </summary>
	private GameObject levelCompletedRatingStarsCount= null;
	private GameObject levelCompletedRatingTime= null;
	private GameObject levelCompletedRatingCrashes= null;
	private UILabel levelCompletedRatingStarsCount_player_label = null;
	private UILabel levelCompletedRatingStarsCount_target_label = null;
	private UILabel levelCompletedRatingTime_player_label = null;
	private UILabel levelCompletedRatingTime_target_label = null;
	private UILabel levelCompletedRatingCrashes_player_label = null;
	private UILabel levelCompletedRatingCrashes_target_label = null;
	private UITable levelCompletedRatings_table = null;
	/// <summary>
	/// Number of targets met in the last completed run, from 0 to 3. It limits how many stars are
	/// revealed and goes into the replay metadata.
	/// </summary>
	private int rating = 0;
	/// <summary>
	/// One-based index of the next star to reveal; ShowRating resets it to 1.
	/// </summary>
	private int nextRatingStar = 0;
	/// <summary>
	/// Set when a watch-replay press enabled replays instead of opening sharing. Nothing in this
	/// class clears it again.
	/// </summary>
	private bool watchReplayJustGotEnabled = false;

	// VR pause
	private GameObject pause_vr_panel = null;

	/// <summary>
	/// VR pause rows that mirror the level completed rows; UpdatePausedStats refills them on each
	/// VR pause.
	/// </summary>
	private GameObject pausedStatsStarsCount = null;
	private GameObject pausedStatsTime = null;
	private GameObject pausedStatsCrashes = null;

	private UILabel pausedStatsStarsCount_player_label = null;
	private UILabel pausedStatsStarsCount_target_label = null;
	private UILabel pausedStatsTime_player_label = null;
	private UILabel pausedStatsTime_target_label = null;
	private UILabel pausedStatsCrashes_player_label = null;
	private UILabel pausedStatsCrashes_target_label = null;

	private UITable pausedStats_table = null;

	// How to Screens

	private UIWidget inspectModeTutorialPan_UIWidget;
	private UIWidget inspectModeTutorialZoom_UIWidget;

	/// <summary>
	/// Each of these tweens is reused for both fade-in and fade-out by rewriting from, to, delay
	/// and the finish callback before every play.
	/// </summary>
	private TweenAlpha inspectModeTutorialPan_tweenAlpha;
	private TweenAlpha inspectModeTutorialZoom_tweenAlpha;

	/// <summary>
	/// Null when the scene has no "inspect_tutorial" tag; the hint code checks for that before use.
	/// </summary>
	private GameObject inspectModeTutorial;
	
	/**************************************/
	// AWAKE
	private void Awake()
	{
		// Without a manager every lookup is skipped and all references stay null.
		if( GameManager.manager == null )
			return;
			
		// GameObject.FindWithTag returns only active objects, so each panel below is found, its
		// children are looked up, and only then is it deactivated; moving a SetActive(false)
		// earlier would leave the later lookups null.
		gui_hud = GameObject.FindWithTag("gui_hud");
		gui_gameButtons = GameObject.FindWithTag("gui_gameButtons");
		// The objective indicator exists only outside VR.
		if( !GameManager.manager.isVRVersion ) {
			gui_indicator = GameObject.FindWithTag("gui_indicator").GetComponent<ObjectiveIndicator>();
		}
		btn_play = GameObject.FindWithTag("btn_play");

		control_touch = GameObject.FindWithTag("control_touch");
		control_buttons = GameObject.FindWithTag("control_buttons");
		control_tilt = GameObject.FindWithTag("control_tilt");

		// INSPECT MODE
		inspect_mode = GameObject.FindWithTag("inspect_mode");
		// The inspect full-screen button is handed to the manager rather than kept here.
		GameManager.manager.inspectFullScreen_button = GameObject.FindWithTag("inspect_touch_full_screen").GetComponent<UIButton>();

		// The hint widgets start fully transparent and the tutorial root stays hidden until
		// inspect mode first opens.
		if( GameObject.FindWithTag("inspect_tutorial") != null ) {
			inspectModeTutorial = GameObject.FindWithTag("inspect_tutorial");

			inspectModeTutorialPan_UIWidget = GameObject.FindWithTag("inspect_tutorial_pan").GetComponent<UIWidget>();
			inspectModeTutorialZoom_UIWidget = GameObject.FindWithTag("inspect_tutorial_zoom").GetComponent<UIWidget>();
			
			inspectModeTutorialPan_tweenAlpha = GameObject.FindWithTag("inspect_tutorial_pan").GetComponent<TweenAlpha>();
			inspectModeTutorialZoom_tweenAlpha = GameObject.FindWithTag("inspect_tutorial_zoom").GetComponent<TweenAlpha>();
			
			inspectModeTutorialPan_UIWidget.alpha = 0;
			inspectModeTutorialZoom_UIWidget.alpha = 0;

			inspectModeTutorial.SetActive(false);
		}

		// The photo flash effect stays hidden until CaptureScreen turns it on.
		inspectMode_photoEffect = GameObject.FindWithTag("inspectMode_photoEffect");
		inspectMode_photoEffect.SetActive(false);

		inspectMode_cameraLines = GameObject.FindWithTag("inspectMode_camera_lines");

		// The inspect mode root is deactivated only after its tagged objects have been found, and
		// the manager flag is cleared so the scene starts outside inspect mode.
		inspect_mode.SetActive(false);
		GameManager.manager.inInspectMode = false;
		
		// Runs after the three control groups are found, so only the chosen scheme is left
		// visible.
		UpdateControls();

		// Coins
		starCounter_label = GameObject.FindWithTag("star_counter").GetComponent<UILabel>();
		// The icon's scale tween is the one kept for the star counter.
		starCounter_tween = GameObject.FindWithTag("star_counter_icon").GetComponent<TweenScale>();

		// Dimmer
		if( GameObject.FindWithTag("dimmer") != null) {
			// The tween on the dimmer is driven by ResetDimmer and deactivates the dimmer when it
			// finishes.
			dimmer = GameObject.FindWithTag("dimmer");
			dimmer_tween = GameObject.FindWithTag("dimmer").GetComponent<TweenAlpha>();
		}
		
		// Close and share must be found while active, then are hidden until inspect mode opens.
		close_button = GameObject.FindWithTag("btn_close").GetComponent<UIButton>();
		close_button.gameObject.SetActive(false);

		photo_share_button = GameObject.FindWithTag("btn_share_photo").GetComponent<UIButton>();
		photo_share_button.gameObject.SetActive(false);

		// These two stay visible during play; Update polls them.
		inputKeyPause_button = GameObject.FindWithTag("btn_pause").GetComponent<UIButton>();
		inputKeyZoom_button = GameObject.FindWithTag("btn_zoom").GetComponent<UIButton>();

		// Height Display
		
		inspectLevelText = GameObject.FindWithTag("inspect_level_text");
		// The text is made transparent and hidden; HideInspectLevelText later fades it from alpha
		// 1 back to 0.
		inspectLevelText_tweenAlpha = inspectLevelText.GetComponent<TweenAlpha>();
		inspectLevelText.GetComponent<UIWidget>().alpha = 0;
		inspectLevelText.SetActive(false);
		
		// First mobile run only: the text is shown and the flag is set and saved so later scenes
		// skip it. On desktop it is never shown and the flag is never set.
		if( GameManager.manager.inspectModeTutorialHasPlayed == false && GameManager.manager.isMobileVersion ) {
			inspectLevelText.SetActive(true);
			GameManager.manager.inspectModeTutorialHasPlayed = true;
			PlayerPrefs.SetInt("inspectModeTutorialHasPlayed", 1);
			PlayerPrefs.Save();
		}

		// Optional: without a pause panel none of its buttons are looked up.
		pause_panel = GameObject.FindWithTag("pause_panel");

		if( pause_panel != null ) {
			gameContinue_button = GameObject.FindWithTag("btn_continue").GetComponent<UIButton>();
			gameReplay_button = GameObject.FindWithTag("btn_replay").GetComponent<UIButton>();
			gameMenu_button = GameObject.FindWithTag("btn_menu").GetComponent<UIButton>();


			gameSound_button = GameObject.FindWithTag("btn_sound").GetComponent<UIButton>();
			gameSound_sprite = GameObject.FindWithTag("btn_sound").GetComponent<UISprite>();
			
			// Only a volume of exactly 1.0 shows the "on" icon, and any other level shows "off".
			// This matches the toggle in Update, which switches between 0 and 1.
			if( AudioListener.volume == 1.0f ) {
				gameSound_sprite.spriteName = "sound_on_button";
				gameSound_button.normalSprite = "sound_on_button";
			} else {
				gameSound_sprite.spriteName = "sound_off_button";
				gameSound_button.normalSprite = "sound_off_button";
			}
			
			gameControls_button = GameObject.FindWithTag("btn_pause_controls").GetComponent<UIButton>();
			gameControls_label = GameObject.FindWithTag("label_pause_controls").GetComponent<UILabel>();
			// The label follows the saved control type; a value that matches no case leaves the
			// label as it was in the scene.
			switch( GameManager.manager.mobileControlType ) {
				case (int)MobileControlType.TILT:
					gameControls_label.text = "TILT";
					break;
				case (int)MobileControlType.TOUCH:
					gameControls_label.text = "SLIDE";
					break;
				case (int)MobileControlType.BUTTONS:
					gameControls_label.text = "BUTTONS";
					break;
			}
			
			gameReplays_button = GameObject.FindWithTag("btn_pause_replays").GetComponent<UIButton>();
			gameReplays_label = GameObject.FindWithTag("label_pause_replays").GetComponent<UILabel>();
			// The label reads ON or OFF from the manager's replay flag.
			gameReplays_label.text = GameManager.manager.replaysEnabled == true ? "ON" : "OFF";

			pause_panel.SetActive(false);
		}
		
		// Optional VR pause panel; its labels and table are found while it is still active.
		pause_vr_panel = GameObject.FindWithTag("pause_vr_panel");
		
		if( pause_vr_panel != null ) {
			
			pausedStatsStarsCount = GameObject.FindWithTag("paused_stats_stars_count");
			pausedStatsTime = GameObject.FindWithTag("paused_stats_time");
			pausedStatsCrashes = GameObject.FindWithTag("paused_stats_crashes");
			
			pausedStats_table = GameObject.FindWithTag("paused_stats_table").GetComponent<UITable>();
			
			pausedStatsStarsCount_player_label = GameObject.FindWithTag("paused_stats_stars_count_player").GetComponent<UILabel>();
			pausedStatsStarsCount_target_label = GameObject.FindWithTag("paused_stats_stars_count_target").GetComponent<UILabel>();
			pausedStatsTime_player_label = GameObject.FindWithTag("paused_stats_time_player").GetComponent<UILabel>();
			pausedStatsTime_target_label = GameObject.FindWithTag("paused_stats_time_target").GetComponent<UILabel>();
			pausedStatsCrashes_player_label = GameObject.FindWithTag("paused_stats_crashes_player").GetComponent<UILabel>();
			pausedStatsCrashes_target_label = GameObject.FindWithTag("paused_stats_crashes_target").GetComponent<UILabel>();
			
			pause_vr_panel.SetActive(false);
		}
		
		// Level Completed Panel
		level_completed_panel = GameObject.FindWithTag("level_completed_panel");
		
		// Optional level completed panel; everything under it is found before it is hidden.
		if( level_completed_panel != null) {
			
			levelCompletedMenu_button = GameObject.FindWithTag("btn_menu_level_complete").GetComponent<UIButton>();
			levelCompletedReplay_button = GameObject.FindWithTag("btn_replay_level_complete").GetComponent<UIButton>();
			levelCompletedNext_button = GameObject.FindWithTag("btn_next_level_complete").GetComponent<UIButton>();
			levelCompletedWatchReplay_button = GameObject.FindWithTag("btn_watchReplay").GetComponent<UIButton>();
			// The first-time message is itself a button. It is found while active, hidden, and
			// later shown by OnWatchReplay.
			watchReplay_first_time_message = GameObject.FindWithTag("watchReplay_first_time_message");
			watchReplay_first_time_message_button = watchReplay_first_time_message.GetComponent<UIButton>();
			watchReplay_first_time_message.SetActive(false);
			
			// Watch replay is removed in VR and wherever recording is not supported.
			if( GameManager.manager.isVRVersion || Everyplay.IsRecordingSupported() == false) {
				levelCompletedWatchReplay_button.gameObject.SetActive(false);
			}
			
			// In VR only the rating is shown: the navigation buttons are hidden, and Update does
			// not poll them in VR.
			if( GameManager.manager.isVRVersion ) {
				levelCompletedMenu_button.gameObject.SetActive(false);
				levelCompletedReplay_button.gameObject.SetActive(false);
				levelCompletedNext_button.gameObject.SetActive(false);
			}
			
			levelCompletedRating_1 = GameObject.FindWithTag("rating_star_1");
			levelCompletedRating_2 = GameObject.FindWithTag("rating_star_2");
			levelCompletedRating_3 = GameObject.FindWithTag("rating_star_3");
			levelCompletedRatingStarsCount = GameObject.FindWithTag("level_complete_stars_count");
			levelCompletedRatingTime = GameObject.FindWithTag("level_complete_time");
			levelCompletedRatingCrashes = GameObject.FindWithTag("level_complete_crashes");			
			
			levelCompletedRatings_table = GameObject.FindWithTag("level_complete_ratings_table").GetComponent<UITable>();
			
			levelCompletedRatingStarsCount_player_label = GameObject.FindWithTag("level_complete_stars_count_player").GetComponent<UILabel>();
			levelCompletedRatingStarsCount_target_label = GameObject.FindWithTag("level_complete_stars_count_target").GetComponent<UILabel>();
			levelCompletedRatingTime_player_label = GameObject.FindWithTag("level_complete_time_player").GetComponent<UILabel>();
			levelCompletedRatingTime_target_label = GameObject.FindWithTag("level_complete_time_target").GetComponent<UILabel>();
			levelCompletedRatingCrashes_player_label = GameObject.FindWithTag("level_complete_crashes_player").GetComponent<UILabel>();
			levelCompletedRatingCrashes_target_label = GameObject.FindWithTag("level_complete_crashes_target").GetComponent<UILabel>();
			
			level_completed_panel.SetActive(false);
		}
	}
	
	/**************************************/
	
	private void Start()
	{
		if( GameManager.manager.isVRVersion == false) {
			// The subscription is made only outside VR, where the watch replay button that the
			// handler hides exists.
			Everyplay.ReadyForRecording += OnReadyForRecording;
		}
		
		if ( GameManager.manager.isVRVersion == true ) {
			// VR has no play button press, so play starts right away.
			OnPlayPressed();
		}

	}
	
	/**************************************/	
	public void OnReadyForRecording(bool enabled)
	{
		// When recording becomes unavailable the watch replay button is hidden; a value of true
		// leaves it as Awake set it.
		if( enabled == false ) {
			levelCompletedWatchReplay_button.gameObject.SetActive(false);
		}
	}
	
	/**************************************/	
	private void HideInspectLevelText()
	{
		// Fades the text from full to zero alpha over 0.3 s, after which the finish callback
		// deactivates it. SetOnFinished replaces any earlier callback.
		inspectLevelText_tweenAlpha.SetOnFinished( new EventDelegate.Callback(OnInspectLevelTextAlphaTweenFinished));
		inspectLevelText_tweenAlpha.from = 1;
		inspectLevelText_tweenAlpha.to = 0;
		inspectLevelText_tweenAlpha.duration = 0.3f;
		inspectLevelText_tweenAlpha.delay = 0.0f;

		// Ignore Time Scale
		inspectLevelText_tweenAlpha.ignoreTimeScale = true;
		
		// ResetToBeginning before PlayForward restarts the fade from alpha 1, even if the tween
		// has already played.
		inspectLevelText_tweenAlpha.ResetToBeginning();
		inspectLevelText_tweenAlpha.PlayForward();
	}
	
	/**************************************/
	
	private void OnInspectLevelTextAlphaTweenFinished()
	{
		// Deactivating the text once it is fully transparent stops it from drawing.
		inspectLevelText.SetActive(false);
	}

	/**************************************/	

	private void Update()
	{
		
		// Check Pause Menu Buttons
		if( GameManager.manager.isPaused ) {
			// Each isPressed flag is cleared as soon as it is read, so a press runs its action
			// once and is not acted on again next frame.
			if( gameContinue_button.isPressed ) {
				gameContinue_button.isPressed = false;
				AudioController.Play("click");
				GameManager.manager.Unpause();
			}

			if( gameReplay_button.isPressed ) {
				gameReplay_button.isPressed = false;
				AudioController.Play("click");
				GameManager.manager.ReloadLevel(0.0f);
			}
				
			if( gameMenu_button.isPressed ) {
				gameMenu_button.isPressed = false;
				AudioController.Play("click");
				GameManager.manager.GotoLevelSelect(0.0f);
			}
				
			
			if( gameSound_button.isPressed ) {
				AudioController.Play("click");
				gameSound_button.isPressed = false;
				
				// Toggles between 0 and 1; any other level, such as 0.5, counts as "not 1" and
				// becomes 1.
				AudioListener.volume = AudioListener.volume == 1.0f ? 0.0f : 1.0f;
				
				if( AudioListener.volume == 1.0f ) {
					gameSound_sprite.spriteName = "sound_on_button";
					gameSound_button.normalSprite = "sound_on_button";
				} else {
					gameSound_sprite.spriteName = "sound_off_button";
					gameSound_button.normalSprite = "sound_off_button";
				}
			}
			
			if( gameControls_button.isPressed ) {
				AudioController.Play("click");
				gameControls_button.isPressed = false;
				
				// Cycles the stored type upward and wraps above 2 to 0 (for example 2 becomes 3,
				// which wraps to 0). The label switch maps the value through the enum, the choice
				// is saved, and UpdateControls swaps the visible control group at once.
				GameManager.manager.mobileControlType++;
				if( GameManager.manager.mobileControlType > 2 ) {
					GameManager.manager.mobileControlType = 0;
				}
				
				switch( GameManager.manager.mobileControlType ) {
					case (int)MobileControlType.TILT:
						gameControls_label.text = "TILT";
						break;
					case (int)MobileControlType.TOUCH:
						gameControls_label.text = "SLIDE";
						break;
					case (int)MobileControlType.BUTTONS:
						gameControls_label.text = "BUTTONS";
						break;
				}
				
				PlayerPrefs.SetInt("mobileControlType", GameManager.manager.mobileControlType);
				PlayerPrefs.Save();
				
				UpdateControls();
			}
			
			if( gameReplays_button.isPressed ) {
				AudioController.Play("click");
				gameReplays_button.isPressed = false;
				
				// The replay flag is flipped and saved as an int through Utils.BoolToInt.
				GameManager.manager.replaysEnabled = !GameManager.manager.replaysEnabled;
				gameReplays_label.text = GameManager.manager.replaysEnabled == true ? "ON" : "OFF";

				PlayerPrefs.SetInt("replaysEnabled", Utils.BoolToInt(GameManager.manager.replaysEnabled));
				PlayerPrefs.Save();
			}
				
		} else {
		
			// The pause button is polled only while not paused; the pause panel buttons take over
			// while paused.
			if( inputKeyPause_button.isPressed ) {
				AudioController.Play("click");
				inputKeyPause_button.isPressed = false;
				GameManager.manager.Pause(true);
			}
		}
		
		// Level completed buttons are polled only outside VR, matching Awake hiding them in VR.
		if( GameManager.manager.isVRVersion == false ) {
			// Check Level Completed Buttons
			if( GameManager.manager.isLevelCompleted ) {
				if( levelCompletedMenu_button.isPressed ) {
					AudioController.Play("click");
					levelCompletedMenu_button.isPressed = false;
					GameManager.manager.GotoLevelSelect(0.0f);
				}
					
				if( levelCompletedReplay_button.isPressed ) {
					AudioController.Play("click");
					levelCompletedReplay_button.isPressed = false;
					GameManager.manager.ReloadLevel(0.0f);
				}
					
				if( levelCompletedNext_button.isPressed ) {
					AudioController.Play("click");
					levelCompletedNext_button.isPressed = false;
					// The next level is the manager's currentLevel plus one.
					GameManager.manager.GotoLevel(GameManager.manager.currentLevel + 1, 0.0f);
				}
					
				if( levelCompletedWatchReplay_button.isPressed ) {
					AudioController.Play("click");
					levelCompletedWatchReplay_button.isPressed = false;
					
					// WATCH REPLAY
					OnWatchReplay();
				}
				
				// Pressing the first-time message simply dismisses it.
				if( watchReplay_first_time_message_button.isPressed ) {
					AudioController.Play("click");
					watchReplay_first_time_message_button.isPressed = false;
					
					watchReplay_first_time_message.SetActive(false);
				}
			}
		}
		

			
		/***************************/			
		
		if( GameManager.manager.inInspectMode ) {
			// Share hides itself, the close button and the camera lines in this frame.
			// CaptureScreen waits for the end of the frame, so the pixels it reads are drawn
			// without them.
			if( photo_share_button.isPressed ) {
				photo_share_button.isPressed = false;
				AudioController.Play("click");
				photo_share_button.gameObject.SetActive(false);
				close_button.gameObject.SetActive(false);
				inspectMode_cameraLines.SetActive(false);

				StartCoroutine(CaptureScreen());
			}
			
			// Closing reverses the steps of opening: the flag is cleared, the root is hidden, the
			// manager leaves inspect mode, the HUD, pause and zoom come back, the controls are
			// refreshed and a dimmer fade plays.
			if( close_button.isPressed ) {
				close_button.isPressed = false;
				AudioController.Play("click");
				GameManager.manager.inInspectMode = false;
				inspect_mode.SetActive(false);
				GameManager.manager.ExitInspectMode();
				
				// Control buttons come back only if they are the chosen mobile scheme and exist in
				// the scene.
				if( GameManager.manager.mobileControlType == (int)MobileControlType.BUTTONS && GameManager.manager.isMobileVersion && control_buttons != null ) {
					control_buttons.SetActive(true);
				}
				
				// Stops a zoom hint that is mid-fade and clears both hint alphas, so the next open
				// starts transparent.
				if(inspectModeTutorialZoom_tweenAlpha) {
					inspectModeTutorialZoom_tweenAlpha.enabled = false;
				}
				
				if(inspectModeTutorialPan_UIWidget) {
					inspectModeTutorialPan_UIWidget.alpha = 0f;
				}
				
				if(inspectModeTutorialZoom_UIWidget) {
					inspectModeTutorialZoom_UIWidget.alpha = 0f;
				}
				
				// If the zoom hint was never dismissed, both flags are reset and saved so the next
				// open replays the sequence from the pan hint. Once the zoom hint has been
				// dismissed, the hints never show again.
				if(! GameManager.manager.inspectModeTutorialZoomHasPlayed) {
					GameManager.manager.inspectModeTutorialPanHasPlayed = false;
					GameManager.manager.inspectModeTutorialZoomHasPlayed = false;
					
					PlayerPrefs.SetInt("inspectModeTutorialPanHasPlayed", 0);
					PlayerPrefs.SetInt("inspectModeTutorialZoomHasPlayed", 0);
					PlayerPrefs.Save();
				}
						
				inputKeyPause_button.gameObject.SetActive(true);
				inputKeyZoom_button.gameObject.SetActive(true);
				close_button.gameObject.SetActive(false);
				photo_share_button.gameObject.SetActive(false);
				gui_hud.SetActive(true);
				if( GameManager.manager.isVRVersion == false ) {
					gui_indicator.IsEnabled = true;
				}
				
				
				UpdateControls();
				ResetDimmer(true);
			}
		} else if( inputKeyZoom_button.isPressed ) {
			// Zoom is polled only outside inspect mode, so one frame cannot both open and close
			// it.
			inputKeyZoom_button.isPressed = false;

			inspect_mode.SetActive(true);
			
			// The tutorial is optional in a scene, as its lookup in Awake is: without it inspect
			// mode opens with no hints.
			if( inspectModeTutorial != null && GameManager.manager.inspectModeTutorialZoomHasPlayed ) {
				inspectModeTutorial.SetActive(false);
			} else if( inspectModeTutorial != null ) {
				inspectModeTutorial.SetActive(true);
				// The pan hint fades in after a 1 s delay. Removing the pan chain callback keeps
				// this fade-in's finish from starting the zoom hint; only
				// HideInspectModeTutorialPanAfter adds that callback, for the fade-out.
				inspectModeTutorialPan_tweenAlpha.delay = 1;
				inspectModeTutorialPan_tweenAlpha.from = 0;
				inspectModeTutorialPan_tweenAlpha.to = 1;

				inspectModeTutorialPan_tweenAlpha.RemoveOnFinished( new EventDelegate( new EventDelegate.Callback(OnInspectModeTutorialPanAlphaTweenFinished)) );

				inspectModeTutorialPan_tweenAlpha.ResetToBeginning();
				inspectModeTutorialPan_tweenAlpha.PlayForward();

				// The zoom hint's tween is stopped so the zoom hint waits for the pan hint to be
				// dismissed.
				inspectModeTutorialZoom_tweenAlpha.enabled = false;
			}
			
			AudioController.Play("click");
			
			// The first-run level text fades out as inspect mode opens.
			HideInspectLevelText();
	
			GameManager.manager.GoToInspectMode();
			
			GameManager.manager.inInspectMode = true;
			
			// Control buttons are hidden only when they are the visible scheme, mirroring the
			// close path.
			if( GameManager.manager.mobileControlType == (int)MobileControlType.BUTTONS && GameManager.manager.isMobileVersion && control_buttons != null ) {
				control_buttons.SetActive(false);
			}
			
			inputKeyPause_button.gameObject.SetActive(false);
			inputKeyZoom_button.gameObject.SetActive(false);
			close_button.gameObject.SetActive(true);
			photo_share_button.gameObject.SetActive(true);
			gui_hud.SetActive(false);
			if( GameManager.manager.isVRVersion == false ) {
				gui_indicator.IsEnabled = false;
			}
			
			// The same dimmer fade plays on entering as on leaving, on real time.
			ResetDimmer(true);
		}
	}
	
	/**************************************/	
	private IEnumerator CaptureScreen()
	{
		// ReadPixels needs the finished frame, so the read waits until rendering for this frame is
		// done.
		yield return new WaitForEndOfFrame();
				
		// Read Screen Image
		Texture2D tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		// Reads the whole screen, from the bottom-left corner, into a screen-sized RGB24 texture
		// without mipmaps.
		tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, false);
		tex.Apply();
		
		// The flash tween is reset before each play, so every capture restarts it from its first
		// value.
		inspectMode_photoEffect.SetActive(true);
		inspectMode_photoEffect.GetComponent<TweenAlpha>().enabled = true;
		inspectMode_photoEffect.GetComponent<TweenAlpha>().ResetToBeginning();
		inspectMode_photoEffect.GetComponent<TweenAlpha>().PlayForward();
			
		// The buttons and lines hidden before the capture are restored once the pixels have been
		// read.
		photo_share_button.gameObject.SetActive(true);
		close_button.gameObject.SetActive(true);
		inspectMode_cameraLines.SetActive(true);
		
		// Holds for 0.6 s of real time, unaffected by Time.timeScale, checking once a frame, then
		// destroys the captured texture.
		float pauseEndTime = Time.realtimeSinceStartup + 0.6f;
		while (Time.realtimeSinceStartup < pauseEndTime)
		{
			yield return 0;
		}
		
		UnityEngine.Object.Destroy(tex);
	}
	
	/**************************************/	
	private void OnWatchReplay()
	{
		
		// Sharing needs replays to be enabled and the flag to be unset; otherwise the press
		// enables replays, saves that and shows the first-time message. For example, with replays
		// off the first press shares nothing and only turns replays on.
		if( GameManager.manager.replaysEnabled == true && watchReplayJustGotEnabled == false) {

			if( Everyplay.IsRecordingSupported() ){
				// Metadata is sent as one-based level numbers (index 0 is sent as "1") and as
				// player/target label pairs, such as a deaths value of "3/2", with the rating sent
				// as for example "2/3".
				Everyplay.SetMetadata("level", (GameManager.manager.gameLevelIndex + 1).ToString());
				Everyplay.SetMetadata("time", levelCompletedRatingTime_player_label.text + "/" + levelCompletedRatingTime_target_label.text);
				Everyplay.SetMetadata("deaths", levelCompletedRatingCrashes_player_label.text + "/" + levelCompletedRatingCrashes_target_label.text);
				Everyplay.SetMetadata("stars", levelCompletedRatingStarsCount_player_label.text + "/" + levelCompletedRatingStarsCount_target_label.text);
				Everyplay.SetMetadata("rating", rating.ToString() + "/3");
				
				// The recording is stopped before the sharing modal opens.
				Everyplay.StopRecording();
				Everyplay.ShowSharingModal();
			}
			
		} else {
			watchReplayJustGotEnabled = true;
			GameManager.manager.replaysEnabled = true;
			PlayerPrefs.SetInt("replaysEnabled", 1);
			PlayerPrefs.Save();
			
			watchReplay_first_time_message.SetActive(true);
		}
	}
	
	/*************** INSPECT MODE - PAN ***********/
	
	public void HideInspectModeTutorialPanAfter(float afterTime = 0)
	{
		// The pan hint can only be dismissed once it is fully visible, in a scene that has it.
		// This stops the fade-out from starting mid fade-in.
		if( inspectModeTutorialPan_UIWidget == null || inspectModeTutorialPan_UIWidget.alpha < 1.0f ) {
			return;
		}
		
		// The pan flag is set and saved before the fade-out, which lets
		// HideInspectModeTutorialZoomAfter proceed later.
		GameManager.manager.inspectModeTutorialPanHasPlayed = true;

		PlayerPrefs.SetInt("inspectModeTutorialPanHasPlayed", 1);
		PlayerPrefs.Save();

		// Fades the pan hint from 1 to 0 after afterTime seconds; its finish callback then starts
		// the zoom hint.
		inspectModeTutorialPan_tweenAlpha.from = 1;
		inspectModeTutorialPan_tweenAlpha.to = 0;
		inspectModeTutorialPan_tweenAlpha.delay = afterTime;
		inspectModeTutorialPan_tweenAlpha.ResetToBeginning();
		inspectModeTutorialPan_tweenAlpha.SetOnFinished( new EventDelegate.Callback(OnInspectModeTutorialPanAlphaTweenFinished) );
		inspectModeTutorialPan_tweenAlpha.PlayForward();
	}
	
	/**************************************/	
	
	private void OnInspectModeTutorialPanAlphaTweenFinished()
	{
		// The zoom hint fades in after a 1 s delay. Removing the hide callback keeps this
		// fade-in's finish from deactivating the tutorial root.
		inspectModeTutorialZoom_tweenAlpha.delay = 1;
		inspectModeTutorialZoom_tweenAlpha.from = 0;
		inspectModeTutorialZoom_tweenAlpha.to = 1;

		inspectModeTutorialZoom_tweenAlpha.RemoveOnFinished(  new EventDelegate(new EventDelegate.Callback(OnInspectModeTutorialZoomAlphaTweenFinished)) );

		inspectModeTutorialZoom_tweenAlpha.ResetToBeginning();
		inspectModeTutorialZoom_tweenAlpha.PlayForward();
	}
	
	/*************** INSPECT MODE - ZOOM ***********/
	
	public void HideInspectModeTutorialZoomAfter(float afterTime = 0)
	{
		// The zoom hint cannot be dismissed before the pan hint has been.
		if( GameManager.manager.inspectModeTutorialPanHasPlayed == false ) {
			return;
		}
		
		// As with the pan hint, the zoom hint can be dismissed only once it is fully visible and
		// present in the scene.
		if( inspectModeTutorialZoom_UIWidget == null || inspectModeTutorialZoom_UIWidget.alpha < 1.0f ) {
			return;
		}
		
		GameManager.manager.inspectModeTutorialZoomHasPlayed = true;
		// Save
		PlayerPrefs.SetInt("inspectModeTutorialZoomHasPlayed", 1);
		PlayerPrefs.Save();
		
		inspectModeTutorialZoom_tweenAlpha.from = 1;
		inspectModeTutorialZoom_tweenAlpha.to = 0;
		inspectModeTutorialZoom_tweenAlpha.delay = afterTime;
		inspectModeTutorialZoom_tweenAlpha.ResetToBeginning();
		// When this fade-out finishes, the tutorial root is deactivated and the hint sequence is
		// complete.
		inspectModeTutorialZoom_tweenAlpha.SetOnFinished( new EventDelegate.Callback(OnInspectModeTutorialZoomAlphaTweenFinished) );
		inspectModeTutorialZoom_tweenAlpha.PlayForward();
	}
	
	/**************************************/	
	
	private void OnInspectModeTutorialZoomAlphaTweenFinished()
	{
		// Hides the whole tutorial root once the zoom hint has faded out.
		inspectModeTutorial.SetActive(false);
	}
	
	/**************************************/	
	
	private void OnDimmerTweenFinished()
	{
		// Deactivates the dimmer once it is fully transparent.
		dimmer.SetActive(false);
	}
	
	
	/**************************************/	
	public void UpdateControls()
	{
		
		// VR has no mobile control groups, so nothing here changes.
		if( GameManager.manager.isVRVersion == true ) {
			return;
		}
		
		if( control_buttons != null ) {			
			// Each group is active only if it matches the control type on a mobile build; on
			// desktop all three are turned off.
			Utils.SetActiveRecursively(control_buttons, GameManager.manager.mobileControlType == (int)MobileControlType.BUTTONS && GameManager.manager.isMobileVersion);
			
			if( GameManager.manager.mobileControlType == (int)MobileControlType.BUTTONS && GameManager.manager.isMobileVersion ) {
				// These lookups come after the activation because FindWithTag sees only active
				// objects. The references are stored on the manager.
				GameManager.manager.inputKeyThrust_button = GameObject.FindWithTag("input_thrust").GetComponent<UIButton>();
				GameManager.manager.inputKeyLeft_button = GameObject.FindWithTag("input_left").GetComponent<UIButton>();
				GameManager.manager.inputKeyRight_button = GameObject.FindWithTag("input_right").GetComponent<UIButton>();
			}

			if( GameManager.manager.inInspectMode ) {
				// Control buttons stay hidden while inspect mode is open, even when they are the
				// chosen scheme.
				control_buttons.SetActive(false);
			}
		}
		/***************************/
		if( control_touch != null ) {

			Utils.SetActiveRecursively(control_touch, GameManager.manager.mobileControlType == (int)MobileControlType.TOUCH && GameManager.manager.isMobileVersion);
			
			if( GameManager.manager.mobileControlType == (int)MobileControlType.TOUCH && GameManager.manager.isMobileVersion ) {
				GameManager.manager.inputLeftScreen_button = GameObject.FindWithTag("input_touch_left_screen").GetComponent<UIButton>();
				GameManager.manager.inputRightScreen_button = GameObject.FindWithTag("input_touch_right_screen").GetComponent<UIButton>();
				GameManager.manager.steerIndicator = GameObject.FindWithTag("steer_indicator");
				GameManager.manager.steerIndicator_bar = GameManager.manager.steerIndicator.GetComponent<UIScrollBar>();
				GameManager.manager.steerIndicator_tweenAlpha = GameManager.manager.steerIndicator.GetComponent<TweenAlpha>();
				// The steer indicator is found while active and then hidden.
				GameManager.manager.steerIndicator.SetActive(false);
			}
		}
		
		/***************************/
		
		if( control_tilt != null ) {
			Utils.SetActiveRecursively(control_tilt, GameManager.manager.mobileControlType == (int)MobileControlType.TILT && GameManager.manager.isMobileVersion);
			
			if( GameManager.manager.mobileControlType == (int)MobileControlType.TILT && GameManager.manager.isMobileVersion ) {
				GameManager.manager.inputFullScreen_button = GameObject.FindWithTag("input_touch_full_screen").GetComponent<UIButton>();
			}
		}
		
	}
	
	/**************************************/
	// For Main Menu Video Background
	public void DisableControls()
	{
		if( control_buttons != null ) {
			// Hides all three groups without changing the stored control type.
			control_buttons.SetActive(false);
		}
		/***************************/
		if( control_touch != null ) {
			control_touch.SetActive(false);
		}
		
		/***************************/
		
		if( control_tilt != null ) {
			control_tilt.SetActive(false);
		}
	}

	/**************************************/	
	
	public void HideGUI()
	{
		// Turns off the HUD, the game buttons and, outside VR, the objective indicator.
		gui_hud.SetActive(false);
		gui_gameButtons.SetActive(false);
		if( GameManager.manager.isVRVersion == false ) {
			gui_indicator.IsEnabled = false;
		}
	}

	/**************************************/	

	public void ShowGUI()
	{
		// Reverses HideGUI.
		gui_hud.SetActive(true);
		gui_gameButtons.SetActive(true);
		if( GameManager.manager.isVRVersion == false ) {
			gui_indicator.IsEnabled = true;
		}
	}

	/**************************************/	

	private void UpdateLevelCompletedPanel()
	{
		// Stars are hidden here and revealed later by the repeating invoke.
		levelCompletedRating_1.SetActive(false);
		levelCompletedRating_2.SetActive(false);
		levelCompletedRating_3.SetActive(false);
		
		levelCompletedRatingStarsCount_player_label.text = GameManager.manager.stars.ToString();
		// Targets come from levelRatingList at gameLevelIndex, and the player's values come from
		// the manager.
		levelCompletedRatingStarsCount_target_label.text = GameManager.manager.levelRatingList[GameManager.manager.gameLevelIndex].stars.ToString();
		levelCompletedRatingTime_player_label.text = GameManager.manager.gameTimer.GetElapsedTimeAsString( "{0:00}:{1:00}" );
		levelCompletedRatingTime_target_label.text = GameManager.manager.levelRatingList[GameManager.manager.gameLevelIndex].time;
		levelCompletedRatingCrashes_player_label.text = GameManager.manager.crashes.ToString();
		levelCompletedRatingCrashes_target_label.text = GameManager.manager.levelRatingList[GameManager.manager.gameLevelIndex].deaths.ToString();
		
		// rating counts the met targets; a met row is renamed to the count so far, and an unmet
		// row's player label is greyed. For example, 5 stars against a target of 5 gives 1 and the
		// row is named "1"; 3 crashes against a target of 2 is greyed; a met time then gives 2 and
		// that row is named "2".
		rating = 0;
		if( GameManager.manager.stars >= GameManager.manager.levelRatingList[GameManager.manager.gameLevelIndex].stars) {
			rating++;
			levelCompletedRatingStarsCount.name = rating.ToString();
		} else {
			levelCompletedRatingStarsCount_player_label.color = new Color(0.88f, 0.88f, 0.88f);
		}
		
		if( GameManager.manager.crashes <= GameManager.manager.levelRatingList[GameManager.manager.gameLevelIndex].deaths) {
			rating++;
			levelCompletedRatingCrashes.name = rating.ToString();
		} else {
			levelCompletedRatingCrashes_player_label.color = new Color(0.88f, 0.88f, 0.88f);
		}
		
		// The elapsed time is floored to whole seconds before comparing with the converted target,
		// so a fractional overrun within the same second still earns the star.
		if( Mathf.Floor(GameManager.manager.gameTimer.GetElapsedTime()) <= Utils.FormattedTimeToSeconds(GameManager.manager.levelRatingList[GameManager.manager.gameLevelIndex].time)) {
			rating++;
			levelCompletedRatingTime.name = rating.ToString();
		} else {
			levelCompletedRatingTime_player_label.color = new Color(0.88f, 0.88f, 0.88f);
		}
		// The table, set to sort, orders its children by name and is then repositioned.
		levelCompletedRatings_table.sorted = true;
		levelCompletedRatings_table.Reposition();
		
		// Completing a level unlocks the next one before the save at the end of this method
		// persists it. The last level has no next one.
		if( GameManager.manager.gameLevelIndex + 1 < GameManager.manager.levelLockStates.Length && GameManager.manager.levelLockStates[GameManager.manager.gameLevelIndex + 1] == true ) {
			// Example: at index 4 with 10 lock states, level 5 is unlocked; at index 9 the test 10
			// < 10 fails and nothing changes.
			GameManager.manager.levelLockStates[GameManager.manager.gameLevelIndex + 1] = false;
		}
		
		if( GameManager.manager.gameLevelIndex < GameManager.manager.levelRatings.Length) {
			// Only a better rating is kept: a stored 2 stays 2 after a new run rated 1.
			if( GameManager.manager.levelRatings[GameManager.manager.gameLevelIndex] < rating ) {
				GameManager.manager.levelRatings[GameManager.manager.gameLevelIndex] = rating;
			}
		}
		
		// Analytics
		string eventName = "LevelCompleted";
		
		// The analytics event carries the zero-based level index, the rating, the three
		// player/target strings and the device model, GPU and CPU.
		Dictionary<string, object> resultData = new Dictionary<string, object>();
		resultData.Add("level",					GameManager.manager.gameLevelIndex);
		resultData.Add("rating",				rating);
		resultData.Add("stars",					levelCompletedRatingStarsCount_player_label.text + "/" + levelCompletedRatingStarsCount_target_label.text);
		resultData.Add("time",					levelCompletedRatingTime_player_label.text + "/" + levelCompletedRatingTime_target_label.text);
		resultData.Add("crashes",				levelCompletedRatingCrashes_player_label.text + "/" + levelCompletedRatingCrashes_target_label.text);
		
		resultData.Add("model",					SystemInfo.deviceModel);
		resultData.Add("gpu",					SystemInfo.graphicsDeviceName);
		resultData.Add("cpu",					SystemInfo.processorType);
		
		Analytics.CustomEvent(eventName, resultData);
		
		// SaveData runs after the unlock and rating updates so both are persisted, and only then
		// does the star reveal start.
		GameManager.manager.SaveData();
		
		ShowRating();
	}
	
	/**************************************/	
	
	void ShowRating()
	{
		// Resets the cursor and cancels any repeat still running, so two reveals never overlap;
		// the first call comes after 1 s and then every 0.7 s.
		nextRatingStar = 1;
		CancelInvoke("inv_showNextRatingStar");
		InvokeRepeating("inv_showNextRatingStar", 1, 0.7f);
	}

	/**************************************/	
	
	void inv_showNextRatingStar()
	{
		// Trace for rating 2: the first call shows star 1, the second shows star 2, and the third
		// finds cursor 3 equal to rating + 1 and stops.
		if( nextRatingStar <= rating ) {
			
			switch(nextRatingStar) {
				case 1:
					levelCompletedRating_1.SetActive(true);
					break;
				case 2:
					levelCompletedRating_2.SetActive(true);
					break;
				case 3:
					levelCompletedRating_3.SetActive(true);
					break;
			}
			
			nextRatingStar++;
		} else if( nextRatingStar == rating + 1) {
			CancelInvoke("inv_showNextRatingStar");
			
			if( GameManager.manager.isVRVersion == false ) {
				
				if( Everyplay.IsRecordingSupported() == true ) {
					Everyplay.StopRecording();
				}
			}
			
			// The manager is told the next level is ready only after every earned star is shown.
			GameManager.manager.isNextLevelReady = true;
		}
	}
	
	/**************************************/	
	
	public void LevelCompleted()
	{
		// The panel is activated before it is filled and the reveal is scheduled.
		level_completed_panel.SetActive(true);
		UpdateLevelCompletedPanel();
	}

	/**************************************/	
	
	public void Pause()
	{
		if( GameManager.manager.isVRVersion == true ) {
			// VR stats are refilled just before the VR panel is shown.
			UpdatePausedStats();
			pause_vr_panel.SetActive(true);
		} else {
			pause_panel.SetActive(true);
		}
	}
	
	/**************************************/	
	
	public void Unpause()
	{
		if( GameManager.manager.isVRVersion == true ) {
			pause_vr_panel.SetActive(false);
		} else {
			pause_panel.SetActive(false);
		}
	}
	
	/**************************************/	
	
	private void UpdatePausedStats()
	{
		// Same sources as the completed panel, read at the moment of pausing.
		pausedStatsStarsCount_player_label.text = GameManager.manager.stars.ToString();
		pausedStatsStarsCount_target_label.text = GameManager.manager.levelRatingList[GameManager.manager.gameLevelIndex].stars.ToString();
		pausedStatsTime_player_label.text = GameManager.manager.gameTimer.GetElapsedTimeAsString( "{0:00}:{1:00}" );
		pausedStatsTime_target_label.text = GameManager.manager.levelRatingList[GameManager.manager.gameLevelIndex].time;
		pausedStatsCrashes_player_label.text = GameManager.manager.crashes.ToString();
		pausedStatsCrashes_target_label.text = GameManager.manager.levelRatingList[GameManager.manager.gameLevelIndex].deaths.ToString();
		
		// Each pause counts the targets met so far, as the completed panel does, and a target met
		// since an earlier pause loses its grey.
		int pausedRating = 0;
		if( GameManager.manager.stars >= GameManager.manager.levelRatingList[GameManager.manager.gameLevelIndex].stars) {
			pausedStatsStarsCount.name = (++pausedRating).ToString();
			pausedStatsStarsCount_player_label.color = Color.white;
		} else {
			pausedStatsStarsCount_player_label.color = new Color(0.88f, 0.88f, 0.88f);
		}
		
		if( GameManager.manager.crashes <= GameManager.manager.levelRatingList[GameManager.manager.gameLevelIndex].deaths) {
			pausedStatsCrashes.name = (++pausedRating).ToString();
		} else {
			pausedStatsCrashes_player_label.color = new Color(0.88f, 0.88f, 0.88f);
		}
		
		if( Mathf.Floor(GameManager.manager.gameTimer.GetElapsedTime()) <= Utils.FormattedTimeToSeconds(GameManager.manager.levelRatingList[GameManager.manager.gameLevelIndex].time)) {
			pausedStatsTime.name = (++pausedRating).ToString();
		} else {
			pausedStatsTime_player_label.color = new Color(0.88f, 0.88f, 0.88f);
		}
		pausedStats_table.sorted = true;
		pausedStats_table.Reposition();
	}
	
	
	
	/**************************************/	
	
	private void ResetDimmer(bool ignoreTimeScale = false)
	{
		if( dimmer_tween != null ) {
			// Fades the dimmer from opaque to transparent over 0.6 s and deactivates it when done;
			// the dimmer is switched on so the fade is visible.
			dimmer_tween.SetOnFinished( new EventDelegate.Callback(OnDimmerTweenFinished));
			dimmer_tween.from = 1;
			dimmer_tween.to = 0;
			dimmer_tween.duration = 0.6f;
			dimmer_tween.delay = 0.0f;
			dimmer_tween.ResetToBeginning();
			dimmer_tween.PlayForward();
			dimmer_tween.ignoreTimeScale = ignoreTimeScale;
			
			dimmer.SetActive(true);
		}
	}
	
	
	/**************************************/	

	public void HidePlayButton()
	{
		// Hides the play button without starting the level.
		btn_play.SetActive(false);
	}
	
	/**************************************/	

	public void ResetGUI()
	{		
		// Resets the hearts without animation, plays a real-time dimmer fade and leaves inspect
		// mode hidden.
		UpdateHearts(false);

		ResetDimmer(true);
		inspect_mode.SetActive(false);
	}

	
	
	/**************************************/	

	public void OnPlayPressed()
	{
		// The click sound plays only outside VR, where play comes from a button press rather than
		// from Start.
		if( GameManager.manager.isVRVersion == false ) {
			AudioController.Play("click");
		}
		
		btn_play.SetActive(false);
		GameManager.manager.InitStartLevel(true);
	}

	/**************************************/	

	public void UpdateHearts(bool animate = false)
	{

	}
}
