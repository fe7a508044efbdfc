/*
 * Chains a position tween through four legs, (0,0) to (0,60) to (60,40) to (0,60) and back to
 * (0,0), setting from and to and replaying on each finish callback.
 */
using UnityEngine;

public class ThumbMoveInCircle : MonoBehaviour
{
	public TweenPosition tweenPosition;

	int currentTweenIndex;

	// Use this for initialization
	void Awake ()
	{
		currentTweenIndex = 0;
	}

	// Use this for initialization
	void Start()
	{
	}

	public void OnTweenFinished()
	{
		// The index is incremented before the switch, so the first callback sets up leg 1; after
		// leg 3 the index becomes -1, and the next call starts again at leg 0.
		currentTweenIndex++;

		switch(currentTweenIndex)
		{
			case 0:
				tweenPosition.from = new Vector3(0,0,0);
				tweenPosition.to = new Vector3(0,60,0);
				break;
			case 1:
				tweenPosition.from = new Vector3(0,60,0);
				tweenPosition.to = new Vector3(60,40,0);
				break;
			case 2:
				tweenPosition.from = new Vector3(60,40,0);
				tweenPosition.to = new Vector3(0,60,0);
				break;
			case 3:
				tweenPosition.from = new Vector3(0,60,0);
				tweenPosition.to = new Vector3(0,0,0);
				break;
			default:
				break;
		}

		tweenPosition.ResetToBeginning();
		tweenPosition.PlayForward();

		if(currentTweenIndex >= 3)
		{
			currentTweenIndex = -1;
		}
	}
}
