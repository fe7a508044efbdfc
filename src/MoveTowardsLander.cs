using UnityEngine;

public class MoveTowardsLander : MonoBehaviour
{

	MultiUpdateManager.MoveTowardsLanderItem moveTowardsLanderItem = null;
	
    void Start()
    {
		// Registers only if a MultiUpdateManager exists at Start. Without one, this component does
		// nothing.
		if(MultiUpdateManager.Instance != null)
		{
			moveTowardsLanderItem = MultiUpdateManager.Instance.AddMoveTowardsLanderItem(this.transform);
		}
    }

	/// <summary>
	/// Unregisters so the manager stops moving this transform.
	/// </summary>
	void OnDestroy()
	{
		if(moveTowardsLanderItem != null)
		{
			MultiUpdateManager.Instance.RemoveMoveTowardsLanderItem(moveTowardsLanderItem);
		}
	}

	public void Disable()
	{
		if(moveTowardsLanderItem != null)
		{
			MultiUpdateManager.Instance.RemoveMoveTowardsLanderItem(moveTowardsLanderItem);
		}
	}
}
