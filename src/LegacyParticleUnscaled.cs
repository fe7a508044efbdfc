/*
 * Advances the legacy particle emitter by unscaled frame time every Update, so it keeps animating
 * when the time scale is slowed or zero.
 */
using UnityEngine;

public class LegacyParticleUnscaled : MonoBehaviour 
{
	private ParticleEmitter pSystem;

	private void Awake()
	{
		pSystem = this.gameObject.GetComponent<ParticleEmitter>();
	}
	
	private void Update()
	{
		pSystem.Simulate(Time.unscaledDeltaTime);		
	}
}
