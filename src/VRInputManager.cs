/*
 * Routes VR input events. A press advances to the next level when one is ready; otherwise it goes
 * to the ship controls. A release always goes to the ship controls, and swipes are received but do
 * nothing. Handlers are attached in OnEnable and detached in OnDisable, so a disabled component
 * gets no events.
 */
using UnityEngine;
using VRStandardAssets.Utils;

public class VRInputManager : MonoBehaviour {
	
	[SerializeField]
	private VRInput m_VRInput;

	[SerializeField]
	SpaceshipMove m_SpaceshipMove;
	
	private void OnEnable()
	{
		m_VRInput.OnDown += HandleDown;
		m_VRInput.OnUp += HandleUp;
		m_VRInput.OnSwipe += HandleSwipe;
	}
	
	
	private void OnDisable()
	{
		m_VRInput.OnDown -= HandleDown;
		m_VRInput.OnUp -= HandleUp;
		m_VRInput.OnSwipe -= HandleSwipe;
	}
	
	private void HandleDown()
	{
		if(GameManager.manager.isNextLevelReady) 
		{
			// If the next level is ready but the transition is not, the press is dropped rather
			// than passed to the ship.
			if(SceneTransitionManager.Instance.IsReady)
			{
				AudioController.Play("click");
				GameManager.manager.GotoLevel(GameManager.manager.currentLevel + 1, 0.5f);
			}
		}else
		{
			// The ship is optional; with none assigned, the press does nothing.
			if(m_SpaceshipMove) m_SpaceshipMove.HandleVRDown(); 
		}
	}
	
	private void HandleUp()
	{
		if(m_SpaceshipMove) m_SpaceshipMove.HandleVRUp(); 
	}
	
	private void HandleSwipe(VRInput.SwipeDirection direction)
	{
		
	}
}
