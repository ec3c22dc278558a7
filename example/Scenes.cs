// The engine's part of the game on the stand-in: the build's scenes, each scene's objects with their inspector
// fields, and what a player's press, hold and aim do. Art, sounds and animation clips are blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Seconds of game time in every frame the driver runs, so one second of waiting is 20 frames.
	/// </summary>
	public const float Step = 0.05f;
	/// <summary>
	/// The order gives each scene its index, which Start hands to Host so that
	/// Application.LoadLevel by number and loadedLevel use it.
	/// </summary>
	public static readonly string[] Build = { "MainMenu", "GunSelection", "StageSelection", "LevelSelection", "NightLevelSelection", "LoadingScene 4", "LoadingScene 1", "Game", "NightScene" };
	// What a button's click, pointer down and pointer up call, as its scene's inspector wires them.
	static readonly Dictionary<GameObject, Action> clicks = new Dictionary<GameObject, Action>(), downs = new Dictionary<GameObject, Action>(), ups = new Dictionary<GameObject, Action>();
	static readonly List<GameObject> panels = new List<GameObject>(), animals = new List<GameObject>();
	static readonly List<Component> shown = new List<Component>();
	static readonly AudioClip click = new AudioClip { name = "click" }, shot = new AudioClip { name = "kill" };

	/// <summary>
	/// Load calls Build to make the scene's objects, so both must be set first; Settle then runs
	/// frames until their Start methods have run and any scene they load is built.
	/// </summary>
	public static void Start(string scene)
	{
		Host.Scenes = Build;
		Host.Build = Make;
		Host.Load(scene);
		Settle();
	}

	/// <summary>Runs frames until one ends without loading a scene, so that a new scene has started.</summary>
	public static void Settle() { while (Host.Frame(Step)) { } }

	public static void Wait(float seconds)
	{
		// Counts from Step with half a step of slack for float drift, so "wait 1" runs 20 frames,
		// "wait 0.03" one and "wait 0.01" none. A frame that loads a scene is followed by Settle
		// before the count goes on.
		for (float t = Step; t <= seconds + Step / 2; t += Step) if (Host.Frame(Step)) Settle();
	}

	public static bool Press(string name) { return Act(clicks, name); }
	public static bool Hold(string name) { return Act(downs, name); }
	public static bool Release(string name) { return Act(ups, name); }

	/// <summary>
	/// Fails without running anything when no active object has the name, the name has no action of
	/// this kind or its control is locked. Each object in the maps comes from Btn or Tog, so
	/// GetComponent finds a Selectable. Settle runs at least one frame, so each press also moves
	/// the game on by Step.
	/// </summary>
	static bool Act(Dictionary<GameObject, Action> acts, string name)
	{
		GameObject o = GameObject.Find(name);
		Action act;
		if (!o || !acts.TryGetValue(o, out act) || !o.GetComponent<Selectable>().interactable) return false;
		act();
		Settle();
		return true;
	}

	/// <summary>
	/// For this one frame Escape is in Host.Keys but not yet in held, so Input.GetKeyDown reports
	/// it to that frame's Update calls only; it is removed before Settle so it doesn't stay down.
	/// </summary>
	public static void Escape()
	{
		Host.Keys.Add(KeyCode.Escape);
		Host.Frame(Step);
		Host.Keys.Remove(KeyCode.Escape);
		Settle();
	}

	/// <summary>
	/// Runs no frame. GunHanddle.Shoot casts along the player's forward, so aiming at an animal and
	/// then pressing Fire shoots at where it stands now. Find only sees active objects.
	/// </summary>
	public static bool Aim(string name)
	{
		GameObject player = GameObject.Find("Player"), target = GameObject.Find(name);
		if (!player || !target) return false;
		player.transform.LookAt(target.transform.position);
		return true;
	}

	/// <summary>What the screen shows: the scene, the panels up, the texts, sliders, toggles and buttons, sounds and animals.</summary>
	public static string Screen()
	{
		List<string> lines = new List<string> { "Scene: " + Application.loadedLevelName, "Panels: " + Names(panels) };
		// Only components on active objects are shown, and Show empties a sound's one-shots, so
		// each one-shot appears on one screen only.
		lines.Add(string.Join(" | ", shown.Where(c => c && c.gameObject.activeInHierarchy).Select(Show).Where(s => s != null)));
		if (animals.Any(a => a && a.activeInHierarchy)) lines.Add("Animals: " + Names(animals));
		if (Time.timeScale == 0f) lines.Add("Time is stopped");
		return string.Join(Environment.NewLine, lines);
	}

	/// <summary>
	/// Destroyed objects test false, so killed animals drop out of the list.
	/// </summary>
	static string Names(List<GameObject> list) { return string.Join(", ", list.Where(o => o && o.activeInHierarchy).Select(o => o.name)); }

	/// <summary>
	/// Tests the kinds in order and gives null when there is nothing to show, which Screen drops. A
	/// sound gives its one-shots, led by its object's name while it plays: Canvas playing after the
	/// click gives "Canvas playing, sound click".
	/// </summary>
	static string Show(Component c)
	{
		Text text = c as Text;
		Slider slider = c as Slider;
		Toggle toggle = c as Toggle;
		Button button = c as Button;
		AudioSource sound = c as AudioSource;
		if (text) return c.name + ": " + text.text;
		if (slider) return c.name + " " + slider.value.ToString("0.#") + "/" + slider.maxValue;
		if (toggle) return c.name + (toggle.isOn ? " [on]" : " [off]");
		if (button) return "<" + c.name + (button.interactable ? ">" : " locked>");
		if (!sound) return null;
		string heard = string.Join(", ", sound.oneShots.Select(s => "sound " + s.name));
		sound.oneShots.Clear();
		if (sound.isPlaying) heard = c.name + " playing" + (heard == "" ? "" : ", " + heard);
		return heard == "" ? null : heard;
	}

	static GameObject Obj(string name, GameObject parent = null, float x = 0f, float z = 0f)
	{
		GameObject o = new GameObject(name);
		o.transform.parent = parent ? parent.transform : null;
		o.transform.position = new Vector3(x, 0f, z);
		return o;
	}

	static T Add<T>(string name, GameObject parent = null) where T : Component, new()
	{
		T c = Obj(name, parent).AddComponent<T>();
		shown.Add(c);
		return c;
	}

	static GameObject Panel(string name, GameObject parent = null, bool up = false)
	{
		GameObject o = Obj(name, parent);
		o.SetActive(up);
		panels.Add(o);
		return o;
	}

	/// <summary>
	/// Replaces any earlier click action for the object; LevelSelection passes null and sets the
	/// real action afterwards.
	/// </summary>
	static Button Btn(string name, GameObject parent, Action onClick)
	{
		Button b = Add<Button>(name, parent);
		clicks[b.gameObject] = onClick;
		return b;
	}

	/// <summary>
	/// Setting isOn calls nothing here, so the click flips it itself and then calls the handler,
	/// which finds the new value.
	/// </summary>
	static Toggle Tog(string name, GameObject parent, Action onValueChanged)
	{
		Toggle t = Add<Toggle>(name, parent);
		clicks[t.gameObject] = () => { t.isOn = !t.isOn; onValueChanged(); };
		return t;
	}

	static AudioSource Sound(GameObject o)
	{
		AudioSource source = o.AddComponent<AudioSource>();
		shown.Add(source);
		return source;
	}

	/// <summary>
	/// The AudioSource is added first and shown, so sounds played from this object appear under its
	/// name.
	/// </summary>
	static ButtonController Controller(GameObject o)
	{
		Sound(o);
		ButtonController c = o.AddComponent<ButtonController>();
		c.btnClick = click;
		return c;
	}

	/// <summary>
	/// Its AudioSource isn't added to shown, so animal sounds never reach the screen. The
	/// collider's radius of 1 lets Physics.Raycast hit it when the aim line passes within 1 unit of
	/// its position.
	/// </summary>
	static GameObject Animal(string name, GameObject parent, float x, float z, float reach)
	{
		GameObject o = Obj(name, parent, x, z);
		o.AddComponent<AudioSource>();
		o.AddComponent<Animation>();
		o.AddComponent<NavMeshAgent>().stoppingDistance = reach;
		o.AddComponent<SphereCollider>().radius = 1f;
		animals.Add(o);
		return o;
	}

	/// <summary>
	/// Host.Load calls this with Host.building set, so nothing made here wakes until the whole
	/// scene stands. The maps and lists are emptied first, since the old scene's objects are gone;
	/// an unlisted name builds nothing.
	/// </summary>
	static void Make(string scene)
	{
		clicks.Clear();
		downs.Clear();
		ups.Clear();
		panels.Clear();
		animals.Clear();
		shown.Clear();
		switch (scene)
		{
			case "MainMenu": MainMenu(); break;
			case "GunSelection": GunSelection(); break;
			case "StageSelection":
				ButtonController stage = Controller(Obj("Canvas"));
				foreach (string name in new[] { "Game", "NightScene", "Back" }) Btn(name, null, () => stage.StageSelection(name));
				break;
			case "LevelSelection": case "NightLevelSelection": LevelSelection(scene == "LevelSelection"); break;
			case "LoadingScene 4": case "LoadingScene 1":
				// The script's Start loads the hunt scene at the end of the first frame, so Settle
				// passes straight through.
				Obj("Loading").AddComponent<LoadingScene>().NextScene = scene == "LoadingScene 4" ? "Game" : "NightScene";
				break;
			case "Game": case "NightScene": Hunt(); break;
		}
	}

	static void MainMenu()
	{
		GameObject menu = Panel("MainMenu", null, true);
		ButtonController buttons = Controller(Obj("Canvas"));
		foreach (string name in new[] { "Play", "Rate", "More" }) Btn(name, menu, () => buttons.ButtonControls(name));
		BtnController settings = Obj("Settings").AddComponent<BtnController>();
		settings.btnMusic = Tog("Music", menu, settings.ToggleMusic);
		settings.btnSound = Tog("Sound", menu, settings.ToggleSound);
		Obj("Game Manager").AddComponent<GameManagement>().BestScore = Add<Text>("Best Score", menu);
		GameObject music = Obj("MainMenu Music");
		Sound(music);
		music.AddComponent<GameMusicONOFF>();
	}

	static void GunSelection()
	{
		GunSelection guns = Obj("GunSelection").AddComponent<GunSelection>();
		guns.Gun = Panel("Gun Image", null, true);
		guns.NightVision = Panel("NightVision Image", null, true);
		guns.warning = Panel("Warning", null, true);
		guns.LeftButton = Btn("Left", null, () => guns.Arrows("Left"));
		guns.RightButton = Btn("Right", null, () => guns.Arrows("Right"));
		Btn("Back", null, () => guns.Arrows("Back"));
		foreach (string name in new[] { "Gun", "NightVision" }) Btn(name, null, () => guns.SelectGun(name));
	}

	static void LevelSelection(bool day)
	{
		ButtonController back = Controller(Obj("Canvas"));
		Btn("Back", null, back.Back);
		// Each level button gets its own ButtonController with the click sound; day scenes call
		// LevelSetting, night scenes NightLevels.
		for (int level = 1; level <= 10; level++)
		{
			// A copy per pass, because the for variable is shared by every closure: without it
			// every button would pass 11.
			int picked = level;
			GameObject o = Btn(level.ToString(), null, null).gameObject;
			ButtonController c = Controller(o);
			clicks[o] = day ? () => c.LevelSetting(picked) : () => c.NightLevels(picked);
		}
	}

	static void Hunt()
	{
		Obj("Terrain").AddComponent<Terrain>();
		GameObject player = Obj("Player");
		Sound(player);
		GunHanddle gun = player.AddComponent<GunHanddle>();
		gun.PlayerCamera = player.AddComponent<Camera>();
		gun.Scope = Panel("Scope");
		GameObject hud = Panel("HUD", null, true);
		GameManagement game = Obj("Game Manager").AddComponent<GameManagement>();
		game.gameTime = 45f;
		game.targetEnemies = game.totalTargets = 2;
		game.UISlider = Add<Slider>("Health", hud);
		game.Target = Add<Slider>("Targets", hud);
		game.TotalEnemies = Add<Text>("Total Targets", hud);
		game.EnemiesKill = Add<Text>("Targets Killed", hud);
		game.Timer = Add<Slider>("Timer", hud);
		game.Score = Add<Text>("Score", hud);
		game.GameObjective = Panel("GameObjective");
		GameObject hoodControl = Obj("HoodControl");
		HideHood hood = hoodControl.AddComponent<HideHood>();
		hood.Hood = hud;
		hood.ActionCam = Panel("ActionCam", null, true);

		ButtonController buttons = Controller(Obj("Canvas"));
		BtnController controls = Obj("Controls").AddComponent<BtnController>();
		MenuManager menus = Obj("Menu Manager").AddComponent<MenuManager>();
		// Only slots 2 to 4 are filled; each row's first word names the panel and the rest its
		// buttons, so slot 2 is PauseMenu with Resume, Retry and Menu. Retry and Menu recur, but
		// the panels start hidden and Find returns the first active one, which is in the panel
		// that is up.
		menus.MenuList = new GameObject[5];
		string[][] menuButtons = { null, null, new[] { "PauseMenu", "Resume", "Retry", "Menu" }, new[] { "GameOver", "Retry", "Menu" }, new[] { "LevelComplete", "Next", "Retry", "Menu" } };
		for (int m = 2; m < menuButtons.Length; m++)
		{
			menus.MenuList[m] = Panel(menuButtons[m][0]);
			foreach (string name in menuButtons[m].Skip(1)) Btn(name, menus.MenuList[m], () => buttons.ButtonControls(name));
		}
		game.gameOverScore = Add<Text>("Final Score", menus.MenuList[3]);
		game.EnemiesKilled = Add<Text>("Targets Hunted", menus.MenuList[3]);
		game.Animalskilled = Add<Text>("Wild Animals Hunted", menus.MenuList[3]);
		Btn("btnPause", hud, () => buttons.ButtonControls("btnPause"));
		GameObject fire = Btn("Fire", hud, buttons.Fire).gameObject;
		// Fire answers press, hold and release; hold and release pass BtnController no event data.
		downs[fire] = () => controls.OnPointerDown(null);
		ups[fire] = () => controls.OnPointerUp(null);
		Btn("Zoom", hud, buttons.Zooming);
		Btn("Switch Weapon", hud, controls.SelectWeapon);

		GameObject weapons = Obj("Weapons");
		Sound(weapons);
		weapons.AddComponent<FiringScript>();
		weapons.AddComponent<WeaponManager>().WeaponList = new[] { Panel("Weapon 1", weapons, true), Panel("Weapon 2", weapons) };
		gun.Gun = weapons;
		GameObject ambience = Obj("Ambience");
		Sound(ambience);
		ambience.AddComponent<SoundControl>();
		Panel("Smoke", null, true).AddComponent<DestroyInSeconds>().second = 1;

		// Level n holds as many target animals as SetLevels counts for it, around PlayerPoint n.
		int[] targets = { 2, 3, 4, 5, 6, 7, 8, 10, 10, 12 };
		game.Levels = new GameObject[targets.Length];
		for (int l = 0; l < targets.Length; l++)
		{
			Obj("PlayerPoint" + (l + 1), null, 0f, -1f - l);
			GameObject level = game.Levels[l] = Obj("Level" + (l + 1));
			// Levels start off, so their deer are unseen by Find, Screen and Raycast until one is
			// switched on.
			level.SetActive(false);
			Transform[] wayPoints = { Obj("WayPoint A", level, -15f, 25f).transform, Obj("WayPoint B", level, 15f, 25f).transform };
			Transform escape = Obj("EscapePoint", level, 0f, 60f).transform;
			for (int i = 0; i < targets[l]; i++)
			{
				// Deer stand 4 units apart along x at z 20: Deer 1 at -20, Deer 3 at -12, and
				// level 10's twelfth at 24.
				GameObject deer = Animal("Deer " + (i + 1), level, 4f * i - 20f, 20f, 1f);
				EnemyAI ai = deer.AddComponent<EnemyAI>();
				ai.WayPoint = wayPoints;
				ai.Myself = deer.transform;
				ai.Player = player.transform;
				ai.EscapePoint = escape;
				ai.killSound = shot;
			}
		}
		foreach (string kind in new[] { "BEAR", "LION" })
		{
			// The bear stands at x -25 and the lion at 25, with their points A and B at z 5 and
			// 15; they hang under no level, so they are in every hunt scene.
			float side = kind == "BEAR" ? -25f : 25f;
			GameObject beast = Animal(kind, null, side, 10f, 3f);
			beast.AddComponent<EnemyHealthPower>();
			StagAI ai = beast.AddComponent<StagAI>();
			ai.Myself = beast.transform;
			ai.Player = player.transform;
			ai.destination = new[] { Obj(kind + " Point A", null, side, 5f).transform, Obj(kind + " Point B", null, side, 15f).transform };
			ai.killSound = shot;
		}
	}
}
