/*
 * Runs a reusable explosive. Activate arms it and shows its Particles child; while armed, a
 * collision calls Explode, which schedules invExplode after an optional delay. invExplode places
 * an explosion effect, plays a sound and runs HitObjects, which acts on each collider within
 * radius according to its name and may set canDestroy. The charge then deactivates and, unless
 * canDestroy is set, ResetDymamite brings it back 2 seconds later at its spawn point, disarmed and
 * at rest.
 */
using UnityEngine;

public class Dynamite : MonoBehaviour {
	public GameObject p_explosion;
	public GameObject objectToDestroy;
	
	[HideInInspector]
	public bool isOn;
	GameObject particlesObject;
	Vector3 startingPosition, newPosition;
	public float radius = 10; 
	bool canDestroy;
	
	void Awake () {
		particlesObject = transform.Find("Particles").gameObject;
		particlesObject.SetActive(false);
		startingPosition = transform.position;
	}
	
	void OnDisable () {
		isOn = false;
		particlesObject.SetActive(false);
	}
	
	void ResetDymamite () {
		isOn = false;
		particlesObject.SetActive(false);
		newPosition = startingPosition;
		// If the lander is within 3 units of the spawn point, the charge respawns 4 units away
		// from it on x: a lander at x 8 and a start at x 10 give x 14. Only the first
		// lander_collider found counts.
		Collider[] hitColliders = Physics.OverlapSphere(startingPosition,3);
		if(hitColliders.Length>0){
			for (int i = 0; i < hitColliders.Length; i++) {
				if(hitColliders[i].name == "lander_collider"){
					newPosition.x += hitColliders[i].transform.position.x < startingPosition.x ? 4.0f : -4.0f;
					break;
				}
			}
		}
		transform.position = newPosition; 
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		gameObject.SetActive(true);
	}
	
	public void Activate () {
		if(!isOn){
			isOn = true;
			particlesObject.SetActive(true);
		}
	}
	
	void OnCollisionEnter (Collision col) {
		// Unarmed charges ignore collisions, and armed ones ignore anything on the Actor layer.
		if(!isOn) return;
		if(col.collider.gameObject.layer == LayerMask.NameToLayer("Actor")) return;
		Explode();
	}
	
	public void Explode (float after = 0.0f) {
		if (!gameObject.activeSelf) return;
		// Cancelling first means repeated calls, as from several chained blasts, leave a single
		// pending detonation timed by the latest call.
		CancelInvoke("invExplode");
		Invoke("invExplode", after);
	}
	
	void invExplode () {
		if (!gameObject.activeSelf) return;
		GameObject particleEffect = CFX_SpawnSystem.GetNextObject(p_explosion, true);
		particleEffect.transform.position = transform.position;
		AudioController.Play("explosion");
		HitObjects();
		if(canDestroy) {
			gameObject.SetActive(false);
		}
		else {
			gameObject.SetActive(false);
			CancelInvoke("ResetDymamite");
			Invoke("ResetDymamite", 2);
		}
	}
	
	void HitObjects () {
		if (GameManager.manager.shipIsDestroyed)
			return;
		Collider[] hitColliders = Physics.OverlapSphere(transform.position, radius);
		// Each delay grows for every object of its kind, so chained objects go off in turn: other
		// dynamite at 0.2, 0.4 and 0.6 s, and gas chambers at 0.2, 0.7 and 1.2 s.
		float triggerDelay = 0.2f;
		float chamberDelay = 0.2f;
		float laserDelay = 0.2f;
		foreach (Collider hit in hitColliders) {			
			switch (hit.name) {
			case "InvicibleShield":
			case "CollectableStar":
			case "CollectableMolecule":
			case "CollectableLaika":
			case "FuelCanister":
				break;
			case "Dynamite_collider":
				// The collider sits on a child, so the Dynamite is read from its parent, and this
				// charge's own collider is skipped.
				if(hit.gameObject.transform.parent.GetComponent<Dynamite>() != GetComponent<Dynamite>()){
					hit.gameObject.transform.parent.GetComponent<Dynamite>().Explode(triggerDelay);
					triggerDelay += 0.2f;
				}
				break;
			case "lander_collider":
				SpaceshipCollision col = GameManager.manager.ship.GetComponent<SpaceshipCollision>();
				col.gameObject.GetComponent<Rigidbody>().AddExplosionForce(100, transform.position, radius, 0.9f, ForceMode.Impulse);
				break;
			case "unbroken_glass":
				hit.gameObject.GetComponent<GlassPlatform>().breakGlass();
				break;
			case "unbroken_platform":
				hit.gameObject.GetComponent<BreakablePlatform>().breakPlatform();
				// find all broken pieces within the radius - explode them too
				Collider[] smallHitColliders = Physics.OverlapSphere(transform.position, radius);
				foreach (Collider smallHit in smallHitColliders) {
					if((smallHit.GetComponent<Rigidbody>() != null) && (smallHit.name == "breakable_broken_piece")) {
						smallHit.GetComponent<Rigidbody>().AddExplosionForce(100, transform.position, radius, 0.9f, ForceMode.Impulse);
					}
				}
				if(objectToDestroy == hit.transform.parent.gameObject) {
					canDestroy = true;
				}
				break;
			case "GasChambers":
				GasChamber gas = hit.GetComponent<GasChamber>();
				gas.Explode(chamberDelay);
				chamberDelay += 0.5f;
				if(objectToDestroy == hit.gameObject) {
					canDestroy = true;
				}
				break;
			case "laser_base":
				LaserCannon lcannon = hit.transform.parent.GetComponent<LaserCannon>();
				lcannon.explode(laserDelay);
				laserDelay += 0.2f;
				if(objectToDestroy == hit.transform.parent.gameObject) {
					canDestroy = true;
				}
				break;
			default:
				break;
			}
		}
		// The charge is also spent when no target is set, or when the target has an active
		// broken_pieces child.
		if((objectToDestroy == null) || (objectToDestroy.transform.Find("broken_pieces") && objectToDestroy.transform.Find("broken_pieces").gameObject.activeSelf)) {
			canDestroy = true;
		}
	}
}
