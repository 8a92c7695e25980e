/*
 * Build gets a scene name and makes that scene's objects through Make and Label, adding components
 * and filling the scripts' public fields with the objects made here. Engine.Load collects every
 * behaviour added during Build and wakes them only after Build returns, so each field set here is
 * in place before any Awake or OnEnable runs. Behaviours on inactive objects are woken without
 * OnEnable. A name that matches no branch builds an empty scene.
 */
using System;
using System.Linq;
using firearrows;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds, in code, each scene that the scripts load: their objects, components, references and
/// tags, as the scene files would hold them.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Position here is the scene's build index: Engine sets Application.loadedLevel to the name's
	/// index in this array, and LoadLevel(int) and LoadLevelAsync look names up by index, so index
	/// 2 is Level1 and reordering changes what an index loads.
	/// </summary>
	public static readonly string[] List =
	{
		"menuscene", "cityLevelSelection", "Level1", "Level2", "Level3", "Level4", "Level5", "main menu", "Loading", "shop"
	};

	public static void Build(string name)
	{
		if (name == "menuscene" || name == "cityLevelSelection")
			Menu(name == "cityLevelSelection");
		else if (name.StartsWith("Level"))
			Level(int.Parse(name.Substring(5)));
		else if (name == "main menu")
			LevelSelect();
		else if (name == "Loading")
		{
			Loading loading = Make("Loading").AddComponent<Loading>();
			loading.fullProgressBar = new Texture2D { name = "fullProgressBar" };
			loading.halfProgressBar = new Texture2D { name = "halfProgressBar" };
		}
		else if (name == "shop")
		{
			// Named INABSListener because the billing stub sends its answers to the active object
			// of exactly that name.
			Make("INABSListener").AddComponent<INABSListener>();
			InAppDialog dialog = Make("InAppDialog").AddComponent<InAppDialog>();
			dialog.products = new[] { "cash_bundle1", "cash_bundle3" };
			dialog.subscritions = new[] { "vip_month" };
			Make("InappPurchases").AddComponent<InappPurchases>();
		}
	}

	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		GameObject o = new GameObject(name);
		o.transform.parent = parent?.transform;
		o.SetActive(active);
		return o;
	}

	static Text Label(string name, string text = "")
	{
		Text label = Make(name).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static void Menu(bool city)
	{
		GameObject manager = Make("MenuGameManager");
		MenuGameManager menu = manager.AddComponent<MenuGameManager>();
		manager.AddComponent<AudioSource>();
		menu.TextComingSoon = Label("TextComingSoon", "Coming soon").gameObject;
		menu.TextComingSoon.SetActive(false);
		if (!city)
		{
			menu.MenuPanel = Make("MenuPanel");
			menu.QuitPanel = Make("QuitPanel", active: false);
			Make("MenuAdsCaller").AddComponent<MenuAdsCaller>();
			// The plain menu stops here, so button and loading stay unset in that scene.
			return;
		}
		menu.button = new GameObject[5];
		menu.loading = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			menu.button[i] = Make("button" + (i + 1));
			// Each button gets a disabled Button and a lock child; its loading object is a
			// separate inactive root, not a child of the button.
			menu.button[i].AddComponent<Button>().enabled = false;
			Make("lock", menu.button[i]);
			menu.loading[i] = Make("loading" + (i + 1), active: false);
		}
	}

	static void Level(int number)
	{
		GameObject manager = Make("GameManager");
		GameManagerScript game = manager.AddComponent<GameManagerScript>();
		game.AudioSourceObject = manager.AddComponent<AudioSource>();
		game.clips = Enumerable.Range(0, 7).Select(i => new AudioClip { name = "clip" + i }).ToArray();
		game.terrain = Make("Terrain", active: false);
		// Enemies starts inactive, so its three tagged children are inactive in hierarchy and
		// FindGameObjectsWithTag("Flesh") finds none until Enemies is activated.
		game.enemies = Make("Enemies", active: false);
		for (int i = 1; i <= 3; i++)
		{
			GameObject enemy = Make("Enemy" + i, game.enemies);
			enemy.tag = "Flesh";
			// A unit quad: four vertices and two triangles, 0-1-2 and 2-1-3, with zeroed normals
			// and uv of the same length.
			enemy.AddComponent<MeshFilter>().mesh = new Mesh
			{
				vertices = new[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(1, 1, 0) },
				normals = new Vector3[4],
				uv = new Vector2[4],
				triangles = new[] { 0, 1, 2, 2, 1, 3 }
			};
			enemy.AddComponent<MeshRenderer>().material = new Material();
			enemy.AddComponent<ShredMesh>();
		}
		game.completePanel = Make("completePanel", active: false);
		game.FailedPanel = Make("FailedPanel", active: false);
		game.Objective = Make("Objective");
		game.PlayerGunInThisLevel = Make("Gun");
		WeaponBehavior weapon = game.PlayerGunInThisLevel.AddComponent<WeaponBehavior>();
		weapon.bulletsLeft = 10;
		weapon.bulletsToReload = 30;
		game.RemainingEnemies = Label("RemainingEnemies");
		game.NumberOfBulletsLeft = Label("NumberOfBulletsLeft");
		game.BulletsToReload = Label("BulletsToReload");

		GameObject player = Make("Player");
		player.AddComponent<hoMove>().waypoints = Enumerable.Range(0, 50).Select(i => new Vector3(i, 0, 0)).ToArray();
		player.AddComponent<Handler1>().player = player;
		// The camera is the player's child, so its position is the player's plus its own offset.
		GameObject camera = Make("Camera", player);
		camera.AddComponent<shakerJS>().camera = camera;

		TargetHandler targets = Make("TargetHandler").AddComponent<TargetHandler>();
		targets.Targets = Enumerable.Range(1, 7).Select(i => Make("Target" + i, targets.gameObject)).ToArray();

		CNAbstractController stick = Make("Joystick").AddComponent<CNAbstractController>();
		GameObject controls = Make("Controls");
		JoystickControlsNew joystick = controls.AddComponent<JoystickControlsNew>();
		joystick.MovementJoystick = stick;
		joystick.inputControl = controls.AddComponent<InputControl>();
		GameObject pad = Make("JoystickPad");
		// The pad's texture stays enabled, so Host.Show lists its pixelInset; the knob's is
		// disabled and is left out.
		pad.AddComponent<GuiTextrResize>().txtr = pad.AddComponent<GUITexture>();
		GameObject knob = Make("JoystickKnob");
		GUITexture knobTexture = knob.AddComponent<GUITexture>();
		knobTexture.enabled = false;
		knob.AddComponent<GuiTextrResizeMove>().txtr = knobTexture;
		// Level1 gives 0 and Level2 gives 1; Level3 and above all give 2, e.g. Level5 is
		// Math.Min(4, 2) = 2.
		Make("LevelComplete").AddComponent<LevelComplete>().currentlevel = Math.Min(number - 1, 2);
	}

	static void LevelSelect()
	{
		Levelselect select = Make("Levelselect").AddComponent<Levelselect>();
		for (int i = 2; i <= 6; i++)
		{
			// The fields Levelbtn2 to Levelbtn6 and Locked2 to Locked6 are set by name through
			// reflection; GetField finds only public fields, and a missing one gives null, so
			// SetValue throws. The buttons start inactive, the locks active.
			typeof(Levelselect).GetField("Levelbtn" + i).SetValue(select, Make("Levelbtn" + i, active: false));
			typeof(Levelselect).GetField("Locked" + i).SetValue(select, Make("Locked" + i));
		}
	}
}
