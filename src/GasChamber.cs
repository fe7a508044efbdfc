/*
 * Makes a one-shot gas chamber explosion. Explode schedules invExplode after an optional delay,
 * and invExplode spawns an effect, plays a sound, runs HitObjects and deactivates the chamber for
 * good. The activeSelf checks stop a chamber that has already gone off from exploding again.
 */
using UnityEngine;

public class GasChamber : MonoBehaviour {

	public GameObject p_explosion;
	public float radius = 20f;
	
	void Start () {
		
	}
	
	public void Explode (float after = 0.0f) {
		if (!gameObject.activeSelf) return;
		// There is no CancelInvoke here, so several calls can each schedule a blast, but only the
		// first goes off because it deactivates the chamber.
		Invoke("invExplode", after);
	}
	
	void invExplode () {
		if (!gameObject.activeSelf) return;
		GameObject particleEffect = CFX_SpawnSystem.GetNextObject(p_explosion, true);
		particleEffect.transform.position = transform.position;
		AudioController.Play("explosion");
		HitObjects();
		gameObject.SetActive(false);
	}

	void HitObjects () {
		if (GameManager.manager.shipIsDestroyed)
			return;
		// Chained dynamite, chambers and lasers get rising delays that start at 0.2, 0.3 and 0.3
		// s.
		Collider[] hitColliders = Physics.OverlapSphere(transform.position, radius);
		float triggerDelay = 0.2f;
		float chamberDelay = 0.3f;
		float laserDelay = 0.3f;
		foreach (Collider hit in hitColliders) {			
			switch (hit.name) {
			case "InvicibleShield":
			case "CollectableStar":
			case "CollectableMolecule":
			case "CollectableLaika":
			case "FuelCanister":
				break;
			case "Dynamite_collider":
				if(hit.gameObject.transform.parent.GetComponent<Dynamite>() != GetComponent<Dynamite>()){
					hit.gameObject.transform.parent.GetComponent<Dynamite>().Explode(triggerDelay);
					triggerDelay += 0.2f;
				}
				break;
			case "lander_collider":
				SpaceshipCollision coll = GameManager.manager.ship.GetComponent<SpaceshipCollision>();
				coll.DoDamage(20f, coll.transform.position);
				// The ship takes 20 damage and an impulse of 400 with an upward modifier of 0.9,
				// and the impulse weakens with distance out to radius.
				coll.gameObject.GetComponent<Rigidbody>().AddExplosionForce(400, transform.position, radius, 0.9f, ForceMode.Impulse);
				break;
			case "unbroken_glass":
				hit.gameObject.GetComponent<GlassPlatform>().breakGlass();
				// find all broken pieces within the radius - explode them too
				Collider[] smallHitColliders = Physics.OverlapSphere(transform.position, radius);
				foreach (Collider smallHit in smallHitColliders) {
					// Glass pieces get 90 and platform pieces get 70, both found by a fresh sphere
					// query made after the break.
					if((smallHit.GetComponent<Rigidbody>() != null) && (smallHit.name == "broken_piece")) {
						smallHit.GetComponent<Rigidbody>().AddExplosionForce(90, transform.position, radius, 0.9f, ForceMode.Impulse);
					}
				}
				break;
			case "unbroken_platform":
				hit.gameObject.GetComponent<BreakablePlatform>().breakPlatform();
				// find all broken pieces within the radius - explode them too
				Collider[] bigSmallHitColliders = Physics.OverlapSphere(transform.position, radius);
				foreach (Collider bigsmallHit in bigSmallHitColliders) {
					if((bigsmallHit.GetComponent<Rigidbody>() != null) && (bigsmallHit.name == "breakable_broken_piece")) {
						bigsmallHit.GetComponent<Rigidbody>().AddExplosionForce(70, transform.position, radius, 0.9f, ForceMode.Impulse);
					}
				}
				break;
			case "GasChambers":
				GasChamber gas = hit.GetComponent<GasChamber>();
				gas.Explode(chamberDelay);
				chamberDelay += 0.5f;
				break;
			case "laser_base":
				LaserCannon lcannon = hit.transform.parent.GetComponent<LaserCannon>();
				lcannon.explode(laserDelay);
				laserDelay += 0.2f;
				break;
			default:
				// Any other collider with a Rigidbody, whatever its name, is pushed with force
				// 100.
				if(hit.GetComponent<Rigidbody>() != null) {
					hit.GetComponent<Rigidbody>().AddExplosionForce(100, transform.position, radius, 0.9f, ForceMode.Impulse);
				}
				break;
			}
		}
	}
}
