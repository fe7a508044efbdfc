using UnityEngine;

public class MoveAwayTowardsTarget : MonoBehaviour
{

    public Transform target;
    public Transform objectToAvoid;
    Rigidbody m_rigidbody;
    float speed = 3.0f;

    void Awake()
    {
        m_rigidbody = GetComponent<Rigidbody>();
    }

    void FixedUpdate()
    {
        if (objectToAvoid == null || target == null)
            return;

        // Within 5 units, a force of 3 pushes directly away on each physics step. Exact overlap
        // normalizes to zero, so there is no push.
        if (Vector3.Distance(transform.position, objectToAvoid.position) < 5.0f)
        {
            Vector3 awayDir = transform.position - objectToAvoid.position;
            awayDir.Normalize();

            m_rigidbody.AddForce(awayDir * speed);
        }
    }
}
