using UnityEngine;

/// <summary>
/// The landing-pad marker on the HUD. Its visuals are its children; a TweenScale on it gives the
/// pulse.
/// </summary>
public class ObjectiveIndicator : MonoBehaviour
{
	private TweenScale scaleTween;
	private bool pulseOut;

	void Awake()
	{
		scaleTween = GetComponent<TweenScale>();
	}

	public bool IsEnabled
	{
		set
		{
			foreach (Transform child in transform)
			{
				child.gameObject.SetActive(value);
			}
		}
	}

	public void StartScaleAnimation()
	{
		// Each finished half of the pulse plays the other half, until stopped.
		scaleTween.SetOnFinished(Pulse);
		pulseOut = false;
		Pulse();
	}

	public void StopScaleAnimation()
	{
		scaleTween.onFinished.Clear();
		scaleTween.enabled = false;
		transform.localScale = scaleTween.from;
	}

	private void Pulse()
	{
		pulseOut = !pulseOut;
		if (pulseOut)
		{
			scaleTween.PlayForward();
		}
		else
		{
			scaleTween.PlayReverse();
		}
	}
}
