/*
 * Spins the object about its local z axis each rendered frame by z times the fixed timestep, so
 * its turning speed grows with the frame rate.
 */
using UnityEngine;

public class RotateSonarLine : MonoBehaviour 
{
	public float z;
	
	private void Awake()
	{

	}

	private void Update()
	{
		transform.Rotate(Vector3.forward * Time.fixedDeltaTime * z);
	}
}
