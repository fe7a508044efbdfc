using UnityEngine;

/// <summary>
/// Turns player input from the active platform into thrust and torque on the rigidbody, and drives
/// the thruster effects and the engine sound.
/// </summary>
public class SpaceshipMove : MonoBehaviour {

	[System.NonSerialized]
	public bool vr_thrust;									// VR COntroller input
	
	public float maxSpeed = 4f;								// The speed where the lander should not drag
	public float positiveAcceleration = 60;					// Acceleration positive
	public float dragWhileCoasting = 3f;					// Drag of Lander While Coasting (Yielding)
	public float dragWhileBeyondMaxSpeed = 4f;				// Drag While Beyond Max Speeds
	public float dragWhileAcceleratingNormally = 1f;		// Drag While Accelerating Normally
	public float rot_maxSpeed = 1f;							// Rotational Max Speed
	public float rot_positiveAcceleration = 12f;			// Rotational Positive Acceleration
	public float rot_negativeAcceleration = 12f;			// Rotational Negative Acceleration
	public float rot_dragWhileCoasting = 100f;				// Rotational Drag While Coasting (Yielding)
	public float rot_dragWhileBeyondMaxSpeed = 10f;			// Rotational Drag While Beyond Max Speeds
	public float rot_dragWhileAcceleratingNormally = 0.1f;	// Rotational Drag While Accelerating Normally
	public float negativeAcceleration;						// Acceleration negative
	
	public ThrustEffectHandler positiveThrustEffect;		// The GameObject of the effect that should appear from the bottom of lander
	public GameObject leftThrustEffect;						// The GameObject of the effect that should appear on the left of the lander
	public GameObject rightThrustEffect;					// The GameObject of the effect that should appear from the right of the lander

	private float thrust;											// Amount of thrust
	private float turn;												// Amount of turn
	private float turnLocal;										// Turn (applied to prevent slow steer)
	private float speed;											// Speed of this ship
	
	private Touch rotateSlideTouch;									// Rotate slide touch
	private bool doRotateSlide;										// Is rotate slide active
	private Vector2 rotateSlideFingerStartPosition;					// Rotate Slide finger start position
	private Vector2 rotateSlideFingerMovedBy;						// Rotate Slide finger moved by
	private float rotateSlideMagnitude;								// Rotate Slide total magnitude
	private int checkStuckTimer;									// Timer
	private Vector3 shipPosition;									// Ship position, it's used to check if its stuck
	
	private float prevRotationZ;			// Previous rotation used for thruster effects
	
	private Vector3 forwardDirection = new Vector3(0, 1, 0);
	private Vector3 torqueDirection = new Vector3(0, 0, -1);
	
	private float preventSteerSpeedThreshold = 0.5f;				// If lander speed is not above this minimum value, no steering to prevent bugs.
	
	private AudioSource audioSource;								// The AudioSource component of lander
	private Rigidbody m_rigidbody;									// The rigidbody component of lander
	private float steerIndicator_bar_value = 0.5f;					// Value of slider
	private Vector3 buttonsPressedScale;								// Scale of buttons when pressed


	// Awake is called when the script instance is being loaded
	private void Awake () {
		doRotateSlide = false;
		// Used scaling for the keyboard buttons
		buttonsPressedScale = new Vector3 (0.95f, 0.95f, 0.95f);
		// Get AudioSource component of this GameObject
		audioSource = GetComponent<AudioSource>();
		// Is the rigidbody component
		m_rigidbody = GetComponent<Rigidbody>();
		
		// Make sure thruster effects are disabled at the start of the game
		EnableSideThruster(0, false);
		EnableSideThruster(1, false);
	}

	// Computes drag depending on input and velocity
	private float ComputeDrag (float input, Vector3 velocity, bool angular = false) {
		// Input under 0.01 counts as coasting and gets coasting drag. Otherwise drag depends on
		// whether the speed is above its limit.
		if (Mathf.Abs(input) > 0.01) {
			if (velocity.magnitude > (angular ? rot_maxSpeed : maxSpeed)) {
				return (angular ? rot_dragWhileBeyondMaxSpeed : dragWhileBeyondMaxSpeed);
			} else {
				return (angular ? rot_dragWhileAcceleratingNormally : dragWhileAcceleratingNormally);
			}
		} else {
			return (angular ? rot_dragWhileCoasting : dragWhileCoasting);
		}
	}

	// Called when a Collision is made
	private void OnCollisionEnter (Collision collision) {}

