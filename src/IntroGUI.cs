/*
 * Runs the intro scene's tutorial overlay: the control-selection panel, the touch, tilt and
 * buttons tutorials, and their continue messages. Awake finds every UI object by tag, hides it,
 * and sets time scale to zero until Start sets it back. Each public Show or Hide call first checks
 * whether the object is already active or a one-shot flag is set. It then schedules a private inv_
 * method with Invoke, so the afterTime delay applies. Hiding fades a TweenAlpha from 1 to 0, and
 * the tween's finish callback deactivates the object. Choosing a control updates
 * GameManager.manager.mobileControlType, enables the matching inputs through UpdateControls, saves
 * the choice to PlayerPrefs and notifies IntroPlatform.
 */
using UnityEngine;

public class IntroGUI : MonoBehaviour 
{
	/// <summary>
	/// Roots of the three on-screen control sets, found by tag in Awake. Any of them may be null,
	/// and UpdateControls checks each one before using it.
	/// </summary>
	private GameObject control_tilt;
	private GameObject control_buttons;
	private GameObject control_touch;

	private SmoothFollow 	cameraFollow;
	
	private TweenAlpha			dimmer_tweenAlpha;
	private UISprite			dimmer_UISprite;
	/// <summary>
	/// Receives onControlSelected from each of the three control-selection handlers at the end of
	/// this class.
	/// </summary>
	public IntroPlatform 		introPlatform;
	/// <summary>
	/// Outside the VR version, each tutorial hide enables this indicator and runs its scale
	/// animation for 20 seconds.
	/// </summary>
	public ObjectiveIndicator 	landingPlatfromIndicator;
	/// Tutorial gameobject references
	[System.NonSerialized] public GameObject tutorialTouch;
	/// <summary>
	/// Public but not serialized, so these are filled by tag lookup in Awake rather than set in the
	/// Inspector. All of them start inactive, and each Show method checks activeSelf against that
	/// starting state.
	/// </summary>
	[System.NonSerialized] public GameObject tutorialTilt;
	[System.NonSerialized] public GameObject tutorialButtons;
	[System.NonSerialized] public GameObject tutorialControlSelection;	
	/// <summary>
	/// Enabled when the matching control is selected in onTiltControlSelected or
	/// onSlideControlSelected.
	/// </summary>
	private TweenColor	tutorialTouch_tweenColour;
	private TweenColor	tutorialTilt_tweenColour;

	/// <summary>
	/// Container fades used when hiding. Each is forced to go from 1 to 0, and its finish callback
	/// deactivates the tutorial.
	/// </summary>
	private TweenAlpha	tutorialControlSelection_tweenAlpha;
	private TweenAlpha	tutorialTouchContainer_tweenAlpha;
	private TweenAlpha	tutorialTiltContainer_tweenAlpha;
	private TweenAlpha	tutorialButtonsContainer_tweenAlpha;


	private GameObject 	tutorialTouchMessage;
	private TweenAlpha	tutorialTouchMessage_tweenAlpha;
	private GameObject 	tutorialTiltMessage;
	private TweenAlpha	tutorialTiltMessage_tweenAlpha;
	private GameObject 	tutorialButtonsMessage;
	private TweenAlpha	tutorialButtonsMessage_tweenAlpha;

	/// <summary>
	/// One-shot guards. Once a hide is scheduled, later calls are ignored even while the object is
	/// still visible during the delay or the fade. Nothing in this class resets them.
	/// </summary>
	private bool hasTouchHideTutorialBeenTriggered;
	private bool hasTiltHideTutorialBeenTriggered;
	private bool hasButtonsHideTutorialBeenTriggered;
	
	private bool hasControlSelectionHideBeenTriggered;
	
	/// <summary>
	/// The HasBeenTriggered flag lets each message show at most once. The in flag is true only
	/// between the message appearing and its hide starting, so a hide issued earlier only cancels
	/// the pending Invoke.
	/// </summary>
	private bool touchMessageHasBeenTriggered;
	private bool inTouchMessage;
	
