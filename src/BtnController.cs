/*
 * Drives the menu and in-game buttons. Awake fills in default progress keys in PlayerPrefs and
 * reads a level number from the button's own name, and Start sets the music and sound toggles from
 * saved values on the main menu. Update sends Escape back one screen for each scene.
 * ButtonControls acts on a button press according to which overlay object is present, opening or
 * closing overlays through "Menu Manager" with ids 2, 3 and 4. Clicks play a sound only when the
 * saved Sound value is 1.
 */
using UnityEngine;
using UnityEngine.UI;
public class BtnController : MonoBehaviour {
	public Toggle btnMusic;
	public Toggle btnSound;
	public AudioClip btnClick;
	public Text LevelWarning;

	private Button LevelButton;
	private Button Level;
	private int  levelNumber;
	private int levelno;

	public bool IsSwitch=true;
	public static bool IsFire=false;
	void Awake()
	{
		// GetInt returns 0 for a missing key, so 0 counts as unset here; a stored 0 is also
		// replaced by the default.
		if (PlayerPrefs.GetInt ("Level Number") == 0) {
			PlayerPrefs.SetInt("Level Number",1);
		} 

		if (PlayerPrefs.GetInt ("Level No") == 0) {
			PlayerPrefs.SetInt("Level No",1);
		} 
		if (PlayerPrefs.GetInt ("Level Next") == 0) {
			PlayerPrefs.SetInt("Level Next",2);
		} 
		if (PlayerPrefs.GetInt ("Level Complete") == 0) {
			PlayerPrefs.SetInt("Level Complete",2);
		}
		// In these two scenes the button object must be named with an integer such as "3", or
		// int.Parse throws a FormatException.
		if (Application.loadedLevelName == "SelectLevel") {
			if(gameObject.GetComponent<Button>())
			{
				Level = GetComponent<Button>();
				levelno = int.Parse (Level.name);
			}
		}
		if (Application.loadedLevelName == "levelSelection") {
			if(gameObject.GetComponent<Button>())
			{
				LevelButton = GetComponent<Button>();
				levelNumber = int.Parse (LevelButton.name);
			}
		}
	}
	// Use this for initialization
	void Start () {
		if (Application.loadedLevelName == "MainMenu") {
			// A saved Music value other than 0 or 1 leaves the toggle as it is, while any Sound
			// value other than 1 turns the toggle off.
			if (PlayerPrefs.GetInt ("Music") == 1) {
				btnMusic.isOn = true;
			} else if (PlayerPrefs.GetInt ("Music") == 0) {
				btnMusic.isOn = false;
			}
			
			if (PlayerPrefs.GetInt ("Sound") == 1) {
				btnSound.isOn=true;
			} else {
				btnSound.isOn=false;
			}

		}

	}
	
