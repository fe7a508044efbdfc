/*
 * Backs the settings screen: Awake copies the current audio, replays and control settings into
 * three labels, and each Cycle handler flips or advances one setting and updates its label.
 * Replays and control type are written to PlayerPrefs on every change. Audio is kept only in
 * AudioListener.volume, where exactly 1 means on.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class Settings : MonoBehaviour
{
	public UILabel text_audio;
	public UILabel text_controls;
	public UILabel text_replays;

	void Awake()
	{
		if(!GameManager.manager) return;

		if(AudioListener.volume == 1)
		{
			text_audio.text = "ON";
		}
		else
		{
			text_audio.text = "OFF";
		}

		if(GameManager.manager.replaysEnabled == true)
		{
			text_replays.text = "ON";
		}
		else
		{
			text_replays.text = "OFF";
		}

		// The int is compared with the MobileControlType values; a value that matches none of them
		// leaves the label's text unchanged.
		switch(GameManager.manager.mobileControlType)
		{
			case (int)MobileControlType.TILT:
				text_controls.text = "TILT";
				break;
			case (int)MobileControlType.TOUCH:
				text_controls.text = "SLIDE";
				break;
			case (int)MobileControlType.BUTTONS:
				text_controls.text = "BUTTONS";
				break;
			default:
				break;
		}
	}

	public void CycleAudio()
	{
		AudioController.Play("click");

		// Any volume other than exactly 1, such as 0.5, counts as off, so this click sets it to
		// full.
		if (AudioListener.volume == 1f)
		{
			AudioListener.volume = 0f;
			text_audio.text = "OFF";
		}
		else
		{
			AudioListener.volume = 1f;
			text_audio.text = "ON";
		}
	}

	public void CycleReplays()
	{
		AudioController.Play("click");

		if (GameManager.manager.replaysEnabled == false)
		{
			GameManager.manager.replaysEnabled = true;
			text_replays.text = "ON";
		}
		else
		{
			GameManager.manager.replaysEnabled = false;
			text_replays.text = "OFF";
		}

		PlayerPrefs.SetInt("replaysEnabled",Utils.BoolToInt(GameManager.manager.replaysEnabled));
		PlayerPrefs.Save();

	}

	public void CycleControls()
	{
		AudioController.Play("click");

		// Steps through 0, 1 and 2, then wraps; e.g. 2 becomes 3, which is reset to 0.
		GameManager.manager.mobileControlType++;

		if(GameManager.manager.mobileControlType > 2)
		{
			GameManager.manager.mobileControlType = 0;
		}

		switch(GameManager.manager.mobileControlType)
		{
			case (int)MobileControlType.TILT:
				text_controls.text = "TILT";
				break;
			case (int)MobileControlType.TOUCH:
				text_controls.text = "SLIDE";
				break;
			case (int)MobileControlType.BUTTONS:
				text_controls.text = "BUTTONS";
				break;
			default:
				break;
		}

		PlayerPrefs.SetInt("mobileControlType",GameManager.manager.mobileControlType);
		PlayerPrefs.Save();
	}

	public void CycleGraphics()
	{
	}

	public void GotoIntro()
	{
		AudioController.Play("click");

		GameManager.manager.GotoHome();
	}

	public void GotoCredits()
	{
		AudioController.Play("click");

		GameManager.manager.GotoCredits();
	}

	public void ClearData()
	{
		AudioController.Play("click");

		GameManager.manager.ClearData();

		// Only the replays label is refreshed here; the audio and controls labels keep their text.
		text_replays.text = GameManager.manager.replaysEnabled ? "ON" : "OFF";
	}
}
