/*
 * Destroys its own GameObject a set number of seconds after Start, using Invoke.
 */
using UnityEngine;

public class AutoDestroyAfter : MonoBehaviour
{
    public float time = 4f;

    void Start()
    {
        Invoke("doDestroy",time);
    }

    void doDestroy() {

		Destroy(gameObject);
	}
}