	private bool tiltMessageHasBeenTriggered;
	private bool inTiltMessage;

	private bool buttonsMessageHasBeenTriggered;
	private bool inButtonsMessage;
	
	// Use this for initialization
	void Awake () 
	{
		// Without a GameManager, the method returns before any lookup, and every reference stays
		// unset.
		if( GameManager.manager == null )
		{
			return;
		}
		
		// Scaled time stays at zero from here until Start runs and sets it back to 1.
		Time.timeScale = 0;
		
		// find dimmer
		dimmer_UISprite = GameObject.FindWithTag( "dimmer" ).GetComponent<UISprite>();
		dimmer_tweenAlpha = GameObject.FindWithTag( "dimmer" ).GetComponent<TweenAlpha>();
		// if the dimmer is already in position then dont animate it
		if( GameManager.manager.hasIntroShowed == true )
		{
			// On a repeat visit, the dimmer jumps straight to black at alpha 0.5 and its tween
			// starts with no delay.
			dimmer_UISprite.color = new Color( 0, 0, 0, 0.5f );
			dimmer_tweenAlpha.delay = 0;
		}
		
		if( GameManager.manager.isVRVersion == true )
		{
			// In the VR version, the dimmer is turned off entirely.
			dimmer_UISprite.gameObject.SetActive( false );
		}
		
		control_touch 	= GameObject.FindWithTag("control_touch");
		control_buttons = GameObject.FindWithTag("control_buttons");
		control_tilt 	= GameObject.FindWithTag("control_tilt");
		
		// Applies whatever control type GameManager already holds. The buttons root is then forced
		// off, so button controls reappear only when UpdateControls runs again with BUTTONS
		// selected.
		UpdateControls();
		
		if( control_buttons != null )
			control_buttons.SetActive( false );
		
		/// Tutorial
		tutorialTouch 				= GameObject.FindWithTag( "tutorial_touch" );
		tutorialTilt 				= GameObject.FindWithTag( "tutorial_tilt" );
		tutorialButtons 			= GameObject.FindWithTag( "tutorial_buttons" );
		tutorialControlSelection	= GameObject.FindWithTag("tutorial_control_selection" );
		
		tutorialTouchContainer_tweenAlpha 				= GameObject.FindWithTag("tutorial_touch_container").GetComponent<TweenAlpha>();
		tutorialTiltContainer_tweenAlpha 				= GameObject.FindWithTag("tutorial_tilt_container").GetComponent<TweenAlpha>();
		tutorialButtonsContainer_tweenAlpha 			= GameObject.FindWithTag("tutorial_buttons_container").GetComponent<TweenAlpha>();
		tutorialControlSelection_tweenAlpha 			= GameObject.FindWithTag("tutorial_control_selection_container").GetComponent<TweenAlpha>();
		
		tutorialTouch_tweenColour 						= GameObject.FindWithTag("tutorial_thumb_left").GetComponent<TweenColor>();
		tutorialTilt_tweenColour 						= GameObject.FindWithTag("tutorial_device_tilt").GetComponent<TweenColor>();
		
		// Stays hidden until ShowControlSelection activates it.
		tutorialControlSelection.SetActive( false );
		
		// touch message
		tutorialTouchMessage 			= GameObject.FindWithTag("tutorial_touch_continue_message");
		tutorialTouchMessage_tweenAlpha	= tutorialTouchMessage.GetComponent<TweenAlpha>();
		// Alpha is zeroed before the object is deactivated, so the message starts invisible when
		// it is later activated. The same pattern is repeated for the tilt and buttons messages
		// below.
		tutorialTouchMessage.GetComponent<UIWidget>().alpha = 0;
		tutorialTouchMessage.SetActive( false );
		touchMessageHasBeenTriggered = false;
		inTouchMessage = false;
		// tilt message
		tutorialTiltMessage				= GameObject.FindWithTag("tutorial_tilt_continue_message");
		tutorialTiltMessage_tweenAlpha	= tutorialTiltMessage.GetComponent<TweenAlpha>();	
		tutorialTiltMessage.GetComponent<UIWidget>().alpha = 0;
		tutorialTiltMessage.SetActive( false );
		tiltMessageHasBeenTriggered = false;
		inTiltMessage = false;
		// buttons message
		tutorialButtonsMessage 				= GameObject.FindWithTag("tutorial_buttons_continue_message");
		tutorialButtonsMessage_tweenAlpha	= tutorialButtonsMessage.GetComponent<TweenAlpha>();		
		tutorialButtonsMessage_tweenAlpha.GetComponent<UIWidget>().alpha = 0;
		tutorialButtonsMessage.SetActive( false );
		buttonsMessageHasBeenTriggered = false;
		inButtonsMessage = false;
		
		// These must be inactive here, because each Show method returns early if its tutorial is
		// already active.
		tutorialTouch.SetActive( false );
		tutorialTilt.SetActive( false );
		tutorialButtons.SetActive( false );
	}
	
