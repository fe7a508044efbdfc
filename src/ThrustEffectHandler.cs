using UnityEngine;

/// <summary>
/// Switches every child particle emitter and particle system on or off together for the engine
/// flame.
/// </summary>
public class ThrustEffectHandler : MonoBehaviour {

	private bool effectActive = false;					// Effect active state
	private ParticleEmitter[] childEmitters;			// Emitters we should store 	
	private ParticleSystem[] childSystems;				// Systems we should store

	// Use this for initialization
	private void Awake () {
		// Grab all particle emitters and particle systems
		childEmitters = GetComponentsInChildren<ParticleEmitter>();
		childSystems = GetComponentsInChildren<ParticleSystem>();

		// Set initial state of thrusters to disabled
		foreach(ParticleEmitter emitter in childEmitters) {
			emitter.emit = false;
			emitter.ClearParticles();
		}

		foreach(ParticleSystem system in childSystems) {
			system.enableEmission = false;
			// Used to clean out particles like burn marks so they don't stack
			system.Clear();
		}
	}

	// Called from SpaceshipMoveAI and SpaceshipMove
	public void SetThrustEffectActive(bool doThrust, bool hasSpeed = true) {	
		// Acts only when the state changes, so a call every frame does not restart or clear
		// particles.
		if (doThrust != effectActive) {
			// Enable/disable particle effects
			foreach(ParticleEmitter emitter in childEmitters)
			{
				emitter.emit = doThrust;
				
				// If lander is really slow disable `Smoke` particle
				if (!hasSpeed && doThrust && emitter.name == "Smoke")
					emitter.emit = false;
				
				// Clear back smoke particles whenever the state changes
				if (emitter.name == "BackSmoke")
					emitter.ClearParticles();
			}

			foreach(ParticleSystem system in childSystems)
			{
				system.enableEmission = doThrust;
			}

			// Store current state as a variable in this class
			effectActive = doThrust;
		}
	}
}
