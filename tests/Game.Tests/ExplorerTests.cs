/*
 * Tests for the explorer board, the developer panel, daily achievements, the two daily calendars,
 * the options and toggle buttons, the layout editor, the tutorials and saving on quit. Each test
 * creates prefabs or scene objects through Engine, sends the game's messages, runs engine time and
 * checks PlayerPrefs, SaveLoadData, statics and printed Output. Passing time is faked by writing
 * the explorer's boy_* keys as Now minus an offset in seconds. Helpers build blank GameObjects for
 * step and day slots, and Scene sets a component field before the object is enabled, as a scene
 * would.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

// [G]: the explorer, options and developer panel, daily calendars, daily achievements and the tutorials.
public class ExplorerTests : GameTest
{
	/// <summary>
	/// Now is in the same seconds as the stored explorer times, so "Now - 800" means the explorer
	/// set out 800 seconds ago.
	/// </summary>
	static int Now => (int)ConvertTime.convert_seconds(DateTime.Now);
	string Out => Output.ToString();

	/// <summary>
	/// Finds an instance field of any visibility, so Scene can set fields that are private or
	/// serialized.
	/// </summary>
	static FieldInfo Field(object o, string f) => o.GetType().GetField(f, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

	// The explorer board that the main menu opens.
	static ExploradorScript Explorer()
	{
		// The language is set to English because the tests match English text; the half second
		// lets the board finish starting.
		LoadLanguage.change_language_to("en");
		var e = Engine.CreateSceneObject("Prefabs/ui_explorer").GetComponent<ExploradorScript>();
		Engine.Run(0.5f);
		return e;
	}

	/// <summary>
	/// n empty objects named step0, step1, …, used as calendar day slots and tutorial steps.
	/// </summary>
	static GameObject[] Blanks(int n, bool active = true)
	{
		var a = new GameObject[n];
		for (int i = 0; i < n; i++) { a[i] = new GameObject("step" + i); a[i].SetActive(active); }
		return a;
	}

	// A scene object whose scene sets some of its fields before it is enabled.
	static GameObject Scene(string type, string field, object value)
	{
		// The object is switched off while the field is set and then back on, so its enable code
		// already sees the value; the Step then runs its start code.
		var g = Engine.CreateSceneObject(type);
		g.SetActive(false);
		Field(g.GetComponent(type), field).SetValue(g.GetComponent(type), value);
		g.SetActive(true);
		Engine.Step();
		return g;
	}

	[Fact]
	public void TheExplorerSetsOutMeetsEventsComesHomeAndHisFindsReachTheSave()
	{
		Engine.CreateSceneObject("tk2dTextMesh").AddComponent<moneycontrol>();
		var e = Explorer();
		Assert.Contains("maintitle_text: Waiting to set out", Out);
		// After 20 seconds out, the log begins with the start line and holds more than four lines.
		e.SendMessage("empezar_a_explorar");
		Engine.Run(20f);
		string log = ExploradorLogger.loggertxt(1);
		Assert.StartsWith("\n0:00:00' The journey begins!", log);
		Assert.True(log.Split('\n').Length > 4, log);

		// 800 s out, the way home takes 100 s
		PlayerPrefs.SetInt("boy_starttime1", Now - 800);
		e.SendMessage("PreviousExplorer");
		e.regresar();
		// Times print as h:mm:ss', so the 100 seconds home show as 0:01:40'.
		Assert.Contains("Coming back in 0:01:40'", Out);
		// A return time 200 seconds ago is past the 100-second way home, so the refreshed board
		// reports a safe return and shows the collect button.
		PlayerPrefs.SetInt("boy_returntime1", Now - 200);
		PlayerPrefs.SetInt("boy_coins1", 40);
		PlayerPrefs.SetInt("boy_radar1", 2);
		PlayerPrefs.SetInt("boy_missiles1", 3);
		e.SendMessage("PreviousExplorer");
		Assert.Contains("You made it back safely!", Out);
		Assert.True(e.btn_recoger.activeSelf);

		SaveLoadData.saveInt("money", 100);
		// Collecting adds the 40 coins to 100 for 140, credits 2 radar cells and 3 missiles,
		// zeroes boy_coins1 and brings back the explore button.
		e.recoger_recompensas();
		Assert.Equal(140, SaveLoadData.loadInt("money", 0));
		Assert.Equal(2, SaveLoadData.loadInt("radarcells", 0));
		Assert.Equal(3, SaveLoadData.loadInt("missiles", 0));
		Assert.Equal(0, PlayerPrefs.GetInt("boy_coins1"));
		Assert.True(e.btn_explorar.activeSelf);
	}

	[Fact]
	public void AfterARestartTheTimeAwayIsPlayedBackAndTheLogKeepsTheLastLines()
	{
		// A fixed seed makes the replayed events repeatable. Save and then Reload act as a
		// restart, and deleting the log first leaves only the replayed lines. Set out 2000 seconds
		// ago, the board reports "Exploring for 0:33:" (2000 s is 0:33:20), and the last line is
		// stamped after 0:30.
		UnityEngine.Random.seed = 7;
		PlayerPrefs.SetInt("boy_starttime1", Now - 2000);
		PlayerPrefs.SetInt("boy_lastlogintime1", Now - 1000);
		PlayerPrefs.SetInt("boy_life1", 100);
		PlayerPrefs.Save();
		PlayerPrefs.Reload();
		ExploradorLogger.delete_file_explorer(1);
		Explorer();
		// 100 events for 1000 s away, stamped from 0:16:40' on; the last 80 lines are kept
		string[] lines = ExploradorLogger.loggertxt(1).TrimEnd('\n').Split('\n');
		Assert.InRange(lines.Length, 70, 81);
		Assert.StartsWith("0:3", lines[lines.Length - 1]);
		Assert.Contains("Exploring for 0:33:", Out);
	}

	[Fact]
	public void ExplorersTwoAndThreeOpenWithTheDaysLogged()
	{
		// Four days logged make explorer 2 available; the third stays blocked and asks for 6 days.
		// dayslogged is static, so it is reset right after the board starts.
		DeadHunter.dayslogged = 4;
		var e = Explorer();
		DeadHunter.dayslogged = 0;
		Assert.Equal(1, PlayerPrefs.GetInt("ExplorerAvailable2"));
		e.SendMessage("NextExplorer");
		e.SendMessage("NextExplorer");
		Assert.True(e.Blocked_Obj.activeSelf);
		Assert.Contains("Days in a row needed to unlock this explorer:6", Out);
		e.SendMessage("PreviousExplorer");
		Assert.False(e.Blocked_Obj.activeSelf);
	}

	[Fact]
	public void ARadarFindIsLoggedAsRadarAndCreditedAsRadar()
	{
		var e = Explorer();
		// Tries seeds 1, 2, 3, … until random_action draws a radar find, then sets that seed again
		// so the private EventoGenerado, called through reflection, draws the same action.
		int seed = 0;
		do { UnityEngine.Random.seed = ++seed; ExplorerActions.random_action(0, 0, 0, 0, 0, 0, 0); }
		while (ExplorerActions.myLastAction.radar == 0);
		UnityEngine.Random.seed = seed;
		string ev = (string)typeof(ExploradorScript).GetMethod("EventoGenerado", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(e, new object[] { 0 });
		Assert.Contains("I found radar cells 1", ev);
		Assert.Equal(1, PlayerPrefs.GetInt("boy_radar1"));
	}

	[Fact]
	public void TheDeveloperPanelsCheatsAndTimeSkipsWork()
	{
		var e = Explorer();
		// With ExplorerID 2 the panel works on explorer 2's keys: the 60-minute skip moves the
		// start back 3600 seconds and the last login back 600.
		e.ExplorerID = 2;
		PlayerPrefs.SetInt("boy_starttime2", 100000);
		PlayerPrefs.SetInt("boy_lastlogintime2", 100000);
		var dev = Engine.CreateSceneObject("Prefabs/ui_developerUI");
		dev.SendMessage("add60minutes_explorer");
		Assert.Equal(100000 - 3600, PlayerPrefs.GetInt("boy_starttime2"));
		Assert.Equal(100000 - 600, PlayerPrefs.GetInt("boy_lastlogintime2"));

		SaveLoadData.saveInt("money", 5);
		dev.SendMessage("dinero_reset");
		dev.SendMessage("gold_plus");
		dev.SendMessage("gold_plus_10");
		// From 5 coins, the reset and the two gold buttons leave 50005 coins and 510 gold;
		// reset_values then deletes money and goes to intro0.
		Assert.Equal(50005, SaveLoadData.loadInt("money", 0));
		Assert.Equal(510, SaveLoadData.loadInt("gold", 0));
		dev.SendMessage("reset_values");
		Engine.Step();
		Assert.False(SaveLoadData.exist("money"));
		Assert.Equal("intro0", Application.loadedLevelName);
	}

	[Fact]
	public void DailyAchievementsAreMadeKeptAndRenewedAfterADay()
	{
		LoadLanguage.change_language_to("en");
		// Clearing Initialized makes the manager start over, so the panel generates a fresh set:
		// three achievements, a kill count from 2 to 9, a third of type USE_OBJECT and three
		// different reward names.
		DailyAchievementsManager.Initialized = false;
		Engine.CreateSceneObject("Prefabs/ui_dailyachievements");
		Engine.Step();
		var made = DailyAchievementsManager.CurrentAchievements;
		Assert.Equal(3, made.Count);
		Assert.InRange(((KillZombiesReward)made[0]).ZombiesToKill, 2, 9);
		Assert.Equal(DailyAchievementType.USE_OBJECT, made[2].AchType);
		Assert.Equal(3, new System.Collections.Generic.HashSet<string> { made[0].RewardName, made[1].RewardName, made[2].RewardName }.Count);
		string saved = SaveLoadData.loadString(DailyAchievementsManager.KEY_ACH3_DATA, "");
		// The third achievement's saved text starts with "2;3;" and its reward name.
		Assert.StartsWith("2;3;" + made[2].RewardName, saved);

		// a restart loads the same three back and the panel shows them
		PlayerPrefs.Reload();
		DailyAchievementsManager.Initialized = false;
		var ui = Engine.CreateSceneObject("Prefabs/ui_dailyachievements").GetComponent<DailyAchievementUI>();
		Engine.Step();
		var kept = DailyAchievementsManager.CurrentAchievements;
		Assert.NotSame(made, kept);
		// After the restart the list is a new object, yet the third achievement saves to the same
		// text, so it was loaded rather than made anew.
		Assert.Equal(saved, new ObjectUsedRewardSerializer().Save((ObjectUsedReward)kept[2]));
		Assert.Equal(DailyAchievementType.TIMES_PLAYED, kept[1].AchType);
		ui.OpenAchievementsPanel();
		Assert.Contains("Kill zombies 0/" + ((KillZombiesReward)kept[0]).ZombiesToKill + ": " + kept[0].Prize + " " + kept[0].RewardName, Out);
		ui.CloseAchievementsPanel();

		// a day later they are renewed
		SaveLoadData.SaveLong(DailyAchievementsManager.KEY_GENERATED_ACH_DATE, DateTime.Now.AddHours(-25).Ticks);
		DailyAchievementsManager.UpdateDailyAchievements();
		Assert.Equal(new[] { 3, 4, 5 }, DailyAchievementsManager.CurrentAchievements.ConvertAll(a => a.UUID));
		Assert.Equal(6, SaveLoadData.loadInt(DailyAchievementsManager.KEY_NEXT_ID, 0));
	}

	[Fact]
	public void TheWeaponCalendarCountsDaysInARowAndPaysEachDaysPrizeOnClose()
	{
		WeaponsManager.Load_armas();
		Engine.CreateSceneObject("tk2dTextMesh").AddComponent<moneycontrol>();
		Engine.CreateSceneObject("tk2dTextMesh").AddComponent<goldcontrol>();
		// nuevoDaysLogged 1 turns on the gap check. The last day logged is 4 and today is 5, so
		// the days follow on and the streak becomes 1, paying 750 coins and 3 spankys. open builds
		// the calendar with five blank day slots and closes it, and closing pays.
		PlayerPrefs.SetInt("nuevoDaysLogged", 1);
		PlayerPrefs.SetInt("lastdaylogged", 4);
		Action open = () => Scene("ticketsdaily", "checkdays", Blanks(5)).SendMessage("cerrar");
		DeadHunter.actualday = 5;
		open();
		Assert.Equal(1, PlayerPrefs.GetInt("dayslogged"));
		Assert.Equal(750, SaveLoadData.loadInt("money", 0));
		Assert.Equal(3, SaveLoadData.loadInt("spankys", 0));

		// opened again the same day: no new streak day and no second prize
		open();
		Assert.Equal(1, PlayerPrefs.GetInt("dayslogged"));
		Assert.Equal(750, SaveLoadData.loadInt("money", 0));

		// a missed day ends the streak; day 0 pays 500 coins and 10 gold
		DeadHunter.actualday = 7;
		// Day 7 after day 5 skips day 6, so the streak falls to 0; day 0 pays 500 coins on top of
		// 750, for 1250, and 10 gold.
		open();
		Assert.Equal(0, PlayerPrefs.GetInt("dayslogged"));
		Assert.Equal(1250, SaveLoadData.loadInt("money", 0));
		Assert.Equal(10, SaveLoadData.loadInt("gold", 0));

		// the fourth day in a row unlocks the bazooka (weapon 5) with 8 missiles
		PlayerPrefs.SetInt("dayslogged", 3);
		DeadHunter.actualday = 8;
		open();
		// The bazooka day also makes weapon 5 the secondary weapon.
		Assert.Equal(1, SaveLoadData.loadInt("weapon_5_unlocked", 0));
		Assert.Equal(5, SaveLoadData.loadInt("id_arma_secundaria", 0));
		Assert.Equal(8, SaveLoadData.loadInt("missiles", 0));

		// counting without the gap check still counts one day a day
		PlayerPrefs.SetInt("nuevoDaysLogged", 0);
		DeadHunter.actualday = 9;
		open();
		open();
		// With the gap check off, opening on day 9 twice adds a single day, bringing the count to
		// 5.
		Assert.Equal(5, PlayerPrefs.GetInt("dayslogged"));
	}

	[Fact]
	public void TheExplorerCalendarGivesEachNewDayItsPrizeOnce()
	{
		DeadHunter.dayslogged = 0;
		// Closing day 0 sets ExplorerAvailable1 and opens the explorer board (ui_explorer(Clone)).
		Scene("ticketsdailyExplorer", "checkdays", Blanks(6, false)).SendMessage("cerrar");
		Assert.Equal(1, PlayerPrefs.GetInt("ExplorerAvailable1"));
		Assert.NotNull(GameObject.Find("ui_explorer(Clone)"));
		DeadHunter.dayslogged = 1;
		for (int i = 0; i < 2; i++)
		{
			var t = Scene("ticketsdailyExplorer", "checkdays", Blanks(6, false));
			Assert.True(t.GetComponent<ticketsdailyExplorer>().checkdays[1].activeSelf);
			t.SendMessage("cerrar");
		}
		DeadHunter.dayslogged = 0;
		// Day 1 was opened twice, yet only 3 spankys are paid in all, and the text reports 2 days
		// in a row.
		Assert.Equal(3, SaveLoadData.loadInt("spankys", 0));
		Assert.Contains("Days played in a row:2", Out);
	}

	[Fact]
	public void TheOptionsChangeLanguageSensitivityAndAxisAndRunTheTypedHack()
	{
		LoadLanguage.change_language_to("en");
		var o = Engine.CreateSceneObject("Prefabs/ui_options");
		Engine.Step();
		Assert.Contains("ui_options/btn_language_text: ENGLISH", Out);
		o.SendMessage("update_ui");
		for (int i = 0; i < 5; i++) o.SendMessage("aumenta_sensibilidad");
		o.SendMessage("reduce_sensiblidad");
		// Five presses up and one down leave a stored sensitivity of 1.3, to three decimals.
		Assert.Equal(1.3f, SaveLoadData.loadFloat("move_sensibilidad", 0), 3);
		o.SendMessage("invert_eje");
		Assert.Equal(-1, DeadHunter.ejes);
		Assert.Contains("ui_options/invertirtext: RESTORE AXES", Out);
		// ejes is static, so it is set back for the tests that follow.
		DeadHunter.ejes = 1;

		o.SendMessage("open_hack");
		// open_hack opens a keyboard; with "money" typed in it, execute_hack gives 10000 coins.
		TouchScreenKeyboard.last.text = "money";
		o.SendMessage("execute_hack");
		Assert.Equal(10000, SaveLoadData.loadInt("money", 0));

		// The next language is Spanish; change_language stores "es" and loads its texts, and
		// English is set back at the end.
		o.SendMessage("select_language_plus");
		Assert.Contains("ui_options/btn_language_text: ESPAÑOL", Out);
		o.SendMessage("change_language");
		Engine.Step();
		Assert.Equal("es", SaveLoadData.loadString("language", ""));
		Assert.Equal("Días consecutivos jugados", LoadLanguage.gettext("Dias consecutivos jugados"));
		LoadLanguage.change_language_to("en");
	}

	[Fact]
	public void TheToggleSettingsAreKeptAcrossARestart()
	{
		// Each button is started with its flag true and then toggled. After a save and a reload,
		// music volume is 0, the axes are inverted and shadows are on, so the music button's ui_ok
		// is off. The statics are restored at the end for later tests.
		DeadHunter.music_volumen = 0.15f;
		foreach (string flag in new[] { "music", "invertireje", "shadows" })
			Scene("button_onoff", flag, true).SendMessage("change_value");
		PlayerPrefs.Save();
		PlayerPrefs.Reload();
		DeadHunter.cargar_opciones();
		Assert.Equal(0f, DeadHunter.music_volumen);
		Assert.Equal(-1, DeadHunter.ejes);
		Assert.True(DeadHunter.show_shadows);
		Assert.False(Scene("button_onoff", "music", true).GetComponent<button_onoff>().ui_ok.activeSelf);
		DeadHunter.ejes = 1;
		DeadHunter.show_shadows = false;
		DeadHunter.music_volumen = 0.15f;
	}

	[Fact]
	public void TheLayoutEditorSavesDragsAppliesThePresetAndResets()
	{
		var cam = Engine.CreateSceneObject("Camera").GetComponent<Camera>();
		cam.orthographic = true;
		var ctl = new GameObject("btn_fire");
		ctl.transform.position = new Vector3(2f, -1f, 10f);
		var drag = ctl.AddComponent<UIDragPosition>();
		drag.ui_name = "btn_fire";
		drag.CameraUI = cam;
		// updatePos saves the control's place at (2, -1, 10). After the control is moved to the
		// origin, AdjustPos puts it back there on the next step.
		ctl.SendMessage("updatePos");
		ctl.transform.position = new Vector3(0f, 0f, 10f);
		var adj = ctl.AddComponent<AdjustPos>();
		adj.CameraUI = cam;
		adj.UINamePos = "btn_fire";
		adj.align = AlignPos.DownLeft;
		Engine.Step();
		Assert.True(new Vector3(2f, -1f, 10f) == ctl.transform.position);

		var conf = Engine.CreateSceneObject("UICONFIGURATOR").GetComponent<UICONFIGURATOR>();
		conf.uis = new[] { drag };
		Assert.False(conf.othercam.activeSelf);
		// Preset config1 stores btn_fire at viewport x 0.997, y -0.005 and moves it there;
		// reset_positions deletes the keys and puts it at viewport 0, 0.
		conf.SendMessage("config1");
		Assert.Equal(0.997f, SaveLoadData.loadFloat("btn_fire_x", 0), 3);
		Assert.True(cam.ViewportToWorldPoint(new Vector3(0.997f, -0.005f, 10f)) == ctl.transform.position);
		conf.SendMessage("reset_positions");
		Assert.False(SaveLoadData.exist("btn_fire_x"));
		Assert.True(cam.ViewportToWorldPoint(new Vector3(0f, 0f, 10f)) == ctl.transform.position);
		conf.SendMessage("close");
		Assert.True(conf.othercam.activeSelf);
		Assert.False(conf.gameObject.activeSelf);
	}

	/// <summary>
	/// Fills the tutorial's step arrays with inactive blanks: ten game steps, two mission steps and
	/// four upgrade steps. steps_games[9] is the radar hint.
	/// </summary>
	static ModeTutorial Tutorial(ModeTutorial t)
	{
		t.steps_games = Blanks(10, false);
		t.steps_menu_missions = Blanks(2, false);
		t.steps_menu_improve = Blanks(4, false);
		return t;
	}

	[Fact]
	public void TheMissionAndUpgradeScreenTutorialsShowOnTheirConditions()
	{
		LoadMission.last_map_played = 0;
		DeadHunter.MODE_EXTREME = false;
		// With mission 2 the last one open, the missions screen has a tutorial. Step 1 opens a
		// window, and saving the region 2 unlock removes the tutorial.
		SaveLoadData.saveInt("last_mission_number_unblocked", 2);
		Application.LoadLevel("missions");
		Engine.Run(0.2f);
		var tut = Tutorial(GameObject.Find("MODE_TUTORIAL").GetComponent<ModeTutorial>());
		tut.ActivarTutorialMissions(1);
		Assert.True(tut.steps_menu_missions[1].activeSelf);
		Assert.True(DeadHunter.is_ui_window_opened);

		// once the second map is open there is none
		SaveLoadData.saveInt("region_unlocked_2", 1);
		Application.LoadLevel("missions");
		Engine.Run(0.2f);
		Assert.Null(GameObject.Find("MODE_TUTORIAL"));

		// the upgrade screen shows its own once
		SaveLoadData.saveInt("show_improve_tutorial", 1);
		Application.LoadLevel("improveweapon");
		Engine.Run(0.2f);
		Assert.NotNull(GameObject.Find("MODE_TUTORIAL"));
		// The upgrade screen deletes show_improve_tutorial as it shows its tutorial, so it shows
		// only once.
		Assert.False(SaveLoadData.exist("show_improve_tutorial"));
		Assert.True(DeadHunter.is_ui_window_opened);
		DeadHunter.is_ui_window_opened = false;
	}

	[Fact]
	public void TheRadarTutorialIsCalledOffWhenTheGameEndsBeforeItsHint()
	{
		DeadHunter.MODE_LEVEL_TEST = DeadHunter.MODE_EXTREME = false;
		var player = Engine.CreateSceneObject("Prefabs/PlayerAndCamerasPrefab");
		var tut = Tutorial(Engine.CreateSceneObject("ModeTutorial").GetComponent<ModeTutorial>());
		// Game step 8 saves tutorial status 8 and gives one radar cell. final(false) ends the game
		// before the hint, so time runs at 1 and step 9 never shows.
		tut.ActivarTutorialGame(8);
		Assert.Equal(8, SaveLoadData.loadInt("tutorial_status", 0));
		Assert.Equal(1, SaveLoadData.loadInt("radarcells", 0));
		Engine.Run(0.5f);
		player.GetComponent<AutoFireCS>().final(false);
		Engine.Run(1.5f);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(tut.steps_games[9].activeSelf);

		// played through, the hint pauses the game until the radar is used
		foreach (var b in new[] { tut.btn_right, tut.btn_left, tut.btn_extras, tut.btn_pause, tut.btn_zoom, tut.btn_swap }) b.SetActive(true);
		tut.ActivarTutorialGame(8);
		Engine.Run(1.5f);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(tut.steps_games[9].activeSelf);
		GameObject.Find("btn_extras/btn_radar").GetComponent<tk2dUIItem>().Click();
		Assert.Equal(1f, Time.timeScale);
		Assert.False(tut.steps_games[9].activeSelf);
	}

	[Fact]
	public void QuittingSavesTheExplorersLogoutTime()
	{
		Explorer().SendMessage("empezar_a_explorar");
		Engine.Run(1f);
		// While the game runs, the last login key stays 0; quitting writes the current time into
		// it.
		Assert.Equal(0, PlayerPrefs.GetInt("boy_lastlogintime1"));
		Engine.Quit();
		Assert.InRange(PlayerPrefs.GetInt("boy_lastlogintime1"), Now - 5, Now);
	}

	[Fact]
	public void AControlPlacedInTheLayoutEditorStandsThereInOptionsAndInARound()
	{
		Engine.CreateSceneObject("Prefabs/ui_options").SendMessage("show_uiconfigurator");
		Engine.Step();
		GameObject.Find("uiconfigurator").SendMessage("config1");
		var options = GameObject.Find("ui_options/uicamera").GetComponent<Camera>();
		// The placement saved in the options' layout editor is read again by the in-round HUD
		// (PlayerAndCamerasPrefab), which sets its own btn_fire at the same viewport point, 0.997
		// and -0.005.
		Assert.Equal(0.997f, options.WorldToViewportPoint(GameObject.Find("uiconfigurator/btn_fire").transform.position).x, 3);
		Engine.CreateSceneObject("Prefabs/PlayerAndCamerasPrefab");
		Engine.Step();
		var hud = GameObject.Find("CameraGUI").GetComponent<Camera>();
		Vector3 at = hud.WorldToViewportPoint(GameObject.Find("CameraGUI/btn_fire").transform.position);
		Assert.Equal(0.997f, at.x, 3);
		Assert.Equal(-0.005f, at.y, 3);
	}
}
