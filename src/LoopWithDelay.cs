/*
 * Loops a scale tween from its finish callback: if it ends at x scale 1 it waits one second and
 * plays forward, otherwise it reverses at once.
 */
using UnityEngine;

public class LoopWithDelay : MonoBehaviour
{
	public TweenScale tweenScale;
	
	// Use this for initialization
	void Awake ()
	{
	}
	
	public void OnTweenFinished()
	{
		if(tweenScale.value.x == 1.0f)
		{
			tweenScale.delay = 1.0f;
			tweenScale.PlayForward();
		}
		else
		{
			tweenScale.delay = 0.0f;
			tweenScale.PlayReverse();
		}
	}
}
