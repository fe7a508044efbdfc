/*
 * Each LateUpdate moves the object's y toward the target's y plus heightDisplacement and keeps x
 * and z as they are; nothing happens without a target.
 */
using UnityEngine;

public class SmoothFollowSimple : MonoBehaviour
{

    public Transform target;
    Vector3 camera_pos;
    public float heightDisplacement = -3;

    public float yDamping = 1;

    void Awake()
    {

    }

    void Start()
    {


    }

    void LateUpdate()
    {
        if (target == null)
        {
            return;
        }

        // Lerps by yDamping times deltaTime: with yDamping 1 at 60 fps, about 1.7% of the gap per
        // frame, so the pace depends on frame rate.
        float posY = Mathf.Lerp(transform.position.y, target.position.y + heightDisplacement, yDamping * Time.deltaTime);

        // Invalid way of building new instance
        camera_pos.x = transform.position.x;
        camera_pos.y = posY;
        camera_pos.z = transform.position.z;

        transform.position = camera_pos;
    }
}
