/*
 * Runs the intro landing pad and its menu buttons. Awake hides every button and, on a repeat
 * visit, places the intro lander and camera at fixed positions with the lander's movement AI off.
 * The first collision reveals launch, replays, tutorial and settings in staggered Invokes, but
 * only if the tutorial has played, and it subscribes to VR clicks. Click handlers play a sound,
 * shrink buttons by reversing their TweenScale, and either navigate through GameManager.manager or
 * start the tutorial. The click flags are shared with the on...AnimationFinshed methods, which
 * deactivate a button only after its flag is set.
 */
using UnityEngine;

public class IntroPlatform : MonoBehaviour 
{	
	// when intro has finished show the rest
	public GameObject lander_intro;
	public GameObject lander;
	
	/// <summary>
	/// When the tutorial starts, this camera's SmoothFollow is retargeted to lander.
	/// </summary>
	public GameObject theCamera;
	public GameObject donateButton;
	
	/// <summary>
	/// Subscribed in OnCollisionEnter, and unsubscribed after the first handled click or in
	/// OnDisable.
	/// </summary>
	[SerializeField] private VRStandardAssets.Utils.VRInput m_VRInput;
	
	// button references for activating them one by one
	private GameObject 	launchButton;
	private GameObject 	settingsButton;
	private GameObject 	continueButton;
	private GameObject 	tutorialButton;
	private GameObject 	watchReplaysButton;
	private GameObject 	skipButton;
	
	// button tween references
	private TweenScale 	launchButton_tween;
	private TweenScale 	settingsButton_tween;
	private TweenScale 	continueButton_tween;
	private TweenScale 	tutorialButton_tween;
	private TweenScale 	watchReplaysButton_tween;
	private TweenScale 	skipButton_tween;
	
	
	/// <summary>
	/// launchClicked and tutorialClicked are one-shot guards that are never reset. continueClicked
	/// is reset when the continue button's shrink finishes, so that button can be pressed again.
	/// </summary>
	private bool launchClicked;
	private bool continueClicked;
	/// <summary>
	/// Counts continue presses: 0 leads to the tilt tutorial, 1 to the buttons tutorial, and 2 or
	/// more to the control selection.
	/// </summary>
	private int  continueTouchClicked;
	private bool tutorialClicked;
	private bool hasUIInitialised;
	// Use this for initialization
	
	void Awake()
	{
		// not loaded in game manager
		if( GameManager.manager == null )
			return;
		
		// buttons
		launchButton 		= GameObject.FindWithTag( "btn_launch" );
		launchButton_tween 	= launchButton.GetComponent<TweenScale>();
		launchButton.SetActive( false );
		settingsButton 		= GameObject.FindWithTag( "btn_settings" );
		settingsButton_tween = settingsButton.GetComponent<TweenScale>();
		settingsButton.SetActive( false );
		continueButton 		= GameObject.FindWithTag( "tutorial_continue_btn" );
		continueButton_tween = continueButton.GetComponent<TweenScale>();
		continueButton.SetActive( false );
		tutorialButton 		= GameObject.FindWithTag( "btn_tutorial" );
		tutorialButton_tween = tutorialButton.GetComponent<TweenScale>();
		tutorialButton.SetActive( false );
		watchReplaysButton 				= GameObject.FindWithTag( "btn_watchReplays" );
		watchReplaysButton_tween 		= watchReplaysButton.GetComponent<TweenScale>();
		watchReplaysButton.SetActive( false );
		skipButton 			= GameObject.FindWithTag( "tutorial_skip_button" );
		skipButton_tween 	= skipButton.GetComponent<TweenScale>();
		skipButton.SetActive( false );
		
		// The donate button is hidden once a donation is recorded.
		if( GameManager.manager.demo_hasDonated == true )
		{
			donateButton.SetActive( false );
		}
		
		if( GameManager.manager.hasIntroShowed == true )
		{
			// Repeat visit: the intro lander's movement AI is disabled, and the lander and camera
			// are moved straight to fixed positions.
			lander_intro.GetComponent<SpaceshipMoveAI>().enabled = false;
			lander_intro.transform.position = new Vector3( 6.781095f, -12.92333f, 0 );
			theCamera.transform.position = new Vector3( 6.781075f, -15.06651f, -15.68425f );			
		}
	}
	
