using UnityEngine;

/// <summary>
/// Stores the sibling "spawn" position as the respawn point and removes the checkpoint so it fires
/// only once.
/// </summary>
public class Checkpoint : MonoBehaviour {

	/// <summary>
	/// While this reference is set, the checkpoint is ignored. A destroyed Unity object compares
	/// equal to null, which unlocks it.
	/// </summary>
	public GameObject optionalRequiredDestroyed;
	
	private GameObject parent;		// This object
	private GameObject spawn;		// Spawn GameObject
	
	// Awake is called when the script instance is being loaded.
	private void Awake () {
		// Store parent
		parent = transform.parent.gameObject;
		// Stor spawn
		spawn = transform.parent.Find ("spawn").gameObject;
	}

	// Called when othe collider enters this parent trigger
	private void OnTriggerEnter (Collider other) {
		// If optionalRequiredDestroyed is set and not yet destroyed, return
		if (optionalRequiredDestroyed != null)
			return;
		
		// If lander collided with this checkpoint
		if (other.gameObject.tag == "lander_collider") {
			// Set GameManager checkpoint x and y position to this checkpoint spawn position
			GameManager.manager.checkpoint.x = spawn.transform.position.x;
			// Only x and y are copied, since play happens on a plane with Z frozen.
			GameManager.manager.checkpoint.y = spawn.transform.position.y;
			// Remove checkpoint
			Destroy (parent);
		}
	}
}
