/*
 * Runs a timed mine that respawns unless it has destroyed its target. ToggleTimer starts a
 * countdown from maxTimer that invUpdateTimer ticks once a second, while invUpdateLights flashes
 * the texture and halo at a shrinking interval. When the count passes zero, or another blast calls
 * Explode, invExplode spawns the explosion and runs HitObjects. It then either destroys the whole
 * object or hides it and calls ResetMine 2 seconds later, which clears every timer and returns the
 * mine, at rest, to its start point.
 */
using UnityEngine;

public class Mine : MonoBehaviour {	

	public Transform explosion;
	public Texture normalTexture;
	public Texture illuminatedTexture;
	public GameObject objectToDestroy;

	[HideInInspector]
	public bool isOn;
	GameObject mineObject, m_light, halo;
	int currentTime;
	Vector3 startingPosition;
	public int maxTimer = 4; 
	float timeGap = 1.0f;
	public float radius = 10;
	bool canDestroy;
	
	void Start () {
		mineObject = transform.Find("spacemine").gameObject;
		halo = mineObject.transform.Find("halo").gameObject;
		halo.SetActive(false);
		// The respawn point is the spacemine child's position, not this object's.
		startingPosition = mineObject.transform.position;
		Invoke("TurnLightsOff", 1);
	}
	
	void ResetMine () {
		CancelInvoke("invUpdateTimer");
		CancelInvoke("invUpdateLights");
		CancelInvoke("TurnLightsOff");
		TurnLightsOff();
		timeGap = 1.0f;
		isOn = false;
		// If anything overlaps the spawn point, the stored point itself moves 3.7 left on x, so
		// the shift carries over to later resets.
		Collider[] hitColliders = Physics.OverlapSphere(startingPosition,0.00001f);
		if(hitColliders.Length>0){
			startingPosition.x -= 3.7f;
		}
		mineObject.transform.position = startingPosition; 
		mineObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
		mineObject.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		gameObject.SetActive(true);
	}
	
	public void ToggleTimer () {
		if(!isOn){
			SetTimerOn();
		} 
	}
	
	void SetTimerOn () {
		// With maxTimer 4, the immediate call counts from 4 to 3, the repeats at 1, 2 and 3 s
		// count down to 0, and the repeat at 4 s explodes.
		currentTime = maxTimer;
		invUpdateTimer();
		CancelInvoke("invUpdateTimer");
		InvokeRepeating("invUpdateTimer", 1.0f, 1.0f);
		// The immediate call flashes and drops timeGap to 0.88, so the next flash comes 0.88 s
		// later. Each flash cancels any pending flash before rescheduling.
		invUpdateLights();
		Invoke("invUpdateLights", timeGap);
		isOn = true;
	}
	
	public void StopTimer () {
		CancelInvoke("invUpdateTimer");
		CancelInvoke("invUpdateLights");
		// A pending TurnLightsOff is not cancelled, so a lit halo still goes out 0.1 s later.
		isOn = false;
	}
	
	public void Explode (float after = 0.0f) {
		if (!gameObject.activeSelf) return;
		Invoke("invExplode", after);
	}
	
	void invExplode () {
		if (!gameObject.activeSelf) return;
		Instantiate(explosion, mineObject.transform.position, mineObject.transform.rotation);
		AudioController.Play("explosion");
		HitObjects();
		if(canDestroy) {
			Destroy(gameObject);
		}
		else {
			gameObject.SetActive(false);
			Invoke("ResetMine", 2);
		}
	}
	
	void invUpdateTimer () {
		if(currentTime <= 0) {
			invExplode();
			return;
		}
		currentTime -= 1;
	}
	
	void invUpdateLights () {
		// The gap shrinks by 0.12 with each flash and is never used below 0.2.
		if(timeGap <= 0.2f) {
			timeGap = 0.2f;
		}
		TurnLightsOn();
		CancelInvoke("invUpdateLights");
		Invoke("invUpdateLights", timeGap);
		timeGap -= 0.12f;
	}
	
	void TurnLightsOn () {
		mineObject.GetComponent<Renderer>().material.SetTexture("_MainTex",illuminatedTexture);
		halo.SetActive(true);
		CancelInvoke("TurnLightsOff");
		Invoke("TurnLightsOff", 0.1f);
	}
	
	void TurnLightsOff () {
		mineObject.GetComponent<Renderer>().material.SetTexture("_MainTex",normalTexture);
		halo.SetActive(false);
	}
	
	void HitObjects () {
		if (GameManager.manager.shipIsDestroyed)
			return;
		Collider[] hitColliders = Physics.OverlapSphere(mineObject.transform.position, radius);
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
			case "spacemine":
				// The collider is the spacemine child, so the Mine is read from its parent, and
				// this mine is skipped.
				if(hit.transform.parent.GetComponent<Mine>() != GetComponent<Mine>()){
					hit.transform.parent.GetComponent<Mine>().Explode(triggerDelay);
					triggerDelay += 0.2f;
				}
				break;
			case "lander_collider":
				// Here the ship comes from the collider's parent. It takes 20 damage and an
				// impulse of 400.
				SpaceshipCollision coll = hit.transform.parent.GetComponent<SpaceshipCollision>();
				coll.DoDamage(20f, coll.transform.position);
				hit.transform.parent.GetComponent<Rigidbody>().AddExplosionForce(400, mineObject.transform.position, radius, 0.9f, ForceMode.Impulse);
				break;
			case "unbroken_glass":
				hit.gameObject.GetComponent<GlassPlatform>().breakGlass();
				// find all broken pieces within the radius - explode them too
				Collider[] smallHitColliders = Physics.OverlapSphere(mineObject.transform.position, radius);
				foreach (Collider smallHit in smallHitColliders) {
					if((smallHit.GetComponent<Rigidbody>() != null) && (smallHit.name == "broken_piece")) {
						smallHit.GetComponent<Rigidbody>().AddExplosionForce(90, mineObject.transform.position, radius, 0.9f, ForceMode.Impulse);
					}
				}
				break;
			case "unbroken_platform":
				hit.gameObject.GetComponent<BreakablePlatform>().breakPlatform();
				// find all broken pieces within the radius - explode them too
				Collider[] bigSmallHitColliders = Physics.OverlapSphere(mineObject.transform.position, radius);
				foreach (Collider bigsmallHit in bigSmallHitColliders) {
					if((bigsmallHit.GetComponent<Rigidbody>() != null) && (bigsmallHit.name == "breakable_broken_piece")) {
						bigsmallHit.GetComponent<Rigidbody>().AddExplosionForce(70, mineObject.transform.position, radius, 0.9f, ForceMode.Impulse);
					}
				}
				// Only a broken platform or laser cannon that matches objectToDestroy marks the
				// mine as spent; gas chambers do not.
				if((objectToDestroy == hit.transform.parent.gameObject)) {
					canDestroy = true;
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
				if((objectToDestroy == hit.transform.parent.gameObject)) {
					canDestroy = true;
				}
				break;
			default:
				if(hit.GetComponent<Rigidbody>() != null) {
					hit.GetComponent<Rigidbody>().AddExplosionForce(100, mineObject.transform.position, radius, 0.9f, ForceMode.Impulse);
				}
				break;
			}
		}
		if((objectToDestroy == null) || (objectToDestroy.transform.Find("broken_pieces") && objectToDestroy.transform.Find("broken_pieces").gameObject.activeSelf)) {
			canDestroy = true;
		}
	}
}