	private void OnEnable()
	{
	}

	private void OnDisable()
	{
		m_VRInput.OnClick -= HandleVRClick;
	}

	private void HandleVRClick()
	{
		// Clicks are ignored until the scene transition manager reports ready. The handler
		// unsubscribes before launching, so later clicks can't launch again.
		if( Singleton<SceneTransitionManager>.Instance.IsReady == false )
			return;

		m_VRInput.OnClick -= HandleVRClick;
		launch();
	}

	public void onLaunchButtonAnimationFinshed()
	{
		if( launchClicked == true )
		{
			launchButton.SetActive( false );
		}
	}
	public void onSettingsButtonAnimationFinshed()
	{
		if( launchClicked == true )
		{
			settingsButton.SetActive( false );
		}
	}
	public void onContinueButtonAnimationFinshed()
	{
		if( continueClicked == true )
		{
			// The flag is cleared here so the next onContinue press is accepted.
			continueClicked = false;
			continueButton.SetActive( false );
		}
	}
	public void onTutorialButtonAnimationFinshed()
	{
		if( tutorialClicked == true )
		{
			tutorialButton.SetActive( false );
		}
	}
	public void onWatchReplaysButtonAnimationFinshed()
	{
		// The replays button is removed after either a launch or a tutorial click.
		if( launchClicked == true || tutorialClicked == true )
		{
			watchReplaysButton.SetActive( false );
		}
	}
	private void showSettingsButton()
	{
		settingsButton.SetActive( true );
	}
	private void showTutorialButton()
	{
		tutorialButton.SetActive( true );
	}
	private void showLaunchButton()
	{
		launchButton.SetActive( true );
	}
	private void showWatchReplaysButton()
	{
		watchReplaysButton.SetActive( true );
	}
	public void ShowSkipButtonAfter( float afterTime = 0 )
	{
		// Ignored if the skip button is already showing.
		if( skipButton.activeSelf == true )
			return;
		
		Invoke( "inv_showSkipButton", afterTime );
	}
	private void inv_showSkipButton()
	{
		skipButton.SetActive( true );
	}
	private void OnCollisionEnter( Collision col )
	{
		// Only the first collision does anything.
		if( hasUIInitialised == true )
			return;	
		
		hasUIInitialised = true;
		
		// Buttons appear one by one at 0.2, 0.5, 0.7 and 0.9 seconds. The replays button is
		// skipped when Everyplay isn't supported.
		if( GameManager.manager.tutorialHasPlayed == true )
		{
			Invoke( "showLaunchButton", 0.2f );
			
			if( Everyplay.IsSupported() == true )
			{
				Invoke( "showWatchReplaysButton", 0.5f );
			}
			
			Invoke( "showTutorialButton", 0.7f );
			Invoke( "showSettingsButton", 0.9f );
		}
		// Marks the intro as shown, so the next Awake here and in IntroGUI takes the repeat-visit
		// path.
		GameManager.manager.hasIntroShowed = true;
		
		m_VRInput.OnClick += HandleVRClick;
	}
	
	private void OnCollisionStay( Collision col )
	{
	}
	
	public void launch()
	{		
		// The VR path has no launchClicked guard. It goes to level select when the full-version
		// notice is flagged, to level 5 when levelLockStates[1] is true, and to level select
		// otherwise.
		if( GameManager.manager.isVRVersion == true )
		{
			AudioController.Play( "click" );

			if( GameManager.manager.showNotificationForFullVersion )
			{
				GameManager.manager.GotoLevelSelect( 0.6f );
			}
			else if( GameManager.manager.levelLockStates[1] )
			{
				GameManager.manager.GotoLevel( 5, 0.6f );
			}
			else
			{
				GameManager.manager.GotoLevelSelect( 0.6f );
			}
		}
		else
		{
			if( launchClicked == true )
				return;
			
			launchClicked = true;
			
			AudioController.Play( "click" );
			
			launchButton_tween.duration = 0.4f;
			launchButton_tween.PlayReverse();
			
			// A desktop build, or one where the tutorial has already played, goes straight to
			// level select. Otherwise the settings and replays buttons shrink after delays of 0.2
			// and 0.1 seconds, and the tutorial starts.
			if( GameManager.manager.tutorialHasPlayed == true || GameManager.manager.isMobileVersion == false )
			{			
				settingsButton_tween.RemoveOnFinished( new EventDelegate( onSettingsButtonAnimationFinshed ) );
				GameManager.manager.GotoLevelSelect( 0.6f );		
			}
			else
			{
				settingsButton_tween.delay = 0.2f;
				settingsButton_tween.duration = 0.4f;
				settingsButton_tween.PlayReverse();
				
				watchReplaysButton_tween.delay = 0.1f;
				watchReplaysButton_tween.duration = 0.4f;
				watchReplaysButton_tween.PlayReverse();		
						
				StartTutorial();
			}
		}
	}
	
