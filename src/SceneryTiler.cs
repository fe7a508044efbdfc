using UnityEngine;

/**
 * Do not destroy objects in a scene, but move them!
 * once every x meters you have to move them in + / + or - / - 
 * direction (depending in your direction), back to its orgin.
 * 
 * Works on X-Y-Axis.
 */
public class SceneryTiler : MonoBehaviour
{
    public Transform target;
    int m_x_disp = 264;
    int m_y_disp = 240;

    Vector3 newPosition = Vector3.zero;

    private void Update()
    {
        // Specified Object to follow
        if (target == null)
            return;

        // Calculate newPosition for Object
        newPosition.x = Mathf.Floor(target.position.x / m_x_disp) * m_x_disp;
        newPosition.y = Mathf.Floor(target.position.y / m_y_disp) * m_y_disp;

        // If the position has changed in these axis,
        // make into the x and y axis to follow also
        if (transform.position.x != newPosition.x ||
            transform.position.y != newPosition.y)
        {
            // z is always set to 0, since newPosition.z is never assigned.
            transform.position = newPosition;
        }

    }



}
