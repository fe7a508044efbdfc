using UnityEngine;

public class MeteorLava : MonoBehaviour {
	
	GameObject brokenPieces;
	bool isBroken;
	
	void Awake() {
		// get access to the broken pieces
		brokenPieces = transform.parent.Find("broken_pieces").gameObject;
		// this meteor starts as being unbroken
		isBroken = false;
	}
	
	void OnCollisionEnter(Collision col) {
		if(col.gameObject.GetComponent<Rigidbody>()) {
			// Impact is relative speed times the other body's mass, e.g. mass 10 at speed 10 gives
			// 100, just enough to break it.
			float impactToPlayer = (col.relativeVelocity * col.gameObject.GetComponent<Rigidbody>().mass).magnitude;
			if(impactToPlayer>=100) {
				breakMeteor();
			}
		}
	}
	
	public void breakMeteor() {
		if(isBroken) {
			return;
		}
		isBroken = true;
		// Broken pieces appearts
		brokenPieces.SetActive(true);
	}
}
