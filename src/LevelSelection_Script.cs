/*
 * Swaps locked level buttons for unlocked ones according to the saved Level2 to Level8 keys,
 * checking every frame, and stores the chosen level index before loading Test0.
 */
using UnityEngine;

public class LevelSelection_Script : MonoBehaviour {

	public GameObject[] UnLockedButton,LockedButton;
	void Start () 
	{
		// This hides the first seven unlocked buttons, so both arrays need at least seven entries,
		// matching the indices 0 to 6 used by LevelHandler.
		for (int i = 0; i < 7; i++) {
			UnLockedButton[i].SetActive (false);
		}
	}
	void Update () {
		LevelHandler ();
	}
	void LevelHandler()
	{
		// Each key that is set shows its level's unlocked button in place of the locked one.
		if(PlayerPrefs.GetInt("Level2") == 1)
		{
			// Button indices are one below level numbers, so UnLockedButton[0] and LockedButton[0]
			// belong to Level2.
			UnLockedButton[0].SetActive(true);
			LockedButton[0].SetActive(false);
			
		}
		if(PlayerPrefs.GetInt("Level3") == 1)
		{
			UnLockedButton[1].SetActive(true);
			LockedButton[1].SetActive(false);
			
		}
		if(PlayerPrefs.GetInt("Level4") == 1)
		{
			UnLockedButton[2].SetActive(true);
			LockedButton[2].SetActive(false);
			
		}
		if(PlayerPrefs.GetInt("Level5") == 1)
		{
			UnLockedButton[3].SetActive(true);
			LockedButton[3].SetActive(false);
			
		}
		if(PlayerPrefs.GetInt("Level6") == 1)
		{
			UnLockedButton[4].SetActive(true);
			LockedButton[4].SetActive(false);
			
		}
		if(PlayerPrefs.GetInt("Level7") == 1)
		{
			UnLockedButton[5].SetActive(true);
			LockedButton[5].SetActive(false);
			
		}
		if(PlayerPrefs.GetInt("Level8") == 1)
		{
			UnLockedButton[6].SetActive(true);
			LockedButton[6].SetActive(false);
			
		}
	}
	/// <summary>
	/// SelectLevel is zero-based: Level_Selection1 saves 0 and Level_Selection8 saves 7.
	/// </summary>
	void Level_Selection1()
	{
		PlayerPrefs.SetInt ("SelectLevel", 0);
		Application.LoadLevel("Test0");
	}
	void Level_Selection2()
	{
		PlayerPrefs.SetInt ("SelectLevel", 1);
		Application.LoadLevel("Test0");
	}
	void Level_Selection3()
	{
		PlayerPrefs.SetInt ("SelectLevel", 2);
		Application.LoadLevel("Test0");
	}
	void Level_Selection4()
	{
		PlayerPrefs.SetInt ("SelectLevel", 3);
		Application.LoadLevel("Test0");
	}
	void Level_Selection5()
	{
		PlayerPrefs.SetInt ("SelectLevel", 4);
		Application.LoadLevel("Test0");
	}
	void Level_Selection6()
	{
		PlayerPrefs.SetInt ("SelectLevel", 5);
		Application.LoadLevel("Test0");
	}
	void Level_Selection7()
	{
		PlayerPrefs.SetInt ("SelectLevel", 6);
		Application.LoadLevel("Test0");
	}
	void Level_Selection8()
	{
		PlayerPrefs.SetInt ("SelectLevel", 7);
		Application.LoadLevel("Test0");
	}
}
