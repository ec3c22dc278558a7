/*
 * Drives the game's menu buttons, branching on the name of the loaded scene. In the two
 * level-selection scenes, Awake seeds default progress keys in PlayerPrefs and reads the level
 * number from the button's object name, and Start then enables the button only if that number is
 * below the stored completion value. ButtonControls routes each click by checking which menu
 * object is active, tells "Menu Manager" which menu to load or unload, and resets Time.timeScale
 * before loading a scene. The other handlers store settings or chosen levels in PlayerPrefs and
 * load scenes, and Fire and Zooming forward to the player's GunHanddle.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.UI;




public class ButtonController : MonoBehaviour 
{
    /// <summary>
    /// Music and sound toggles read by ToggleMusic and ToggleSound, and the clip that Click plays.
    /// </summary>
    public Toggle btnMusic;
    public Toggle btnSound;
    public AudioClip btnClick;
    public bool isZoom;
    /// <summary>
    /// Day-selection button and its number, set only in LevelSelection on an object that carries a
    /// Button; Start treats a null LevelButton as "not a level button".
    /// </summary>
    private Button LevelButton;
    private int levelNumber;
	
    /// <summary>
    /// Night-selection counterparts of LevelButton and levelNumber, which use the "Level Num" and
    /// "Level Completed" keys.
    /// </summary>
    private Button btnlevel;
    private int levelNum;


    public static bool IsFire = false;

    private GunHanddle Controller;


	void Awake () 
    {
        if(Application.loadedLevelName == "LevelSelection")
        {
            // GetInt returns 0 for a missing key, so on a first run the current level is stored as
            // 1.
            if(PlayerPrefs.GetInt("Level Number") == 0)
            {
                PlayerPrefs.SetInt("Level Number", 1);  
            }



            // Storing 2 unlocks only the button named 1 on a first run, because Start enables a
            // button only when its number is strictly below this value.
            if(PlayerPrefs.GetInt("Level Complete") == 0)
            {
                PlayerPrefs.SetInt("Level Complete", 2);
            }

           

            if (Application.loadedLevelName == "LevelSelection" && gameObject.GetComponent<Button>())
            {
                LevelButton = GetComponent<Button>();
                // The Button's object name must be a plain integer such as "3"; int.Parse throws
                // on anything else, for example "Level3".
                levelNumber = int.Parse(LevelButton.name);
            }
        }

        else if(Application.loadedLevelName == "NightLevelSelection")
        {
            if (PlayerPrefs.GetInt("Level Num") == 0)
            {
               
                PlayerPrefs.SetInt("Level Num", 1);
            }



            if (PlayerPrefs.GetInt("Level Completed") == 0)
            {
                PlayerPrefs.SetInt("Level Completed", 2);
            }


            if (Application.loadedLevelName == "NightLevelSelection" && gameObject.GetComponent<Button>())
            {
                btnlevel = GetComponent<Button>();
                levelNum = int.Parse(btnlevel.name);
            }
        }
    }

    void Start()
    {
        if (Application.loadedLevelName == "LevelSelection" && LevelButton)
        {
            // Example: with "Level Complete" at 4, buttons named 1 to 3 can be clicked and 4
            // upward stay locked.
            if (levelNumber < PlayerPrefs.GetInt("Level Complete"))
            {
                LevelButton.interactable = true;
            }
            else
            {
                LevelButton.interactable = false;
            }
        }

        if (Application.loadedLevelName == "NightLevelSelection" && btnlevel)
        {
            if (levelNum < PlayerPrefs.GetInt("Level Completed"))
            {
                btnlevel.interactable = true;
            }
            else
            {
                btnlevel.interactable = false;
            }
        }



        if (Application.loadedLevelName == "Game" || Application.loadedLevelName == "NightScene")
        {
            // Fire and Zooming call Controller, which is assigned only in the two hunt scenes.
            Controller = GameObject.Find("Player").GetComponent<GunHanddle>();
        }
    }
	
	void Update () 
    {
	    if(Application.loadedLevelName == "MainMenu")
        {
            // Escape quits only in MainMenu; on Android the back key also reports as Escape.
            if(Input.GetKeyDown(KeyCode.Escape))
            {
                Application.Quit();
               
            }
        }
	}

    public void ButtonControls(string ButtonName)
    {
        // GameObject.Find returns only active objects, and the checks run in order, so if several
        // menus are active, only the first one found in this chain handles the click.
        if (GameObject.Find("PauseMenu"))
        {
            if (ButtonName == "Resume")
            {
                Click();
                // The number sent with UnLoadMenu or LoadMenu selects the menu: 2 in the pause
                // branches, 4 for level complete and 3 for game over.
                GameObject.Find("HoodControl").SendMessage("Show", SendMessageOptions.DontRequireReceiver);
                GameObject.Find("Menu Manager").SendMessage("UnLoadMenu", 2);
                // Undoes the timeScale of 0 that btnPause sets.
                Time.timeScale = 1;
            }
            else if (ButtonName == "Retry")
            {
                Click();
                GameObject.Find("Menu Manager").SendMessage("UnLoadMenu", 2);
                // Time.timeScale carries over across scene loads, so it is reset first to keep the
                // reloaded scene from starting frozen.
                Time.timeScale = 1;                
                Application.LoadLevel(Application.loadedLevel);                
            }
            else if (ButtonName == "Menu")
            {
                Click();
                GameObject.Find("Menu Manager").SendMessage("UnLoadMenu", 2);
                Time.timeScale = 1;
                // Loads the first scene in the build list.
                Application.LoadLevel(0);
            }
        }
        // The btnPause branch at the end runs only when no PauseMenu, LevelComplete, GameOver or
        // MainMenu object is active.
        else if (GameObject.Find("LevelComplete"))
        {
            if (ButtonName == "Next")
            {
                Click();
                GameObject.Find("Menu Manager").SendMessage("UnLoadMenu", 4);
                
                // Next reloads the current scene, the same as Retry.
                Application.LoadLevel(Application.loadedLevel);
                
                
                Time.timeScale = 1;
            }
            else if (ButtonName == "Retry")
            {
                Click();
                GameObject.Find("Menu Manager").SendMessage("UnLoadMenu", 4);
                Time.timeScale = 1;
                Application.LoadLevel(Application.loadedLevel);
            }
            else if (ButtonName == "Menu")
            {
                Click();
                GameObject.Find("Menu Manager").SendMessage("UnLoadMenu", 4);
                Time.timeScale = 1;
                Application.LoadLevel(0);
            }
        }
        else if (GameObject.Find("GameOver"))
        {
            if (ButtonName == "Retry")  
            {
                Click();
                Time.timeScale = 1;
                GameObject.Find("Menu Manager").SendMessage("UnLoadMenu", 3);
                Application.LoadLevel(Application.loadedLevel); 
            }
            else if (ButtonName == "Menu")
            {
                Click();
                Time.timeScale = 1;
                GameObject.Find("Menu Manager").SendMessage("UnLoadMenu", 3);
                Application.LoadLevel(0);
            }
        }
        else if (GameObject.Find("MainMenu"))
        {
            if (ButtonName == "Play")
            {
                Click();
                Application.LoadLevel("GunSelection");
            }
            else if (ButtonName == "Rate")
            {
                Click();
                // Opens the store page in the system browser; the game keeps running.
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.alrovel.ultimate.wild.animals.hunter");
            }
            else if (ButtonName == "More")
            {
                Click();
                Application.OpenURL("https://play.google.com/store/apps/developer?id=AlroVel");
            }
        }
        else if (ButtonName == "btnPause")
        {
            Click();
            // Pausing opens menu 2, hides HoodControl if that object has a Hide receiver, and
            // creates a new object carrying an interstitial component before it freezes time.
            GameObject.Find("Menu Manager").SendMessage("LoadMenu", 2);
            GameObject.Find("HoodControl").SendMessage("Hide", SendMessageOptions.DontRequireReceiver);
            GameObject admob = new GameObject("AdmobAds");
            admob.AddComponent("AdmobInterstitial");
            Time.timeScale = 0;
        }
    }

    /// <summary>
    /// Stores 1 or 0 under "Music" and tells the "MainMenu Music" object to switch; that object
    /// must exist, or GameObject.Find returns null and SendMessage throws.
    /// </summary>
    public void ToggleMusic()
    {
        if (btnMusic.isOn)
        {
            PlayerPrefs.SetInt("Music", 1);
            GameObject.Find("MainMenu Music").SendMessage("MusicOn");
        }
        else
        {
            PlayerPrefs.SetInt("Music", 0);
            GameObject.Find("MainMenu Music").SendMessage("MusicOff");
        }
    }

    /// <summary>
    /// Stores only the flag that Click reads; no other object is told of the change.
    /// </summary>
    public void ToggleSound()
    {
        if (btnSound.isOn)
        {
            PlayerPrefs.SetInt("Sound", 1);           
        }
        else
        {
            PlayerPrefs.SetInt("Sound", 0);
        }
    }

    public void Click()
    {
        // A missing "Sound" key reads 0, so clicks stay silent until the sound toggle has been
        // switched on. The legacy audio property requires an AudioSource on this object.
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            audio.PlayOneShot(btnClick);
        }
    }

    IEnumerator LevelWarn()
    {
        // Waits zero seconds, so the coroutine ends on the next frame.
        yield return new WaitForSeconds(0);   
    }

    public void LevelSetting(int Level)
    {
        Click();

        // Stores the chosen day level before the loading scene opens.
        PlayerPrefs.SetInt("Level Number", Level);
        Application.LoadLevel("LoadingScene 4");
    }


    public void NightLevels(int level)
    {
        // Night counterpart of LevelSetting; unlike it, this plays no click.
        PlayerPrefs.SetInt("Level Num", level);
        Application.LoadLevel("LoadingScene 1");
    }



    public void StageSelection(string Stage)
    {
        // The night stage opens only when "NightVisionGun" is 1; otherwise only the log line runs
        // and the scene stays. Any other stage name does nothing.
        if (Stage == "NightScene")
        {
            Debug.Log("Night Scene Selected");
            if (PlayerPrefs.GetInt("NightVisionGun") == 1)
            {
                Application.LoadLevel("NightLevelSelection");
            }
        }
        else if (Stage == "Game")
        {
            Application.LoadLevel("LevelSelection");
        }
        else if (Stage == "Back")
        {
            Application.LoadLevel("GunSelection");
        }
    }

    public void Back()
    {
        Application.LoadLevel("StageSelection");
    }

    public void Fire()
    {
        // Shoot runs on every press. IsFire is set here and while Fire is held (BtnController), is
        // cleared when Fire is let go and, being static, keeps its value across scene loads.
        Controller.Shoot();

        if (IsFire)
        {
            return;
        }
        else
        {
            IsFire = true;
        }
    }

    public void Zooming()
    {
        Controller.Zoom();
        Debug.Log("Zoom");                      
    }
   
}