	// Use this for initialization
	private void Start ()
	{
		Time.timeScale = 1;
	}
	
	// Update is called once per frame
	private void Update () 
	{
	}
	
	#region Tutorial Show Functions
	/// <summary>
	/// Does nothing if the panel is already visible. Otherwise it activates the panel after
	/// afterTime seconds.
	/// </summary>
	public void ShowControlSelection( float afterTime = 0 )
	{
		if( tutorialControlSelection.activeSelf == true )
			return;
		
		Invoke( "inv_showControlSelection", afterTime );
	}
	private void inv_showControlSelection()
	{
		tutorialControlSelection.SetActive( true );
	}
	public void ShowButtonsTutorial( float afterTime = 0 )
	{
		if( tutorialButtons.activeSelf == true )
			return;
		
		// Fades out the tilt continue message, or cancels it if it is still pending, before the
		// buttons tutorial is scheduled.
		HideTiltMessageTutorial();
		
		Invoke( "inv_showButtonsTutorial", afterTime );
	}
	private void inv_showButtonsTutorial()
	{
		// The control type switches only when the delayed call fires, not when ShowButtonsTutorial
		// is called. This is why onButtonsControlSelected sets it again itself.
		GameManager.manager.mobileControlType = (int)MobileControlType.BUTTONS;	// show all buttons
		UpdateControls();
		
		// show tutorial when choosing buttons controls
		tutorialButtons.SetActive( true );
		// set to true - played once, dont show again in future
		GameManager.manager.tutorialHasPlayed = true;
		// Stores the flag as an int through Utils.BoolToInt, and Save writes it out right away.
		PlayerPrefs.SetInt( "tutorialHasPlayed", Utils.BoolToInt( GameManager.manager.tutorialHasPlayed ) );
		PlayerPrefs.Save();
	}
	
	public void ShowTiltTutorial( float afterTime = 0 )
	{
		if( tutorialTilt.activeSelf == true )
			return;
		
		// Unlike the buttons path, the control type and visible inputs change immediately. The
		// tutorial, and with it tutorialHasPlayed, is scheduled only on mobile builds.
		GameManager.manager.mobileControlType = (int)MobileControlType.TILT;
		UpdateControls();
		
		if( GameManager.manager.isMobileVersion )
		{	
			Invoke( "inv_showTiltTutorial", afterTime );
		}
	}
	private void inv_showTiltTutorial()
	{
		tutorialTilt.SetActive( true );	
		// set to true - played once, dont show again in future
		GameManager.manager.tutorialHasPlayed = true;
		PlayerPrefs.SetInt( "tutorialHasPlayed", Utils.BoolToInt( GameManager.manager.tutorialHasPlayed ) );
		PlayerPrefs.Save();
	}
	
