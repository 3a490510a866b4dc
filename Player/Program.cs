// The start: does the Unity player's part and no more. It registers the scene builder (which of the game's root
// components each scene that the code loads holds), builds the first scene and runs frames, taking a few commands
// from standard input: tap <object> <method> [arg], load <scene>, wait <seconds>, key <KeyCode> (pressed for a frame), pos <object>, quit.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scenes.Roots names, for each scene, the game's root components in the order Build creates them.
/// Every scene-part class (MainScene, MissionsScene, ServerMapsScene, EditorLocalScene,
/// EditorScene) comes after the controller its Awake looks up with FindObjectOfType, so it finds
/// that controller.
/// </summary>
public static class Scenes
{
	// One line a scene: the game's root components that the scene holds.
	public static readonly Dictionary<string, string[]> Roots = new Dictionary<string, string[]>
	{
		{ "intro0", new[] { "Intro", "ShowInterstitialAtInit" } },
		{ "intro", new[] { "DeadHunter", "AndroidTouchButtons" } },
		{ "tienda", new[] { "Prefabs/WeaponShopControl" } },
		{ "improveweapon", new[] { "CheckUpgradeWeapons", "Prefabs/MejoraArmaMenuControl" } },
		{ "room", new[] { "SceneObjects/rooms/spawns", "SceneObjects/rooms/SpawnsPlayer", "SceneObjects/rooms/createmutantes" } },
		{ "room2", new[] { "SceneObjects/rooms/spawns", "SceneObjects/rooms/SpawnsPlayer", "SceneObjects/rooms/createmutantes" } },
		{ "room3", new[] { "SceneObjects/rooms/spawns", "SceneObjects/rooms/SpawnsPlayer", "SceneObjects/rooms/createmutantes" } },
		{ "room4", new[] { "SceneObjects/rooms/spawns", "SceneObjects/rooms/SpawnsPlayer", "SceneObjects/rooms/createmutantes" } },
		{ "room5", new[] { "SceneObjects/rooms/spawns", "SceneObjects/rooms/SpawnsPlayer", "SceneObjects/rooms/createmutantes" } },
		{ "zombies", new[] { "ZombieScene" } },
		{ "missions", new[] { "Prefabs/MissionControl", "MissionsScene" } },
		{ "main", new[] { "MenuControl", "CheckUpgradeWeapons", "Prefabs/UIUpperMenu", "MainMenuGirlController", "Prefabs/DHFacebook", "DHGamecenter", "Prefabs/AppExitCreator", "admobScript", "SceneObjects/main/push_sample", "galmeria_doblerewardcountdown", "PacksManager", "PROMOPACK_counterdown", "ServerOffersLoader", "Prefabs/ui_options", "Prefabs/ui_dailyachievements", "generatorCoins", "eventoBeZombieUI", "SceneObjects/main/consumibles", "MainScene" } },
		{ "ServerMaps", new[] { "ServerMapsRequest", "HeartsControl", "ServerMapsScene", "DHStoreKit_PowerUps" } },
		{ "editorLocal", new[] { "CameraTouchActions", "ModeEditorLocal", "EditorLocalScene" } },
		{ "editor", new[] { "SceneObjects/editor/CameraEditorLimits", "SceneObjects/editor/ModeEditor", "EditorScene" } },
	};

	public static void Register()
	{
		// Loads the game's assembly, so that the engine finds its components by name.
		GC.KeepAlive(typeof(Intro).Assembly);
		// Start calls Register before it loads intro0.
		Engine.SceneBuilder = Build;
	}

	static void Build(string scene)
	{
		string[] roots;
		// Lookup is ordinal and case-sensitive, so "Main" is not "main". An unknown name logs an
		// error and creates nothing.
		if (!Roots.TryGetValue(scene, out roots))
		{
			Debug.LogError("Scene not in the Player's list: " + scene);
			return;
		}
		// Printed before the roots exist, so a driver reading stdout sees each scene as it starts
		// building.
		Console.WriteLine("[scene] " + scene);
		foreach (string root in roots)
			Engine.CreateSceneObject(root);
	}

