using UnityEngine;
using System.Collections;

public class AutoDeactivateAfter : MonoBehaviour
{
    public float time = 4f;
    bool hasInitialised;

    void Start()
    {
        hasInitialised = false;
    }

    private void Update()
    {
        // The countdown starts once per activation. The flag is cleared whenever the object is
        // switched off, by the countdown or by other code, so the next activation starts it again.
        if (gameObject.activeSelf && !hasInitialised)
        {
            hasInitialised = true;
            StartCoroutine(doDeactivate());
        }
    }

    void OnDisable()
    {
        hasInitialised = false;
    }

    IEnumerator doDeactivate()
    {
        // Real time is used, so the delay still runs out while timeScale is zero.
        float waitTime = Time.realtimeSinceStartup + time;
        while (Time.realtimeSinceStartup < waitTime) { yield return 0; }

        gameObject.SetActive(false);

        hasInitialised = false;
    }
}
