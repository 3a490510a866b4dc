/*
 * Tests of the missions screen: each test seeds saved keys, loads the "missions" scene through
 * Load and drives MissionControl by sending its handlers by name. The tests then check saved
 * values, the static LoadMission fields and the "[text] path: value" lines that the engine writes
 * to Output. Statics on WeaponsManager, LoadMission and DeadHunter outlive a scene load and a test
 * instance, so the constructor sets them back before each test. Hearts looks up whatever
 * HeartsControl the current scene holds, so it is read only after a scene has been loaded.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MissionsTests : GameTest
{
	/// <summary>
	/// Puts shared statics back to fixed values so that no test sees a weapon, map, note or mode
	/// flag left over by another test; the selected weapon id is set to -1.
	/// </summary>
	public MissionsTests()
	{
		WeaponsManager.id_arma_selected = -1;
		LoadMission.last_map_played = 0;
		DeadHunter.hasupdateeweapon = false;
		DeadHunter.show_note_unlocked = 0;
		DeadHunter.MODE_EXTREME = DeadHunter.MODE_EXTREMEv2 = DeadHunter.MODE_LEVEL_LOADFROMRESOURCES = false;
	}

	/// <summary>
	/// Re-reads the whole output on each use, so Contains checks can also match text written by an
	/// earlier scene load within the same test.
	/// </summary>
	string Out => Output.ToString();
	/// <summary>
	/// The current time in the seconds that ConvertTime uses; the heart tests compare saved heart
	/// dates with it.
	/// </summary>
	static long Now => ConvertTime.convert_seconds(DateTime.Now);

	// Loads a scene of the Player and runs it a little.
	static void Load(string scene, float seconds = 0.5f)
	{
		// Running the engine after the load lets Start and the first frames finish before any
		// assert; the default half second is enough for the screens tested here.
		Application.LoadLevel(scene);
		Engine.Run(seconds);
	}

	static MissionControl Missions()
	{
		Load("missions");
		// The first MissionControl found in the freshly loaded scene; references from earlier
		// loads go stale once the scene is replaced.
		return UnityEngine.Object.FindObjectOfType<MissionControl>();
	}

	/// <summary>
	/// Evaluated on every read, so after a reload it returns the new scene's HeartsControl rather
	/// than a destroyed one.
	/// </summary>
	static HeartsControl Hearts => UnityEngine.Object.FindObjectOfType<HeartsControl>();

	[Fact]
	public void TheMissionScreenShowsTheRegionTheTypesAndTheCardWithItsWeaponTags()
	{
		MissionControl mc = Missions();
		// The first mission of region 1, type 4, must exist as a text file under the missions
		// folder before the screen can describe it.
		Assert.True(File.Exists(SaveMissions.filepath + "scenes/1/4/mission_1_4_1.txt"));
		Assert.Equal(new[] { 1, 2 }, LoadMission.available_regions);
		Assert.Contains("[text] MissionControl/title_region: THE CITY", Out);
		Assert.Contains("[text] MissionControl/diary_btn/btn_actual_mission_number: 1/10", Out);
		Assert.Contains("[text] MissionControl/description_mission_text: Kill 2 zombies before 2 humans die", Out);
		Assert.Contains("[text] MissionControl/reward_mission_text: 100", Out);
		// The four recommended-stat icons are listed in this order: power, stability, zoom,
		// capacity.
		Assert.Equal(new[] { "ui_rec_power", "ui_rec_stability", "ui_rec_zoom", "ui_rec_capacidad" }, mc.ui_recomended.Select(t => t.name));
		// On the first mission no recommendation is counted as unmet, unlike the third diary day
		// tested below, where the count is 3.
		Assert.Equal(0, mc.no_recomended_values);
		// On a new save the zombie-days button starts blocked.
		Assert.True(mc.zombieday_btn.button_blocked);
	}

	[Fact]
	public void RegionsAreBrowsedAndTheExtremePageLeadsBackToTheLastRegion()
	{
		MissionControl mc = Missions();
		// Region 2 is still locked, so its page shows the lock text, the unlock price of 100 and a
		// note counter of 0 out of 4.
		mc.SendMessage("next_region");
		Assert.Equal(2, mc.region);
		Assert.Contains("[text] MissionControl/text_lock_description: COLLECT ALL NOTES TO UNLOCK THIS MAP", Out);
		Assert.Contains("[text] MissionControl/unlockpreciotext: 100", Out);
		Assert.Contains("[text] MissionControl/notes/counter: 0/4", Out);
		// One step past the last available region, the extreme mode page is shown.
		mc.SendMessage("next_region");
		Assert.True(mc.unlockmodeextreme_obj.activeSelf);
		Assert.Contains("[text] MissionControl/title_region: EXTREME MODE", Out);
		// Going back from the extreme page returns to region 2 and then to 1, and the selected map
		// is saved as 1.
		mc.SendMessage("previous_region");
		Assert.Equal(2, mc.region);
		mc.SendMessage("previous_region");
		Assert.Equal(1, mc.region);
		Assert.Equal(1, SaveLoadData.loadInt("last_map_selected", 0));
		// After "atras", a single step is enough for the main scene to be loaded.
		mc.SendMessage("atras");
		Engine.Step();
		Assert.Equal("main", Application.loadedLevelName);
	}

	[Fact]
	public void AnUnlockedTypeIsChosenAndKeptForItsRegion()
	{
		// Region 2 is unlocked and selected, its zombie days are open and its saved type is 2; the
		// load then resets that saved type to 1.
		SaveLoadData.saveInt("region_unlocked_2", 1);
		SaveLoadData.saveInt("last_map_selected", 2);
		SaveLoadData.saveInt("last_zombie_day_unblocked_2", 1);
		SaveLoadData.saveInt("last_type_mission_selected2", 2);
		MissionControl mc = Missions();
		// Start goes back to the diary tab of the shown region.
		Assert.Equal((2, 1), (mc.region, SaveLoadData.loadInt("last_type_mission_selected2", 0)));
		// Choosing zombie days sets map 2 and type 2, loads the special zombie list (id 23) and
		// stores type 2 again for region 2.
		mc.SendMessage("press_zombies_days");
		Assert.Equal((2, 2), (LoadMission.mission_map, LoadMission.mission_type));
		Assert.Equal(new[] { 23 }, LoadMission.special_zombies_ID);
		Assert.Equal(2, SaveLoadData.loadInt("last_type_mission_selected2", 0));
		// Nothing in this save opens the special type, so pressing it leaves mission_type at 2.
		mc.SendMessage("press_special_days");
		Assert.Equal(2, LoadMission.mission_type);
	}

	[Fact]
	public void ALockedRegionIsBoughtWithGoldOrTheGoldStoreOpens()
	{
		// 60 gold is below the price of 100, so the unlock opens the gold store and the region
		// stays locked.
		SaveLoadData.saveInt("gold", 60);
		SaveLoadData.saveInt("last_map_selected", 2);
		MissionControl mc = Missions();
		mc.SendMessage("press_unlockMap");
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<DHStorekit>());
		Assert.Equal(0, SaveLoadData.loadInt("region_unlocked_2", 0));

		// With 150 gold the unlock succeeds: 150 − 100 leaves 50, and the scene reloads with
		// region 2 shown.
		SaveLoadData.saveInt("gold", 150);
		Load("missions");
		UnityEngine.Object.FindObjectOfType<MissionControl>().SendMessage("press_unlockMap");
		Engine.Run(0.5f);
		Assert.Equal(1, SaveLoadData.loadInt("region_unlocked_2", 0));
		Assert.Equal(50, SaveLoadData.loadInt("gold", 0));
		// The reference taken before the reload belongs to a destroyed scene, so the controller is
		// found again.
		mc = UnityEngine.Object.FindObjectOfType<MissionControl>();
		Assert.Equal((2, 1), (mc.region, mc.region_unlocked));
		Assert.Contains("[text] MissionControl/title_region: THE HARBOUR", Out);
	}

	[Fact]
	public void WonNotesOpenThePopupAndAllFourUnlockTheNextRegion()
	{
		// Diary day 25 is past every diary mission of region 1, so the load wins note 1 and opens
		// its popup.
		SaveLoadData.saveInt("last_diary_day_unblocked_1", 25);
		MissionControl mc = Missions();
		Assert.Equal(1, SaveLoadData.loadInt("note_1_win", 0));
		Assert.Contains("[text] notes(Clone)/note_text: Note 1", Out);
		UnityEngine.Object.FindObjectOfType<notes>().SendMessage("close");
		// Closing the note popup must release the shared window flag, or other buttons would stay
		// blocked.
		Assert.False(DeadHunter.is_ui_window_opened);
		mc.region = 5;
		mc.SendMessage("show_note_2");
		Assert.Equal(14, DeadHunter.show_note_unlocked);

		// Kills, weapon 6 and zombie day 99 complete the other notes of region 1; the next load
		// unlocks region 2, shows it and removes the new_region_unblocked flag.
		Metricas.estadisticas_saveInt("zombies_killed", 50);
		SaveLoadData.saveInt("weapon_6_unlocked", 1);
		SaveLoadData.saveInt("last_zombie_day_unblocked_1", 99);
		// Cleared by hand so that the next load starts with no window counted as open.
		DeadHunter.is_ui_window_opened = false;
		mc = Missions();
		Assert.Equal(1, SaveLoadData.loadInt("region_unlocked_2", 0));
		Assert.Equal((2, 1), (mc.region, mc.region_unlocked));
		Assert.Contains("NEW PLACE UNLOCKED!", Out);
		Assert.False(SaveLoadData.exist("new_region_unblocked"));
	}

	[Fact]
	public void PlayingSpendsAHeartAndLoadsTheMissionSceneOrAsksForEnergy()
	{
		MissionControl mc = Missions();
		// The hearts start at 10; play spends one, saves 9 in the encrypted prefs, and a second
		// later the "room" scene is running.
		Assert.Equal(10, Hearts.actual_hearts);
		mc.play();
		Assert.Equal(9, EncryptedPlayerPrefs.GetInt("actual_hearts", 0));
		Engine.Run(1f);
		Assert.Equal("room", Application.loadedLevelName);

		// With no hearts left, play offers more energy instead of starting; hiding that offer
		// frees the window flag and the screen stays on "missions".
		EncryptedPlayerPrefs.SetInt("actual_hearts", 0);
		DeadHunter.is_ui_window_opened = false;
		mc = Missions();
		mc.play();
		Assert.True(Hearts.btn_more_energy.activeSelf);
		Hearts.SendMessage("hide_more_energy");
		Assert.False(DeadHunter.is_ui_window_opened);
		Engine.Run(1f);
		Assert.Equal("missions", Application.loadedLevelName);
	}

	[Fact]
	public void AnUnmetRequirementAsksFirstAndAcceptPlaysAnyway()
	{
		// On diary day 3 three recommendations are unmet, so the recommended-weapon warning is
		// filled in.
		SaveLoadData.saveInt("last_diary_day_unblocked_1", 3);
		MissionControl mc = Missions();
		Assert.Equal(3, mc.no_recomended_values);
		Assert.Contains("[text] MissionControl/recommended_weapon_text:", Out);
		// Play first opens the acceptance box and no heart is spent yet; after one step the box
		// holds one row for each of the three unmet values.
		mc.play();
		ui_box_aceptarmision box = UnityEngine.Object.FindObjectOfType<ui_box_aceptarmision>();
		Assert.Equal(10, Hearts.actual_hearts);
		Engine.Step();
		Assert.Equal(3, box.refpos.childCount);
		// Accepting starts the mission anyway, and only then is a heart spent (10 to 9).
		box.SendMessage("press_accept");
		Assert.Equal(9, Hearts.actual_hearts);
	}

	[Fact]
	public void TheSimulatedWinPaysUnlocksTheNextMissionAndRaisesTheRank()
	{
		Missions();
		SimPlay sim = UnityEngine.Object.FindObjectOfType<SimPlay>();
		sim.SendMessage("press_win_max");
		Engine.Run(0.5f);
		// 100 reward + 2 kills x 2 + 2 headshots x 4; 4 shots for 2 zombies earn no bonus.
		Assert.Equal(112, SaveLoadData.loadInt("money", 0));
		// A win raises the rank by 0.5, opens diary day 2 and leaves the 9 hearts that starting it
		// cost.
		Assert.Equal(0.5f, SaveLoadData.loadFloat("rank", 0));
		Assert.Equal(2, SaveLoadData.loadInt("last_diary_day_unblocked_1", 0));
		Assert.Equal(9, EncryptedPlayerPrefs.GetInt("actual_hearts", 0));
		Engine.Run(1f);
		Assert.Equal("missions", Application.loadedLevelName);
		Assert.Contains("[text] MissionControl/diary_btn/btn_actual_mission_number: 2/10", Out);
	}

	[Fact]
	public void HeartsComeBackWithTimeAndFromTheGiftUpToTheCap()
	{
		// Twenty-five minutes since the last heart give two hearts (5 to 7) and move the date to 5
		// minutes ago; so 2 × 10 + 5 = 25, one heart per 10 minutes with the rest kept.
		EncryptedPlayerPrefs.SetInt("actual_hearts", 5);
		SaveLoadData.SaveLong("last_heart_date", Now - 25 * 60);
		HeartsControl hearts = Engine.CreateSceneObject("HeartsControl").GetComponent<HeartsControl>();
		Assert.Equal(7, hearts.actual_hearts);
		// The two seconds of range allow for the clock moving between the save and the check.
		Assert.InRange(SaveLoadData.LoadLong("last_heart_date", 0), Now - 5 * 60 - 2, Now - 5 * 60);
		// The gift of 5 is only used up to the cap: 7 + 3 reaches 10, and the 2 left stay in
		// heartGift.
		PlayerPrefs.SetInt("heartGift", 5);
		Engine.Run(1.2f);
		Assert.Equal((10, 2), (hearts.actual_hearts, PlayerPrefs.GetInt("heartGift", 0)));
		// Adding hearts at the cap leaves the saved count at 10.
		hearts.update_hearts(4);
		Assert.Equal(10, EncryptedPlayerPrefs.GetInt("actual_hearts", 0));
		// One extra-hearts purchase raises the cap of a new HeartsControl from 10 to 13.
		PlayerPrefs.SetInt("extraHearts", 1);
		Assert.Equal(13, Engine.CreateSceneObject("HeartsControl").GetComponent<HeartsControl>().maxHearts);
	}

	[Fact]
	public void AMissionWrittenByTheEditorReadsBackColumnForColumn()
	{
		// The editor writes the four kinds of line (header, scene, weapon and one zombie), saves
		// them as mission 7 of region 2, type 4, and the folder listing and the format check must
		// both accept the file.
		SaveMissions.checkpath();
		SaveMissions.reset_Values();
		SaveMissions.add_line_1(2, 4, 7, 300, 20, 40.5f, 30, 8, 1.5f, 0.75f, 1);
		SaveMissions.add_line_2(5, 1, 3, 0, "room2", "night", 1, 30, 4);
		SaveMissions.add_line_3_arma(1.5f, new Vector3(0, 90, 0), 3, 2, 1, 2, 3, 4);
		SaveMissions.add_line_zombie(1, 5, 2, 3, 0, 180, 1, 1, 0, 23, 0.5f, 1, 2, 0, 1, 0);
		SaveMissions.save_mission("scenes/2/4/mission_2_4_7.txt");
		SaveMissions.getFilesfromFolder(2, 4, true);
		Assert.Contains("mission_2_4_7.txt", SaveMissions.filesFromPath);
		Assert.True(LoadMission.checkmission(File.ReadAllText(SaveMissions.filepath + "scenes/2/4/mission_2_4_7.txt")));

		// Each written column must come back in the same field; the day number is read as the text
		// "7" and the rotation as its y component.
		LoadMission.carga_mision("mission_2_4_7.txt", 2, 4, 7);
		Assert.Equal((2, 4, "7", 300, 20f, 40.5f, 30f, 8, 1.5f, 0.75f, 1), (LoadMission.mission_id, LoadMission.mission_type, LoadMission.mission_daytext, LoadMission.mission_reward, LoadMission.mission_recomended_power,
			LoadMission.mission_recomended_stability, LoadMission.mission_recomended_zoom, LoadMission.mission_recomended_capacity, LoadMission.mission_recomended_infrared, LoadMission.aumento_rank, LoadMission.mission_recomended_obligatorio));
		Assert.Equal((5, 1, 3, "room2", "night", 1, 30, 4), (LoadMission.mission_zombies_objetive, LoadMission.human_died_permitted, LoadMission.unblock_next_type, LoadMission.scenename, LoadMission.weather, LoadMission.helicopter, LoadMission.helicopterTime, LoadMission.CarPathId));
		Assert.Equal((1.5f, 90f, 3, 2, 1, 2, 3, 4), (LoadMission.initialposXoffset, LoadMission.initialrotation.y, LoadMission.SpawnPlayerID, LoadMission.temporal_arma_cedida_id,
			LoadMission.temporal_level_power_arma_cedida, LoadMission.temporal_level_capacity_arma_cedida, LoadMission.temporal_level_stability_arma_cedida, LoadMission.temporal_level_zoom_arma_cedida));
		Assert.Equal((23, 1f, 2f, 1f), (LoadMission.mission_id_superzombie, LoadMission.start_to_up[0], LoadMission.start_to_walk[0], LoadMission.waittimes1[0]));
		// Reading the file again inside OnAGermanDevice must give the same fractional values, so
		// parsing the decimals in the file does not depend on that device setting.
		OnAGermanDevice(() => LoadMission.carga_mision("mission_2_4_7.txt", 2, 4, 7));
		Assert.Equal((40.5f, 0.75f, 1.5f, 0.5f), (LoadMission.mission_recomended_stability, LoadMission.aumento_rank, LoadMission.initialposXoffset, LoadMission.initial_speed[0]));

		Metricas.estadisticas_saveInt("zombies_killed", 12);
		// The statistics export writes one "key;value" line for each statistic.
		SaveMissions.export_estadisticas();
		Assert.Contains("zombies_killed;12", File.ReadAllLines(SaveMissions.filepath + "estadisticas.csv"));
	}

	[Fact]
	public void ClosingTheWarningBoxFreesTheScreenAndAnEmptySceneNameLoadsRoom()
	{
		SaveLoadData.saveInt("last_diary_day_unblocked_1", 3);
		MissionControl mc = Missions();
		// The warning box is opened by hand; one step lets it register before its close button is
		// pressed.
		UnityEngine.Object.Instantiate(mc.ui_box_recomended);
		Engine.Step();
		UnityEngine.Object.FindObjectOfType<ui_box_sms>().SendMessage("press_close");
		Assert.False(DeadHunter.is_ui_window_opened);
		// Once the box is closed the screen takes input again, so region browsing still works.
		mc.SendMessage("next_region");
		Assert.Equal(2, mc.region);

		// With no scene name in the mission, loading the game scene falls back to "room".
		LoadMission.scenename = "";
		mc.SendMessage("load_game_scene");
		Engine.Run(0.5f);
		Assert.Equal("room", Application.loadedLevelName);
	}

	[Fact]
	public void AfterTheFirstWinTheMissionsTutorialShowsItsHintAndItsPlayButtonPlaysDayTwo()
	{
		// After the first win (mission 2 unlocked), the second menu step of the tutorial is active
		// and no in-game step is.
		SaveLoadData.saveInt("last_mission_number_unblocked", 2);
		SaveLoadData.saveInt("last_diary_day_unblocked_1", 2);
		MissionControl mc = Missions();
		ModeTutorial tut = UnityEngine.Object.FindObjectOfType<ModeTutorial>();
		Assert.Equal(new[] { false, true }, tut.steps_menu_missions.Select(s => s.activeSelf));
		Assert.DoesNotContain(tut.steps_games, s => s.activeSelf);
		// During this tutorial step, next_region leaves the region at 1.
		mc.SendMessage("next_region");
		Assert.Equal(1, mc.region);
		// The fire button of the tutorial plays the mission: one heart is spent and day 2 is
		// loaded in "room".
		GameObject.Find("UI/ui_downcenter/button_fire").GetComponent<tk2dUIItem>().Click();
		Assert.Equal(9, Hearts.actual_hearts);
		Engine.Run(1f);
		Assert.Equal(("room", 2), (Application.loadedLevelName, LoadMission.number_mission));
	}

	[Fact]
	public void WinningTheLastZombieDayOfTheRegionWinsItsNote()
	{
		// Zombie day 2 is the last one of region 1, so winning it wins note 4 and shows its popup.
		SaveLoadData.saveInt("last_zombie_day_unblocked_1", 2);
		MissionControl mc = Missions();
		mc.SendMessage("press_zombies_days");
		UnityEngine.Object.FindObjectOfType<SimPlay>().SendMessage("press_win_max");
		Engine.Run(1.5f);
		Assert.Equal(1, SaveLoadData.loadInt("note_4_win", 0));
		Assert.Contains("[text] notes(Clone)/note_text: Note 4", Out);
	}

	[Fact]
	public void BackOnEnteringTheLastRegionGoesToTheOneBefore()
	{
		// When region 2 is the last unlocked region and is the one shown, back goes to region 1.
		SaveLoadData.saveInt("region_unlocked_2", 1);
		SaveLoadData.saveInt("last_map_selected", 2);
		MissionControl mc = Missions();
		mc.SendMessage("previous_region");
		Assert.Equal(1, mc.region);
	}

	[Fact]
	public void TheOptionsUnlockAllCodeUnlocksEveryRegionAndTypeOnANewSave()
	{
		// The "unlock all" code typed into the options' hidden keyboard opens every region and
		// type and loads the missions screen; no exception may be logged on the way.
		StartOnANewSave();
		UnityEngine.Object.FindObjectOfType<MenuControl>().open_options();
		options o = UnityEngine.Object.FindObjectOfType<options>();
		o.SendMessage("open_hack");
		TouchScreenKeyboard.last.text = "unlock all";
		o.SendMessage("execute_hack");
		Engine.Run(1f);
		Assert.Equal("missions", Application.loadedLevelName);
		Assert.Equal((1, 1, 10), (SaveLoadData.loadInt("region_unlocked_5", 0), SaveLoadData.loadInt("last_daily_day_unblocked_5", 0), SaveLoadData.loadInt("last_diary_day_unblocked_1", 0)));
		// each region's daily type is opened under its own keys
		Assert.Equal((1, 1), (SaveLoadData.loadInt("couldplay_daily_2", 0), SaveLoadData.loadInt("couldplay_daily_5", 0)));
		Assert.DoesNotContain("[exception]", Out);
	}
}
