using UnityEngine;

/// <summary>
/// The level completes after the lander has stayed 0.6 s inside the "LandedTarget" trigger.
/// </summary>
public class SpaceshipLandedCheck : MonoBehaviour {
	
	public GameObject shipLanded_fx;				// The GameObject of the effect that has to be played when the lander landed

	private float landedElapsed;					// Amount of seconds the lander spent on the land target

	// Called when another collider enters the trigger on the lander
	private void OnTriggerEnter (Collider col) {
		// If it's the LandedTarget GameObject
		if (col.gameObject.name == "LandedTarget") {
			// Every entry or exit restarts the timer, so brief touches never add up to a landing.
			landedElapsed = 0;
		}
	}
	
	// Called while another collider stays in the trigger on the lander
	private void OnTriggerStay (Collider col) {
		// If the level got completed stop test.
		if (GameManager.manager.isLevelCompleted)
			return;

		// If it's the LandedTarget GameObject
		if (col.gameObject.name == "LandedTarget") {
			// Increment the amount of time spent
			landedElapsed += Time.deltaTime;
			// If landedElapsed reached 0.6
			if (landedElapsed >= 0.6f) {
				// Enable level complete effects
				shipLanded_fx.SetActive(true);
				// Hide lander
				GameManager.manager.HideLander(1.6f);
				// Level is complete
				GameManager.manager.LevelCompleted(3.5f);
				// Reset time spent
				landedElapsed = 0;
			}
		}
	}
	
	// Called when another collider exits the trigger on the lander
	private void OnTriggerExit (Collider col) {
		// If it's the LandedTarget GameObject
		if (col.gameObject.name == "LandedTarget") {
			// Leaving the target before 0.6 s drops the progress made so far.
			landedElapsed = 0;
		}
	}
}
