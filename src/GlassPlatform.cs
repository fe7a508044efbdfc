using UnityEngine;

public class GlassPlatform : MonoBehaviour {
	
	GameObject unbrokenGlass, brokenPieces;
	bool isBroken;
	
	void Awake() {
		// want to start the glass as being unbroken
		unbrokenGlass = gameObject;
		// get access to the broken pieces
		brokenPieces = transform.parent.Find("broken_pieces").gameObject;
		// this glass starts as being unbroken
		isBroken = false;
	}
	
	// if anything but a broken piece enters this trigger area then break the glass
	void OnTriggerEnter(Collider col) {
		// Broken pieces must be excluded or the shards would re-enter the trigger and replay the
		// sound.
		if(col.gameObject.name != "broken_piece"){  
			breakGlass();
		}
	}
	
	public void breakGlass() {
		if(isBroken) {
			return;
		}
		isBroken = true;
		// Unbroken plate is disappears
		unbrokenGlass.SetActive(false);
		// Broken pieces appearts
		brokenPieces.SetActive(true);
		// play glass breaking sound
		AudioController.Play("glass");
	}
}
