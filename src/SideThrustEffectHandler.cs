/*
 * Switches the child particle effects only when paramsArray[0] differs from the last applied
 * state, so repeated calls are ignored. When turning on with paramsArray[1] false, the emitter
 * named Smoke stays off.
 */
using UnityEngine;

public class SideThrustEffectHandler : MonoBehaviour
{
	bool effectActive;

	public SideThrustEffectHandler ()
	{
	}

	public void SetThrustEffectActive (bool[] paramsArray)
	{
		if (paramsArray [0] != effectActive) {
			ParticleEmitter[] emitters = GetComponentsInChildren<ParticleEmitter> ();
			ParticleSystem[] particles = GetComponentsInChildren<ParticleSystem> ();

			foreach (ParticleEmitter emitter in emitters) {
				emitter.emit = paramsArray [0];

				if (!paramsArray [1] && paramsArray [0] && emitter.name == "Smoke") {
					emitter.emit = false;
				}
			}


			foreach (ParticleSystem particle in particles) {
				particle.enableEmission = paramsArray [0];
			}

			effectActive = paramsArray [0];
		}
	}
}