	public void ShowTouchTutorial( float afterTime = 0 )
	{
		if( tutorialTouch.activeSelf == true )
			return;
		
		// Same as ShowTiltTutorial, but for touch: the type switches now, and the tutorial is
		// shown only on mobile.
		GameManager.manager.mobileControlType = (int)MobileControlType.TOUCH;
		UpdateControls();
		
		if( GameManager.manager.isMobileVersion )
		{
			Invoke( "inv_showTouchTutorial", afterTime );
		}
	}
	private void inv_showTouchTutorial()
	{
		tutorialTouch.SetActive( true );
		// set to true - played once, dont show again in future
		GameManager.manager.tutorialHasPlayed = true;
		PlayerPrefs.SetInt( "tutorialHasPlayed", Utils.BoolToInt( GameManager.manager.tutorialHasPlayed ) );
		PlayerPrefs.Save();
	}
	
	public void ShowTouchMessageTutorial( float afterTime = 0 )
	{
		// The flag is set before the delay, so repeated calls while the Invoke is pending are
		// dropped.
		if( touchMessageHasBeenTriggered == true )
			return;
		
		touchMessageHasBeenTriggered = true;
		Invoke( "inv_showTouchMessageTutorial", afterTime );
	}
	private void inv_showTouchMessageTutorial()
	{
		tutorialTouchMessage.SetActive( true );
		inTouchMessage = true;
	}
	
	public void ShowTiltMessageTutorial( float afterTime = 0 )
	{
		if( tiltMessageHasBeenTriggered == true )
			return;
		
		tiltMessageHasBeenTriggered = true;
		Invoke( "inv_showTiltMessageTutorial", afterTime );
	}
	private void inv_showTiltMessageTutorial()
	{
		tutorialTiltMessage.SetActive( true );
		// Alpha is zeroed and the tween rewound before playing, so the message always fades in
		// from invisible.
		tutorialTiltMessage.GetComponent<UIWidget>().alpha = 0;
		tutorialTiltMessage_tweenAlpha.ResetToBeginning();
		tutorialTiltMessage_tweenAlpha.PlayForward();
		inTiltMessage = true;
	}
	
	public void ShowButtonsMessageTutorial( float afterTime = 0 )
	{
		if( buttonsMessageHasBeenTriggered == true )
			return;
		
		buttonsMessageHasBeenTriggered = true;
		Invoke( "inv_showButtonsMessageTutorial", afterTime );
	}
	private void inv_showButtonsMessageTutorial()
	{
		tutorialButtonsMessage.SetActive( true );
		tutorialButtonsMessage.GetComponent<UIWidget>().alpha = 0;
		tutorialButtonsMessage_tweenAlpha.ResetToBeginning();
		tutorialButtonsMessage_tweenAlpha.PlayForward();
		inButtonsMessage = true;
	}
	#endregion

	#region Tutorial Hide Functions
	
	public void HideTouchTutorial( float afterTime = 0 )
	{
		// Ignored if the tutorial isn't showing or a hide is already scheduled.
		if( tutorialTouch.activeSelf == false || hasTouchHideTutorialBeenTriggered == true )
			return;
		
		hasTouchHideTutorialBeenTriggered = true;
		Invoke( "inv_hideTouchTutorial", afterTime );
	}
	
