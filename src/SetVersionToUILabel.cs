/*
 * At Start, writes the game version with the prefix v into a UI label.
 */
using UnityEngine;

public class SetVersionToUILabel : MonoBehaviour
{
	public UILabel Label;

	void Start()
	{
		Label.text = "v" + GameManager.manager.version;
	}
}
