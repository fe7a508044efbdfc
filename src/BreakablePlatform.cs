using UnityEngine;

/// <summary>
/// Breaking swaps this intact object for its sibling "broken_pieces". A second call does nothing.
/// </summary>
public class BreakablePlatform : MonoBehaviour {
	private GameObject brokenPieces;		// Broken pieces object
	private GameObject unbrokenPiece;		// Unbroken object
	private bool isBroken;					// Is broken or not

	// Awake is called when the script instance is being loaded.
	private void Awake () {
		// Store unbroken object
		unbrokenPiece = gameObject;
		// Store broken pieces object
		brokenPieces = transform.parent.Find ("broken_pieces").gameObject;
		// It isnt broken
		isBroken = false;
	}
	
	// Called by LandingPads
	public void breakPlatform () {
		// If no need to break dont continue
		if (isBroken)
			return;
		// Mark platform as destroyed
		isBroken = true;
		
		unbrokenPiece.SetActive (false);
		brokenPieces.SetActive (true);
	}
}
