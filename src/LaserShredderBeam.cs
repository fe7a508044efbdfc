/*
 * Animates a shredder beam. Start sets the far end of the line, then a repeating timer at the
 * game's fps value (15 when that value is not positive) jitters the material's core and noise
 * coefficients and scrolls its noise texture.
 */
using UnityEngine;

public class LaserShredderBeam : MonoBehaviour {
	
	LineRenderer lr;
	public int laserSize = 100;
	Vector3 laserVector;
	
	Material lineMaterial; 
	float noiseOffset, coreCoef, noiseCoef;
	float coreJitter = 0.6f;

	float fps = 15.0f;
	
	void Awake () {
		lr = GetComponent<LineRenderer>();
		lineMaterial = lr.material;

		laserVector = new Vector3(0f, 0 , laserSize); 
	}
	
	void Start () {
		//fire the laser		
		lr.SetPosition(1, laserVector);

		fps = GameManager.manager.fpsAux;
		if (fps > 0.0f) {
			InvokeRepeating ("UpdateRevised", 0.2f, 1f / fps);
		} else {
			fps = 15f;
			InvokeRepeating ("UpdateRevised", 0.2f, 1f / fps);
		}
	}

	void UpdateRevised () {
		//gives the ilusion that its vibrating
		noiseOffset += 5 * (1f / fps);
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
}
