/*
 * Runs one configured action on the next VR click: go to the intro target, go to the menu, go to
 * the menu after the full-version notice, or quit. The handler removes itself on the first click,
 * so later clicks do nothing until the object is disabled and enabled again.
 */
using UnityEngine;
using VRStandardAssets.Utils;

public class TapToContinue : MonoBehaviour
{
	[SerializeField]
	private VRInput m_VRInput;
	
	[SerializeField]
	private string m_Function;

	void OnEnable()
	{
		m_VRInput.OnClick += HandleVRClick;
	}

	void OnDisable()
	{
		m_VRInput.OnClick -= HandleVRClick;
	}

	private void HandleVRClick()
	{
		m_VRInput.OnClick -= HandleVRClick;

		// A failed entitlement replaces the configured action with Quit.
		if (!GameManager.manager.isOculusApplicationEntitled) {
			m_Function = "Quit";
		}

		switch(m_Function)
		{
			case "GoToIntro":
				AudioController.Play("click");
				GameManager.manager.GotoLevel(GameManager.manager.pageToGoAfterIntro,0.6f);
				break;
			case "GoToMenu":
				AudioController.Play("click");
				GameManager.manager.GotoHome(0.3f);
				break;
			case "GoToMenuAfterNotification":
				if(GameManager.manager.showNotificationForFullVersion)
				{
					AudioController.Play("click");
					GameManager.manager.GotoHome(0.3f);
					GameManager.manager.showNotificationForFullVersion = false;
				}
				break;
			case "Quit":
				AudioController.Play("click");
				Application.Quit();
				break;
			default:
				break;
		}
	}
}
