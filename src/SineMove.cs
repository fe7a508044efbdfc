/*
 * Passes the per-axis sine amplitude, frequency and delay, together with the unscaled-time flag,
 * to MultiUpdateManager at Start, and removes the entry on destroy. This component moves nothing
 * itself. Values changed after Start are not passed on, and nothing is registered if no manager
 * instance exists at Start.
 */
using UnityEngine;

public class SineMove : MonoBehaviour
{
    [SerializeField]
    bool m_IsUnscaled = false;

	public float amplitude_x = 0;
    public float frequency_x = 0;
    public float delay_x = 0;

    public float amplitude_y = 0;
    public float frequency_y = 0;
    public float delay_y = 0;

    public float amplitude_z = 0;
    public float frequency_z = 0;
    public float delay_z = 0;

    MultiUpdateManager.SineMoveItem sineMoveItem = null;
	
		

    void Start()
    {
		if(MultiUpdateManager.Instance != null)
		{
            sineMoveItem = MultiUpdateManager.Instance.AddSineMoveItem(this.transform, amplitude_x, frequency_x, delay_x, amplitude_y, frequency_y, delay_y, amplitude_z, frequency_z, delay_z, m_IsUnscaled);
		}
    }

	void OnDestroy() 
	{
        if(sineMoveItem != null)
		{
            MultiUpdateManager.Instance.RemoveSineMoveItem(sineMoveItem);
		}
	}
}
