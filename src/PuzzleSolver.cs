/*
 * Keeps a physics object inside a box around its spawn point. Leaving any nonzero limit hides it
 * and returns it to start after 2 seconds; if the ship is destroyed and a checkpoint is set, it
 * stays visible and returns after 3 seconds. ressetingObject halts the checks until
 * inv_resetObject runs.
 */
using UnityEngine;

public class PuzzleSolver : MonoBehaviour
{
    [SerializeField] private Checkpoint m_checkpoint = null;

    public Vector2 rangeMin = Vector2.zero;
    public Vector2 rangeMax = Vector2.zero;

    private Vector3 startingPosition, newPosition;
    private bool ressetingObject;
    private Rigidbody rigidbody;

    void Awake()
    {
        startingPosition = transform.position;
        rigidbody = GetComponent<Rigidbody>();
    }

    void inv_resetObject()
    {
        newPosition = startingPosition;

        Collider[] colliders = Physics.OverlapSphere(startingPosition, 2);
        if (colliders.Length > 0)
        {
            for (int i = 0; i < colliders.Length; i++)
            {
                if (colliders[i].name == "lander_collider")
                {
                    // Steps 2 units right if the lander is to the left, otherwise 3 units left.
                    newPosition.x += (colliders[i].transform.position.x < startingPosition.x) ? 2 : -3;
                    break;
                }
            }
        }


        transform.position = newPosition;
        rigidbody.velocity = Vector3.zero;
        rigidbody.angularVelocity = Vector3.zero;
        gameObject.SetActive(true);
        ressetingObject = false;
    }

    void ResetObject(float after = 0, bool hide = true)
    {
        if (!gameObject.activeSelf)
            return;

        // Set before the delay so later Updates return early instead of restarting the timer every
        // frame.
        ressetingObject = true;
        gameObject.SetActive(!hide);
        CancelInvoke("inv_resetObject");
        Invoke("inv_resetObject", after);
    }

    void Update()
    {
        // Both ranges at zero turn the check off.
        if (GameManager.manager.isLevelCompleted || ressetingObject || (rangeMin == Vector2.zero && rangeMax == Vector2.zero) || GameManager.manager.ship == null)
        {
            return;
        }

        if (GameManager.manager.shipIsDestroyed && m_checkpoint != null)
        {
            ResetObject(3, false);
            return;
        }
        //reset object
        if ((rangeMin.x != 0 && transform.position.x < startingPosition.x + rangeMin.x) ||
                (rangeMax.x != 0 && transform.position.x > startingPosition.x + rangeMax.x) ||
                (rangeMin.y != 0 && transform.position.y < startingPosition.y + rangeMin.y) ||
                (rangeMax.y != 0 && transform.position.y > startingPosition.y + rangeMax.y))
        {
            // A limit of 0 leaves that side unchecked; e.g. start x 5 with rangeMin.x -4 resets
            // once x drops below 1.
            ResetObject(2, true);
        }
    }
}
