using UnityEngine;

public class Laser : MonoBehaviour {
	
	public LayerMask layerMask;
	public GameObject endEffect;
	public bool alwaysOn = false;

	LineRenderer line;
	Material lineMaterial;
	float noiseOffset, coreCoef, noiseCoef;

	bool isActive;
	float coreJitter = 0.6f;

	GameObject parentGameObject;

	float fps = 15.0f;

	void Start () {
		// Beam visibility follows the grandparent object, so disabling the emitter housing
		// silences the beam.
		parentGameObject = transform.parent.parent.gameObject;

		// we get the line rendered so we can draw the line from point to point
		line = gameObject.GetComponent<LineRenderer>();
		lineMaterial = line.material;

		if(alwaysOn){
			isActive = true;
			line.enabled = true;
		}
		else{
			// pretoggle lasers normal temporal behaviour
			InvokeRepeating("inv_toggleActive", Random.Range(1f,3f), Random.Range(1f,3f));
		}

		fps = GameManager.manager.fpsAux;
		if (fps > 0.0f) {
			InvokeRepeating ("UpdateRevised", 0.2f, 1f / fps);
		} else {
			fps = 15f;
			InvokeRepeating ("UpdateRevised", 0.2f, 1f / fps);
		}
	}

	void UpdateRevised () {
		//only do the laser if the forcefield is active
		if(isActive && parentGameObject.activeSelf){
			// aim the ray from the origin (of the laser emitter) to the direction the laser is facing
			Ray ray = new Ray(transform.position, transform.forward);
			line.SetPosition(0, ray.origin);
			RaycastHit hit;
			
			// Ray stops at 100 units; with no hit the line is drawn to full length and the end
			// effect hidden.
			if(Physics.Raycast(ray, out hit, 100, layerMask.value)) {
				line.SetPosition(1, hit.point);
				endEffect.transform.position = hit.point;
				endEffect.SetActive(true);
				// The ship is only destroyed when cheats are off and it isn't already destroyed,
				// so the blast isn't repeated each tick.
				if((GameManager.manager.cheatMode == false) && hit.rigidbody && !GameManager.manager.shipIsDestroyed && hit.rigidbody.tag == "lander") {
					SpaceshipCollision col = hit.rigidbody.GetComponent<SpaceshipCollision>();
					AudioController.Play("laser_blast");
					col.DestroyShip( hit.rigidbody.transform.position);
				}
			}
			else {
				line.SetPosition(1, ray.GetPoint(100));
				endEffect.SetActive(false);
			}
			
			line.enabled = true;
			
			// Scroll offset advances by the repeat interval and is wrapped to 0..1 so the noise
			// texture scrolls forever without the value growing.
			noiseOffset += 5 * (1f / fps);
			if (noiseOffset > 1) {
				noiseOffset -= 1;
			}
			
			if (noiseOffset < 0) {
				noiseOffset += 1;
			}
			
			// Core brightness jitters in 0.2..0.8 around 0.5, giving the flicker.
			coreCoef = 0.5f + Random.Range(-coreJitter * 0.5f, coreJitter * 0.5f);
			lineMaterial.SetFloat("_CoreCoef", coreCoef);
			
			noiseCoef = Random.Range(-0.4f, -0.1f);
			lineMaterial.SetFloat("_NoiseCoef", noiseCoef);
			
			lineMaterial.SetTextureOffset("_NoiseMask", new Vector2(noiseOffset , 1));
		} else {
			line.enabled = false;
		}
	}

	void FireLaser () {
		// aim the ray from the origin (of the laser emitter) to the direction the laser is facing
		Ray ray = new Ray(transform.position, transform.forward);
		line.SetPosition(0, ray.origin);
		RaycastHit hit;

		if(Physics.Raycast(ray, out hit, 100, layerMask.value))
		{
			line.SetPosition(1, hit.point);
			endEffect.transform.position = hit.point;
			endEffect.SetActive(true);
			if((GameManager.manager.cheatMode == false) && hit.rigidbody && hit.rigidbody.tag == "lander") {
				SpaceshipCollision col = hit.rigidbody.GetComponent<SpaceshipCollision>();
				AudioController.Play("laser_blast");
				col.DestroyShip( hit.rigidbody.transform.position);
			}
		}
		else
		{
			line.SetPosition(1, ray.GetPoint(100));
			endEffect.SetActive(false);
		}

		line.enabled = true;

		noiseOffset += 5 * Time.deltaTime;
		if (noiseOffset > 1)
		{
			noiseOffset -= 1;
		}

		if (noiseOffset < 0)
		{
			noiseOffset += 1;
		}

		coreCoef = 0.5f + Random.Range(-coreJitter * 0.5f, coreJitter * 0.5f);
		lineMaterial.SetFloat("_CoreCoef", coreCoef);

		noiseCoef = Random.Range(-0.4f, -0.1f);
		lineMaterial.SetFloat("_NoiseCoef", noiseCoef);

		lineMaterial.SetTextureOffset("_NoiseMask", new Vector2(noiseOffset , 1));
	}

	void inv_toggleActive () {
		isActive = !isActive;
		// Turning off hides the line at once rather than waiting for the next tick.
		if (!isActive) line.enabled = false;
	}
}
