/*
 * Each Update advances the particle system, including its children and without restarting it, by
 * unscaled frame time, so it runs while time is slowed or stopped.
 */
using UnityEngine;

public class ParticleUnscaled : MonoBehaviour 
{
	private ParticleSystem pSystem;

	private void Awake()
	{
		pSystem = this.gameObject.GetComponent<ParticleSystem>();
	}

	private void Update()
	{
		pSystem.Simulate(Time.unscaledDeltaTime, true, false);
	}
}
