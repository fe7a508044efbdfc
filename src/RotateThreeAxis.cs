/*
 * Registers its transform and its x, y, z and randomRange settings with MultiUpdateManager at
 * Start, and removes the entry on destroy or Disable. Settings changed after Start are not passed
 * on. If no manager instance exists at Start, nothing is registered.
 */
using UnityEngine;

public class RotateThreeAxis : MonoBehaviour
{
    public float x;
    public float y;
    public float z;
    public float randomRange;

    MultiUpdateManager.RotateThreeAxisItem rotateThreeAxisItem = null;

	void Start()
	{
		if(MultiUpdateManager.Instance != null)
		{
			rotateThreeAxisItem = MultiUpdateManager.Instance.AddRotateThreeAxisItem(this.transform, x, y, z, randomRange);
		}
	}

	void OnDestroy()
	{
		if(rotateThreeAxisItem != null)
		{
			MultiUpdateManager.Instance.RemoveRotateThreeAxisItem(rotateThreeAxisItem);
		}
	}

	public void Disable()
	{
		if(rotateThreeAxisItem != null)
		{
			MultiUpdateManager.Instance.RemoveRotateThreeAxisItem(rotateThreeAxisItem);
		}
	}
}
