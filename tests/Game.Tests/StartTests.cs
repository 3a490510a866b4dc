/*
 * Tests of the start sequence and basic persistence: Scenes.Start runs the intro into "main", the
 * played-time counter, saved values across a reload of the prefs, language fallback, day counting
 * and the options toggle on the main menu.
 */
using System;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void TheStartShowsTheLoadingTextAndReachesMainWithTheInstallDate()
	{
		Scenes.Start(3f);
		Assert.Equal("main", Application.loadedLevelName);
		Assert.Contains("[text] Intro/loading_text: LOADING...", Output.ToString());
		Assert.True(EncryptedPlayerPrefs.HasKey("install_date"));
		// The first launch counts one session and writes the install date and the initial money.
		Assert.Equal(1, PlayerPrefs.GetInt("sesiones"));
		Assert.Equal(INITIAL_CONTENT.MONEY, SaveLoadData.loadInt("money", 0));
		// The two pistols are owned, and the upgrade screen's tutorial is owed.
		Assert.Equal((1, 1, 1), (SaveLoadData.loadInt("weapon_0_unlocked", 0), SaveLoadData.loadInt("weapon_1_unlocked", 0),
			SaveLoadData.loadInt("show_improve_tutorial", 0)));
	}

	[Fact]
	public void PlayedTimeIsCountedAndSavedEveryMinute()
	{
		Scenes.Start(3f);
		// After 3 s the seconds counter holds 2–3 s; one minute later timeplayed is saved as 60–61
		// and the counter has dropped back to the remainder, so about 63 s split into 60 saved and
		// 3 kept.
		Assert.InRange(DeadHunter.contadorsegundosjugados, 2, 3);
		Engine.Run(60f);
		Assert.InRange(PlayerPrefs.GetInt("timeplayed"), 60, 61);
		Assert.InRange(DeadHunter.contadorsegundosjugados, 2, 3);
	}

	[Fact]
	public void SavedValuesSurviveARestart()
	{
		SaveLoadData.saveInt("coins", 120, true);
		// The incremental save adds to the stored 120, giving 125 after the prefs are reloaded
		// from storage.
		SaveLoadData.saveIntIncremental("coins", 5);
		SaveLoadData.saveFloat("rank", 1.5f);
		SaveLoadData.saveString("name", "hunter");
		// 2^40 is beyond the int range and must still survive the reload as a long.
		SaveLoadData.SaveLong("stamp", 1L << 40);
		PlayerPrefs.Reload();
		Assert.Equal(125, SaveLoadData.loadInt("coins", 0));
		Assert.Equal(1.5f, SaveLoadData.loadFloat("rank", 0));
		Assert.Equal("hunter", SaveLoadData.loadString("name", ""));
		Assert.Equal(1L << 40, SaveLoadData.LoadLong("stamp", 0));
		SaveLoadData.deleteKey("coins");
		Assert.False(SaveLoadData.exist("coins"));
	}

	[Fact]
	public void TheLanguageChangesAndFallsBackToEnglish()
	{
		LoadLanguage.change_language_to("es");
		// A key with no Spanish text falls back to its English text, and an unknown key is
		// returned unchanged.
		Assert.Equal("CARGANDO", LoadLanguage.gettext("LOADING"));
		Assert.Equal("CAPACITY", LoadLanguage.gettext("CAPACIDAD"));
		Assert.Equal("NO_SUCH_KEY", LoadLanguage.gettext("NO_SUCH_KEY"));
		LoadLanguage.check_language();
		Assert.Equal("es", LoadLanguage.language);
		// "pt" is not available, so the language falls back to English.
		LoadLanguage.change_language_to("pt");
		Assert.Equal("en", LoadLanguage.language);
		Assert.Equal("LOADING", LoadLanguage.gettext("LOADING"));
	}

	[Fact]
	public void DaysAreCountedFromTheInstallDate()
	{
		DateTime day = new DateTime(2026, 3, 10, 12, 0, 0);
		DeadHunter.contar_dias(day);
		Assert.Equal(0, DeadHunter.actualday);
		// The day after the first call, actualday is 1 and dayslogged rises to 1; a later call on
		// the same day does not raise it twice.
		DeadHunter.contar_dias(day.AddDays(1));
		Assert.Equal(1, DeadHunter.actualday);
		Assert.Equal(1, DeadHunter.dayslogged);
		DeadHunter.contar_dias(day.AddDays(1).AddHours(3));
		Assert.Equal(1, DeadHunter.dayslogged);
		// After a gap of three days, dayslogged goes back to 0 while actualday counts 4.
		DeadHunter.contar_dias(day.AddDays(4));
		Assert.Equal(4, DeadHunter.actualday);
		Assert.Equal(0, DeadHunter.dayslogged);
	}

	[Fact]
	public void TheOptionsButtonShowsAndHidesTheMenusPanelAndTheMenuStillWorks()
	{
		Application.LoadLevel("main");
		Engine.Run(1f);
		MenuControl menu = UnityEngine.Object.FindObjectOfType<MenuControl>();
		// Opening options twice toggles the panel and the shared window flag; afterwards the menu
		// can still load the missions screen.
		menu.open_options();
		Assert.Equal((true, true), (UnityEngine.Object.FindObjectOfType<options>() != null, DeadHunter.is_ui_window_opened));
		menu.open_options();
		Assert.Equal((false, false), (UnityEngine.Object.FindObjectOfType<options>() != null, DeadHunter.is_ui_window_opened));
		menu.SendMessage("load_missions");
		Engine.Step();
		Assert.Equal("missions", Application.loadedLevelName);
	}
}
