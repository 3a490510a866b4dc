/*
 * Tests for the local missions list, the player's mission editor and the developer's mission
 * editor. Each test loads scenes, sends the game's own messages, advances Engine time and then
 * checks scene objects, mission files, static fields and the text printed to Output. The
 * constructor wipes the local mission folder and resets the static mode flags, so every test
 * starts from an empty folder. On that empty folder, opening the list gives three example cards
 * (ztemplate1 to 3). Mission files are plain text: a semicolon-separated header line, a camera
 * "Offset" line and then one line per person.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The local missions screen, the player's mission editor and the developer's mission editor.
public class EditorTests : GameTest
{
	/// <summary>
	/// Local missions are .txt files in this folder, named after the mission; the tests write and
	/// read them here directly.
	/// </summary>
	static string Local => Path.Combine(Application.persistentDataPath, "myLocalScenes");

	/// <summary>
	/// xUnit builds a new instance for each test, so this runs before every test. The statics are
	/// cleared because they outlive a test in the same process; a leftover TestScene, for example,
	/// would make the list reselect a mission.
	/// </summary>
	public EditorTests()
	{
		if (Directory.Exists(Local)) Directory.Delete(Local, true);
		DeadHunter.TestScene = string.Empty;
		ServerMaps.newemptymission = false;
		DeadHunter.MODE_LEVEL_EDITOR = DeadHunter.MODE_LEVEL_LOCAL_EDITOR = DeadHunter.MODE_TEST_LOCALMISSION = false;
	}

	/// <summary>
	/// The second of engine time lets the scene's start-up code build the list before the request
	/// object is fetched.
	/// </summary>
	static ServerMapsRequest OpenList()
	{
		Application.LoadLevel("ServerMaps");
		Engine.Run(1f);
		return Object.FindObjectOfType<ServerMapsRequest>();
	}

	/// <summary>
	/// A card counts only when it holds mission info and is active, because filtered-out cards stay
	/// in the scene inactive; after filterByTag_0 this gives an empty array.
	/// </summary>
	static localmission_info[] Cards() => Object.FindObjectsOfType<localmission_info>().Where(c => c.mymapainfo != null && c.gameObject.activeInHierarchy).ToArray();

	/// <summary>
	/// Writes "&lt;name&gt;.txt" as the header line, a fixed camera line with rot 25;0;0, and then
	/// the people lines, all joined with '\n'.
	/// </summary>
	static void WriteMission(string name, string line1, string people)
	{
		Directory.CreateDirectory(Local);
		File.WriteAllText(Path.Combine(Local, name + ".txt"), line1 + "\nOffset;0;rot;25;0;0;pid;0;hel;0;heltime;0\n" + people);
	}

	/// <summary>
	/// A single person line with body 3; other people are made by swapping fields with Replace
	/// (body 22 and body 39, or type 2).
	/// </summary>
	const string Human = "from;95;to;0;ips;0;0;0;rot;135;type;0;isobj;0;ani;0;body;3;speed;0;Up;0;walk;0;wait;0;0;0";

	[Fact]
	public void TheListShowsTheExamplesFiltersByTagAndDetailsTheSelectedOne()
	{
		ServerMapsRequest req = OpenList();
		Assert.Equal(3, Cards().Length);
		Assert.True(File.Exists(Path.Combine(Local, "ztemplate2.txt")));
		Assert.Contains("tagText: EXAMPLE", Output.ToString());

		// An example mission shows btn_example and hides btns_local, the buttons that only own
		// missions get.
		Cards().First(c => c.mymapainfo.path == "ztemplate2").select_this_mission();
		Assert.Contains("selectedlevel_description: Kill 5 zombies before a human dies", Output.ToString());
		Assert.Contains("selectedlevel_mode: EASY", Output.ToString());
		Assert.True(req.selectedlevel_helicoptero.activeSelf);
		Assert.True(req.btn_example.activeSelf);
		Assert.False(req.btns_local.activeSelf);

		// Tag 0 hides all three examples and tag 3 shows them all; pressing a card's tag then
		// clears the filter to -1 and keeps all three showing.
		req.SendMessage("filterByTag_0");
		Engine.Step();
		Assert.Empty(Cards());
		req.SendMessage("filterByTag_3");
		Engine.Step();
		Assert.Equal(3, Cards().Length);
		Cards()[0].pressTag();
		Engine.Step();
		Assert.Equal(-1, req.tagFiltered);
		Assert.Equal(3, Cards().Length);
	}

	[Fact]
	public void RegionAndSuperzombieLocksHideTheButtons()
	{
		// The header's id_user is the first five characters of the device id, so these missions
		// count as the player's own.
		string me = SystemInfo.deviceUniqueIdentifier.Substring(0, 5);
		// r2 is in region 2, which is still locked; sz holds two people with bodies 22 and 39, and
		// the lock text names SUPERZOMBIE #2.
		WriteMission("r2", "file;r2;id_user;" + me + ";desc;north;region;2;diff;100;zomb;1;hum;1;wea;sunny;fbid;0;cv;1", Human);
		WriteMission("sz", "file;sz;id_user;" + me + ";desc;big;region;1;diff;150;zomb;1;hum;1;wea;sunny;fbid;0;cv;1",
			Human.Replace("body;3", "body;22") + "\n" + Human.Replace("body;3", "body;39"));
		ServerMapsRequest req = OpenList();

		req.select_local_map(req.local_mapainfos.First(m => m.path == "r2"));
		Assert.True(req.ui_locked.activeSelf);
		Assert.False(req.btns_local.activeSelf);

		ServerMaps.mapainfo sz = req.local_mapainfos.First(m => m.path == "sz");
		Assert.True(sz.hasZombiesBlocked);
		req.select_local_map(sz);
		Assert.True(req.ui_locked_superzombie.activeSelf);
		Assert.Contains("lockedzombies_text: CONTAINS A LOCKED SUPERZOMBIE:SUPERZOMBIE #2 ", Output.ToString());

		// Saving the region unlock and a last unblocked zombie day of 99 clears both locks after
		// reopening; r2, with diff 100, then shows as MEDIUM and gets its own-mission buttons.
		SaveLoadData.saveInt("region_unlocked_2", 1);
		SaveLoadData.saveInt("last_zombie_day_unblocked_1", 99);
		req = OpenList();
		req.select_local_map(req.local_mapainfos.First(m => m.path == "r2"));
		Assert.False(req.ui_locked.activeSelf);
		Assert.True(req.btns_local.activeSelf);
		Assert.Contains("selectedlevel_mode: MEDIUM", Output.ToString());
	}

	[Fact]
	public void ReturningFromATestReselectsTheMissionWithItsLockedZombies()
	{
		// The first OpenList writes the example files. Setting TestScene then acts like coming
		// back from a test run: the reopened list selects ztemplate1, clears TestScene and shows
		// its lock text.
		OpenList();
		DeadHunter.TestScene = "ztemplate1";
		ServerMapsRequest req = OpenList();
		Assert.Equal("ztemplate1", req.local_mapainfo_selected.path);
		Assert.Equal(string.Empty, DeadHunter.TestScene);
		Assert.Contains("lockedzombies_text: CONTAINS A LOCKED SUPERZOMBIE:SUPERZOMBIE #1 ", Output.ToString());
	}

	[Fact]
	public void PlayingSpendsAHeartAndOpensTheRoomFacingItsPeople()
	{
		ServerMapsRequest req = OpenList();
		HeartsControl hearts = Object.FindObjectOfType<HeartsControl>();
		int before = hearts.actual_hearts;
		req.select_local_map(req.local_mapainfos.First(m => m.path == "ztemplate3"));
		// Play is called twice, yet only one heart is spent.
		req.play_external_mission();
		req.play_external_mission();
		Assert.Equal(before - 1, hearts.actual_hearts);
		OnAGermanDevice(() => Engine.Run(0.5f));
		Assert.True(DeadHunter.MODE_TEST_LOCALMISSION);
		// ztemplate3 loads as four people, a first initial speed of 0.6, a fourth start_to_up of
		// 3.5, rain, and the room scene.
		Assert.Equal(4, LoadMission.person_cuerpo.Count);
		Assert.Equal((0.6f, 3.5f), (LoadMission.initial_speed[0], LoadMission.start_to_up[3]));
		Assert.Equal("rain", LoadMission.weather);
		Assert.Equal("room", Application.loadedLevelName);
		// the room faces the player ahead, toward the mission's people
		Engine.Run(3f);
		Transform view = Object.FindObjectOfType<AutoFireCS>().player;
		Assert.All(Object.FindObjectsOfType<PersonControl2>(), p => Assert.True(view.InverseTransformPoint(p.transform.position).z > 0));
	}

	[Fact]
	public void WithNoHeartsThePlayAsksForMoreEnergy()
	{
		// With zero hearts the play stays on ServerMaps and opens a window (is_ui_window_opened),
		// which the test takes as the ask for more energy.
		EncryptedPlayerPrefs.SetInt("actual_hearts", 0);
		ServerMapsRequest req = OpenList();
		req.select_local_map(req.local_mapainfos[0]);
		req.play_external_mission();
		Engine.Run(0.5f);
		Assert.Equal("ServerMaps", Application.loadedLevelName);
		Assert.True(DeadHunter.is_ui_window_opened);
	}

	[Fact]
	public void DeletingTakesTwoTaps()
	{
		OpenList();
		localmission_info card = Cards().First(c => c.mymapainfo.path == "ztemplate1");
		// The first tap only shows ui_sure_delete and keeps the file; the second deletes it, and
		// one step later two of the three cards remain.
		card.delete_this_mission();
		Assert.True(card.ui_sure_delete.activeSelf);
		Assert.True(File.Exists(Path.Combine(Local, "ztemplate1.txt")));
		card.delete_this_mission();
		Engine.Step();
		Assert.False(File.Exists(Path.Combine(Local, "ztemplate1.txt")));
		Assert.Equal(2, Cards().Length);
	}

	[Fact]
	public void TheDeveloperEditorOpensEditsAndSavesACampaignMission()
	{
		// The developer editor works on campaign map 1, type 1. copyResourcesToDocuments puts the
		// campaign mission files where the editor lists them, and the room scene then shows 10
		// file buttons.
		DeadHunter.MODE_LEVEL_EDITOR = true;
		LoadMission.mission_map = 1;
		LoadMission.mission_type = 1;
		SaveMissions.copyResourcesToDocuments();
		Application.LoadLevel("room");
		Engine.Run(1f);
		ModeEditor me = Object.FindObjectOfType<ModeEditor>();
		EditorFilename[] files = Object.FindObjectsOfType<EditorFilename>().Where(f => f.gameObject.activeInHierarchy).ToArray();
		Assert.Equal(10, files.Length);
		// Opening mission_1_1_2 sets mission_daytext to "2"; it is blanked first so the value can
		// only come from this load.
		EditorFilename second = files.First(f => f.filename.StartsWith("mission_1_1_2"));
		LoadMission.mission_daytext = "";
		second.SendMessage("OpenFile");
		me.SendMessage("open_mission_selected");
		Assert.Equal("2", LoadMission.mission_daytext);
		// Selecting a saved character and backing out keeps it.
		me.select_character(me.uniqueIDs[0], false);
		me.SendMessage("back");
		Engine.Step();
		Assert.True(me.character_saved[0] != null);
		int people = LoadMission.person_cuerpo.Count;
		int reward = LoadMission.mission_reward;
		// One change_reward_up and a save; reloading the same file with carga_mision gives the
		// same number of people and a reward 25 higher, so a single press adds 25.
		me.SendMessage("change_reward_up");
		me.SendMessage("create_mission_file");
		LoadMission.carga_mision(second.filename, 1, 1, 0);
		Assert.Equal(people, LoadMission.person_cuerpo.Count);
		Assert.Equal(reward + 25, LoadMission.mission_reward);
	}

	[Fact]
	public void ANewMissionGetsAHumanAndAZombieAndIsSavedAsACard()
	{
		// Set before show_tutorial, unlike the guided tutorial test, which leaves it unset and
		// sees show_tutorial store 1 and hide the zombie button.
		PlayerPrefs.SetInt("hidetutEditor", 1);
		Application.LoadLevel("ServerMaps");
		Engine.Run(1f);
		Object.FindObjectOfType<ServerMapsRequest>().SendMessage("show_tutorial");
		Engine.Run(2f);
		ModeEditorLocal me = Object.FindObjectOfType<ModeEditorLocal>();
		Assert.NotNull(me);
		FingerEventDetector touch = me.GetComponent<FingerEventDetector>();
		// Spawn points are touched in order. The human goes 3 then 5 and is saved as
		// "from;3;to;5;ips;0;0;0". The zombie goes 10, 12 and 5 and is saved as
		// "from;10;to;5;ips;12;0;0", so a middle touch becomes the first ips value.
		me.btn_addhuman.SendMessage("Click");
		touch.Touch("spawn_container/3");
		Engine.Run(0.2f);
		touch.Touch("spawn_container/5");
		Engine.Run(0.5f);
		me.btn_savecharacter.SendMessage("Click");
		me.btn_addzombie.SendMessage("Click");
		touch.Touch("spawn_container/10");
		Engine.Run(0.2f);
		touch.Touch("spawn_container/12");
		touch.Touch("spawn_container/5");
		Engine.Run(0.5f);
		me.btn_savecharacter.SendMessage("Click");
		// The camera steps below 0 wrap to 355.
		me.SendMessage("change_rotation_y_down");
		// One y step and six x steps both end at 355, as the saved Offset line "rot;355;355;0"
		// shows.
		for (int i = 0; i < 6; i++) me.SendMessage("change_rotation_x_down");
		me.textinput.Text = "MY ROOM";
		me.btn_savemission.SendMessage("Click");
		Engine.Run(1f);
		Assert.Equal("ServerMaps", Application.loadedLevelName);
		// Four lines: the header, the Offset line and one line per person. The file name starts
		// with "001" because no localcountermap is set here, while a counter of 1 gives "002" in
		// the last test.
		string[] lines = File.ReadAllLines(Path.Combine(Local, LoadMission.localfilename + ".txt"));
		Assert.Equal(4, lines.Length);
		Assert.StartsWith("001", LoadMission.localfilename);
		Assert.Equal("Offset;0;rot;355;355;0;pid;0;hel;0;heltime;0", lines[1]);
		Assert.Contains(";desc;MY ROOM;region;1;", lines[0]);
		Assert.StartsWith("from;3;to;5;ips;0;0;0;", lines[2]);
		Assert.StartsWith("from;10;to;5;ips;12;0;0;", lines[3]);
		Assert.Contains("ui_description: MY ROOM", Output.ToString());
	}

	[Fact]
	public void AnOwnMissionIsEditedAndSavedAgain()
	{
		PlayerPrefs.SetInt("hidetutEditor", 1);
		// m1 is the player's own mission with two people. m1_tested marks it as tested, and saving
		// an edit removes the key.
		string me5 = SystemInfo.deviceUniqueIdentifier.Substring(0, 5);
		WriteMission("m1", "file;m1;id_user;" + me5 + ";desc;park;region;1;diff;100;zomb;1;hum;1;wea;night;fbid;0;cv;1",
			"from;3;to;5;ips;0;0;0;rot;90;type;0;isobj;0;ani;0;body;4;speed;0.5;Up;0;walk;0.1;wait;0;0;0\n"
			+ "from;10;to;5;ips;12;0;0;rot;180;type;2;isobj;1;ani;0;body;6;speed;0.5;Up;0;walk;0.1;wait;0;0;0");
		PlayerPrefs.SetInt("m1_tested", 1);
		Application.LoadLevel("ServerMaps");
		Engine.Run(1f);
		ServerMapsRequest req = Object.FindObjectOfType<ServerMapsRequest>();
		req.select_local_map(req.local_mapainfos.First(m => m.path == "m1"));
		Assert.True(req.btns_local.activeSelf);
		req.edit_local_mission();
		Engine.Run(2f);
		ModeEditorLocal me = Object.FindObjectOfType<ModeEditorLocal>();
		Assert.Equal(2, me.uniqueIDs.Count);
		me.select_character(2, true);
		me.SendMessage("change_initial_speed_up");
		me.btn_savecharacter.SendMessage("Click");
		me.btn_savemission.SendMessage("Click");
		Engine.Run(1f);
		string[] lines = File.ReadAllLines(Path.Combine(Local, "m1.txt"));
		Assert.Equal("file;m1;id_user;" + me5 + ";desc;park;region;1;diff;100;zomb;1;hum;1;wea;night;fbid;0;cv;1", lines[0]);
		Assert.StartsWith("from;10;to;5;ips;12;0;0;rot;180;type;2;isobj;1;ani;0;body;6;speed;0.6;", lines[3]);
		Assert.False(PlayerPrefs.HasKey("m1_tested"));
		Assert.Equal("ServerMaps", Application.loadedLevelName);
	}

	[Fact]
	public void TheGuidedTutorialLeadsThroughAHumanAndAZombie()
	{
		// Without hidetutEditor, show_tutorial stores 1 itself and starts with the zombie button
		// hidden. The first touch on point 107 leaves points_selected empty, and the run goes on
		// with 106.
		Application.LoadLevel("ServerMaps");
		Engine.Run(1f);
		Object.FindObjectOfType<ServerMapsRequest>().SendMessage("show_tutorial");
		Engine.Run(2f);
		ModeEditorLocal me = Object.FindObjectOfType<ModeEditorLocal>();
		GameObject tut = Object.FindObjectOfType<TutorialEditor>().gameObject;
		Assert.Equal(1, PlayerPrefs.GetInt("hidetutEditor"));
		Assert.False(me.btn_addzombie.activeSelf);
		FingerEventDetector touch = me.GetComponent<FingerEventDetector>();
		tut.SendMessage("tutorial_1");
		me.btn_addhuman.SendMessage("Click");
		touch.Touch("spawn_container/107");
		Engine.Run(0.3f);
		Assert.Empty(me.points_selected);
		touch.Touch("spawn_container/106");
		Engine.Run(0.3f);
		me.btn_savecharacter.SendMessage("Click");
		me.btn_addzombie.SendMessage("Click");
		foreach (string p in new[] { "219", "26", "106" })
		{
			touch.Touch("spawn_container/" + p);
			Engine.Run(0.3f);
		}
		// After the zombie's three touches the editor camera stands at x -13, z 10.
		Vector3 cam = Object.FindObjectOfType<CameraTouchActions>().transform.position;
		Assert.Equal(new Vector2(-13, 10), new Vector2(cam.x, cam.z));
		me.btn_savecharacter.SendMessage("Click");
		tut.SendMessage("tutorial_10");
		tut.SendMessage("tutorial_11");
		// After tutorial steps 10 and 11 there are two saved characters (ids 1 and 2), the save
		// button and info panel are shown, and spawn point 107's collider is enabled.
		Assert.Equal(new[] { 1, 2 }, me.uniqueIDs);
		Assert.True(me.btn_savemission.activeSelf);
		Assert.True(me.ui_infopanel.activeSelf);
		Assert.True(me.spawn_container.GetChild(107).collider.enabled);
	}

	[Fact]
	public void AMissionIsNamedByTypingOnTheKeyboardThatItsNameFieldOpens()
	{
		PlayerPrefs.SetInt("hidetutEditor", 1);
		WriteMission("m2", "file;m2;id_user;" + SystemInfo.deviceUniqueIdentifier.Substring(0, 5) + ";desc;park;region;1;diff;100;zomb;1;hum;1;wea;night;fbid;0;cv;1",
			Human + "\n" + Human.Replace("type;0", "type;2"));
		ServerMapsRequest req = OpenList();
		req.select_local_map(req.local_mapainfos.First(m => m.path == "m2"));
		req.edit_local_mission();
		Engine.Run(2f);
		ModeEditorLocal me = Object.FindObjectOfType<ModeEditorLocal>();
		// A Click message on the text input opens a TouchScreenKeyboard. The test fills in the
		// last one and marks it done, and one Step lets the input's Update copy the text into
		// Text.
		me.textinput.SendMessage("Click");
		TouchScreenKeyboard.last.text = "MY PARK";
		TouchScreenKeyboard.last.done = true;
		Engine.Step();
		me.btn_savemission.SendMessage("Click");
		Engine.Run(1f);
		Assert.Contains(";desc;MY PARK;", File.ReadAllLines(Path.Combine(Local, "m2.txt"))[0]);
		Assert.Contains("ui_description: MY PARK", Output.ToString());

		// A semicolon in the name is kept as a comma, so the mission still reads.
		req = OpenList();
		req.select_local_map(req.local_mapainfos.First(m => m.path == "m2"));
		req.edit_local_mission();
		Engine.Run(2f);
		me = Object.FindObjectOfType<ModeEditorLocal>();
		// Fields in the file are separated by ';', so the name "MY; PARK" is stored and read back
		// as "MY, PARK".
		me.textinput.Text = "MY; PARK";
		me.btn_savemission.SendMessage("Click");
		Engine.Run(1f);
		Assert.Equal("MY, PARK", OpenList().local_mapainfos.First(m => m.path == "m2").description);
	}

	[Fact]
	public void AfterTheTutorialTheCreateWindowAndTheCreateCallEachOpenTheEditorOnANewMission()
	{
		PlayerPrefs.SetInt("hidetutEditor", 1);
		// With the counter at 1, the create window's mission is named "002…" and the direct create
		// call's mission "003…", so each new mission moves the counter on by one; the new mission
		// starts with no people.
		PlayerPrefs.SetInt("localcountermap", 1);
		ServerMapsRequest req = OpenList();
		req.SendMessage("open_create_ui");
		Engine.Step();
		Object.FindObjectOfType<ui_create_level>().SendMessage("create_level");
		Engine.Run(2f);
		Assert.StartsWith("002", LoadMission.localfilename);
		Object.FindObjectOfType<ModeEditorLocal>().SendMessage("back");
		Engine.Run(1f);
		Object.FindObjectOfType<ServerMapsRequest>().create_new_local_mission();
		Engine.Run(2f);
		Assert.StartsWith("003", LoadMission.localfilename);
		Assert.Empty(Object.FindObjectOfType<ModeEditorLocal>().uniqueIDs);
	}
}
