/*
 * Holds the public Selected flag that subclasses read each frame to drive their effect.
 */
using UnityEngine;

public class InteractWhenSelected3d : MonoBehaviour {

	public bool Selected;
}
