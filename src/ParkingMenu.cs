/*
 * Drives the level-select menu. On start it enables the button for each level whose number is at
 * most the stored "LevelsUnlocked" count. Each PlayLevel method, wired to a button, loads the
 * scene with that build index.
 */
using UnityEngine;
using UnityEngine.UI;

public class ParkingMenu : MonoBehaviour {

	public Button Level2;
	public Button Level3;
	public Button Level4;
	public Button Level5;
	public Button Level6;
	public Button Level7;
	public Button Level8;
	public Button Level9;
	public Button Level10;
	public Button Level11;
	public Button Level12;

	// Use this for initialization
	void Start () 
	{
		// A missing key reads as 0, so only level 1, which has no button field here, stays
		// available. For a stored count of 5, Level2 to Level5 become interactable.
		if(PlayerPrefs.GetInt("LevelsUnlocked")>=2)
		{
			Level2.interactable=true;
		}
		if(PlayerPrefs.GetInt("LevelsUnlocked")>=3)
		{
			Level3.interactable=true;
		}
		if(PlayerPrefs.GetInt("LevelsUnlocked")>=4)
		{
			Level4.interactable=true;
		}
		if(PlayerPrefs.GetInt("LevelsUnlocked")>=5)
		{
			Level5.interactable=true;
		}
		if(PlayerPrefs.GetInt("LevelsUnlocked")>=6)
		{
			Level6.interactable=true;
		}
		if(PlayerPrefs.GetInt("LevelsUnlocked")>=7)
		{
			Level7.interactable=true;
		}
		if(PlayerPrefs.GetInt("LevelsUnlocked")>=8)
		{
			Level8.interactable=true;
		}
		if(PlayerPrefs.GetInt("LevelsUnlocked")>=9)
		{
			Level9.interactable=true;
		}
		if(PlayerPrefs.GetInt("LevelsUnlocked")>=10)
		{
			Level10.interactable=true;
		}
		if(PlayerPrefs.GetInt("LevelsUnlocked")>=11)
		{
			Level11.interactable=true;
		}
		if(PlayerPrefs.GetInt("LevelsUnlocked")>=12)
		{
			Level12.interactable=true;
		}
	}
	
	/// <summary>
	/// Each level number is used directly as the scene build index, so levels 1 to 12 rely on the
	/// build list placing them at those indices.
	/// </summary>
	public void PlayLevel1()
	{
		Application.LoadLevel(1);
	}
	
	public void PlayLevel2()
	{
		Application.LoadLevel(2);
	}
	
	public void PlayLevel3()
	{
		Application.LoadLevel(3);
	}
	
	public void PlayLevel4()
	{
		Application.LoadLevel(4);
	}
	
	public void PlayLevel5()
	{
		Application.LoadLevel(5);
	}
	
	public void PlayLevel6()
	{
		Application.LoadLevel(6);
	}
	
	public void PlayLevel7()
	{
		Application.LoadLevel(7);
	}
	public void PlayLevel8()
	{
		Application.LoadLevel(8);
	}
	
	public void PlayLevel9()
	{
		Application.LoadLevel(9);
	}
	
	public void PlayLevel10()
	{
		Application.LoadLevel(10);
	}
	
	public void PlayLevel11()
	{
		Application.LoadLevel(11);
	}
	
	public void PlayLevel12()
	{
		Application.LoadLevel(12);
	}
	
}
