/*
 * Moves the object toward another transform plus an offset: ResetToObject snaps there at once,
 * while FixedUpdate eases toward it.
 */
using UnityEngine;

public class FollowObject : MonoBehaviour
{

    public Transform toFollow;
    public Vector3 offset;

    public void ResetToObject()
    {
        if (toFollow != null)
        {
            transform.position = toFollow.position + offset;
        }
    }
    void FixedUpdate()
    {
        if (toFollow != null)
        {
            // In FixedUpdate deltaTime is the fixed step, so with 0.02 s each step closes a fifth
            // of the gap.
            transform.position = Vector3.Lerp(transform.position, toFollow.position + offset, Time.deltaTime * 10);
        }
    }
}
