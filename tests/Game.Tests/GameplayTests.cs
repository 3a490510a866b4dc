/*
 * Plays the game's scenes end to end on the test engine. Each test loads a scene, sends the
 * messages or clicks the UI would send, advances simulated time with Engine.Run, then checks the
 * game's static fields, the saved values and the text lines the engine prints to the captured
 * console. The helpers chain: Room opens the missions screen, can overwrite the first mission's
 * file, presses play and returns the room's fire controller; Start begins the round; ShootAt and
 * Kill aim the player's transform and fire. The constructor clears the static mode flags and fixes
 * the random seed, so rooms and rewards repeat between tests.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameplayTests : GameTest
{
	/// <summary>
	/// Runs after the base constructor has reset the engine and the save. Static fields outlive a
	/// test, so a mode flag left on by a bonus or zombie-event test would otherwise change the next
	/// test's room.
	/// </summary>
	public GameplayTests()
	{
		WeaponsManager.id_arma_selected = -1;
		DeadHunter.MODE_BONUS = DeadHunter.MODE_MULTIPLAYER = DeadHunter.MODE_MULTIPLAYER_ISZOMBIE = false;
		DeadHunter.MODE_TEST_LOCALMISSION = DeadHunter.MODE_EXTREME = DeadHunter.MODE_EXTREMEv2 = false;
		DeadHunter.status_game = 0;
		Time.timeScale = 1;
		// A fixed seed makes the scenes' random choices repeat from run to run, which the exact
		// counts and coins below rely on.
		UnityEngine.Random.seed = 7;
	}

	/// <summary>
	/// Holds everything printed since the test began, because the base constructor points Console
	/// at Output.
	/// </summary>
	string Out => Output.ToString();
	/// <summary>
	/// FindObjectOfType returns null when no such object is live, which the Assert.Null checks rely
	/// on.
	/// </summary>
	static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
	/// <summary>
	/// Running the engine after the load lets the new scene's objects start before the test
	/// searches for them.
	/// </summary>
	static void Load(string scene, float seconds = 1f) { Application.LoadLevel(scene); Engine.Run(seconds); }

	// The missions screen copies the missions and picks the first one; play loads its room.
	static AutoFireCS Room(string mission = null)
	{
		// The missions screen copies the mission files, so an overwrite has to come after this
		// load and before play. Otherwise play would read the copied default.
		Load("missions");
		if (mission != null)
			File.WriteAllText(SaveMissions.filepath + "scenes/1/1/mission_1_1_1.txt", mission);
		Find<MissionControl>().play();
		Engine.Run(3f);
		return Find<AutoFireCS>();
	}

	static void Start(AutoFireCS af)
	{
		// The af parameter is not used; the message goes to the clone of the intro camera GUI. The
		// tests expect status_game to move from 1 to 2 here, unless a tutorial holds it.
		GameObject.Find("CameraGUIinicial(Clone)").SendMessage("startGame");
		Engine.Run(1f);
	}

	static void ShootAt(AutoFireCS af, Transform target)
	{
		// The tests rely on the shot following the player's facing. The 1.5 seconds let the shot
		// and its hit finish.
		af.player.LookAt(target.position);
		af.SendMessage("press_fire");
		Engine.Run(1.5f);
	}

	/// <summary>
	/// Picks the i-th entry of the room's current human or zombie list. An index past its end
	/// throws.
	/// </summary>
	static PersonControl2 Person(createmutantes cm, bool human, int i = 0) => (human ? cm.humanPersonControl : cm.zombiesPersonControl)[i];

	static void Kill(AutoFireCS af, PersonControl2 pc, Transform part)
	{
		// Fires at most four shots and stops at the first death, so a target that survives leaves
		// the loop instead of stalling the test. That is at most 6 seconds of game time.
		for (int i = 0; i < 4 && !pc.isdead; i++)
			ShootAt(af, part);
	}

	[Fact]
	public void AMissionIsBuiltFromItsFileThePeopleWalkAndTheWinPaysCoinsRankAndTheNextMission()
	{
		AutoFireCS af = Room();
		Assert.Contains("[text] CameraGUIinicial(Clone)/description_mission_text: DAY 1", Out);
		createmutantes cm = Find<createmutantes>();
		Assert.Equal(1, DeadHunter.status_game);
		Assert.Equal(2, cm.zombiesPersonControl.Count);
		Assert.Single(cm.humanPersonControl);
		// The first zombie is placed on the second spawn point.
		Assert.Equal(cm.spawns[1].position, Person(cm, false).transform.position);
		Start(af);
		Assert.Equal(2, DeadHunter.status_game);
		Vector3 antes = Person(cm, false).transform.position;
		Engine.Run(2f);
		Assert.True(Vector3.Distance(antes, Person(cm, false).transform.position) > 0.3f);

		PersonControl2 first = Person(cm, false), second = Person(cm, false, 1);
		// A hit on cuello counts as a headshot, as the next assert shows.
		Kill(af, first, first.cuello);
		Assert.Equal(1, DeadHunter.headshots);
		Assert.Contains("[text] PlayerAndCamerasPrefab/CameraGUI/ui_rightup/zombies: 1/2", Out);
		Kill(af, second, second.transform);
		Assert.Equal(2, DeadHunter.zombies_died);
		Assert.True(af.endgame);
		Engine.Run(2.5f);
		ui_resultado res = Find<ui_resultado>();
		Assert.Contains("[text] ui_resultado/titulo_text: COMPLETED!", Out);
		// reward 100, 2 kills at 2, 1 headshot at 4; no more shots than zombies adds 20%
		int coins = DeadHunter.disparos <= 2 ? 129 : 108;
		// 100 + 2×2 + 1×4 = 108. With at most two shots fired, 108 × 1.2 = 129.6, saved as 129, so
		// the expected total depends on whether Kill needed an extra shot.
		Assert.Equal(coins, res.monedas);
		Assert.Equal(coins, SaveLoadData.loadInt("money", 0));
		// A first win raises the rank from 0 to 0.5 and unlocks diary day 2.
		Assert.Equal(0.5f, SaveLoadData.loadFloat("rank", 0));
		Assert.Equal(2, SaveLoadData.loadInt("last_diary_day_unblocked_1", 0));
		Assert.Equal(1, SaveLoadData.loadInt("partidasjugadas", 0));
		Assert.Equal(2, SaveLoadData.loadInt("zombies_killed", 0));
		// The mission's line of the local play log: region 1, diary, mission 1, won, coins.
		string[] log = File.ReadAllLines(Metricas.filepath + Metricas.myfilename);
		Assert.StartsWith("1;1;1;1;", log[log.Length - 1]);
		Assert.Contains(";" + coins + ";", log[log.Length - 1]);
		// siguiente returns to the missions screen.
		res.gameObject.SendMessage("siguiente");
		Engine.Run(1f);
		Assert.Equal("missions", Application.loadedLevelName);
	}

	[Fact]
	public void TheFirstDayTeachesAimZoomAndFireBeforeTheZombiesMoveAndOnlyTheFirstTime()
	{
		// Overrides the base constructor's 99 so the tutorial runs on this first day.
		DeadHunter.tutorial_status = 0;
		AutoFireCS af = Room();
		Start(af);
		// Starting saves tutorial_status 1, which is why the second visit below shows no tutorial.
		Assert.Equal(1, SaveLoadData.loadInt("tutorial_status", 0));
		Assert.Equal(1, DeadHunter.status_game);
		// The zombies stay still (status 1) and fire stays hidden until the player has aimed and
		// zoomed.
		Assert.False(af.btn_fire.activeSelf);
		createmutantes cm = Find<createmutantes>();
		// Aims one unit above the zombie's position, at its body rather than its feet.
		af.player.LookAt(Person(cm, false).transform.position + Vector3.up);
		Engine.Run(0.5f);
		Assert.Contains("has detectado al zombie", Out);
		af.btn_zoom.GetComponent<tk2dUIItem>().Click();
		Assert.True(af.btn_fire.activeSelf);
		af.btn_fire.GetComponent<tk2dUIItem>().Click();
		// Firing ends the tutorial and lets the zombies move.
		Assert.Equal(2, DeadHunter.status_game);
		// Day 1 again: no tutorial, the zombies start at once.
		Start(Room());
		Assert.Equal(2, DeadHunter.status_game);
		Assert.Null(Find<ModeTutorial>());
	}

	[Fact]
	public void ShootingAHumanOrLosingMoreHumansThanTheMissionAllowsLosesTheRound()
	{
		AutoFireCS af = Room();
		Start(af);
		createmutantes cm = Find<createmutantes>();
		ShootAt(af, Person(cm, true).transform);
		Assert.True(DeadHunter.has_disparado_humano);
		Assert.False(DeadHunter.iscompleted);
		Engine.Run(2.5f);
		Assert.Contains("[text] ui_resultado/titulo_text: MISSION FAILED", Out);
		// A failed round records 2 in last_mission_completado_played. The human-limit loss at the
		// end records 3.
		Assert.Equal(1, LoadMission.last_mission_completado_played == 2 ? 1 : 0);
		// A failed round unlocks no next diary day.
		Assert.False(SaveLoadData.exist("last_diary_day_unblocked_1"));
		Assert.True(Find<ui_resultado>().btn_reiniciar.activeSelf);

		// Two humans may be bitten: the first bite turns the human into one more zombie to kill.
		Find<ui_resultado>().reiniciar();
		Engine.Run(3f);
		af = Find<AutoFireCS>();
		Start(af);
		cm = Find<createmutantes>();
		PersonControl2 human = Person(cm, true);
		// Sixty seconds let a zombie reach the human. ultimo_zombie is then expected to start with
		// "person".
		Engine.Run(60f);
		Assert.StartsWith("person", DeadHunter.ultimo_zombie);
		human.SendMessage("convierteenzombie");
		Assert.Equal(1, DeadHunter.humanos_alcanzados);
		Assert.False(af.endgame);
		Engine.Run(4f);
		// The four seconds let the turned human join the zombies: 2 + 1 = 3, with no humans left.
		Assert.Equal(3, cm.zombiesPersonControl.Count);
		Assert.Empty(cm.humanPersonControl);

		// With one allowed, the first bite ends the round.
		af = Room(File.ReadAllText(SaveMissions.filepath + "scenes/1/1/mission_1_1_1.txt").Replace("humans;2", "humans;1"));
		Start(af);
		human = Person(Find<createmutantes>(), true);
		Engine.Run(60f);
		human.SendMessage("convierteenzombie");
		Assert.True(af.endgame);
		Assert.Equal(3, LoadMission.last_mission_completado_played);
	}

	[Fact]
	public void TheSecretBoxOpensItsWindowOnceAndSavesItsPrize()
	{
		AutoFireCS af = Room();
		Start(af);
		boxhelp box = Find<boxhelp>();
		// The first hit opens the prize window. status_game goes to 99 while isfiring stays on
		// until the window closes.
		ShootAt(af, box.transform);
		boxhelp_ui window = Find<boxhelp_ui>();
		Assert.Equal(99, DeadHunter.status_game);
		Assert.True(af.isfiring);
		Assert.Contains("[text] boxhelp_ui(Clone)/title_text: SECRET BOX FOUND!", Out);
		ShootAt(af, box.transform);
		// A second hit on the open box must not create another window.
		Assert.Single(UnityEngine.Object.FindObjectsOfType<boxhelp_ui>());
		window.SendMessage("open_box");
		Engine.Run(1.5f);
		// early missions of type 1 always give money
		Assert.Equal(Math.Max(0, window.premio_valor), SaveLoadData.loadInt("money", 0));
		window.SendMessage("close_box");
		Engine.Run(0.5f);
		// Closing the window returns status_game to 2 and clears isfiring.
		Assert.Equal(2, DeadHunter.status_game);
		Assert.False(af.isfiring);
	}

	[Fact]
	public void TheBonusEventPaysEachCrateOnceAndSavesTheRoundsPrizesOnExit()
	{
		Scenes.Start(3f);
		// Money is set after the menu starts, so the final check is 50 plus the crate's value.
		SaveLoadData.saveInt("money", 50);
		generatorCoins gen = Find<generatorCoins>();
		Assert.True(gen.master.activeSelf);
		gen.GetCoins();
		Engine.Run(3f);
		Assert.True(DeadHunter.MODE_BONUS);
		MODEBONUS bonus = Find<MODEBONUS>();
		AutoFireCS af = Find<AutoFireCS>();
		// The pause button is hidden during the bonus round.
		Assert.False(af.btn_pausa.activeSelf);
		bonus.startbonus();
		Engine.Run(1f);
		// the template stands hidden; only its thrown copies can be shot
		Assert.False(bonus.secretbox_template.activeSelf);
		bonusbox crate = UnityEngine.Object.FindObjectsOfType<bonusbox>().First();
		ShootAt(af, crate.transform);
		ShootAt(af, crate.transform);
		// Splitting the output on the crate's value marker gives one more piece than there are
		// prints, so exactly one print means the two hits paid once.
		Assert.Equal(1, Out.Split("[text] " + crate.name + "/value_text").Length - 1);
		// Forty seconds let the round end. The bonus round shows no result screen; its prizes are
		// saved when salir runs.
		Engine.Run(40f);
		Assert.True(af.endgame);
		Assert.Null(Find<ui_resultado>());
		int won = int.Parse(crate.value_text.text);
		bool money = crate.icon_sprite.spriteId == 18;
		bonus.SendMessage("salir");
		Engine.Run(1f);
		Assert.False(DeadHunter.MODE_BONUS);
		Assert.Equal("main", Application.loadedLevelName);
		// Either money rose by the crate's value, or exactly one unit landed in one of the five
		// other prize counters.
		if (money)
			Assert.Equal(50 + won, SaveLoadData.loadInt("money", 0));
		else
			Assert.True(SaveLoadData.loadInt("gold", 0) + SaveLoadData.loadInt("spankys", 0) + SaveLoadData.loadInt("bullets_hollow", 0)
				+ SaveLoadData.loadInt("radarcells", 0) + SaveLoadData.loadInt("dogs_received", 0) == 1);
	}

	[Fact]
	public void ThePlayAsAZombieEventRunsTheRoundToItsEndAndBackToTheMenu()
	{
		// a mission past the tutorial was played in this session
		LoadMission.last_map_played = 1; LoadMission.last_type_mission_played = 2; LoadMission.last_number_mission_played = 1;
		// The event panel is checked only after walking main, then missions, then main again.
		Load("main");
		Load("missions");
		Load("main");
		eventoBeZombieUI evento = Find<eventoBeZombieUI>();
		Assert.True(evento.master.activeSelf);
		evento.PlayEvent();
		// The seed is set after PlayEvent, so it governs the round the event builds.
		UnityEngine.Random.seed = 3;
		Engine.Run(3f);
		Assert.True(DeadHunter.MODE_MULTIPLAYER && DeadHunter.MODE_MULTIPLAYER_ISZOMBIE);
		Assert.True(PlayerPrefs.HasKey("lasteventoBeZombie"));
		ZombieMultiplayerControl zombie = Find<ZombieMultiplayerControl>();
		createmutantes cm = Find<createmutantes>();
		// In this mode the player is the zombie, so no fire controller exists.
		Assert.Null(Find<AutoFireCS>());
		Assert.Equal(cm.humanstr.Count, zombie.humanos_maximo);
		Assert.NotEmpty(UnityEngine.Object.FindObjectsOfType<beZombieBooster>());
		zombie.SendMessage("Comenzar");
		// 150 seconds pass with no input to the zombie.
		Engine.Run(150f);
		// standing still, the zombie is shot dead by the sniper and the round ends on its panel
		Assert.Contains("HITINFO:", Out);
		Assert.Contains("PreEndGame_text: YOU DIED", Out);
		Assert.True(zombie.life <= 0 && GameObject.Find("UIFinalGameBeZombie(Clone)"));
		zombie.SendMessage("salir");
		Engine.Run(1f);
		// salir clears both mode flags and returns to the menu.
		Assert.False(DeadHunter.MODE_MULTIPLAYER || DeadHunter.MODE_MULTIPLAYER_ISZOMBIE);
		Assert.Equal("main", Application.loadedLevelName);
	}

	[Fact]
	public void TheGalleryWrapsThroughTheSpecialZombiesAndShowsTheUnlockedOnes()
	{
		// Unlocks the gallery up to day 3 of region 1, so #1 shows as unlocked.
		SaveLoadData.saveInt("last_zombie_day_unblocked_1", 3);
		Load("zombies");
		ZombieScene gallery = Find<ZombieScene>();
		Assert.Contains("[text] ZombieScene/zombiename: SUPERZOMBIE #1", Out);
		Assert.False(gallery.ui_blocked.activeSelf);
		// Stepping back from #1 wraps to #18, which is still blocked.
		gallery.SendMessage("button_previouszombie");
		Assert.Contains("[text] ZombieScene/zombiename: SUPERZOMBIE #18", Out);
		Assert.True(gallery.ui_blocked.activeSelf);
		gallery.SendMessage("button_nextzombie");
		gallery.SendMessage("button_nextzombie");
		// GameObject.Find returns null when the object is absent, so a missing zombie22 fails here
		// with an exception rather than at the assert.
		Assert.Equal("zombie22", GameObject.Find("zombie22").name);
		DeadHunter.zombie_permitted_inRoom = 30;
		gallery.SendMessage("button_back");
		Engine.Run(0.5f);
		// Leaving the gallery resets zombie_permitted_inRoom to 0 and opens the missions screen.
		Assert.Equal(0, DeadHunter.zombie_permitted_inRoom);
		Assert.Equal("missions", Application.loadedLevelName);
	}

	static void Back()
	{
		// Escape is held for exactly one engine step, so the scripts see a single press before it
		// is released.
		Input.held.Add(KeyCode.Escape);
		Engine.Step();
		Input.held.Remove(KeyCode.Escape);
		Engine.Run(0.5f);
	}

	[Fact]
	public void TheBackKeyPausesAndResumesARoundAndLeavesTheMenus()
	{
		Load("intro");
		Engine.Run(1f);
		AutoFireCS af = Room();
		Start(af);
		Back();
		Assert.Equal(0, Time.timeScale);
		Assert.NotNull(Find<ControlPause>());
		Assert.Contains("[text] UIPause(Clone)/titulo_text: PAUSE", Out);
		Back();
		Assert.Equal(1, Time.timeScale);
		Assert.Null(Find<ControlPause>());
		// A key held for a second pauses once.
		Input.held.Add(KeyCode.Escape);
		Engine.Run(1f);
		Input.held.Remove(KeyCode.Escape);
		Engine.Run(0.5f);
		Assert.Equal(0, Time.timeScale);
		Back();
		Load("missions");
		// Back from the missions screen leads to the main menu.
		Back();
		Assert.Equal("main", Application.loadedLevelName);
		// Presses Back up to three times, until the quit alert appears.
		for (int i = 0; i < 3 && !Out.Contains("[Alert]"); i++)
			Back();
		Assert.Contains("[Alert] Z Hunter:", Out);
		EtceteraAndroidManager.RaiseAlertButtonClicked("YES");
		// Answering YES on the alert asks the engine to quit.
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void AMissileBlastCountsOnlyTheZombiesItKills()
	{
		AutoFireCS af = Room();
		Start(af);
		createmutantes cm = Find<createmutantes>();
		PersonControl2 weak = Person(cm, false), tough = Person(cm, false, 1);
		// Its damage target is raised to 1000 so the blast cannot kill it.
		tough.damage_objetive = 1000;
		foreach (PersonControl2 pc in new[] { weak, tough })
			foreach (Collider c in pc.GetComponentsInChildren<Collider>())
				c.gameObject.layer = 13;
		// The tough zombie stands one unit beside the weak one.
		tough.transform.position = weak.transform.position + new Vector3(1, 0, 0);
		// The blast is built by hand: a 0.1 radius trigger at the weak zombie, with an empty
		// ondasystem so no particle systems are needed.
		GameObject blast = new GameObject("misil");
		blast.transform.position = weak.transform.position;
		blast.AddComponent<SphereCollider>().isTrigger = true;
		MisilTrigger mt = blast.AddComponent<MisilTrigger>();
		mt.col = blast.GetComponent<SphereCollider>();
		mt.col.radius = 0.1f;
		mt.ondasystem = new ParticleSystem[0];
		Engine.Run(1f);
		Assert.True(weak.isdead);
		Assert.False(tough.isdead);
		Assert.Equal(1, DeadHunter.zombies_died);
		// Only the killed zombie counts. One zombie is left, so the round goes on.
		Assert.Equal(1, DeadHunter.zombies_objetivo);
		Assert.False(af.endgame);
	}

	[Fact]
	public void AWinThatCrossesARankShowsTheLevelUpRefillsTheHeartsAndPaysGold()
	{
		// 0.8 + 0.5 for the win = 1.3, which crosses a whole rank.
		SaveLoadData.saveFloat("rank", 0.8f);
		AutoFireCS af = Room();
		Start(af);
		createmutantes cm = Find<createmutantes>();
		PersonControl2 first = Person(cm, false), second = Person(cm, false, 1);
		Kill(af, first, first.transform);
		Kill(af, second, second.transform);
		Engine.Run(3.5f);
		Assert.NotNull(GameObject.Find("panel_levelup(Clone)"));
		// Hearts are read through EncryptedPlayerPrefs rather than SaveLoadData.
		Assert.Equal((1.3f, 10, 2), (SaveLoadData.loadFloat("rank", 0), EncryptedPlayerPrefs.GetInt("actual_hearts", 0), SaveLoadData.loadInt("gold", 0)));
	}

	[Fact]
	public void TheBonusRoundFindsItsMissionOnANewSave()
	{
		// Deletes the copied scenes, so the bonus round must find its mission 1/99/99 without the
		// missions screen having run.
		StartOnANewSave();
		Find<generatorCoins>().GetCoins();
		Engine.Run(3f);
		Assert.Equal((1, 99, 99), (LoadMission.mission_map, LoadMission.mission_type, LoadMission.number_mission));
		Assert.DoesNotContain("error al cargar", Out);
	}

	// A drag on the player's camera turns the aim (yaw, then pitch) onto the secret box, which the shot opens; the left button slides the view left.
	[Fact]
	public void ADragTurnsTheAimOntoWhatTheShotHitsAndTheMoveButtonsSlideTheCamera()
	{
		AutoFireCS af = Room();
		Start(af);
		Vector3 box = Find<boxhelp>().transform.position, to = box - af.player.position;
		// Yaw is measured from the player's current heading, and pitch from the horizontal
		// distance to the box.
		float yaw = MathF.Atan2(to.x, to.z) * Mathf.Rad2Deg - af.player.eulerAngles.y, pitch = MathF.Atan2(to.y, MathF.Sqrt(to.x * to.x + to.z * to.z)) * Mathf.Rad2Deg;
		// (yaw + 540) % 360 − 180 wraps the angle into −180..180; for example, yaw 350 gives 890 %
		// 360 − 180 = −10. Dividing by 0.2 converts degrees to drag units at 0.2 degrees each, as
		// this test takes it. Invariant formatting keeps a decimal point whatever the culture.
		af.player.SendMessage("Drag", FormattableString.Invariant($"{((yaw + 540) % 360 - 180) / 0.2f} 0"));
		af.player.SendMessage("Drag", FormattableString.Invariant($"0 {pitch / 0.2f}"));
		af.SendMessage("press_fire");
		Engine.Run(1.5f);
		Assert.NotNull(Find<boxhelp_ui>());
		Camera view = af.player.GetComponent<Camera>();
		float seen = view.WorldToViewportPoint(box).x;
		tk2dUIItem left = af.camaraUI.transform.Find("btn_left").GetComponent<tk2dUIItem>();
		left.Press();
		Engine.Run(1f);
		left.Release();
		// Reads x after the release; the later run checks that the camera has stopped sliding.
		float x = af.player.position.x;
		Engine.Run(0.5f);
		// the view slides left: what it aims at moves right on the screen
		Assert.True(x < -2.5f && af.player.position.x == x && view.WorldToViewportPoint(box).x > seen + 0.01f);
	}

	// A zombie's bite plays the characters' animator to its bitten state, which counts the human and turns it.
	[Fact]
	public void ABittenHumanCountsAndTurnsThroughTheCharactersAnimator()
	{
		AutoFireCS af = Room();
		Start(af);
		createmutantes cm = Find<createmutantes>();
		PersonControl2 human = Person(cm, true);
		// Sixty seconds let a zombie bite the human without any test call.
		Engine.Run(60f);
		Assert.Equal(1, DeadHunter.humanos_alcanzados);
		Assert.Contains("[text] PlayerAndCamerasPrefab/CameraGUI/ui_rightup/humans: 1/2", Out);
		Assert.False(human.ishuman);
		// The same PersonControl2 object moves from the human list to the zombie list.
		Assert.Contains(human, cm.zombiesPersonControl);
	}

	// The stick drives the zombie onto the humans; the round ends on its panel, whose exit button leaves the mode for the menu.
	[Fact]
	public void ThePlayAsAZombieRoundIsSteeredByTheStickAndEndsOnItsPanel()
	{
		LoadMission.last_map_played = 1; LoadMission.last_type_mission_played = 2; LoadMission.last_number_mission_played = 1;
		Load("main");
		Load("missions");
		Load("main");
		Find<eventoBeZombieUI>().PlayEvent();
		Engine.Run(3f);
		ZombieMultiplayerControl zombie = Find<ZombieMultiplayerControl>();
		zombie.SendMessage("Comenzar");
		// Iterates a copy, so the loop holds if humanstr changes while humans die.
		foreach (Transform human in Find<createmutantes>().humanstr.ToArray())
			for (int i = 0; i < 200 && !human.GetComponent<PersonControl2>().isdead; i++)
			{
				// Faces the human at the zombie's own height, so the stick's forward push drives
				// it straight across the ground.
				zombie.transform.LookAt(new Vector3(human.position.x, zombie.transform.position.y, human.position.z));
				// "0 1" holds the stick fully forward. Each human gets at most 200 × 0.2 = 40
				// seconds.
				GameObject.Find("beZombie(Clone)/JoystickOBJ").SendMessage("Hold", "0 1");
				Engine.Run(0.2f);
			}
		Engine.Run(4f);
		Assert.Contains("PreEndGame_text: COMPLETED!", Out);
		GameObject.Find("UIFinalGameBeZombie(Clone)/btn_salir").GetComponent<tk2dUIItem>().Click();
		Engine.Run(1f);
		Assert.False(DeadHunter.MODE_MULTIPLAYER || DeadHunter.MODE_MULTIPLAYER_ISZOMBIE);
		Assert.Equal("main", Application.loadedLevelName);
	}

	[Fact]
	public void TheDailyChallengesCountKillsAndMissionsAndPayAReachedOneOnce()
	{
		// kill 2 zombies for 2 radar cells, play 1 mission for 1 hollow bullet
		SaveLoadData.saveInt(DailyAchievementsManager.KEY_ACH1_TYPE, 0);
		SaveLoadData.saveString(DailyAchievementsManager.KEY_ACH1_DATA, "0;1;radar;2;0;2;0");
		SaveLoadData.saveInt(DailyAchievementsManager.KEY_ACH2_TYPE, 1);
		SaveLoadData.saveString(DailyAchievementsManager.KEY_ACH2_DATA, "1;2;hollow;1;0;1;0");
		AutoFireCS af = Room();
		Start(af);
		createmutantes cm = Find<createmutantes>();
		Kill(af, Person(cm, false), Person(cm, false).transform);
		// One kill of the two required pays nothing yet.
		Assert.Equal(0, SaveLoadData.loadInt("radarcells", 0));
		Kill(af, Person(cm, false, 1), Person(cm, false, 1).transform);
		Engine.Run(2.5f);
		Assert.Equal(2, SaveLoadData.loadInt("radarcells", 0));
		Assert.Equal(1, SaveLoadData.loadInt("bullets_hollow", 0));
		// The fifth field of the seeded data changed from 0 to 1 and the last from 0 to 2,
		// matching the two kills.
		Assert.Equal("0;1;radar;2;1;2;2", SaveLoadData.loadString(DailyAchievementsManager.KEY_ACH1_DATA, ""));
		// More progress on a reached challenge pays nothing more.
		DailyAchievementsManager.AddProgress(DailyAchievementType.KILL_ZOMBIES, 1, null);
		Assert.Equal(2, SaveLoadData.loadInt("radarcells", 0));
	}

	// The round's dog button asks (time stopped), then sends a dog at a zombie; it spends one and counts on the dog challenge, paid once.
	[Fact]
	public void UsingADogInARoundSpendsOneAndCountsOnTheUseChallengePaidOnce()
	{
		SaveLoadData.saveInt("dogs_received", 2);
		// use a dog once for 2 radar cells
		SaveLoadData.saveInt(DailyAchievementsManager.KEY_ACH1_TYPE, 2);
		SaveLoadData.saveString(DailyAchievementsManager.KEY_ACH1_DATA, "2;3;radar;2;0;dog;1;0");
		AutoFireCS af = Room();
		Start(af);
		tk2dUIItem dogs = af.camaraUI.transform.Find("btn_extras/btn_dogs").GetComponent<tk2dUIItem>();
		tk2dUIItem aceptar = af.ui_aceptar_powerup.transform.Find("btn_aceptar").GetComponent<tk2dUIItem>();
		dogs.Click();
		// The dog button stops time while it asks for confirmation.
		Assert.Equal(0, Time.timeScale);
		aceptar.Click();
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("[text] PlayerAndCamerasPrefab/CameraGUI/btn_extras/btn_dogs/ui_value: 1", Out);
		// The use challenge pays its 2 radar cells as soon as the first dog is sent.
		Assert.Equal((2, "2;3;radar;2;1;dog;1;1"), (SaveLoadData.loadInt("radarcells", 0), SaveLoadData.loadString(DailyAchievementsManager.KEY_ACH1_DATA, "")));
		PersonControl2 zombie = Find<dogControl>().targetOfthePerson.GetComponent<PersonControl2>();
		Engine.Run(10f);
		// Within ten seconds the dog has hurt the zombie it was sent at.
		Assert.True(zombie.damage > 0);
		dogs.Click();
		aceptar.Click();
		// A second dog empties the stock, and the challenge is not paid again.
		Assert.Equal((0, 2), (SaveLoadData.loadInt("dogs_received", 0), SaveLoadData.loadInt("radarcells", 0)));
		dogs.Click();
		// With no dogs left, the button opens the buy-more window instead.
		Assert.True(af.ui_comprar_mas.activeSelf);
	}
}
