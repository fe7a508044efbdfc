using UnityEngine;

public class MinimapFollow : MonoBehaviour
{
	public Transform target;

	// Use this for initialization
	void Start ()
	{


	}
	
	// Update is called once per frame
	void LateUpdate ()
	{
		// The minimap stops following when the target is unassigned or destroyed.
		if(!target)
		{
			return;
		}

		// Only x and y follow the target; z is kept so the minimap camera keeps its own depth.
		transform.position = new Vector3(target.position.x,target.position.y,transform.position.z);
	}
}
