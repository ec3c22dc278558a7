/*
 * Plays the game's menus and hunts from start to finish under xUnit, driving scenes through the
 * Scenes and Host helpers. Each test checks visible objects, player preferences, the loaded scene
 * name and the time scale. Play's constructor calls Host.Reset and clears the static fire flag
 * before every test, and the assembly attribute runs the tests one at a time because they share
 * that static state. A test starts a scene, either directly or through Hunt, which first writes
 * the level key that scene reads. It then presses, aims, holds or waits and asserts the outcome.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>What every test starts from, and the steps they share.</summary>
public abstract class Play
{
	/// <summary>
	/// xUnit builds a new instance for each test, so this runs before every test; clearing IsFire
	/// keeps a Fire held in one test from carrying into the next.
	/// </summary>
	protected Play()
	{
		Host.Reset();
		ButtonController.IsFire = false;
	}

	/// <summary>
	/// Up relies on the found object's conversion to bool, so a name with no active match reads as
	/// false, which is how hidden menus and HUD parts are checked.
	/// </summary>
	protected static T Find<T>(string name) where T : class { return GameObject.Find(name).GetComponent<T>(); }
	protected static bool Up(string name) { return GameObject.Find(name); }
	protected static int Pref(string key) { return PlayerPrefs.GetInt(key); }
	/// <summary>
	/// The manager is looked up again on every read, so after a scene load this returns the new
	/// scene's instance.
	/// </summary>
	protected static GameManagement Game { get { return Find<GameManagement>("Game Manager"); } }

	/// <summary>
	/// The two hunt scenes read different keys: "Game" reads "Level Number" and any other scene
	/// reads "Level Num"; for example, Hunt(2) writes Level Number = 2 and then starts Game.
	/// </summary>
	protected static void Hunt(int level, string scene = "Game")
	{
		PlayerPrefs.SetInt(scene == "Game" ? "Level Number" : "Level Num", level);
		Scenes.Start(scene);
	}

	protected static void Shoot(string animal)
	{
		Assert.True(Scenes.Aim(animal));
		Assert.True(Scenes.Press("Fire"));
	}

	/// <summary>
	/// Each menu has its own trigger: PauseMenu comes from the pause button, GameOver from zeroing
	/// the time left, and any other name, such as LevelComplete, from marking every target dead.
	/// </summary>
	protected static void Open(string menu)
	{
		if (menu == "PauseMenu") Scenes.Press("btnPause");
		else if (menu == "GameOver") Game.gameTime = 0f;
		else Game.EnemiesDied = Game.totalTargets;
		Scenes.Wait(2.1f);
		Assert.True(Up(menu));
	}
}

/// <summary>One test a job of shared/jobs.md, played through the scenes as example/ builds them.</summary>
public class Jobs : Play
{
	/// <summary>
	/// Sound is on, so across the three presses exactly one one-shot is expected on the Canvas
	/// source.
	/// </summary>
	[Fact]
	public void MainMenuShowsBestScoreOpensStorePagesClicksWhileSoundIsOnAndQuits()
	{
		PlayerPrefs.SetInt("Best Score", 1234);
		Scenes.Start("MainMenu");
		Assert.Equal("1234", Find<Text>("Best Score").text);
		// The current writer is kept so console output can be put back once the presses are
		// captured.
		TextWriter screen = Console.Out;
		StringWriter opened = new StringWriter();
		Console.SetOut(opened);
		Scenes.Press("Rate");
		Scenes.Press("Sound");
		Scenes.Press("More");
		Console.SetOut(screen);
		// Rate and More each print one store URL, so splitting on that prefix gives three pieces,
		// and 3 - 1 = 2.
		Assert.Equal(2, opened.ToString().Split("URL opened: https://play.google.com/store/apps/").Length - 1);
		Assert.Single(Find<AudioSource>("Canvas").oneShots);
		Scenes.Escape();
		Assert.True(Host.Quit);
	}

	/// <summary>
	/// Each row gives a starting scene, the button pressed and the scene expected afterwards. This
	/// test leaves NightVisionGun unset, so NightScene keeps StageSelection open; other tests reach
	/// the night levels only once that key is 1.
	/// </summary>
	[Theory]
	[InlineData("MainMenu", "Play", "GunSelection")]
	[InlineData("GunSelection", "Back", "MainMenu")]
	[InlineData("GunSelection", "Gun", "StageSelection")]
	[InlineData("StageSelection", "Game", "LevelSelection")]
	[InlineData("StageSelection", "NightScene", "StageSelection")]
	[InlineData("StageSelection", "Back", "GunSelection")]
	[InlineData("LevelSelection", "Back", "StageSelection")]
	[InlineData("NightLevelSelection", "Back", "StageSelection")]
	public void MenuButtonOpensItsScene(string scene, string button, string opened)
	{
		Scenes.Start(scene);
		Scenes.Press(button);
		Assert.Equal(opened, Application.loadedLevelName);
	}

	/// <summary>
	/// After the reset both toggles start on and the menu music plays. Turning both off saves 0
	/// under each key, a fresh MainMenu reads those values back, and a hunt started afterwards
	/// keeps Ambience disabled.
	/// </summary>
	[Fact]
	public void FirstRunTurnsMusicAndSoundOnAndTheTogglesSaveThem()
	{
		Scenes.Start("MainMenu");
		Assert.True(Find<Toggle>("Music").isOn && Find<Toggle>("Sound").isOn);
		Assert.True(Find<AudioSource>("MainMenu Music").isPlaying);
		Scenes.Press("Music");
		Scenes.Press("Sound");
		Assert.Equal(0, Pref("Music") + Pref("Sound"));
		Assert.False(Find<AudioSource>("MainMenu Music").isPlaying);
		Scenes.Start("MainMenu");
		Assert.False(Find<Toggle>("Music").isOn || Find<Toggle>("Sound").isOn);
		Assert.False(Find<AudioSource>("MainMenu Music").isPlaying);
		Hunt(1);
		Assert.False(Find<AudioSource>("Ambience").enabled);
	}

	/// <summary>
	/// Left cannot be pressed on the first page. After Right, the last page shows NightVision and
	/// Right is disabled. A best score of exactly 5000 is refused with a Warning that is gone 2.1
	/// seconds later, while 5001 is accepted and saves NightVisionGun = 1.
	/// </summary>
	[Fact]
	public void GunSelectionArrowsAndNightVisionOnlyOverABestScoreOf5000()
	{
		PlayerPrefs.SetInt("Best Score", 5000);
		Scenes.Start("GunSelection");
		Assert.False(Scenes.Press("Left"));
		Scenes.Press("Right");
		Assert.True(Up("NightVision Image") && !Up("Gun Image") && Find<Button>("Left").interactable);
		Assert.False(Find<Button>("Right").interactable);
		Scenes.Press("NightVision");
		Assert.True(Up("Warning"));
		Scenes.Wait(2.1f);
		Assert.False(Up("Warning"));
		PlayerPrefs.SetInt("Best Score", 5001);
		Scenes.Press("NightVision");
		Assert.Equal(1, Pref("NightVisionGun"));
		Assert.Equal("StageSelection", Application.loadedLevelName);
		Scenes.Press("NightScene");
		Assert.Equal("NightLevelSelection", Application.loadedLevelName);
	}

	/// <summary>
	/// Saving a completed value of 4 unlocks button 3 but not 4. Pressing 3 saves 3 under the
	/// scene's level key and loads its hunt with 4 targets, one more than the level, as in the
	/// other hunts.
	/// </summary>
	[Theory]
	[InlineData("LevelSelection", "Level Complete", "Level Number", "Game")]
	[InlineData("NightLevelSelection", "Level Completed", "Level Num", "NightScene")]
	public void LevelButtonsBelowTheCompletedLevelOpenTheirHunt(string scene, string completed, string level, string hunt)
	{
		PlayerPrefs.SetInt(completed, 4);
		Scenes.Start(scene);
		Assert.True(Find<Button>("3").interactable);
		Assert.False(Scenes.Press("4"));
		Scenes.Press("3");
		Assert.Equal(3, Pref(level));
		Assert.Equal(hunt, Application.loadedLevelName);
		Assert.Equal(4, Game.totalTargets);
	}

	/// <summary>
	/// Level 2 gives 3 targets, a 45-second timer and a start at PlayerPoint2. Zoom toggles the
	/// scope and switches the field of view between 20 and 60.
	/// </summary>
	[Fact]
	public void HuntSetsTheLevelShootsTargetsAndCompletes()
	{
		PlayerPrefs.SetInt("Level Complete", 3);
		PlayerPrefs.SetInt("Best Score", 50);
		PlayerPrefs.SetInt("Sound", 1);
		Hunt(2);
		Assert.Equal(3, Game.totalTargets);
		Assert.Equal(45f, Find<Slider>("Timer").maxValue);
		Assert.Equal(GameObject.Find("PlayerPoint2").transform.position, GameObject.Find("Player").transform.position);
		Assert.True(Up("GameObjective") && Find<AudioSource>("Ambience").isPlaying);
		Scenes.Press("Zoom");
		Assert.True(Up("Scope"));
		Assert.Equal(20f, Find<Camera>("Player").fieldOfView);
		Scenes.Press("Zoom");
		Assert.False(Up("Scope"));
		Assert.Equal(60f, Find<Camera>("Player").fieldOfView);
		// Each deer is worth 1000 points, so 3 × 1000 = 3000 beats the saved best of 50 and
		// replaces it.
		foreach (string deer in new[] { "Deer 1", "Deer 2", "Deer 3" }) Shoot(deer);
		Assert.Equal(0f, Game.Target.value);
		Assert.Equal("3000", Game.Score.text);
		Assert.Equal(3000, Pref("Best Score"));
		Assert.True(Game.isAttack);
		// With every target down, running out the last second brings LevelComplete rather than
		// GameOver; Level Number moves from 2 to 3 and Level Complete from 3 to 4.
		Game.gameTime = 1f;
		Scenes.Wait(2.1f);
		Assert.False(Up("GameObjective") || Up("GameOver"));
		Assert.True(Up("LevelComplete"));
		Assert.Equal(3, Pref("Level Number"));
		Assert.Equal(4, Pref("Level Complete"));
	}

	/// <summary>
	/// Pausing sets the time scale to 0, hides the HUD and ActionCam, and shows the pause menu with
	/// the ad; Resume restores all of them.
	/// </summary>
	[Fact]
	public void PauseHidesTheHudShowsTheAdAndStopsTimeUntilResume()
	{
		Hunt(1);
		Scenes.Press("btnPause");
		Assert.True(Up("PauseMenu") && Up("AdmobAds"));
		Assert.False(Up("HUD") || Up("ActionCam"));
		Assert.Equal(0f, Time.timeScale);
		Scenes.Press("Resume");
		Assert.False(Up("PauseMenu"));
		Assert.True(Up("HUD") && Up("ActionCam"));
		Assert.Equal(1f, Time.timeScale);
	}

	/// <summary>
	/// The pause and game-over screens stop time, so every exit button must set the time scale back
	/// to 1. A false "before" shows the old manager went away with its scene.
	/// </summary>
	[Theory]
	[InlineData("PauseMenu", "Retry", "Game")]
	[InlineData("PauseMenu", "Menu", "MainMenu")]
	[InlineData("GameOver", "Retry", "Game")]
	[InlineData("GameOver", "Menu", "MainMenu")]
	[InlineData("LevelComplete", "Next", "Game")]
	[InlineData("LevelComplete", "Retry", "Game")]
	[InlineData("LevelComplete", "Menu", "MainMenu")]
	public void ResultMenuButtonsRestartTimeAndOpenTheirScene(string menu, string button, string scene)
	{
		Hunt(1);
		GameManagement before = Game;
		Open(menu);
		Scenes.Press(button);
		Assert.Equal(scene, Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Up(menu) || before);
	}

	/// <summary>
	/// Deer 1 walks its waypoints, so after 3 seconds it has moved past x -15 and z 24. A Fire
	/// press without aiming still makes it run. After 12 seconds it idles within 1 unit of
	/// EscapePoint, and isAttack holds for 5 more seconds before it walks again.
	/// </summary>
	[Fact]
	public void TargetsWalkTheirWayPointsFleeAfterAShotAndWalkAgain()
	{
		Hunt(1);
		Transform deer = GameObject.Find("Deer 1").transform;
		Scenes.Wait(3f);
		Assert.True(deer.position.x > -15f && deer.position.z > 24f);
		Assert.Equal("WalkForward", deer.animation.clip.name);
		Scenes.Press("Fire");
		Scenes.Release("Fire");
		Assert.Equal("RunForward", deer.animation.clip.name);
		Scenes.Wait(12f);
		Assert.Equal("Idle1", deer.animation.clip.name);
		Assert.True(Vector3.Distance(deer.position, GameObject.Find("EscapePoint").transform.position) <= 1f);
		Assert.True(Game.isAttack);
		Scenes.Wait(5f);
		Assert.False(Game.isAttack);
		Assert.Equal("WalkForward", deer.animation.clip.name);
		Scenes.Press("Fire");
		Scenes.Release("Fire");
		Scenes.Wait(1f);
		Assert.True(Game.isAttack);
	}

	/// <summary>
	/// Holding Fire for 6 seconds brings the bear and the lion into their attack clips, and one
	/// step in reach costs exactly 2 health. Moving the player to (0, 0, -10) makes the bear run
	/// back, and it attacks again within 3 seconds.
	/// </summary>
	[Fact]
	public void WildAnimalsRoamThenChargeWhileFireIsHeldAndAttackInReach()
	{
		Hunt(1);
		Animation bear = Find<Animation>("BEAR"), lion = Find<Animation>("LION");
		Scenes.Wait(1f);
		Assert.Equal("walk", bear.clip.name);
		Assert.Equal(100f, Game.PlayerHealth);
		Scenes.Hold("Fire");
		Scenes.Wait(6f);
		Assert.Equal("2LegsClawsAttackL", bear.clip.name);
		Assert.Equal("jumpAttack", lion.clip.name);
		float health = Game.PlayerHealth;
		Scenes.Wait(Scenes.Step);
		Assert.Equal(health - 2f, Game.PlayerHealth);
		GameObject.Find("Player").transform.position = new Vector3(0f, 0f, -10f);
		Scenes.Wait(Scenes.Step);
		Assert.Equal("run", bear.clip.name);
		Scenes.Wait(3f);
		Assert.Equal("2LegsClawsAttackL", bear.clip.name);
	}

	/// <summary>
	/// Switch Weapon toggles between the two weapons, and IsFire is true from Hold until Release.
	/// </summary>
	[Fact]
	public void WeaponSwitchFlipsBetweenWeaponsAndFireIsHeldFromDownToUp()
	{
		Hunt(1);
		Scenes.Press("Switch Weapon");
		Assert.True(Up("Weapon 2") && !Up("Weapon 1"));
		Scenes.Press("Switch Weapon");
		Assert.True(Up("Weapon 1") && !Up("Weapon 2"));
		Scenes.Hold("Fire");
		Assert.True(ButtonController.IsFire);
		Scenes.Release("Fire");
		Assert.False(ButtonController.IsFire);
	}

	/// <summary>
	/// The smoke is gone after 1 second. One shot at the bear leaves 0.67 on its bar, to three
	/// decimals, and the bar's x scale follows that value. StopFiring both stops and disables the
	/// gun sound.
	/// </summary>
	[Fact]
	public void EffectsSmokeGunSoundHealthBarHudAndGizmo()
	{
		Hunt(1);
		Assert.True(Up("Smoke"));
		Scenes.Wait(1f);
		Assert.False(Up("Smoke"));
		Shoot("BEAR");
		AudioSource gun = Find<AudioSource>("Weapons");
		Assert.True(gun.isPlaying);
		gun.gameObject.SendMessage("StopFiring");
		Assert.False(gun.isPlaying || gun.enabled);
		EnemyHealthPower bar = Find<EnemyHealthPower>("BEAR");
		Assert.Equal(.67f, bar.scaleValue, 3);
		Assert.Equal(new Vector3(bar.scaleValue, 1f, 1f), bar.transform.localScale);
		GameObject.Find("HoodControl").SendMessage("Hide");
		Assert.False(Up("HUD") || Up("ActionCam"));
		GameObject.Find("HoodControl").SendMessage("Show");
		Assert.True(Up("HUD") && Up("ActionCam"));
		// DrawGizmos draws one green sphere of radius 0.2 at its object's position.
		GameObject marker = new GameObject("Marker");
		marker.transform.position = new Vector3(1f, 2f, 3f);
		marker.AddComponent<DrawGizmos>();
		marker.SendMessage("OnDrawGizmos");
		Gizmos.Sphere drawn = Gizmos.drawn.Last();
		Assert.Equal(Color.green, drawn.color);
		Assert.Equal(marker.transform.position, drawn.center);
		Assert.Equal(.2f, drawn.radius);
	}

	/// <summary>
	/// The test gives this bare object a Button, an AudioSource and a BtnController before calling
	/// BtnController's methods.
	/// </summary>
	static BtnController Menu(string name)
	{
		GameObject o = new GameObject(name);
		o.AddComponent<Button>();
		o.AddComponent<AudioSource>();
		return o.AddComponent<BtnController>();
	}

	/// <summary>
	/// SelectStage(2) opens SelectLevel and SelectStage(1) opens levelSelection. LevelSelect(5)
	/// saves Level No = 5 and loads Loading Desert, and LevelSetting(4) gives 5 targets. Escape
	/// from SelectLevel returns to StageSelection without quitting, and Escape from StageSelection
	/// returns to MainMenu.
	/// </summary>
	[Fact]
	public void BtnControllerMenuFlow()
	{
		Scenes.Start("StageSelection");
		Menu("Menu").SelectStage(2);
		Scenes.Settle();
		Assert.Equal("SelectLevel", Application.loadedLevelName);
		Menu("7");
		Action<string> build = Host.Build;
		// During the Escape wait, every scene built also gets a Menu object; the saved delegate
		// runs first and is put back right after.
		Host.Build = scene => { build(scene); Menu("Menu"); };
		Host.Keys.Add(KeyCode.Escape);
		Scenes.Wait(.5f);
		Host.Keys.Clear();
		Host.Build = build;
		Assert.Equal("StageSelection", Application.loadedLevelName);
		Assert.False(Host.Quit);
		Menu("Menu").SelectStage(1);
		Scenes.Settle();
		Assert.Equal("levelSelection", Application.loadedLevelName);
		Menu("5").LevelSelect(5);
		Scenes.Settle();
		Assert.Equal(5, Pref("Level No"));
		Assert.Equal("Loading Desert", Application.loadedLevelName);
		Menu("Menu").LevelSetting(4);
		Scenes.Settle();
		Assert.Equal(5, Game.totalTargets);
		Scenes.Start("StageSelection");
		Menu("Menu");
		Scenes.Escape();
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Scenes.Start("GamePlay");
		GameObject complete = new GameObject("LevelComplete");
		// The LevelComplete object sits at index 4 of MenuList; "complete" reading false after
		// Next shows it was destroyed when GamePlay reloaded.
		new GameObject("Menu Manager").AddComponent<MenuManager>().MenuList = new[] { null, null, null, null, complete };
		Menu("Menu").ButtonControls("Next");
		Scenes.Settle();
		Assert.Equal("GamePlay", Application.loadedLevelName);
		Assert.False(complete);
	}

	[Fact]
	public void LevelSelectionScriptShowsUnlockedLevelsAndSelectsOne()
	{
		Scenes.Start("Levels");
		// Range(2, 7) yields levels 2 to 8, so array index i holds level i + 2.
		GameObject[] unlocked = Enumerable.Range(2, 7).Select(n => new GameObject("Unlocked " + n)).ToArray();
		GameObject[] locked = Enumerable.Range(2, 7).Select(n => new GameObject("Locked " + n)).ToArray();
		LevelSelection_Script levels = new GameObject("Levels").AddComponent<LevelSelection_Script>();
		levels.UnLockedButton = unlocked;
		levels.LockedButton = locked;
		Scenes.Wait(Scenes.Step);
		Assert.DoesNotContain(unlocked, u => u.activeInHierarchy);
		PlayerPrefs.SetInt("Level2", 1);
		PlayerPrefs.SetInt("Level4", 1);
		Scenes.Wait(Scenes.Step);
		// Level2 and Level4 unlock indices 0 and 2, while the lock for level 3, at index 1, stays
		// shown.
		Assert.True(unlocked[0].activeInHierarchy && unlocked[2].activeInHierarchy && !locked[2].activeInHierarchy);
		Assert.True(locked[1].activeInHierarchy);
		// Level_Selection8 saves SelectLevel = 7, one below the level number, and loads Test0.
		levels.gameObject.SendMessage("Level_Selection8");
		Scenes.Settle();
		Assert.Equal(7, Pref("SelectLevel"));
		Assert.Equal("Test0", Application.loadedLevelName);
	}
}
