/*
 * Toggles the shredder's own active state every 4 seconds, starting at 2.5 seconds. Each time it
 * turns on, the indicator beams show for 1.5 seconds before the final beams replace them, and
 * turning off hides both.
 */
using UnityEngine;

public class LaserShredder : MonoBehaviour {
	public GameObject finalBeams;
	public GameObject indicatorBeams;
	
	void Awake () {
		finalBeams.SetActive(false);
		indicatorBeams.SetActive(false);
		//toggle it's state (ie. on off etc)

		InvokeRepeating("toggleActive", 2.5f, 4f);
	}
	
	void toggleActive () {
		gameObject.SetActive(!gameObject.activeSelf);
		
		if(gameObject.activeSelf){
			indicatorBeams.SetActive(true);
			Invoke("showFinalBeams", 1.5f);
		} else {
			indicatorBeams.SetActive(false);
			finalBeams.SetActive(false);
		}
	}
	
	void showFinalBeams () {
		indicatorBeams.SetActive(false);
		finalBeams.SetActive(true);
	}
}
