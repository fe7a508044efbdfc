/*
 * Animates a VR panel in and out. Show marks it as animating in and turns the panel on. Hide marks
 * it as animating out and turns off the jet and interactive items. Update eases local position and
 * scale, using unscaled time, toward the end pose at full scale or the start pose at zero scale.
 * Once shrinking reaches 0.05 the panel is switched off. Visibility sets
 * SceneTransitionManager.IsReady to its opposite, so transitions are ready only while the panel is
 * hidden.
 */
using UnityEngine;

public class VRGUIManager : Singleton<VRGUIManager>
{
	[SerializeField]
	Vector3 m_StartPosition;
	[SerializeField]
	Vector3 m_EndPosition;
	[SerializeField]
	GameObject m_RocketJet;

	[SerializeField]
	GameObject m_GUIInteractiveItems;

	[SerializeField]
	GameObject m_Panel;

	Vector3 m_TargetPosition;
	Vector3 m_TargetScale;

	bool m_IsAnimatingIn = false;

	bool m_IsVisible = true;

	public void Show(bool isInteractive = false, bool animate = true) 
	{
		// Interactive items are shown only when isInteractive is true.
		m_GUIInteractiveItems.SetActiveRecursively(isInteractive);
		m_IsAnimatingIn = true;

		SetVisible(true);

		// Without animation the pose jumps straight to the end, so Update has nothing left to ease
		// in.
		if(!animate)
		{
			gameObject.transform.localPosition = m_EndPosition;
			gameObject.transform.localScale = Vector3.one;

			if(m_RocketJet) m_RocketJet.SetActive(true); 
		}
	}

	public void Init()
	{
		// Workaround for Unity bug, otherwise camera doesn't lookAt features correctly
		GameManager.manager.Pause(true);
		GameManager.manager.Unpause();
	}
	
	public void Hide()
	{
		if(m_RocketJet) m_RocketJet.SetActive(false); 
		m_IsAnimatingIn = false;
		m_GUIInteractiveItems.SetActive(false);
	}

	void SetVisible(bool param)
	{
		// Returns early when nothing changes, so the panel and IsReady are written only on a real
		// change.
		if(m_IsVisible == param) return;

		m_IsVisible = param;

		m_Panel.SetActive(param);
		SceneTransitionManager.Instance.IsReady = !param;
	}

	void Update() 
	{
		m_TargetPosition = m_IsAnimatingIn ? m_EndPosition : m_StartPosition;
		m_TargetScale = m_IsAnimatingIn ? Vector3.one : Vector3.zero;

		// Unscaled time keeps the easing running while the game is paused; at 60 fps each frame
		// closes about 8% of the gap.
		gameObject.transform.localPosition = Vector3.Lerp(gameObject.transform.localPosition, m_TargetPosition, 5f * Time.unscaledDeltaTime);
		gameObject.transform.localScale = Vector3.Lerp(gameObject.transform.localScale, m_TargetScale, 5f * Time.unscaledDeltaTime); 

		// A 0.05 cutoff is used because the lerp only approaches zero and never reaches it.
		if(!m_IsAnimatingIn && gameObject.transform.localScale.x <= 0.05f)
		{
			SetVisible(false);
		}
		else
		{
			if(m_IsAnimatingIn && m_RocketJet) m_RocketJet.SetActive(true);
		}
	}
}
