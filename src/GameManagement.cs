/*
 * Holds the state of a level run (player health, score, kill counts and countdown) and shows it on
 * UI sliders and texts. Other objects reach it through SendMessage calls such as
 * CalculatePlayerHealth, CalculateScore and EnemyDied. Start sets up the "Game" and "NightScene"
 * scenes, seeding the saved level keys on a first run and otherwise calling SetLevels to pick the
 * level. Update counts the timer down and calls GameOver when health or time runs out, or starts
 * MissionComplete when EnemiesDied reaches totalTargets. MissionComplete also advances the saved
 * level for the current scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class GameManagement : MonoBehaviour {

	public int gameScore;
	public int EnemiesDied;
	public int targetEnemies;
	/// <summary>
	/// SetLevels copies this from targetEnemies, and Update compares EnemiesDied with it by
	/// equality.
	/// </summary>
	public int totalTargets ;
	public float PlayerHealth = 100f;
	public GameObject [] Levels;
 
	public Slider UISlider,Target,Timer;
	public Text Score;
	public bool isDead;
	public bool isUp;
	/// <summary>
	/// It starts true; MissionComplete sets it false, which makes GameOver return early and keeps
	/// Update from starting MissionComplete again.
	/// </summary>
	public bool isCompleted;
	public Text BestScore;
	public Text Warning,TotalEnemies,EnemiesKill;
	public int TotalKills;
	/// <summary>
	/// EnemyAI reads this shared flag to switch between patrolling and escaping, and EnemyAI's
	/// Patrollback clears it.
	/// </summary>
	public bool isAttack;
	public bool animalAttack;
	/// <summary>
	/// This holds the seconds left; SetLevels sets it, and Update lowers it by the frame time.
	/// </summary>
	public float gameTime;
	public Text gameOverScore,EnemiesKilled,Animalskilled;
	public int animalskilled;
	public GameObject GameObjective;
	
	public bool hideEnemy;
	// Use this for initialization
	void Start () 
	{
		isUp = false;
		isDead = false;
		isCompleted = true;
		// Normal time is restored here because GameOver and MissionComplete freeze the game with
		// timeScale 0.
		Time.timeScale = 1;
		if(Application.loadedLevelName == "Game" || Application.loadedLevelName == "NightScene")
		{ 
		StartCoroutine(Objective());	
		// The health bar starts full at PlayerHealth, 100 by default, and the target bar starts
		// full at targetEnemies.
		UISlider.maxValue = PlayerHealth;
		UISlider.value = PlayerHealth;
		Target.maxValue = targetEnemies;
		Target.value = targetEnemies;
		Score.text = gameScore.ToString();		
		}
		if(Application.loadedLevelName == "MainMenu")
		{
			BestScore.text = PlayerPrefs.GetInt("Best Score").ToString();
		}
		if(Application.loadedLevelName == "Game")
		{
			// An unset key reads as 0, so a first run saves level 1 and skips SetLevels; gameTime,
			// totalTargets and the timer then keep their inspector values.
			if(PlayerPrefs.GetInt("Level Number") == 0)
			{
			PlayerPrefs.SetInt("Level Number" , 1);
			}
			else
			{
				SetLevels();
			}
			if(PlayerPrefs.GetInt("Level Complete") == 0)
			{
			// Level Complete starts one above Level Number, which is the gap the advance rule in
			// MissionComplete checks for.
			PlayerPrefs.SetInt("Level Complete" , 2);
			}
		}
		
		if(Application.loadedLevelName == "NightScene")
		{
			if(PlayerPrefs.GetInt("Level Num") == 0)
			{
			PlayerPrefs.SetInt("Level Num" , 1);
			}
			else
			{
				SetLevels();
			}
			if(PlayerPrefs.GetInt("Level Completed") == 0)
			{
			PlayerPrefs.SetInt("Level Completed" , 2);
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		// GameOver returns early once isUp is set or the mission is being completed, so calling
		// it again on later frames, or during the completion wait, does nothing.
		if(PlayerHealth <= 0)
		{
			if(Application.loadedLevelName == "Game" || Application.loadedLevelName == "NightScene")
			{
			isDead = true;
			GameOver();				
			}
		}
		if(Application.loadedLevelName == "Game" || Application.loadedLevelName == "NightScene")
		{
			gameTime -= Time.deltaTime;
			Timer.value = gameTime;
		}
		if(gameTime <= 0)
		{
			if(Application.loadedLevelName == "Game" || Application.loadedLevelName == "NightScene")
			{
			isDead = true;
			GameOver();
			}
		}
		if(Application.loadedLevelName == "Game" || Application.loadedLevelName == "NightScene")
		{
			if(EnemiesDied == totalTargets)
			{
			
			// isCompleted turns false as soon as MissionComplete starts, so this branch starts the
			// coroutine only once.
			if(!isUp && !isDead && isCompleted)
			{
			if(!isCompleted)
			return;
			StartCoroutine(MissionComplete());
			}
			}	
		}	
	}
	void CalculatePlayerHealth(float damage)
	{
		if(!isDead)
		{
				// Damage is ignored while an object named PauseMenu exists, but the slider is
				// refreshed either way.
				if(!GameObject.Find("PauseMenu"))
			PlayerHealth -= damage;
		}
	
			UISlider.value = PlayerHealth;
	}
	void CalculateScore(int score)
	{
		gameScore+= score;
		Score.text = gameScore.ToString();
		gameOverScore.text = gameScore.ToString();	
		PlayerPrefs.SetInt("Game Score" , gameScore);
		// Best Score keeps the highest score reached.
		if(PlayerPrefs.GetInt("Game Score") > PlayerPrefs.GetInt("Best Score"))
		PlayerPrefs.SetInt("Best Score" , PlayerPrefs.GetInt("Game Score"));
	}
	void EnemyDied(int deaths)
	{
		EnemiesDied += deaths;
		EnemiesKill.text  = EnemiesDied.ToString();
		EnemiesKilled.text = EnemiesDied.ToString();
		// The target bar counts down; with 5 targets and 2 deaths it shows 3.
		Target.value = targetEnemies-EnemiesDied;

	}
	void AnimalDied(int death)
	{
		animalskilled += death;
		Animalskilled.text = animalskilled.ToString();
		
	}
	void TotalKilled(int kill)
	{
		// This adds one per call, whatever value kill holds.
		TotalKills++;
	}
	void GameOver()
	{
		if(isUp || !isCompleted)
		return;
		GameObject.Find("HoodControl").SendMessage("Hide",SendMessageOptions.DontRequireReceiver);
		 GameObject admob = new GameObject("AdmobAds");
 		admob.AddComponent("AdmobInterstitial");
			isUp = true;
		
			// A timeScale of 0 freezes the Time.deltaTime countdown in Update; the Menu Manager is
			// then asked to show menu 3.
			Time.timeScale = 0;
			GameObject.Find ("Menu Manager").SendMessage("LoadMenu",3);
	}
	IEnumerator MissionComplete()
	{
		GameObject.Find("HoodControl").SendMessage("Hide",SendMessageOptions.DontRequireReceiver);
		 GameObject admob = new GameObject("AdmobAds");
 		admob.AddComponent("AdmobInterstitial");
		// This is cleared before the wait, so Update cannot start a second coroutine during the
		// two seconds.
		isCompleted=false;
		// WaitForSeconds runs on scaled time, so this wait finishes before the freeze below.
		yield return new WaitForSeconds(2f);
			GameObject.Find ("Menu Manager").SendMessage("LoadMenu",4);
			Time.timeScale = 0;
			if(Application.loadedLevelName == "Game")
			{
			// Both keys advance only when Level Complete is exactly one above Level Number: 3 and
			// 4 become 4 and 5, while 2 and 5 become 3 and 5.
			if(PlayerPrefs.GetInt("Level Number") < PlayerPrefs.GetInt("Level Complete") && PlayerPrefs.GetInt("Level Complete") - PlayerPrefs.GetInt("Level Number") == 1)
			{
				PlayerPrefs.SetInt("Level Number" ,PlayerPrefs.GetInt("Level Number")+1);
				PlayerPrefs.SetInt("Level Complete" ,PlayerPrefs.GetInt("Level Complete")+1);				
			}
			else
			{
				PlayerPrefs.SetInt("Level Number" ,PlayerPrefs.GetInt("Level Number")+1);
			}
			}
			
			if(Application.loadedLevelName == "NightScene")
			{
			if(PlayerPrefs.GetInt("Level Num") < PlayerPrefs.GetInt("Level Completed") && PlayerPrefs.GetInt("Level Completed") - PlayerPrefs.GetInt("Level Num") == 1)
			{
				PlayerPrefs.SetInt("Level Num" ,PlayerPrefs.GetInt("Level Num")+1);
				PlayerPrefs.SetInt("Level Completed" ,PlayerPrefs.GetInt("Level Completed")+1);				
			}
			else
			{
				PlayerPrefs.SetInt("Level Num" ,PlayerPrefs.GetInt("Level Num")+1);
			}
			}

	}	
	void SetLevels()
	{
		// Day and night levels share this table; the row is the level saved for this scene, so a
		// saved day level does not pick the row of a night level, nor the other way round.
		int level = PlayerPrefs.GetInt(Application.loadedLevelName == "Game" ? "Level Number" : "Level Num");
		// Each level from 1 to 10 sets a target count and a time, activates Levels[level-1] and
		// moves Player to the matching PlayerPoint; any other value changes none of these.
		if(level == 1)
		{
			targetEnemies = 2;
			gameTime = 45;
			Levels[0].SetActive(true);
			GameObject.Find("Player").transform.position = GameObject.Find("PlayerPoint1").transform.position;
		}
		else if(level == 2)
		{
			targetEnemies = 3;
			gameTime = 45;
			Levels[1].SetActive(true);
			GameObject.Find("Player").transform.position = GameObject.Find("PlayerPoint2").transform.position;
		}	
		else if(level == 3)
		{
			targetEnemies = 4;
			gameTime = 60;
			Levels[2].SetActive(true);
			GameObject.Find("Player").transform.position = GameObject.Find("PlayerPoint3").transform.position;
		}
		else if(level == 4)
		{
			targetEnemies = 5;
			gameTime = 75;
			Levels[3].SetActive(true);
		GameObject.Find("Player").transform.position = GameObject.Find("PlayerPoint4").transform.position;	
		}
		else if(level == 5)
		{
			targetEnemies = 6;
			gameTime = 90;
			Levels[4].SetActive(true);
			GameObject.Find("Player").transform.position = GameObject.Find("PlayerPoint5").transform.position;
		}
		else if(level == 6)
		{
			targetEnemies = 7;
			gameTime = 105;
			Levels[5].SetActive(true);
			GameObject.Find("Player").transform.position = GameObject.Find("PlayerPoint6").transform.position;
		}
		else if(level == 7)
		{
		targetEnemies = 8;
		gameTime = 120;
		Levels[6].SetActive(true);
		GameObject.Find("Player").transform.position = GameObject.Find("PlayerPoint7").transform.position;
		}
		else if(level == 8)
		{
		targetEnemies = 10;
		gameTime = 150;
		Levels[7].SetActive(true);
		GameObject.Find("Player").transform.position = GameObject.Find("PlayerPoint8").transform.position;
		}
		else if(level == 9)
		{
		targetEnemies =10;
		gameTime = 165;
		Levels[8].SetActive(true);
		GameObject.Find("Player").transform.position = GameObject.Find("PlayerPoint9").transform.position;
		}
		else if(level == 10)
		{
		targetEnemies = 12;
		gameTime = 180;
		Levels[9].SetActive(true);
		GameObject.Find("Player").transform.position = GameObject.Find("PlayerPoint10").transform.position;
		}
		// These lines run for every level value and reset the total used by the win check, along
		// with both sliders.
		totalTargets = targetEnemies;
		TotalEnemies.text = "/" +targetEnemies;
		Target.maxValue = targetEnemies;
		Target.value = targetEnemies;
		
		Timer.maxValue = gameTime;
		Timer.value = gameTime;
	}
	
	/// <summary>
	/// Shows the objective panel for two seconds at the start of a level.
	/// </summary>
	IEnumerator Objective()
	{
		GameObjective.SetActive(true);
		yield return new WaitForSeconds(2f);
		GameObjective.SetActive(false);
	}
}
