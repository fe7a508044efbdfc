/*
 * Turns the object with the mouse: input adds to target yaw and pitch, and the applied angles ease
 * toward those targets each frame.
 */
using UnityEngine;

public class RotateCameraWithMouse : MonoBehaviour 
{
	private float yaw = 0.0f;
	private float pitch = 0.0f;

	private float new_yaw = 0.0f;
	private float new_pitch = 0.0f;

	public float speedH = 2.0f;
	public float speedV = 2.0f;
	
	void Update() 
	{
		new_yaw += speedH * Input.GetAxis("Mouse X");
		// The value is subtracted, so moving the mouse up gives a negative pitch, which tilts the
		// view upward.
		new_pitch -= speedV * Input.GetAxis("Mouse Y");

		// Each frame closes 3 times deltaTime of the gap: at 60 fps that is 5%.
		yaw = Mathf.Lerp(yaw, new_yaw, 3.0f * Time.deltaTime);
		pitch = Mathf.Lerp(pitch, new_pitch, 3.0f * Time.deltaTime);

		transform.eulerAngles = new Vector3(pitch, yaw, 0.0f);
	}
}
