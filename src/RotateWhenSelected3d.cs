/*
 * Eases local rotation toward a turned pose while Selected is true, and back to the pose it had in
 * Awake otherwise.
 */
using UnityEngine;

public class RotateWhenSelected3d : InteractWhenSelected3d {

	Quaternion targetRoation;
	Quaternion initRotation;
	Quaternion target;
	
	void Awake()
	{
		initRotation = transform.localRotation;
		targetRoation = initRotation;
		// Adds directly to the quaternion's y component, so the target is not unit length;
		// Quaternion.Lerp normalises its result.
		targetRoation.y += 0.16f;
	}
	
	void Update()
	{
		target = initRotation;
		
		if(Selected)
		{
			target = targetRoation;
		}
		
		transform.localRotation = Quaternion.Lerp(transform.localRotation, target, Time.deltaTime * 3f);
	}
}
