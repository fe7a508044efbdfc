using UnityEngine;

/// <summary>
/// Shows up to three hearts for the shield level, fading them in and then hiding them again after a
/// short delay.
/// </summary>
public class SpaceshipHearts : MonoBehaviour {

	public Renderer heartRenderer_1;		// Renderer of heart_1
	public Renderer heartRenderer_2;		// Renderer of heart_2
	public Renderer heartRenderer_3;		// Renderer of heart_3
	public Material heartOn_material;		// Material of heart_on
	public Material heartOff_material;		// Material of heart_off
	public GameObject container;			// Container of all 3 hearts

	private FollowObject followObject;		// FollowObject component

	private bool isFadinIn;					// Whether the heart is fading in or out
	private float materialAlphaValue;		// Alpha value of the hearts representing the shield level
	private Color heartRenderer_1_colour;	// Colour of the first heart
	private Color heartRenderer_2_colour;	// Colour of the second heart
	private Color heartRenderer_3_colour;	// Colour of the third heart
	
	/// <summary>
	/// Static because the property ID is the same for every instance, so it is shared.
	/// </summary>
	private static int colorID;				// An id used to mod the color of the object

	// Awake is called when the script instance is being loaded
	private void Awake () {
		// We do not want to fadin-in the heart on awake
		isFadinIn = false;
		// Heart materials should be transparent by default
		materialAlphaValue = 0;
		// Set the FollowObject component
		followObject = GetComponent<FollowObject>();
		// Store id
		colorID = Shader.PropertyToID("_Color");
	}

	private void Start () {
		// Make the hearts follow the lander's `CamTraget` empty GameObject
		followObject.toFollow = GameObject.FindWithTag("lander").transform.Find("Container/CamTarget").transform;
	}
	
	// Every frame update the heart color
	private void Update () {
		// If supposed to be fading in
		if (isFadinIn) {
			// Lerp for smooth effect
			materialAlphaValue = Mathf.Lerp(materialAlphaValue, 1, Time.timeScale * 0.07f);
		} else {
			// Lerp for smooth effect
			materialAlphaValue = Mathf.Lerp(materialAlphaValue, 0, Time.timeScale * 0.1f);
		}
		
		// Set hearts alpha value
		heartRenderer_1_colour.a = materialAlphaValue;
		// The stored colours come from the material chosen in UpdateHearts, so only their alpha is
		// overwritten each frame.
		heartRenderer_2_colour.a = materialAlphaValue;
		heartRenderer_3_colour.a = materialAlphaValue;
		
		// Set color for each heart
		heartRenderer_1.material.SetColor(colorID, heartRenderer_1_colour);
		// Renderer.material gives a per-renderer material instance, so setting alpha here does not
		// change the shared on/off materials.
		heartRenderer_2.material.SetColor(colorID, heartRenderer_2_colour);
		heartRenderer_3.material.SetColor(colorID, heartRenderer_3_colour);
	}

	// Called from GameManager, this will set the hearts to the right state
	public void UpdateHearts () {
		// Maps the shield to 0..3 and truncates it, so a heart lights only when its full third is
		// reached (shield 0.66 of max gives 1 heart). A value outside 0..3 matches no case and
		// leaves the materials unchanged.
		switch ((int)Utils.Map(GameManager.manager.shield, 0, GameManager.manager.shieldMax, 0, 3)) {
			case 0:
				heartRenderer_1.material = heartOff_material;
				heartRenderer_2.material = heartOff_material;
				heartRenderer_3.material = heartOff_material;
				break;
			case 1:
				heartRenderer_1.material = heartOn_material;
				heartRenderer_2.material = heartOff_material;
				heartRenderer_3.material = heartOff_material;
				break;
			case 2:
				heartRenderer_1.material = heartOn_material;
				heartRenderer_2.material = heartOn_material;
				heartRenderer_3.material = heartOff_material;
				break;
			case 3:
				heartRenderer_1.material = heartOn_material;
				heartRenderer_2.material = heartOn_material;
				heartRenderer_3.material = heartOn_material;
				break;
		}
		
		// Store current material color
		heartRenderer_1_colour = heartRenderer_1.material.GetColor(colorID);
		// This must run after the material swap, because Update writes these colours back with its
		// own alpha.
		heartRenderer_2_colour = heartRenderer_2.material.GetColor(colorID);
		heartRenderer_3_colour = heartRenderer_3.material.GetColor(colorID);
	}

	// Called from GameManager, hearts will stop following the lander
	public void StopFollowing () {
		// Make the hearts stop following `CamTarget` empty GameObject
		followObject.toFollow = null;
	}

	// Called from GameManager, will hide hearts and set them back to start config
	public void Reset () {
		// Make the hearts follow the lander's `CamTraget` empty GameObject
		followObject.toFollow = GameObject.FindWithTag("lander").transform.Find("Container/CamTarget").transform;
		// Cancel any delayed calls
		CancelInvoke("inv_HideHeartsAfterShow");
		// All pending invokes are cancelled so that a queued show or hide cannot reopen or close
		// the container after a reset.
		CancelInvoke("inv_HideHearts");
		CancelInvoke("inv_ShowHearts");
		// Reset follow to start
		followObject.ResetToObject();
		// Hide hearts
		inv_HideHearts();
	}

	// Called from GameManager, will show the hearts
	public void ShowHearts (float delay = 0) {
		// Cancel any delayed calls
		CancelInvoke("inv_HideHeartsAfterShow");
		// Pending hides are cancelled so that an earlier hide timer cannot cut this show short.
		CancelInvoke("inv_HideHearts");
		// Show the heart after a delay
		Invoke("inv_ShowHearts", delay);
	}

	// Called from GameManager, will hide the hearts
	public void HideHearts (float time = 0) {
		// Stop fading in
		isFadinIn = false;
		// Hide the hearts after a delay
		Invoke("inv_HideHearts", time);
	}

	// Called from ShowHearts invoke, it will display the hearts
	private void inv_ShowHearts () {
		// Reset to start before displaying the hearts
		followObject.ResetToObject();
		// Enable container
		container.SetActive(true);
		// Start fading in
		isFadinIn = true;
		// Hide the hearts if the ship is not destroyed
		if (!GameManager.manager.shipIsDestroyed) {
			// While the ship is alive, the hearts stay for 2.5 s and then start a 2 s delayed
			// hide.
			Invoke("inv_HideHeartsAfterShow", 2.5f);
		}
	}
	
	// Called from a triggered invoke, it is used so hearts dont stay on the screen forever
	private void inv_HideHeartsAfterShow () {
		// The 2 s is the delay before the container is turned off; isFadinIn is cleared at once,
		// so the alpha fades out during that time.
		HideHearts(2);
	}
	
	// Called from HideHearts invoke, it will hide the hearts
	private void inv_HideHearts () {
		// Stop fading in
		isFadinIn = false;
		// Make hearts fully transparent
		materialAlphaValue = 0;
		// Disable container
		container.SetActive(false);
	}
}
