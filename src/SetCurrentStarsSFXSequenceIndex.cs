/*
 * Every frame writes the configured sequence index to StarsSequenceSFXManager. Ticking m_ResetGame
 * in the Inspector reloads the level once, and the flag then clears itself.
 */
using UnityEngine;

public class SetCurrentStarsSFXSequenceIndex : MonoBehaviour 
{
	[SerializeField]
	int m_sequenceIndex;

	[SerializeField]
	bool m_ResetGame;

	void Update() 
	{
		Singleton<StarsSequenceSFXManager>.Instance.CurrentSequenceIndex = m_sequenceIndex;

		if(m_ResetGame) 
		{
			GameManager.manager.ReloadLevel();
			m_ResetGame = false;
		}
	}
}
