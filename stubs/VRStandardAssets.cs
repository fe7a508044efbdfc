// Stand-in for the VR sample assets' input: VRInput raises OnDown, OnUp and OnClick from the
// "Fire1" button the host presses; VRInteractiveItem raises OnOver, OnOut and OnDown when the gaze
// pointer (the host) calls Over, Out and Down.
using System;
using UnityEngine;

namespace VRStandardAssets.Utils
{
	public class VRInput : MonoBehaviour
	{
		public enum SwipeDirection { NONE, UP, DOWN, LEFT, RIGHT }

		public event Action OnDown;
		public event Action OnUp;
		public event Action OnClick;
		public event Action<SwipeDirection> OnSwipe;

		void Update()
		{
			if (Input.GetButtonDown("Fire1") && OnDown != null) OnDown();
			if (Input.GetButtonUp("Fire1"))
			{
				if (OnUp != null) OnUp();
				if (OnClick != null) OnClick();
			}
		}
	}

	public class VRInteractiveItem : MonoBehaviour
	{
		public event Action OnOver;
		public event Action OnOut;
		public event Action OnDown;

		public void Over() { if (OnOver != null) OnOver(); }
		public void Out() { if (OnOut != null) OnOut(); }
		public void Down() { if (OnDown != null) OnDown(); }
	}
}
