using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A kinematic bridge that starts to fall under physics once every listed object is inactive.
/// </summary>
public class Bridge : MonoBehaviour {
	[HideInInspector]
	public List<GameObject> objectsToBeDestroyed;				// List of objects to be destroyed (Other objects)

	private bool checkIfAllDestroyed;							// If we should check for destroyed platforms
	private Rigidbody m_rigidbody;								// The rigidbody component of lander
	
	// Start is called just before any of the Update methods is called the first time.
	private void Start () {
		// Grab the rigidbody component
		m_rigidbody = GetComponent<Rigidbody>();
		// Make the bridge kinematic so its providing other objects as an obstacle (fake physics)
		m_rigidbody.isKinematic = true;
		// Mark as it can be destroyed
		checkIfAllDestroyed = true;
	}

	// Update is called once per frame
	private void Update () {
		// Return in update()
		if (!checkIfAllDestroyed)
			return;
			
		// If all the platforms are destroyed, bridge becomes falling object
		// Create counter
		int i;
		// True or false based on amount of destroyed objects
		bool allDestroyed = true;
		
		// Check whether any platform is still active
		for (i = 0; i < objectsToBeDestroyed.Count; i++)
		{
			// Returns at the first active object, so the fall waits until all of them are gone. An
			// empty list makes it fall on the first Update.
			if (objectsToBeDestroyed[i].activeSelf)
			{
				allDestroyed = false;
				return;
			}
		}
		
		// If allDestroyed is true after count
		if (allDestroyed) {
			// Make falling rigidbody bridge object, bridge isn't kinematic anymore but a real object with physics
			m_rigidbody.isKinematic = false;
			// Done checking for destroyed platforms
			checkIfAllDestroyed = false;
			// Limit falling transform movement
			m_rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
		}
	}
}
