using UnityEngine;

/// <summary>
/// Pushes rigidbodies on layers 10, 13 or 14 away with an impulse on every physics step they stay
/// inside.
/// </summary>
public class Border : MonoBehaviour {
	public float forceY;			// Force at Y axiss
	public float forceX;			// Force at X axis

	// Called every physics frame when lander collides with this object
	private void OnTriggerStay (Collider other) {
		GameObject go;
		
		// gameObject is holded inside other gameobject
		if (other.name == "lander_collider") {
			// The lander collider sits three levels below the object that holds the rigidbody.
			go = other.transform.parent.parent.parent.gameObject;
		// Else, simply go with other gameObject
		} else {
			go = other.gameObject;
		}
		
		// If gameObject has rigidbody
		if (go.GetComponent<Rigidbody>()) {
			// And it's layer is defined from the list of layers
			if (go.layer == 10 || go.layer == 13 || go.layer == 14) {
				// Apply force in Y axis for the lander only
				if (forceY != 0)
					go.GetComponent<Rigidbody>().AddForce(Vector3.up * forceY, ForceMode.Impulse);
				// Apply force in X axis for the lander only
				if (forceX != 0)
					go.GetComponent<Rigidbody>().AddForce(Vector3.right * forceX, ForceMode.Impulse);
			}
		}
	}
}
