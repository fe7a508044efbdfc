/*
 * Holds a fan's push force, randomised at start by up to ±5.
 */
using UnityEngine;

public class Fan : MonoBehaviour {
	
	public float force = 15;
	
	void Start () {
		force += Random.Range(-5f,5f);
	}
	
}
