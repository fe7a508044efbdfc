/*
 * Destroys a cannon after an optional delay: it spawns an explosion effect at p_explosion_position
 * with the cannon's rotation, then deactivates the cannon.
 */
using UnityEngine;

public class LaserCannon : MonoBehaviour {
	public GameObject p_explosion;
	public Transform p_explosion_position;
	
	void Start () {
		
	}
	
	public void explode (float after = 0.0f) {
		Invoke("invExplode", after);
	}
	
	void invExplode () {
		GameObject particleEffect = CFX_SpawnSystem.GetNextObject(p_explosion, true);
		particleEffect.transform.rotation = transform.rotation;
		particleEffect.transform.position = p_explosion_position.position;
		gameObject.SetActive(false);
	}
}