	private void inv_hideTouchTutorial()
	{
		// activate on finished for alpha tween
		tutorialTouchContainer_tweenAlpha.SetOnFinished( OnTutorialTouchMessageAlphaTweenFinished );
		// alpha tween
		tutorialTouchContainer_tweenAlpha.from = 1;
		// from and to are overwritten so the fade always runs 1 to 0. ResetToBeginning makes it
		// restart even if the tween ran before.
		tutorialTouchContainer_tweenAlpha.to = 0;
		tutorialTouchContainer_tweenAlpha.ResetToBeginning();
		tutorialTouchContainer_tweenAlpha.PlayForward();
		
		if( GameManager.manager.isVRVersion == false )
		{
			// indicator
			landingPlatfromIndicator.IsEnabled = true;
			landingPlatfromIndicator.StartScaleAnimation();
			// The pending stop is cancelled before a new one is scheduled. If another hide started
			// the animation earlier, the 20-second window restarts instead of ending early.
			CancelInvoke( "inv_StopScaleAnimation" );
			Invoke( "inv_StopScaleAnimation", 20 );
		}
	}
	private void HideTouchMessageTutorial()
	{
		// Cancelling first means a message that is still waiting on its delay never appears. If it
		// isn't showing yet, nothing else happens.
		CancelInvoke( "inv_showTouchMessageTutorial" );
		
		if( inTouchMessage == false )
			return;
		
		// activate on finished for alpha tween
		tutorialTouchMessage_tweenAlpha.SetOnFinished( OnTutorialTouchMessageAlphaTweenFinished );
		// alpha tween
		tutorialTouchMessage_tweenAlpha.from = 1;
		tutorialTouchMessage_tweenAlpha.to = 0;
		tutorialTouchMessage_tweenAlpha.ResetToBeginning();
		tutorialTouchMessage_tweenAlpha.PlayForward();
		inTouchMessage = false;
	}
	private void OnTutorialTouchMessageAlphaTweenFinished()
	{
		tutorialTouch.SetActive( false );
	}
	
	/// <summary>
	/// Public so that ShowButtonsTutorial can call it. It cancels a pending show, then fades the
	/// message over 0.3 seconds. The finish callback deactivates the whole tilt tutorial, not just
	/// the message.
	/// </summary>
	public void HideTiltMessageTutorial()
	{
		CancelInvoke( "inv_showTiltMessageTutorial" );
		
		if( inTiltMessage == false )
			return;
		
		// activate on finished for alpha tween
		tutorialTiltMessage_tweenAlpha.SetOnFinished( OnTutorialTiltMessageAlphaTweenFinished );
		// alpha tween
		tutorialTiltMessage_tweenAlpha.duration = 0.3f;
		tutorialTiltMessage_tweenAlpha.from = 1;
		tutorialTiltMessage_tweenAlpha.to = 0;
		tutorialTiltMessage_tweenAlpha.ResetToBeginning();
		tutorialTiltMessage_tweenAlpha.PlayForward();
		inTiltMessage = false;
	}
	private void OnTutorialTiltMessageAlphaTweenFinished()
	{
		tutorialTilt.SetActive( false );
	}
	
	private void inv_StopScaleAnimation()
	{
		landingPlatfromIndicator.StopScaleAnimation();
	}
	
	public void HideTiltTutorial( float afterTime = 0 )
	{
		// Same guard as HideTouchTutorial: ignored if the tilt tutorial isn't showing or a hide is
		// already pending.
		if( tutorialTilt.activeSelf == false || hasTiltHideTutorialBeenTriggered == true )
			return;
		
		hasTiltHideTutorialBeenTriggered = true;
		Invoke( "inv_hideTiltTutorial", afterTime );
	}
	
	private void inv_hideTiltTutorial()
	{
		// activate on finished for alpha tween
		tutorialTiltContainer_tweenAlpha.SetOnFinished( OnTutorialTiltMessageAlphaTweenFinished );
		// alpha tween
		tutorialTiltContainer_tweenAlpha.from = 1;
		tutorialTiltContainer_tweenAlpha.to = 0;
		tutorialTiltContainer_tweenAlpha.ResetToBeginning();
		tutorialTiltContainer_tweenAlpha.PlayForward();
		
		if( GameManager.manager.isVRVersion == false )
		{
			// indicator
			landingPlatfromIndicator.IsEnabled = true;
			landingPlatfromIndicator.StartScaleAnimation();
			CancelInvoke( "inv_StopScaleAnimation" );
			Invoke( "inv_StopScaleAnimation", 20 );
		}
	}

