/*
 * Eases local scale toward growScale while Selected is true, and back to the scale it had in Awake
 * otherwise.
 */
using UnityEngine;

public class GrowWhenSelected3d : InteractWhenSelected3d {

	[SerializeField]
	Vector3 growScale = new Vector3(1.3f, 1.3f, 1.3f);
	Vector3 normalScale;
	Vector3 target;
	
	void Awake()
	{
		normalScale = transform.localScale;
	}
	
	void Update()
	{
		target = normalScale;
		
		if(Selected)
		{
			target = growScale;
		}
				
		// Each frame closes 3 times deltaTime of the remaining gap, so it approaches the target
		// without exactly reaching it.
		transform.localScale = Vector3.Lerp(transform.localScale, target, Time.deltaTime * 3f);
	}
}
