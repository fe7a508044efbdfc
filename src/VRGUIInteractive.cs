/*
 * Connects a gaze-driven VR interactive item to a menu action chosen by the m_Function string,
 * with m_ExtraParam as the level number for GoToLevel. Hovering plays an optional button scale
 * tween in reverse and marks an optional 3D item selected; leaving plays the tween forward and
 * clears the selection. A click runs the action, and for every action except Unpause and DoDonate
 * it then deactivates this object. DoDonate holds scene loading through
 * SceneTransitionManager.IsReady until the checkout callback returns.
 */
using UnityEngine;
using VRStandardAssets.Utils;

public class VRGUIInteractive : MonoBehaviour
{
	[SerializeField]
	private VRInteractiveItem m_VRInteractiveItem;
	
	[SerializeField]
	private string m_Function;
	
	[SerializeField]
	private int m_ExtraParam;
	
	[SerializeField]
	private TweenScale m_UIButtonTween;
	
	[SerializeField]
	private InteractWhenSelected3d m_InteractWhenSelectedItem;

	void Awake()
	{
		m_VRInteractiveItem.OnOver += HandleOver;
		m_VRInteractiveItem.OnOut += HandleOut;
		m_VRInteractiveItem.OnDown += HandleClick;
	}

	void Start()
	{
		if(m_UIButtonTween)
		{
			// The duration stays zero until the first hover or exit sets it to 0.3 seconds.
			m_UIButtonTween.duration = 0.0f;
		}
		
		if(m_Function == "GoToLevel")
		{
			// Same rule as LevelSelect: a stored lock, a level of 6 or above, or a pending
			// full-version notice hides the button. m_ExtraParam is a 1-based level number, so
			// level 1 reads index 0.
			if(GameManager.manager.levelLockStates[m_ExtraParam-1] || m_ExtraParam >= 6 || GameManager.manager.showNotificationForFullVersion)
			{
				DisableInteraction();
			}
		}
	}

	void DisableInteraction()
	{
		gameObject.SetActive(false);
	}


	void HandleOver()
	{
		if(m_UIButtonTween)
		{
			m_UIButtonTween.duration = 0.3f;
			m_UIButtonTween.PlayReverse();
		}

		if(m_InteractWhenSelectedItem)
		{
			m_InteractWhenSelectedItem.Selected = true;
		}
	}

	void HandleOut()
	{
		if(m_UIButtonTween)
		{

			m_UIButtonTween.duration = 0.3f;
			m_UIButtonTween.PlayForward();
		}

		if(m_InteractWhenSelectedItem)
		{
			m_InteractWhenSelectedItem.Selected = false;
		}
	}

	void HandleClick()
	{
		if(m_Function == "Unpause")
		{
			GameManager.manager.Unpause();
		}
		else if(m_Function == "DoDonate")
		{
			AudioController.Play("click");

			Singleton<SceneTransitionManager>.Instance.IsReady = false; //prevent loading during donation menu
			Oculus.Platform.IAP.LaunchCheckoutFlow("donation").OnComplete(LaunchCheckoutFlowCallback);
		}
		else
		{
			switch(m_Function)
			{
				case "GoToMenu":
					AudioController.Play("click");

					GameManager.manager.GotoHome();
					break;

				case "GoToCredits":
					AudioController.Play("click");

					GameManager.manager.GotoCredits(0.6f);
					break;

				case "ReplayLevel":
					AudioController.Play("click");

					GameManager.manager.ReloadLevel();
					break;

				case "GoToLevel":
					AudioController.Play("click");

					GameManager.manager.GotoLevel(GameManager.manager.levelsStartIndex+m_ExtraParam, 0.5f);
					break;

				case "Quit":
					AudioController.Play("click");

					Application.Quit();
					break;

				case "Close":
					AudioController.Play("click");

					Singleton<VRGUIManager>.Instance.Hide();
					break;

				default:
					break;
			}

			// Deactivating after the action, even for an unknown name, stops a second click from
			// firing.
			DisableInteraction();
		}
	}

	void LaunchCheckoutFlowCallback(Oculus.Platform.Message<Oculus.Platform.Models.Purchase> msg)
	{
		// Either result re-enables scene loading. On success the purchase is consumed by SKU so it
		// can be bought again, then the donation flag is set and the menu loads.
		if (msg.IsError) {
			Debug.Log("purchase error");
			Singleton<SceneTransitionManager>.Instance.IsReady = true; //enable loading after donation menu
		}
		else {
			Oculus.Platform.Models.Purchase purchase = msg.GetPurchase();
			Oculus.Platform.IAP.ConsumePurchase(purchase.Sku);
			Debug.Log("purchased " + purchase.Sku);
			Singleton<SceneTransitionManager>.Instance.IsReady = true; //enable loading after donation menu
			
			GameManager.manager.demo_hasDonated = true;
			GameManager.manager.GotoHome();
		}
	}

}
