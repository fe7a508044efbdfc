/*
 * Swings the object about its local x axis at speed degrees per second, reversing past ±maxAngle.
 */
using UnityEngine;

public class RotateLasers : MonoBehaviour
{
    public float speed = 10;
    public float maxAngle = 0.7f;
    float dSpeed = 10;

    // Update is called once per frame
    void Update()
    {
        // The limit compares the quaternion x component, not degrees.
        if(transform.localRotation.x < -maxAngle)
        {
            dSpeed = speed;
        }else if(transform.localRotation.x > maxAngle)
        {
            dSpeed = -speed;
        }
        transform.Rotate(Time.deltaTime * (dSpeed), 0, 0);
    }
}
