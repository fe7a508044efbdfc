/*
 * Plays a "blink" animation at random intervals around offset, keeping the animator disabled until
 * the first play; OnDisable freezes and unschedules it, OnEnable restores both.
 */
using UnityEngine;

public class StarShine : MonoBehaviour
{
    [SerializeField] public float randomRange = 0;
    [SerializeField] private float offset = 10f;
    private Animator anim;   

    void Awake()
    {
        anim = GetComponent<Animator>();
        anim.enabled = false;

        // Delay and repeat are each drawn once from offset±randomRange, e.g. 10±2 gives 8 to 12
        // seconds.
        InvokeRepeating("inv_Play", Random.Range(offset - randomRange, offset + randomRange), Random.Range(offset - randomRange, offset + randomRange));
    }

    void inv_Play()
    {
        anim.enabled = true;
        anim.Play("blink", -1, 0);
    }

    /// <summary>
    /// Also runs right after Awake, when speed is still 1, so Awake's schedule is not doubled.
    /// </summary>
    void OnEnable()
    {
        // After OnDisable stopped it, the blink gets its speed back and is scheduled again.
        if (anim.speed == 0)
        {
            anim.speed = 1;
            InvokeRepeating("inv_Play", Random.Range(offset - randomRange, offset + randomRange), Random.Range(offset - randomRange, offset + randomRange));
        }
    }

    void OnDisable()
    {
        anim.speed = 0;
        CancelInvoke("inv_Play");
    }
}
