/*
 * Sets up the level-select screen from GameManager state in Awake and turns button clicks into
 * level loads. Awake either shows the NewVersionNotification object and hides this screen, or
 * walks buttons btn_level_1 to btn_level_10. For each button it shows a lock, or a label with zero
 * to three stars, using the manager's levelLockStates and levelRatings. Each gotoLevel_N handler
 * checks the same lock flag again, plays a click and asks the manager for level
 * levelsStartIndex+N. Every button needs children named label, lock and stars, and the stars child
 * must hold rating_1 to rating_3.
 */
using UnityEngine;

public class LevelSelect : MonoBehaviour
{
	[SerializeField]
	private TapToContinue tapToContinue;
	
	private void Awake()
	{
		// Without a GameManager, the screen keeps the state it was authored with.
		if(!GameManager.manager) return;

		// Found before the branch because both branches set whether it is active.
		GameObject button_demo_newer_version = GameObject.Find("NewVersionNotification");
		
		if(GameManager.manager.showNotificationForFullVersion)
		{
			button_demo_newer_version.SetActive(true);
			// Hiding this object leaves the level buttons unconfigured while the notice shows.
			gameObject.SetActive(false);
		}
		else
		{
			button_demo_newer_version.SetActive(false);

			// Button i reads slot i-1, so both arrays need at least ten entries: button 1 uses
			// index 0 and button 10 uses index 9.
			for(int i=1;i<=10;i++)
			{
				GameObject levelObject = GameObject.Find("btn_level_"+i);
				
				GameObject levelLabelObject = levelObject.transform.Find("label").gameObject;
				
				GameObject levelLockObject = levelObject.transform.Find("lock").gameObject;
				GameObject levelStarsContainer = levelObject.transform.Find("stars").gameObject;
				
				GameObject levelStar_1 = levelStarsContainer.transform.Find("rating_1").gameObject;
				GameObject levelStar_2 = levelStarsContainer.transform.Find("rating_2").gameObject;
				GameObject levelStar_3 = levelStarsContainer.transform.Find("rating_3").gameObject;
				
				
				
				// Levels 6 and above take the locked branch whatever their stored flag says, and
				// are then hidden outright; e.g. i = 7 ends with btn_level_7 inactive.
				if(GameManager.manager.levelLockStates[i-1] || i>=6)
				{
					levelLabelObject.SetActive(false);
					
					levelLockObject.SetActive(true);
					levelStarsContainer.SetActive(false);
					levelStar_1.SetActive(false);
					levelStar_2.SetActive(false);
					levelStar_3.SetActive(false);
					
					if(i >= 6)
					{
						levelObject.SetActive(false);
					}
				}
				else
				{
					levelLabelObject.SetActive(true);
					levelLockObject.SetActive(false);
					levelStarsContainer.SetActive(true);
					
					// The rating lights that many stars, counting up from rating_1; e.g. 2 shows
					// rating_1 and rating_2. Any other value leaves the stars as authored.
					switch(GameManager.manager.levelRatings[i-1])
					{
					case 0:
						levelStar_1.SetActive(false);
						levelStar_2.SetActive(false);
						levelStar_3.SetActive(false);
						break;
					case 1:
						levelStar_1.SetActive(true);
						levelStar_2.SetActive(false);
						levelStar_3.SetActive(false);
						break;
					case 2:
						levelStar_1.SetActive(true);
						levelStar_2.SetActive(true);
						levelStar_3.SetActive(false);
						break;
					case 3:
						levelStar_1.SetActive(true);
						levelStar_2.SetActive(true);
						levelStar_3.SetActive(true);
						break;
					default:
						break;
					}
				}
			}
		}
		
	}

	public void gotoSettings()
	{
		AudioController.Play("click");

		GameManager.manager.GotoSettings();
	}
	
	public void gotoHome()
	{
		AudioController.Play("click");
		
		GameManager.manager.GotoHome();
	}
	
	public void gotoLevel_1()
	{
		// A locked level ignores the press entirely, without the click sound; the rule for levels
		// 6 and above is handled by Awake hiding those buttons.
		if(GameManager.manager.levelLockStates[0])
			return;

		AudioController.Play("click");

		// Level N is requested as levelsStartIndex + N, so level 1 is one past the start index.
		GameManager.manager.GotoLevel(GameManager.manager.levelsStartIndex+1);
	}
	
	public void gotoLevel_2()
	{
		if(GameManager.manager.levelLockStates[1])
			return;
		
		AudioController.Play("click");
		
		GameManager.manager.GotoLevel(GameManager.manager.levelsStartIndex+2);
	}
	
	public void gotoLevel_3()
	{
		if(GameManager.manager.levelLockStates[2])
			return;
		
		AudioController.Play("click");
		
		GameManager.manager.GotoLevel(GameManager.manager.levelsStartIndex+3);
	}

	public void gotoLevel_4()
	{
		if(GameManager.manager.levelLockStates[3])
			return;
		
		AudioController.Play("click");
		
		GameManager.manager.GotoLevel(GameManager.manager.levelsStartIndex+4);
	}
	
	public void gotoLevel_5()
	{
		if(GameManager.manager.levelLockStates[4])
			return;
		
		AudioController.Play("click");
		
		GameManager.manager.GotoLevel(GameManager.manager.levelsStartIndex+5);
	}
	
	public void gotoLevel_6()
	{
		if(GameManager.manager.levelLockStates[5])
			return;
		
		AudioController.Play("click");
		
		GameManager.manager.GotoLevel(GameManager.manager.levelsStartIndex+6);
	}
	
	public void gotoLevel_7()
	{
		if(GameManager.manager.levelLockStates[6])
			return;
		
		AudioController.Play("click");
		
		GameManager.manager.GotoLevel(GameManager.manager.levelsStartIndex+7);
	}
	
	public void gotoLevel_8()
	{
		if(GameManager.manager.levelLockStates[7])
			return;
		
		AudioController.Play("click");
		
		GameManager.manager.GotoLevel(GameManager.manager.levelsStartIndex+8);
	}
	
	public void gotoLevel_9()
	{
		if(GameManager.manager.levelLockStates[8])
			return;
		
		AudioController.Play("click");
		
		GameManager.manager.GotoLevel(GameManager.manager.levelsStartIndex+9);
	}
	
	public void gotoLevel_10()
	{
		if(GameManager.manager.levelLockStates[9])
			return;
		
		AudioController.Play("click");
		
		GameManager.manager.GotoLevel(GameManager.manager.levelsStartIndex+10);
	}
	
}
