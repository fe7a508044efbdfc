using UnityEngine;

public class CheckIfBehindDrops : MonoBehaviour {
	// Called when another collider enters the trigger on this GameObject
	private void OnTriggerEnter (Collider other) {
		// If lander hit this object
		if (other.tag == "lander_collider") {
			// Fade out drops
			Singleton<Drops>.Instance.FadeOut();
		}
	}
	
	// Called while another collider stays in the trigger on this GameObject
	private void OnTriggerStay (Collider other) {
		// If lander hit this object
		if (other.tag == "lander_collider") {
			// Fade out drops
			Singleton<Drops>.Instance.FadeOut();
		}
	}
	
	// Called when another collider exits the trigger on this GameObject
	private void OnTriggerExit (Collider other) {
		// If lander hit this object
		if (other.tag == "lander_collider") {
			// Fade in drops
			Singleton<Drops>.Instance.FadeIn();
		}
	}
}
