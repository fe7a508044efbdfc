/*
 * Shows GameManager's sensitivityLevel, range 0.4 to 1.6, on a 0 to 1 slider in Start; SetLevel
 * maps the slider back and saves the value to PlayerPrefs.
 */
using UnityEngine;

public class SensitivitySlider : MonoBehaviour
{
	private UISlider slider;

	// Use this for initialization
	void Awake()
	{
		slider = GetComponent<UISlider>();
	}

	// Use this for initialization
	void Start()
	{
		slider.value = Utils.Map(GameManager.manager.sensitivityLevel,0.4f,1.6f,0.0f,1.0f);
	}

	public void SetLevel()
	{
		if(slider != null)
		{
			GameManager.manager.sensitivityLevel = Utils.Map(slider.value,0.0f,1.0f,0.4f,1.6f);
			
			PlayerPrefs.SetFloat("sensitivityLevel",GameManager.manager.sensitivityLevel);
			PlayerPrefs.Save();
		}
	}

}