	// Called when a Collision is maintained
	private void OnCollisionStay (Collision collision) {}

	// Called when a Collision exits
	private void OnCollisionExit (Collision collision) {}

	// Called when VR Touchpad is pressed
	public void HandleVRDown () {
		// If controls are disabled return
		if (!GameManager.manager.controlsAreEnabled)
			return;

		// Do this only when thrust starts
		if (!vr_thrust) {
			// Zoom out because in VR the camera is closer to the ship
			GameManager.manager.zoomCloseLevel = -14f;
			GameManager.manager.zoomFarLevel = -18f;
		}
		
		// Enable thrust
		vr_thrust = true;
	}

	// Called when VR Touchpad exits
	public void HandleVRUp () {
		// If controls are disabled return
		if (!GameManager.manager.controlsAreEnabled)
			return;

		// Disable thrust
		vr_thrust = false;
	}

	// Update is called once per frame
	private void Update () {
		// Input runs here or in FixedUpdate depending on the manager flag, never in both.
		if (!GameManager.manager.cpuDoesNotSupportFixedTimestep)
			LocalUpdate();
	}
	
	// Every fixed framerate frame
	private void FixedUpdate () {
		if ( GameManager.manager.cpuDoesNotSupportFixedTimestep)
			LocalUpdate();

		// Physics is skipped only while the ship is destroyed and the controls are disabled at the
		// same time.
		if (!GameManager.manager.shipIsDestroyed || !GameManager.manager.controlsAreEnabled)
			applyPhysics ();
	}
	
