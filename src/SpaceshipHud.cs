using UnityEngine;

/// <summary>
/// Swaps the fuel or shield texture to match the current level.
/// </summary>
public class SpaceshipHud : MonoBehaviour {

	public bool isFuel = true;						// Is it a fuel or shield hud display;
	public Texture[] textures;						// Array with hud display textures

	private int numOfTextures;						// Number of availible textures

	// Use this for initialization
	private void Start () {
		// Set number of textures
		numOfTextures = textures.Length;
		// Initial texture will be set to the last one, this way it will not sho anything
		GetComponent<Renderer>().material.SetTexture("_MainTex", textures[numOfTextures-1]);
	}

	// Every frame split fuelMax or shieldMax into X (number of availible textures) sections and set the right one
	private void FixedUpdate () {
		// Fuel maps in reverse, so a full tank gives texture 0 and an empty one gives the last
		// texture. The shield maps forward. A value past the max, or below 0, gives an index
		// outside the array.
		int index;
		
		// Get the right state based on fuelMax or shieldMax
		if (isFuel)
			index = (int) Utils.Map(GameManager.manager.fuel, 0, GameManager.manager.fuelMax, numOfTextures-1, 0);
		else
			index = (int) Utils.Map(GameManager.manager.shield, 0, GameManager.manager.shieldMax, 0, numOfTextures-1);
			
		// Set the right texture
		GetComponent<Renderer>().material.SetTexture("_MainTex", textures[index]);
	}
}
