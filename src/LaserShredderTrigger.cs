/*
 * When a collider tagged lander_collider enters, the ship is destroyed 0.1 seconds later at that
 * collider's position, unless the collider is gone by then.
 */
using UnityEngine;

public class LaserShredderTrigger : MonoBehaviour {
	Collider col;
	void OnTriggerEnter(Collider other) {
		if(other.tag == "lander_collider"){
			// set the ship to be explodable
			col = other;
			Invoke("destroyTarget", 0.1f);
		} else{
			// don't destroy anything
		}
	}
	void destroyTarget () {
		if(col == null) return;
		SpaceshipCollision cc = GameManager.manager.ship.GetComponent<SpaceshipCollision>();
		AudioController.Play("laser_blast");
		cc.DestroyShip( col.transform.position ); 
	}
}