	public void HideButtonsTutorial( float afterTime = 0 )
	{
		// Same guard as the other hides: ignored if the buttons tutorial isn't showing or a hide
		// is already pending.
		if( tutorialButtons.activeSelf == false || hasButtonsHideTutorialBeenTriggered == true )
			return;
		
		hasButtonsHideTutorialBeenTriggered = true;
		
		Invoke( "inv_hideButtonsTutorial", afterTime );
	}
	private void inv_hideButtonsTutorial()
	{
		// activate on finished for alpha tween
		tutorialButtonsContainer_tweenAlpha.SetOnFinished( OnTutorialButtonsMessageAlphaTweenFinished );
		// alpha tween
		tutorialButtonsContainer_tweenAlpha.from = 1;
		tutorialButtonsContainer_tweenAlpha.to = 0;
		tutorialButtonsContainer_tweenAlpha.ResetToBeginning();
		tutorialButtonsContainer_tweenAlpha.PlayForward();		
		
		if( GameManager.manager.isVRVersion == false )
		{
			// indicator
			landingPlatfromIndicator.IsEnabled = true;
			landingPlatfromIndicator.StartScaleAnimation();
			CancelInvoke( "inv_StopScaleAnimation" );
			Invoke( "inv_StopScaleAnimation", 20 );
		}
	}
	public void HideButtonsMessageTutorial()
	{
		// Cancels a pending show, then fades the message over 0.3 seconds only if it is currently
		// showing.
		CancelInvoke( "inv_showButtonsMessageTutorial" );
		
		if( inButtonsMessage == false )
			return;
		
		// activate on finished for alpha tween
		tutorialButtonsMessage_tweenAlpha.SetOnFinished( OnTutorialButtonsMessageAlphaTweenFinished );
		// alpha tween
		tutorialButtonsMessage_tweenAlpha.duration = 0.3f;
		tutorialButtonsMessage_tweenAlpha.from = 1;
		tutorialButtonsMessage_tweenAlpha.to = 0;
		tutorialButtonsMessage_tweenAlpha.ResetToBeginning();
		tutorialButtonsMessage_tweenAlpha.PlayForward();
		inButtonsMessage = false;
	}
	private void OnTutorialButtonsMessageAlphaTweenFinished()
	{
		// Shared by the buttons container and message fades, so it clears both objects whichever
		// fade finishes.
		tutorialButtonsMessage.SetActive( false );
		tutorialButtons.SetActive( false );
	}
	
	public void HideControlSelection( float afterTime = 0 )
	{
		// Ignored if the panel isn't showing or a hide is already pending.
		if( tutorialControlSelection.activeSelf == false || hasControlSelectionHideBeenTriggered == true )
			return;
		
		hasControlSelectionHideBeenTriggered = true;
		Invoke( "inv_hideControlSelection", afterTime );
	}
	private void inv_hideControlSelection()
	{
		// activate on finished for alpha tween
		tutorialControlSelection_tweenAlpha.SetOnFinished( OnTutorialControlSelectionAlphaTweenFinished );
		// alpha tween
		tutorialControlSelection_tweenAlpha.from = 1;
		tutorialControlSelection_tweenAlpha.to = 0;
		// Forces a one-second fade, whatever duration the tween was set up with.
		tutorialControlSelection_tweenAlpha.duration = 1;
		tutorialControlSelection_tweenAlpha.ResetToBeginning();
		tutorialControlSelection_tweenAlpha.PlayForward();
	}
	private void OnTutorialControlSelectionAlphaTweenFinished()
	{
		tutorialControlSelection.SetActive( false );
	}
	#endregion
	