	// Builds the first scene and runs until the start has settled.
	public static void Start(float seconds)
	{
		Register();
		Application.LoadLevel("intro0");
		Engine.Run(seconds);
	}
}

public static class Program
{
	public static int Main(string[] args)
	{
		// The game runs for three seconds before the first command is read.
		Scenes.Start(3f);
		string line;
		// The loop ends on quit or at the end of input. Engine.Quit runs in both cases.
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			// Empty entries are dropped, so runs of spaces or tabs count as one separator. A blank
			// line yields no words and is skipped.
			string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0)
				continue;
			switch (w[0])
			{
				case "tap":
					// Each usage or lookup failure uses continue, which skips the Engine.Run
					// below. Only accepted commands advance time.
					if (w.Length < 3) { Console.WriteLine("usage: tap <object> <method> [arg]"); continue; }
					GameObject go = GameObject.Find(w[1]);
					if (go == null) { Console.WriteLine("no object " + w[1]); continue; }
					// Words after the method are rejoined with single spaces into one string
					// argument, so "tap menu open level 2" sends open("level 2"). RequireReceiver
					// makes Unity log an error when no component has that method.
					if (w.Length > 3)
						go.SendMessage(w[2], string.Join(" ", w, 3, w.Length - 3), SendMessageOptions.RequireReceiver);
					else
						go.SendMessage(w[2], SendMessageOptions.RequireReceiver);
					Engine.Run(0.5f);
					break;
				case "load":
					if (w.Length < 2) { Console.WriteLine("usage: load <scene>"); continue; }
					Application.LoadLevel(w[1]);
					Engine.Run(1f);
					break;
				case "wait":
					float s;
					// The invariant culture makes "0.5" parse as half a second whatever the
					// machine's locale.
					if (w.Length < 2 || !float.TryParse(w[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out s)) { Console.WriteLine("usage: wait <seconds>"); continue; }
					Engine.Run(s);
					break;
				case "key":
					KeyCode k;
					// This Enum.TryParse overload is case-sensitive and also accepts a numeric
					// value.
					if (w.Length < 2 || !Enum.TryParse(w[1], out k)) { Console.WriteLine("usage: key <KeyCode>"); continue; }
					// The key is held for exactly one Engine.Step, then released before the
					// half-second run.
					Input.held.Add(k);
					Engine.Step();
					Input.held.Remove(k);
					Engine.Run(0.5f);
					break;
				case "type":
					if (TouchScreenKeyboard.last == null) { Console.WriteLine("no keyboard open"); continue; }
					// The text is taken from the raw line rather than the split words. The first
					// four characters, "type", are cut, so the inner spacing is kept: "type a  b"
					// gives "a  b".
					TouchScreenKeyboard.last.text = line.Trim().Substring(4).Trim();
					TouchScreenKeyboard.last.done = true;
					Engine.Run(0.5f);
					break;
				case "pos":
					GameObject po = w.Length > 1 ? GameObject.Find(w[1]) : null;
					if (po == null) { Console.WriteLine(w.Length > 1 ? "no object " + w[1] : "usage: pos <object>"); continue; }
					// An object under a camera is reported in that camera's viewport coordinates.
					// Otherwise its world x and y are printed and z is dropped.
					Camera pc = po.GetComponentInParent<Camera>();
					Vector3 vp = pc ? pc.WorldToViewportPoint(po.transform.position) : po.transform.position;
					// Invariant formatting with F3 prints three decimals with a dot, e.g. "(0.500,
					// 0.250)".
					Console.WriteLine(FormattableString.Invariant($"[pos] {w[1]}: {(pc ? "viewport" : "world")} ({vp.x:F3}, {vp.y:F3})"));
					break;
				case "quit":
					// The while condition checks this flag before the next ReadLine.
					Engine.QuitRequested = true;
					break;
				default:
					Console.WriteLine("commands: tap <object> <method> [arg], load <scene>, wait <seconds>, key <KeyCode>, type <text>, pos <object>, quit");
					break;
			}
		}
		Engine.Quit();
		return 0;
	}
}