	// Update is called once per frame
	void Update () {

		// Escape steps back one screen: levelSelection or SelectLevel goes to StageSelection,
		// StageSelection goes to MainMenu, and MainMenu quits.
		if (Application.loadedLevelName == "MainMenu") {
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				Application.Quit();
			}
		} else if (Application.loadedLevelName == "levelSelection" || Application.loadedLevelName == "SelectLevel") {
			if (Input.GetKeyDown (KeyCode.Escape)) {
				Application.LoadLevel ("StageSelection");
			}
		} else if (Application.loadedLevelName == "StageSelection") {
			if (Input.GetKeyDown (KeyCode.Escape) ) {
				Application.LoadLevel ("MainMenu");
			}
		}

	}
	public void ButtonControls(string ButtonName)
	{
			
		// GameObject.Find only finds active objects, and the first overlay found here decides the
		// branch. Each way out sets timeScale back to 1, because opening the pause menu sets it to
		// 0.
		if(GameObject.Find ("PauseMenu"))
		{
		  if (ButtonName == "Resume") {
				Click();
				GameObject.Find ("Menu Manager").SendMessage ("UnLoadMenu", 2);
				Time.timeScale=1;
			} else if (ButtonName == "Retry") {
				Click();
				GameObject.Find ("Menu Manager").SendMessage ("UnLoadMenu", 2);
				Time.timeScale=1;
				Application.LoadLevel (Application.loadedLevel);
			} else if (ButtonName == "Menu") {
				Click();
				GameObject.Find ("Menu Manager").SendMessage ("UnLoadMenu", 2);
				Time.timeScale=1;
				Application.LoadLevel (0);
			}
		}
		else if(GameObject.Find ("GameOver")) 
		{
			if (ButtonName == "Retry") {
				Click();
				Time.timeScale=1;
				GameObject.Find ("Menu Manager").SendMessage ("UnLoadMenu", 3);
				Application.LoadLevel (Application.loadedLevel);
			} else if (ButtonName == "Menu") {
				Click();
				Time.timeScale=1;
				GameObject.Find ("Menu Manager").SendMessage ("UnLoadMenu", 3);	
				Application.LoadLevel (0);
			} 
		}
		else if(GameObject.Find ("LevelComplete")) 
		{
			if (ButtonName == "Next") {
				Click();
				Time.timeScale=1;
				GameObject.Find ("Menu Manager").SendMessage ("UnLoadMenu", 4);
				// Next reloads the current scene by name and only handles these two scenes; in any
				// other scene it just closes the menu.
				if(Application.loadedLevelName=="GamePlay")
				{
					Application.LoadLevel ("GamePlay");
				}else if(Application.loadedLevelName=="JungleScene")
				{
					Application.LoadLevel ("JungleScene");
				}
			} else if (ButtonName == "Retry") {
				Click();
				GameObject.Find ("Menu Manager").SendMessage ("UnLoadMenu", 4);	
				Time.timeScale=1;
				Application.LoadLevel (Application.loadedLevel);
			} else if (ButtonName == "Menu") {
				Click();
				GameObject.Find ("Menu Manager").SendMessage ("UnLoadMenu", 4);	
				Time.timeScale=1;
				Application.LoadLevel (0);
			}
		}
		else if(GameObject.Find ("MainMenu")) 
		{
			if (ButtonName == "Play") {
				Click();
				Application.LoadLevel ("StageSelection");
			} else if (ButtonName == "Rate") {
				Click();
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
			} else if (ButtonName == "More") {
				Click();
				Application.OpenURL("https://play.google.com/store/apps/developer?id=ExampleStudio");
			} 
		}
		else 
		{
			// This branch runs only when no overlay or main menu object was found; it opens the
			// pause menu with id 2 and stops time until Resume, Retry or Menu sets it back to 1.
			if(ButtonName == "btnPause")
			{
				
			new GameObject("HeyzapAds");
			
				Click();
				if(GameObject.Find ("PauseMenu")||GameObject.Find ("GameOver") ||GameObject.Find ("LevelComplete"))
					{
						return;
					}

					GameObject.Find ("Menu Manager").SendMessage ("LoadMenu", 2);
					Time.timeScale=0;

				
			}
		}
		
	}
	public void ToggleMusic()
	{
		// This needs an active object named "MainMenu Music"; without one, Find returns null and
		// SendMessage throws.
		if (btnMusic.isOn) {
			PlayerPrefs.SetInt("Music",1);
			GameObject.Find ("MainMenu Music").SendMessage ("MusicOn");
		} else {
			PlayerPrefs.SetInt("Music",0);
			GameObject.Find ("MainMenu Music").SendMessage ("MusicOff");
		}
	
}
	public void ToggleSound()
	{
		if (btnSound.isOn) {
			PlayerPrefs.SetInt("Sound",1);
		} else {
			PlayerPrefs.SetInt("Sound",0);
		}
	}
	public  void Click()
	{
		// Awake never sets a default for "Sound", so on a fresh install it reads 0 and clicks stay
		// silent until the toggle is turned on.
		if(PlayerPrefs.GetInt("Sound")==1)
		{
				audio.PlayOneShot (btnClick);
		}
		
	}
	/// <summary>
	/// The gameplay code reads the one fire flag, ButtonController.IsFire; it is held true from
	/// pointer down until pointer up.
	/// </summary>
	public void OnPointerDown(UnityEngine.EventSystems.BaseEventData eventData)
	{
		ButtonController.IsFire = true;
	}
	public void OnPointerUp(UnityEngine.EventSystems.BaseEventData eventData)
	{
		ButtonController.IsFire = false;
	}
	public void SelectWeapon()
	{
		// Each call switches weapons: the first sends 2 and sets the flag false, the second sends
		// 1 and sets it true.
		if(IsSwitch)
		{
			GameObject.Find ("Weapons").SendMessage ("SetActiveWeapon", 2);
			IsSwitch=false;
		}
		else{
			GameObject.Find ("Weapons").SendMessage ("SetActiveWeapon", 1);
			IsSwitch=true;
		}
	}
	public void LevelSetting( int  Level)
	{
		PlayerPrefs.SetInt ("Level Number",Level);
		Application.LoadLevel ("LoadingScene 4");
	}
	public void LevelSelect(int LevelNo)
	{
		// Stores the chosen level before loading, so the value is saved when the loading scene
		// starts.
		PlayerPrefs.SetInt ("Level No",LevelNo);
			Application.LoadLevel("Loading Desert");
	}
	public void SelectStage(int num)
	{
		if (Application.loadedLevelName == "StageSelection")
		{
			// Only stage 1 opens levelSelection; any other number, such as 0 or 5, opens
			// SelectLevel. Outside StageSelection the call does nothing.
			if(num==1)
			{
				Application.LoadLevel("levelSelection");
			}
			else
			{
				Application.LoadLevel("SelectLevel");
			}
		}
	}
	
}
