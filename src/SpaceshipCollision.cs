/*
 * Handles the ship's contacts and health. Collisions are sorted by the other object's name into
 * hazards, freezes, star pickups or generic damage. Damage lowers GameManager.shield until it
 * reaches zero, and then DestroyShip swaps the visible ship for an instantiated pieces prefab and
 * asks for a checkpoint reset. Shield and freeze timers use Invoke by method name, so those
 * strings must match the method names. A lander hide and respawn animation runs from Update,
 * driven by two flags.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class SpaceshipCollision : MonoBehaviour
{
	public GameObject shipPieces;
	public GameObject p_hit;
	public GameObject p_star;
	public GameObject shipSpawn_fx;

	private SpaceshipMove spaceshipMove;
	private SpaceshipExpressions spaceshipExpressions;

	private List<GameObject> lostStars;

	private GameObject shipShield;
	private GameObject shipFrozenLayer;
	private GameObject shipFace;
	private GameObject shipBody;
	private GameObject shipContainer;
	private GameObject replacementShip;
	/// <summary>
	/// False for the three seconds after a hit, and from Awake onward in the scene with build index
	/// 1; while false, DoDamage returns at once.
	/// </summary>
	private bool allowDamage = true;

	private bool isHidingLander;
	private Vector3 hidePositionTarget;
	
	private bool isSpawningLander;

	void Awake ()
	{
		spaceshipMove = GetComponent<SpaceshipMove> ();

		shipContainer = transform.Find ("Container").gameObject;

		spaceshipExpressions = transform.Find ("Container/face").GetComponent<SpaceshipExpressions> ();
		shipShield = transform.Find ("Container/ship_shield").gameObject;
		shipFrozenLayer = transform.Find ("Container/ship_frozen").gameObject;
		shipFace = transform.Find ("Container/face").gameObject;
		shipBody = transform.Find ("Container/body").gameObject;


		allowDamage = true;
		// Local position the face and body slide to when hidden and start from when respawned;
		// hiding ends once body z passes 5.8.
		hidePositionTarget = new Vector3 (0f, 0f, 7.8f);
		lostStars = new List<GameObject> ();
		
		if (SceneManager.GetActiveScene().buildIndex == 1) {
			allowDamage = false;
		}
	}

	void Update ()
	{
		if (isHidingLander) {
			// Lerp by deltaTime*4 covers a share of the remaining gap each frame, so the parts
			// ease in and never quite arrive; the threshold check ends the move.
			shipFace.transform.localPosition = Vector3.Lerp (shipFace.transform.localPosition, hidePositionTarget, Time.deltaTime * 4f);
			shipBody.transform.localPosition = Vector3.Lerp (shipBody.transform.localPosition, hidePositionTarget, Time.deltaTime * 4f);
			
			if (shipBody.transform.localPosition.z > 5.8f) {
				shipFace.SetActive (false);
				shipBody.SetActive (false);
				isHidingLander = false;
			}
		}

		// Assumes the parts start at hidePositionTarget, where PreSpawnLander leaves them; if body
		// z is already under 0.2, PostSpawnLander runs on the first frame.
		if (isSpawningLander) {
			
			shipFace.SetActive (true);
			shipBody.SetActive (true);
			shipFace.transform.localPosition = Vector3.Lerp (shipFace.transform.localPosition, Vector3.zero, Time.deltaTime * 4f);
			shipBody.transform.localPosition = Vector3.Lerp (shipBody.transform.localPosition, Vector3.zero, Time.deltaTime * 4f);
			
			if (shipBody.transform.localPosition.z < 0.2f) {
				PostSpawnLander ();
			}
		}
	}

	void ShowDamage ()
	{
		allowDamage = false;

		shipShield.SetActive (true);

		// Cancelling first keeps a single pending HideDamage, so the window always ends three
		// seconds after the latest call.
		CancelInvoke ("HideDamage");
		Invoke ("HideDamage", 3f);
	}
	
	void HideDamage ()
	{
		allowDamage = true;

		shipShield.SetActive (false);
	}

	public void HideLander ()
	{
		isHidingLander = true;
	}
	
	public void ShowSpawnLanderEffect ()
	{
		shipSpawn_fx.SetActive (true);
	}

	public void HideSpawnLanderEffect ()
	{
		shipSpawn_fx.SetActive (false);
	}

	public void SpawnLander ()
	{
		isSpawningLander = true;
	}

	public void PreSpawnLander ()
	{
		shipFace.SetActive (false);
		shipBody.SetActive (false);

		shipFace.transform.localPosition = hidePositionTarget;
		shipBody.transform.localPosition = hidePositionTarget;
		
		GameManager.manager.DisableControls ();
	}

	public void PostSpawnLander ()
	{
		isSpawningLander = false;

		shipFace.SetActive (true);
		shipBody.SetActive (true);

		shipFace.transform.localPosition = Vector3.zero;
		shipBody.transform.localPosition = Vector3.zero;
		
		GameManager.manager.EnableControls ();
	}

	public void DestroyShip (Vector3 point, bool doExplode = true)
	{
		// The manager's shipIsDestroyed flag makes this run once per destruction; this method does
		// not clear it.
		if (GameManager.manager.shipIsDestroyed) {
			return;
		}

		GameManager.manager.shipIsDestroyed = true;
		GameManager.manager.crashes++;

		// Pending shield and freeze timers are dropped and their end states applied now, so the
		// wreck is neither shielded nor frozen.
		CancelInvoke ("HideDamage");
		CancelInvoke ("UnfreezeShip");

		HideDamage ();
		UnfreezeShip ();

		GameManager.manager.doZoomOutCamera = false;

		spaceshipExpressions.UpdateExpression (0);

		PreSpawnLander ();

		shipContainer.SetActive (false);

		spaceshipMove.Reset ();
		GameManager.manager.ResetToCheckpoint (3f);

		replacementShip = Instantiate (shipPieces, transform.position, transform.rotation);

		// Only direct children with a Rigidbody are pushed. With an explosion, the force scales
		// with speed, e.g. speed 40 gives 2; otherwise a fixed 0.5 with more upward lift is used.
		foreach (Transform item in replacementShip.transform) {
			if (item.gameObject.GetComponent<Rigidbody> () == null) {
				continue;
			}

			if (doExplode) {
				item.gameObject.GetComponent<Rigidbody> ().AddExplosionForce (GameManager.manager.speed * 0.05f, transform.position, 4f, 0.5f, ForceMode.Impulse);
			} else {
				item.gameObject.GetComponent<Rigidbody> ().AddExplosionForce (0.5f, transform.position, 4f, 0.9f, ForceMode.Impulse);
			}
		}

		if (doExplode) {
			replacementShip.transform.Find ("Explosion").gameObject.SetActive (true);

			AudioController.Play ("explosion");
		}
	}

	void FreezeShip ( float time = 2f )
	{
		GameManager.manager.isFrozen = true;
		
		shipFrozenLayer.SetActive (true);
		CancelInvoke ("UnfreezeShip");
		Invoke ("UnfreezeShip", time);
	}

	void UnfreezeShip ()
	{
		GameManager.manager.isFrozen = false;
		
		shipFrozenLayer.SetActive (false);
	}

	void OnTriggerEnter (Collider col)
	{
		// Matching uses the exact GameObject name, so an instance that Instantiate renamed to
		// CollectableStar(Clone) would not count.
		switch (col.gameObject.name) {
		case "CollectableStar":
			GameObject newItem = CFX_SpawnSystem.GetNextObject (p_star, true);
			Vector3 pos = col.gameObject.transform.position;
			pos.z = pos.z - 2;
			newItem.transform.position = pos;


			GameManager.manager.stars++;

			// Shows collected stars over the level's target, e.g. 4/12, with the target taken from
			// levelRatingList at gameLevelIndex.
			Singleton<StarsCollectTextManager>.Instance.SpawnAtWithValue (pos, GameManager.manager.stars.ToString () + "/" + GameManager.manager.levelRatingList [GameManager.manager.gameLevelIndex].stars.ToString ());
			
			Singleton<StarsSequenceSFXManager>.Instance.PlayNextInSequene ();


			col.gameObject.SetActive (false);

			break;
		default:
			break;
		}
	}

	void OnCollisionEnter (Collision col)
	{
		string name = col.gameObject.name;

		// The first matching name wins; mines are matched on the hit collider's name rather than
		// the object's name.
		if (name == "Dynamite") {
			Dynamite dynamite_script = col.gameObject.GetComponent<Dynamite> ();
			dynamite_script.Activate ();
		} else if (col.collider.name == "mine_collider") {
			MineNew mine_script = col.gameObject.GetComponent<MineNew> ();
			mine_script.Activate ();
		} else if (name == "spacemine") {
			Mine oldMine_script = col.gameObject.transform.parent.GetComponent<Mine> ();
			oldMine_script.ToggleTimer ();
		} else if (name == "beams") {
			DestroyShip (col.contacts [0].point, true);
		} else if (name == "MeteorIce") {
			FreezeShip ();
		} else if (name == "Icecube") {
			FreezeShip ();
		} else if (name != "unbroken_glass" && name != "broken_piece" && name != "breakable_broken_piece") {
			if (col.gameObject.layer != 19 && col.gameObject.tag != "interactive" && GameManager.manager.speed > 10) {
				DoDamage (20, col.contacts [0].point);
			}
		}
	}

	public void DoDamage (float amount, Vector3 point)
	{
		// E.g. a shield of 30 hit for 20 leaves 10, with a hit effect, a sound and a three-second
		// window; a later hit takes it to -10, which is clamped to 0 and destroys the ship.
		if (!allowDamage) {
			return;
		}

		GameManager.manager.shield -= amount;

		if (!GameManager.manager.shipIsDestroyed) {
			UpdateShipExpression ();
		}

		GameManager.manager.UpdateHearts (true);

		if (GameManager.manager.shield <= 0) {
			CancelInvoke ("HideDamage");
			GameManager.manager.shield = 0;
			DestroyShip (point, true);
		} else {
			GameObject newItem = CFX_SpawnSystem.GetNextObject (p_hit, true);
			Vector3 pos = point;
			pos.z = pos.z - 2;
			newItem.transform.position = pos;

			AudioController.Play ("hit");

			ShowDamage ();
		}
	}
	
	private void UpdateShipExpression ()
	{
		// Shield maps inversely onto types 6 down to 0 and is truncated: a shield of 0 gives 6 and
		// shieldMax gives 0.
		int type = (int)Utils.Map (GameManager.manager.shield, 0f, GameManager.manager.shieldMax, 6f, 0f);
		spaceshipExpressions.UpdateExpression (type);
	}
}