	private void LocalUpdate () {
		// If manager is missing, return
		if (GameManager.manager == null)
			return;
			
		// Dont do test if the level is completed
		if (GameManager.manager.isLevelCompleted)
			return;

		// Only one platform branch runs: mobile, then TV, otherwise keyboard. Each one sets thrust
		// and turn or sets the rotation directly.
		if (GameManager.manager.isMobileVersion) {
		// Gather MOBILE controls
		// Check with what type of controls user wants to play
		switch (GameManager.manager.mobileControlType) {
			// Tilt
			case (int)MobileControlType.TILT:
				// No thrust by default
				thrust = 0;
				
				// If vr version script is attached
				if (GameManager.manager.isVRVersion) {	
					// If user is pressing VR controller touchpad
					if (this.vr_thrust) {
						// Move upwards
						thrust = 1;
					}
					
				// If not we're using main version
				} else {
					// If the button for moving upwards with tilt controls is pressed, move the lander upwards
					if (GameManager.manager.inputFullScreen_button && GameManager.manager.inputFullScreen_button.isPressed)
						thrust = 1;
				}
				
				// If game is frozen disable moving upwards
				if (GameManager.manager.isFrozen)
					thrust = 0;
					
				// Do not turn
				turn = 0;
				// Steer the lander if the speed is above the threshold
				if (GameManager.manager.speed >= preventSteerSpeedThreshold)
					transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 0, -Input.acceleration.normalized.x * 150), Time.deltaTime * 2* GameManager.manager.sensitivityLevel);
					
				// Tutorial, if this is the first level and thrust is allowed and user didnt yet noticed, we should hide the tutorial eventually
				if (GameManager.manager.currentLevel == 1 && thrust != 0 && GameManager.manager.tutorialPositiveBoost == false)
					GameManager.manager.HideTiltTutorial(7f);
				// Tilt sets transform.rotation directly, so turn stays 0 and no torque is added.
				break;
			// Touch Slide
			case (int)MobileControlType.TOUCH:
				// Go up only if the right button are pressed
				thrust = (GameManager.manager.inputRightScreen_button && GameManager.manager.inputRightScreen_button.isPressed) ? 1 : 0;
				// If game is frozen disable moving upwards
				if (GameManager.manager.isFrozen)
					thrust = 0;
					
				// Do not turn
				turn = 0;
				
				// If we should rotate slide,
				if (doRotateSlide) {
					// Steer slide bar X
					GameManager.manager.steerIndicator_bar.value = steerIndicator_bar_value + Utils.Map (GameManager.manager.inputLeftScreen_button.deltaTotal.x * (GameManager.manager.sensitivityLevel-0.3f), -90, 90, -0.5f, 0.5f);
					
					// Limit it to 0 and 1 range
					if (GameManager.manager.steerIndicator_bar.value > 1)
						GameManager.manager.steerIndicator_bar.value = 1;
					else if (GameManager.manager.steerIndicator_bar.value < 0)
						GameManager.manager.steerIndicator_bar.value = 0;
					
					// Steer the lander if the speed is above the threshold
					if (GameManager.manager.speed >= preventSteerSpeedThreshold)
						transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 0, -Utils.Map(GameManager.manager.steerIndicator_bar.value, 0, 1, -90, 90)), Time.deltaTime*2);
				}
				
				// Reset the onDragEnded flag of the left screen button
				if (GameManager.manager.inputLeftScreen_button && GameManager.manager.inputLeftScreen_button.onDragEnded)
					GameManager.manager.inputLeftScreen_button.onDragEnded = false;
				
				// Reset the onDragStarted flag of the left screen button
				if (GameManager.manager.inputLeftScreen_button && GameManager.manager.inputLeftScreen_button.onDragStarted)
					GameManager.manager.inputLeftScreen_button.onDragStarted = false;
				
				// If user is pressing in the left input GameObject screen area
				if (GameManager.manager.inputLeftScreen_button && GameManager.manager.inputLeftScreen_button.isPressed) {					
					// Store finger position
					Vector3 finger_pos = new Vector3 (GameManager.manager.inputLeftScreen_button.fingerPosition.x * Singleton<DisplaySize>.Instance.ratio, (GameManager.manager.inputLeftScreen_button.fingerPosition.y * Singleton<DisplaySize>.Instance.ratio)+120f, 0f);
					
					// Limit finger positions to have it inside of the Screen resolution 
					if (finger_pos.x < 65)
						finger_pos.x = 65;
					else if (finger_pos.x > Singleton<DisplaySize>.Instance.width-65)
						finger_pos.x = Singleton<DisplaySize>.Instance.width-65;
					
					// Keeps the indicator 65 px from the sides and 30 px from the top and bottom.
					// The y value was already shifted up by 120.
					if (finger_pos.y < 30)
						finger_pos.y = 30;
					else if (finger_pos.y > Singleton<DisplaySize>.Instance.height-30)
						finger_pos.y = Singleton<DisplaySize>.Instance.height-30;
					
					// Converts to coordinates centred on the screen, which the indicator's
					// localPosition expects.
					finger_pos.x -= Singleton<DisplaySize>.Instance.halfWidth;
					finger_pos.y -= Singleton<DisplaySize>.Instance.halfHeight;
					
					// Round local position
					finger_pos.x = Mathf.Round(finger_pos.x);
					finger_pos.y = Mathf.Round(finger_pos.y);
					// Visuals for rotation icon
					// If it is the first time slider will be displayed, reset it and Play the animationg
					if (!doRotateSlide) {
						// On the first frame of a press, the indicator jumps to the finger and its
						// fade restarts. Later frames ease it toward the finger.
						GameManager.manager.steerIndicator.transform.localPosition = finger_pos;
						GameManager.manager.steerIndicator_tweenAlpha.ResetToBeginning();
						GameManager.manager.steerIndicator_tweenAlpha.PlayForward();
						GameManager.manager.steerIndicator.SetActive(true);
					// If not, just lerp to finger position for a smooth effect
					} else {
						GameManager.manager.steerIndicator.transform.localPosition = Vector3.Lerp (GameManager.manager.steerIndicator.transform.localPosition, finger_pos, Time.deltaTime*4);
					}
					
					// Now that its not the first time, we should lerp it instead
					doRotateSlide = true;
				// If user is no longer pressing near the left input GameObject screen area
				} else {
					// Store bar value for future use
					steerIndicator_bar_value = GameManager.manager.steerIndicator_bar.value;	
					// Disable bar display
					GameManager.manager.steerIndicator.SetActive(false);
					// Disable rotate by slide
					doRotateSlide = false;
				}
				
				// Tutorial, if this is the first level and thrust is allowed and user didnt yet noticed, we should hide the tutorial eventually
				if (GameManager.manager.currentLevel == 1 && thrust != 0 && doRotateSlide == true)
					GameManager.manager.HideTouchTutorial(4f);
				// The stored bar value keeps the steering offset between slides, so a new drag
				// continues from the last position.
				break;
			// Buttons
			case (int)MobileControlType.BUTTONS:
				// Only increase thrust if the button is pressed
				thrust = 0;	
				// Check if GameObject is not null and pressed and disable boost tutorial				
				if (GameManager.manager.inputKeyThrust_button && GameManager.manager.inputKeyThrust_button.isPressed) {
					// Pressing any control ends the forced tutorial thrust.
					thrust = 1;
					GameManager.manager.tutorialPositiveBoost = false;
				}
				
				// Tutorial enabled? Keep accelerating until user disable it
				if (GameManager.manager.tutorialPositiveBoost == true)
					thrust = 1;
				
				// If game is frozen disable moving upwards
				if (GameManager.manager.isFrozen)
					thrust = 0;
				
				// Below the speed threshold, turnLocal is not updated and only decays.
				if (GameManager.manager.speed >= preventSteerSpeedThreshold) {
					// If Left arrow button is pressed, steer Left
					if (GameManager.manager.inputKeyLeft_button && GameManager.manager.inputKeyLeft_button.isPressed) {
						// turnLocal holds its value while the button is held. Each frame the lerp
						// brings it to 80% of full, then it decays after release.
						turnLocal = -1 * GameManager.manager.sensitivityLevel;
						GameManager.manager.tutorialPositiveBoost = false;
					// If Right arrow button is pressed, steer Right
					} else if (GameManager.manager.inputKeyRight_button && GameManager.manager.inputKeyRight_button.isPressed) {
						turnLocal = 1 * GameManager.manager.sensitivityLevel;
						GameManager.manager.tutorialPositiveBoost = false;
					}
				}
				
				// Lerp rotation so its not that violent
				turnLocal = Mathf.Lerp (turnLocal, 0, 0.2f);
				// Apply yaw
				turn = turnLocal;
				
				// Change scale if button is being pressed
				if (GameManager.manager.inputKeyThrust_button && GameManager.manager.inputKeyThrust_button.isPressed)
					GameManager.manager.inputKeyThrust_button.transform.parent.localScale = buttonsPressedScale;
				else if (GameManager.manager.inputKeyThrust_button)
					GameManager.manager.inputKeyThrust_button.transform.parent.localScale = Vector3.one;
				
				// Change scale if button is being pressed
				if (GameManager.manager.inputKeyLeft_button && GameManager.manager.inputKeyLeft_button.isPressed)
					GameManager.manager.inputKeyLeft_button.transform.parent.localScale = buttonsPressedScale;
				else if (GameManager.manager.inputKeyLeft_button)
					GameManager.manager.inputKeyLeft_button.transform.parent.localScale = Vector3.one;
				
				// Change scale if button is being pressed
				if (GameManager.manager.inputKeyRight_button && GameManager.manager.inputKeyRight_button.isPressed)
					GameManager.manager.inputKeyRight_button.transform.parent.localScale = buttonsPressedScale;
				else if (GameManager.manager.inputKeyRight_button)
					GameManager.manager.inputKeyRight_button.transform.parent.localScale = Vector3.one;
				
					// Tutorial, if this is the first level and thrust is allowed and user didnt yet noticed, we should hide the tutorial eventually
				if (GameManager.manager.currentLevel == 1 && (thrust != 0 || turn != 0))
					if (GameManager.manager.tutorialPositiveBoost == false)
						GameManager.manager.HideButtonsTutorial(4f);
				break;
		}
		} else if (GameManager.manager.isTVVersion) {
		// Gather TV controls
		// Thrust while the joystick button is held
		thrust = (Input.GetKey(KeyCode.JoystickButton0)) ? 1 : 0;
		// If game is frozen disable moving upwards
		if (GameManager.manager.isFrozen)
			thrust = 0;
			
		// Check TV control type
		switch (GameManager.manager.tvControlType) {
			case TVControlType.TILT:
				// Do not turn
				turn = 0;
				// Steer the lander if the speed is above the threshold
				if (GameManager.manager.speed >= preventSteerSpeedThreshold)
					transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 0, -Input.acceleration.normalized.x * 150), Time.deltaTime * 2* GameManager.manager.sensitivityLevel);
				break;
			case TVControlType.HORIZONTAL_AXIS:
				// Horizontal axis
				turn = (GameManager.manager.speed >= preventSteerSpeedThreshold) ? Input.GetAxisRaw("Horizontal") * GameManager.manager.sensitivityLevel : 0;
				break;
		}
		} else {
		// Gather KEYBOARD controls
		// Cursor Up and Cursor Down
		thrust = Input.GetAxisRaw("Vertical");
		// If game is frozen disable moving upwards
		if (GameManager.manager.isFrozen)
			thrust = 0;
		// Fly straight in target direction
		turn = (GameManager.manager.speed >= preventSteerSpeedThreshold) ? Input.GetAxisRaw("Horizontal") * GameManager.manager.sensitivityLevel : 0;
		}
		
		// Thrust Effect
		positiveThrustEffect.SetThrustEffectActive(thrust > 0.01, speed > 1);

		// Little engine sound effect
		if (thrust >= 1) {
			// The sound starts only at full thrust, so keyboard values above 0 but below 1 keep it
			// silent.
			if (!audioSource.isPlaying)
				audioSource.Play();
		} else {
			audioSource.Stop();
		}
	}

	// Performs all physics tasks
	private void applyPhysics() {		
		// Compute drag and angular drag
		m_rigidbody.drag = ComputeDrag (thrust, m_rigidbody.velocity);
		m_rigidbody.angularDrag = ComputeDrag (turn, m_rigidbody.angularVelocity, true);
		
		// The scaled accelerations are kept apart, so thrust and turn stay raw input for every
		// physics step until LocalUpdate writes them again.
		float thrustAcceleration = thrust * ((thrust > 0f) ? positiveAcceleration : negativeAcceleration);
		float turnAcceleration = turn * ((turn > 0) ? rot_positiveAcceleration : rot_negativeAcceleration);
		
		// The x/y/z components of the quaternion are used here, not an angle. z of 0.8 or more
		// means a tilt of roughly 106° or more, and that forces a fixed turn back.
		if ((GameManager.manager.isMobileVersion && GameManager.manager.mobileControlType == (int)MobileControlType.BUTTONS) || (!GameManager.manager.isMobileVersion)) {
			if (transform.rotation.z >= 0.8f) {
				turnAcceleration = 0.6f;
			} else if (transform.rotation.z <= -0.8f) {
				turnAcceleration = -0.6f;
			}
		}
		
		// Steer Left or Right (If no speed, disable steering to prevent a bug)
		m_rigidbody.AddRelativeTorque (torqueDirection * turnAcceleration * Time.deltaTime, ForceMode.VelocityChange);
		
		// Move Up or Down
		m_rigidbody.AddRelativeForce (forwardDirection * thrustAcceleration * Time.deltaTime, ForceMode.VelocityChange);

		// Get the speed of lander vector
		speed = m_rigidbody.velocity.magnitude;
		
		// If we are moving forward
		if (thrust > 0)
		{
			// Increase stuck timer
			checkStuckTimer += 1;
			// If timer is greater than 30, lets check if  ship is stuck
			if (checkStuckTimer > 30)
			{
				// If it has moved less than 0.5 since thrust began
				if (Vector3.Distance(shipPosition, m_rigidbody.transform.position) < 0.5f)
				{					
					// lower speed threshold
					preventSteerSpeedThreshold = 0;
					// Freeze all rotation
					m_rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;				
				}
			}
		}
		else
		{			
			// Reset constraints
			m_rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;	
			// Reset values
			checkStuckTimer = 0;
			// Without thrust, the usual constraints and threshold come back and a new reference
			// position is stored.
			preventSteerSpeedThreshold = 0.5f;
			shipPosition = m_rigidbody.transform.position;			
		}
		
		// Enable side thrusters depending on the rotation direction
		float f = prevRotationZ - transform.rotation.z;
		// The change in the quaternion z between steps picks a side thruster. Changes within
		// ±0.001 show neither.
		if (f < -0.001f) {
			EnableSideThruster(0, false);
			EnableSideThruster(1, true);
		} else if (f > 0.001f) {
			EnableSideThruster(0, true);
			EnableSideThruster(1, false);
		} else {
			EnableSideThruster(0, false);
			EnableSideThruster(1, false);
		}
		
		prevRotationZ = transform.rotation.z;

		// Store speed of lander in GameManager
		GameManager.manager.speed = speed;
	}
	
	// Reset ship
	public void Reset () {
		// Clears motion and rotation so a respawn starts level and still.
		m_rigidbody.angularDrag = 0;
		m_rigidbody.velocity = Vector3.zero;
		m_rigidbody.angularVelocity = Vector3.zero;
		m_rigidbody.rotation = Quaternion.identity;
		
		vr_thrust = false;
		
		// Disable thruster particle effects
		EnableSideThruster(0, false);
		EnableSideThruster(1, false);
	}
	
	// Enable or Disable Side Thruster
	private void EnableSideThruster (int side, bool enable) {
		switch (side) {
			case 0:
				// Left
				if (leftThrustEffect)
					leftThrustEffect.SetActive(enable);
				break;
			case 1:
				// Right
				if (rightThrustEffect)
					rightThrustEffect.SetActive(enable);
				break;	
		}
	}
}
