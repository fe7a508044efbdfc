/*
 * Each frame, every axis with a nonzero amplitude is set to sin(time × frequency + delay) ×
 * amplitude in degrees. Axes with zero amplitude keep their current angle. Nothing updates while
 * the time scale is zero.
 */
using UnityEngine;

public class SineRotate : MonoBehaviour
{
    public float rotation_x = 0;
    public float rotation_y = 0;
    public float rotation_z = 0;

    public float delay_x = 0;
    public float delay_y = 0;
    public float delay_z = 0;

    public float frequency_x = 1.0f;
    public float frequency_y = 1.0f;
    public float frequency_z = 1.0f;

    void Update()
    {
		if (Time.timeScale == 0) return;

        // Uses the previous frame's start time. Example: rotation_z 30, frequency 1, delay 0 and a
        // time of π/2 give 30 degrees.
        float currentTime = Time.time - Time.deltaTime;

		transform.localRotation = Quaternion.Euler(
			rotation_x != 0 ? Mathf.Sin(currentTime*frequency_x + delay_x)*rotation_x : transform.localEulerAngles.x,
			rotation_y != 0 ? Mathf.Sin(currentTime*frequency_y + delay_y)*rotation_y : transform.localEulerAngles.y,
			rotation_z != 0 ? Mathf.Sin(currentTime*frequency_z + delay_z)*rotation_z : transform.localEulerAngles.z
		);
    }
}
