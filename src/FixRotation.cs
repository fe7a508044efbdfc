/*
 * Holds the object's world rotation at the value set in Awake, reapplying it every LateUpdate so
 * turning the parent does not turn it.
 */
using UnityEngine;

public class FixRotation : MonoBehaviour {
	
	 float rotationZ;
	 Quaternion rotation;
	
	void Awake()
	{
		// Works on raw quaternion z components, not angles, and requires a parent.
		rotationZ = transform.rotation.z - transform.parent.gameObject.transform.rotation.z;
		
		rotation = transform.rotation;
		rotation.z = rotationZ;
		
		transform.rotation = rotation;
	}
	
	void LateUpdate () 
	{
		transform.rotation = rotation;
	}
}