	public void gotoSettings()
	{
		AudioController.Play( "click" );

		GameManager.manager.GotoSettings( 0 );
	}
	
	public void onContinue()
	{
		if( continueClicked == true )
			return;
			
		continueClicked = true;
		AudioController.Play( "click" );
		continueButton_tween.delay = 0.2f;
		continueButton_tween.duration = 0.4f;
		continueButton_tween.PlayReverse();
		
		// Steps the tutorial along. For example, the first press shows tilt after 0.9 seconds, the
		// second shows buttons, and the third or any later press shows the control selection after
		// 0.2 seconds.
		if( continueTouchClicked >= 2 )
		{			
			GameManager.manager.ShowControlSelection( 0.2f );
			continueTouchClicked++;
		}
		else if( continueTouchClicked == 0 )
		{
			GameManager.manager.ShowTiltTutorial( 0.9f );
			continueTouchClicked++;
		}
		else if( continueTouchClicked == 1 )
		{
			GameManager.manager.ShowButtonsTutorial( 0.9f );
			continueTouchClicked++;
		}
	}
	
	public void onTutorial()
	{
		if( tutorialClicked == true )
			return;
			
		tutorialClicked = true;
		AudioController.Play( "click" );
		// The buttons shrink in a cascade: tutorial at 0, replays and settings at 0.2, and launch
		// at 0.4 seconds.
		tutorialButton_tween.delay = 0.0f;
		tutorialButton_tween.duration = 0.4f;
		tutorialButton_tween.PlayReverse();

		watchReplaysButton_tween.delay = 0.2f;
		watchReplaysButton_tween.duration = 0.4f;
		watchReplaysButton_tween.PlayReverse();

		settingsButton_tween.delay = 0.2f;
		settingsButton_tween.duration = 0.4f;
		settingsButton_tween.PlayReverse();

		launchButton_tween.delay = 0.4f;
		launchButton_tween.duration = 0.4f;
		launchButton_tween.PlayReverse();
		
		StartTutorial();
	}
	
	private void StartTutorial( float afterTime = 0 )
	{
		Invoke( "inv_StartTutorial", afterTime );
	}
	private void inv_StartTutorial()
	{
		// The skip button appears 2 seconds later, and only when the tutorial has played before.
		if( GameManager.manager.tutorialHasPlayed == true )
		{
			ShowSkipButtonAfter( 2 );
		}
		
		theCamera.GetComponent<SmoothFollow>().target = lander.transform;			
		
		// Clears the three inspect-mode tutorial flags before the control selection appears after
		// one second.
		GameManager.manager.inspectModeTutorialHasPlayed = false;
		GameManager.manager.inspectModeTutorialPanHasPlayed = false;
		GameManager.manager.inspectModeTutorialZoomHasPlayed = false;
		GameManager.manager.ShowControlSelection( 1 );	
	}
	
	public void onControlSelected()
	{
		// Swaps the intro lander for the playable lander once a control has been chosen.
		lander_intro.SetActive( false );
		lander.SetActive( true );
	}
	
	public void onWatchReplays()
	{
		AudioController.Play( "click" );

		if( Everyplay.IsSupported() == true )
		{
			Everyplay.Show();
		}
	}
	
	public void onSkipTutorial()
	{
		AudioController.Play( "click" );

		skipButton_tween.delay = 0.0f;
		skipButton_tween.duration = 0.4f;
		skipButton_tween.PlayReverse();
		
		// Restores the saved control type, or 1 if none has been saved, before going to level
		// select.
		GameManager.manager.mobileControlType = PlayerPrefs.GetInt( "mobileControlType", 1 );
		
		GameManager.manager.GotoLevelSelect( 0.6f );		
	}
}
