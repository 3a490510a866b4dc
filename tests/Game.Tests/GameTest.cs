using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Every test starts on an empty engine and an empty save, in a data folder of the test run, with the Player's scenes.
public abstract class GameTest : IDisposable
{
	static GameTest()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId));
	}

	protected readonly StringWriter Output = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected GameTest()
	{
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		WeaponsManager.weapons_loaded = false;
		DeadHunter.is_ui_window_opened = false;
		// The tutorials skipped (as options does), unless a test starts one.
		DeadHunter.tutorial_status = 99;
		Scenes.Register();
		Console.SetOut(Output);
	}

	// The start on a new save: no mission files copied yet.
	protected static void StartOnANewSave()
	{
		SaveMissions.filepath = string.Empty;
		if (Directory.Exists(Application.persistentDataPath + "/scenes"))
			Directory.Delete(Application.persistentDataPath + "/scenes", true);
		Scenes.Start(3f);
	}

	// Runs the step as on a device whose language writes decimal commas.
	protected static void OnAGermanDevice(Action step)
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try { step(); }
		finally { CultureInfo.CurrentCulture = culture; }
	}

	public void Dispose()
	{
		Console.SetOut(console);
	}
}