	/// <summary>
	/// For each control root that exists, it activates the root recursively only when its type is
	/// selected and the build is mobile. It then looks up that root's input widgets by tag and
	/// stores them on GameManager.manager. Example: with TILT on mobile, the buttons and touch
	/// roots go inactive, the tilt root goes active, and only inputFullScreen_button is refreshed.
	/// The lookups come after activation because GameObject.FindWithTag only returns active
	/// objects.
	/// </summary>
	private void UpdateControls()
	{		
		if( control_buttons != null )
		{
			Utils.SetActiveRecursively( control_buttons, GameManager.manager.mobileControlType == (int)MobileControlType.BUTTONS && GameManager.manager.isMobileVersion );
			
			if( GameManager.manager.mobileControlType == (int)MobileControlType.BUTTONS && GameManager.manager.isMobileVersion )
			{
				GameManager.manager.inputKeyThrust_button 	= GameObject.FindWithTag("input_thrust").GetComponent<UIButton>();
				GameManager.manager.inputKeyLeft_button 	= GameObject.FindWithTag("input_left").GetComponent<UIButton>();
				GameManager.manager.inputKeyRight_button 	= GameObject.FindWithTag("input_right").GetComponent<UIButton>();
			}
		}
		
		if( control_touch != null )
		{			
			Utils.SetActiveRecursively( control_touch, GameManager.manager.mobileControlType == (int)MobileControlType.TOUCH && GameManager.manager.isMobileVersion );
			if( GameManager.manager.mobileControlType == (int)MobileControlType.TOUCH && GameManager.manager.isMobileVersion )
			{
				GameManager.manager.inputLeftScreen_button 		= GameObject.FindWithTag("input_touch_left_screen").GetComponent<UIButton>();
				GameManager.manager.inputRightScreen_button 	= GameObject.FindWithTag("input_touch_right_screen").GetComponent<UIButton>();
				GameManager.manager.steerIndicator 				= GameObject.FindWithTag("steer_indicator");
				GameManager.manager.steerIndicator_bar 			= GameManager.manager.steerIndicator.GetComponent<UIScrollBar>();
				GameManager.manager.steerIndicator_tweenAlpha 	= GameManager.manager.steerIndicator.GetComponent<TweenAlpha>();
				// The steer indicator must be active to be found, so it is looked up first and
				// hidden afterwards.
				GameManager.manager.steerIndicator.SetActive( false );
			}
		}
		
		if( control_tilt != null )
		{
			Utils.SetActiveRecursively( control_tilt, GameManager.manager.mobileControlType == (int)MobileControlType.TILT && GameManager.manager.isMobileVersion );
			if( GameManager.manager.mobileControlType == (int)MobileControlType.TILT && GameManager.manager.isMobileVersion )
			{
				GameManager.manager.inputFullScreen_button 		= GameObject.FindWithTag("input_touch_full_screen").GetComponent<UIButton>();
			}
		}
		
	}
	
	
	public void Pause()
	{
	}
	
	public void Unpause()
	{
	}

	public void ResetGUI()
	{
	}
	
	public void onTiltControlSelected()
	{
		tutorialTilt_tweenColour.enabled = true;
		AudioController.Play( "click" );
		// The panel starts fading after 0.1 seconds, and the tutorial appears 2 seconds after
		// selection.
		HideControlSelection( 0.1f );
		ShowTiltTutorial( 2 );
		
		// ShowTiltTutorial has already set mobileControlType to TILT, so this saves the new
		// choice.
		PlayerPrefs.SetInt( "mobileControlType", GameManager.manager.mobileControlType );
		PlayerPrefs.Save();
		
		introPlatform.onControlSelected();
	}
	public void onSlideControlSelected()
	{
		tutorialTouch_tweenColour.enabled = true;
		AudioController.Play( "click" );
		HideControlSelection( 0.1f );
		// ShowTouchTutorial sets TOUCH immediately, so the value saved below is the new choice.
		ShowTouchTutorial( 2 );
		
		PlayerPrefs.SetInt( "mobileControlType", GameManager.manager.mobileControlType );
		PlayerPrefs.Save();
		
		introPlatform.onControlSelected();
	}
	public void onButtonsControlSelected()
	{
		AudioController.Play( "click" );
		HideControlSelection( 0.1f );
		ShowButtonsTutorial( 2 );
		
		// ShowButtonsTutorial only sets BUTTONS when its delayed call fires. It is set here so the
		// value saved next matches the selection.
		GameManager.manager.mobileControlType = (int)MobileControlType.BUTTONS;

		PlayerPrefs.SetInt( "mobileControlType", GameManager.manager.mobileControlType );
		PlayerPrefs.Save();
		
		introPlatform.onControlSelected();
	}
}
