using UnityEngine;

/// <summary>
/// Runs a scripted demo flight: eight timed toggles switch thrust on and off, then the game slows
/// down briefly.
/// </summary>
public class SpaceshipMoveAI : MonoBehaviour {

	public float positiveAcceleration = 60;					// Acceleration positive
	public float negativeAcceleration;						// Acceleration negative
	
	public ThrustEffectHandler positiveThrustEffect;		// The GameObject of the effect that should appear from the bottom of lander
	
	private float thrust;													// Amount of thrust
	private bool thrustOn;													// Thrust on, Thrust off
	private Vector3 forwardDirection = new Vector3(0, 1, 0);				// Move forward direction
	
	[HideInInspector]
	public bool allowTurn = true;			// If rigidbody should be allowed to rotate or not
	
	private Rigidbody m_rigidbody;			// The rigidbody component of lander
	private float speed;					// Speed of this ship

	// Awake is called when the script instance is being loaded
	private void Awake () {
		// Fill m_rigidbody variable with the rigidbody of this lander
		m_rigidbody = GetComponent<Rigidbody>();
	}

	// Start is called just before any of the Update methods is called the first time
	private void Start () {		
		// Setup timer
		Invoke ("toggleThurst", 1.6f);
		// Toggles are matched in pairs, so after 8 s thrust ends up off. An odd number of toggles
		// would leave it on.
		Invoke ("toggleThurst", 2f);
		Invoke ("toggleThurst", 3.2f);
		Invoke ("toggleThurst", 3.8f);
		Invoke ("toggleThurst", 6f);
		Invoke ("toggleThurst", 6.6f);
		Invoke ("toggleThurst", 7.5f);
		Invoke ("toggleThurst", 8f);
		
		// Slow speed before crash
		Invoke ("SlowSpeed", 8f);
		// For 8–9 s the timeScale of 0.6 slows every timed system in the game, not just this ship.
		Invoke ("ResetSpeed", 9f);
	}

	// This resets AI ship position
	private void resetShip () {
		// Set ship position
		transform.position = new Vector3(2, 20, 0);
		// Set ship rotation
		transform.rotation = new Quaternion(0, 0, 0, 0);
	}

	// This toggles thrust on and off (on level load)
	private void toggleThurst () {
		// Invert thrust state
		thrustOn = !thrustOn;
	}

	// Slow down speed
	private void SlowSpeed () {
		// Timescale makes whole game time rate faster or slower..
		Time.timeScale = 0.6f;
	}

	// Reset speed to normal rate
	private void ResetSpeed () {
		// Timescale makes whole game time rate faster or slower..
		Time.timeScale = 1;
	}
	
	// Every fixed framerate frame
	private void FixedUpdate () {

		// Update thrust value acording to thrustOn boolean variable
		thrust = (thrustOn) ? 1 : 0;
		// Negative acceleration is used only when thrust is 0, so multiplying by it still gives 0.
		thrust *= (thrust > 0f) ? positiveAcceleration : negativeAcceleration;

		// Apply current thrust force to lander
		m_rigidbody.AddRelativeForce (forwardDirection * thrust * Time.deltaTime, ForceMode.VelocityChange);
		// Get the speed of lander vector
		speed = m_rigidbody.velocity.magnitude;
		// Store speed of lander in GameManager
		GameManager.manager.speed = speed;
	}

	// Update is called once per frame
	private void Update () {
		// Show the thrust effect while thrusting
		positiveThrustEffect.SetThrustEffectActive(thrust > 0.01, speed > 1);
	}
}
