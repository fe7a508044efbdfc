using UnityEngine;
using Oculus.Platform;

// This script handles Oculus Platform's Application Entitlement API request. When the entitlement check fails, it displays the "Quit" button instead of the "Play" button
public class OculusApplicationEntitlement : MonoBehaviour {
	[SerializeField]
	GameObject m_TapToPlay;
	
	[SerializeField]
	GameObject m_TapToQuit;
	
	void Awake() {
		// The check runs asynchronously; until its callback fires the Play button stays as laid
		// out in the scene.
		Entitlements.IsUserEntitledToApplication().OnComplete(HandleOculusApplicationEntitlement);
	}
	
	private void HandleOculusApplicationEntitlement(Message msg) {
		// Only an error changes anything; a successful reply leaves the entitled flag at whatever
		// GameManager already holds.
		if (msg.IsError) {
			m_TapToPlay.SetActive(false);
			m_TapToQuit.SetActive(true);

			GameManager.manager.isOculusApplicationEntitled = false;
		}
	}
}
