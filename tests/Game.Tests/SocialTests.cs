/*
 * Tests of the services used by the main menu: Facebook login rewards, the leaderboard and
 * new-friend reward, dog gifts and invites, Google Play sign-in and achievements, interstitial
 * timing, the push label, the backup file and the statistics files. MainMenu installs a
 * SceneBuilder that adds the counters, the DHFacebook prefab and the AppExit creator when "main"
 * loads, and Login sends the first login message and runs a second so that the Facebook callbacks
 * finish. The constructor signs out of both services and resets FBParameters and the DeadHunter
 * flags, since these statics outlive each test.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// Facebook, Google Play, ads, push, statistics and backup, through the stand-ins of the services.
public class SocialTests : GameTest
{
	/// <summary>
	/// Each test starts signed out with empty Facebook data, no Google Play retry, an ad counter of
	/// 0 and push turned off.
	/// </summary>
	public SocialTests()
	{
		FB.Logout();
		PlayGameServices.signOut();
		FBParameters.reset_values();
		DeadHunter.googleplay_try_connection = false;
		DeadHunter.counter_show_admob = 0;
		DeadHunter.PUSH_active = false;
	}

	// The main menu's gold and money counters, its Facebook panel and the maker of AppExit.
	static DHFacebook MainMenu()
	{
		// The builder runs when the scene loads; one step lets the new objects run Start before
		// the Facebook panel is looked up by name.
		Engine.SceneBuilder = s =>
		{
			Engine.CreateSceneObject("tk2dTextMesh").AddComponent<goldcontrol>();
			Engine.CreateSceneObject("tk2dTextMesh").AddComponent<moneycontrol>();
			Engine.CreateSceneObject("Prefabs/DHFacebook");
			Engine.CreateSceneObject("Prefabs/AppExitCreator");
		};
		Application.LoadLevel("main");
		Engine.Step();
		return GameObject.Find("DHFacebook").GetComponent<DHFacebook>();
	}

	static void Login(DHFacebook fb)
	{
		// A full second of engine time lets the asynchronous login, profile and score calls
		// complete.
		fb.SendMessage("Facebook_initiallogging");
		Engine.Run(1f);
	}

	[Fact]
	public void TheFirstFacebookLoginPaysGoldAndDogsOnce()
	{
		DHFacebook fb = MainMenu();
		Login(fb);
		// The profile fields come from the Facebook session, and both the publish and logged flags
		// are saved as 1.
		Assert.Equal(FB.UserId, FBParameters.userId);
		Assert.Equal("Local", FBParameters.userName);
		Assert.Equal("local@localhost", FBParameters.email);
		Assert.Equal(1, PlayerPrefs.GetInt("fb_publish"));
		Assert.Equal(1, PlayerPrefs.GetInt("fblogged"));
		// The first login pays 10 gold and 3 dogs.
		Assert.Equal(10, SaveLoadData.loadInt("gold", 0));
		Assert.Equal(3, SaveLoadData.loadInt("dogs_received", 0));
		// After a logout and a new login on a reloaded menu the totals stay the same, so the
		// reward is paid only once per save.
		fb.facebook_logout();
		Engine.Step();
		Login(MainMenu());
		Assert.Equal(10, SaveLoadData.loadInt("gold", 0));
		Assert.Equal(3, SaveLoadData.loadInt("dogs_received", 0));
	}

	[Fact]
	public void TheLeaderboardShowsThePostedScoreAndNewFriendsAreRewarded()
	{
		// 42 kills are posted as the player's score, and a saved friend maximum of 0 makes the one
		// listed player a new friend.
		SaveLoadData.saveInt("zombies_killed", 42);
		SaveLoadData.saveInt("maxfbfriends", 0);
		DHFacebook fb = MainMenu();
		Login(fb);
		Assert.Equal(new[] { 42.0 }, FBParameters.userListScores);
		Assert.True(fb.ui_panel_newfriends.activeSelf);
		Assert.Equal("+100", fb.ui_panel_newfriends_reward.text);
		// No rows exist yet at this point; they are built only after the engine runs.
		Assert.Empty(fb.players_obj);
		// Accepting pays 100 for the new friend and raises the saved maximum to 1, which then
		// closes the panel.
		fb.SendMessage("aceptar_reward_newfriends");
		Assert.Equal(100, SaveLoadData.loadInt("money", 0));
		Assert.Equal(1, SaveLoadData.loadInt("maxfbfriends", 0));
		Assert.False(fb.ui_panel_newfriends.activeSelf);
		Engine.Run(1f);
		Assert.Contains("player0/ui_name: Local Player < YOU", Output.ToString());
		Assert.Contains("player0/ui_score: 42", Output.ToString());
		// With the single row the list's content length is 36.
		Assert.Equal(36f, fb.scrollableArea.ContentLength);
		// A second look at the same leaderboard has no new friends to pay.
		Login(fb);
		Assert.False(fb.ui_panel_newfriends.activeSelf);
		Assert.Equal(100, SaveLoadData.loadInt("money", 0));
	}

	[Fact]
	public void ADogIsSentAndRequestedWithCooldownsAndAReceivedDogIsCollectedOnce()
	{
		DHFacebook fb = MainMenu();
		Login(fb);
		// The game's own list of friends; the rows are built again and the requests fetched.
		FBParameters.sample_friends();
		fb.SendMessage("create_ui_list_players");
		Engine.Run(0.5f);
		fb.selected_player("sample1");
		Assert.True(fb.ui_panel_standard.activeSelf);
		Assert.True(fb.can_send_dogs);
		// Sending a dog stores a per-friend send date and starts a cooldown that reads about one
		// hour; a few seconds of slack are allowed.
		fb.SendMessage("senddog_toSelectedfriend");
		Engine.Run(0.5f);
		Assert.True(PlayerPrefs.HasKey("last_dog_send_tosample1"));
		Assert.False(fb.can_send_dogs);
		Assert.Matches("^wait (1:00:00|0:59:5[0-9]) ", fb.countertext.text);
		Assert.Equal(37, fb.btn_send_dog1.spriteId);
		// A dog request saves its own per-friend date in the encrypted prefs and disables further
		// requests.
		fb.requestdog();
		Engine.Run(0.5f);
		Assert.True(EncryptedPlayerPrefs.HasKey("last_dog_date_requestsample1"));
		Assert.False(fb.can_request_dogs);
		// Two dogs arrive for the player (sent here by the stand-in's player to itself, as friends would).
		for (int i = 0; i < 2; i++)
			FB.AppRequest("dog", new[] { FB.UserId }, null, null, 1, FBParameters.gift_keyword);
		// Fetching the requests marks the player's own row with situation 2, and selecting it
		// shows the received-dog panel; AppExit holds one name per request.
		fb.GetAppRequest();
		Engine.Run(0.5f);
		int own = fb.players_ids.IndexOf(FBParameters.userId);
		Assert.Equal(2, fb.players_info_scripts[own].situation);
		fb.selected_player(FBParameters.userId);
		Assert.True(fb.ui_panel_received_dog.activeSelf);
		Assert.Equal(2, UnityEngine.Object.FindObjectOfType<AppExit>().namesfromdogs.Count);
		// Collecting adds one dog to the 3 from the login (3 to 4), resets the row to 0, keeps a
		// single gift-type notification and deletes the requests on the server.
		fb.getDogsFromRequests();
		Engine.Run(0.5f);
		Assert.Equal(4, SaveLoadData.loadInt("dogs_received", 0));
		Assert.Equal(0, fb.players_info_scripts[own].situation);
		Assert.Single(FBParameters.notification_type.FindAll(t => t == FBParameters.gift_keyword));
		Assert.Contains("deleteAppRequesDone Result:{\"success\":true}", Output.ToString());
		// The collect cooldown holds the next one back.
		fb.getDogsFromRequests();
		Assert.Equal(4, SaveLoadData.loadInt("dogs_received", 0));
	}

	[Fact]
	public void LogoutClearsTheSessionAndReloadsMain()
	{
		DHFacebook fb = MainMenu();
		Login(fb);
		// Logout clears the session, both flags, the user id and the friend list, destroys the
		// panel and reloads "main".
		fb.facebook_logout();
		Engine.Step();
		Assert.False(FB.IsLoggedIn);
		Assert.Equal(0, PlayerPrefs.GetInt("fblogged"));
		Assert.Equal(0, PlayerPrefs.GetInt("fb_publish"));
		Assert.Equal("", FBParameters.userId);
		Assert.Empty(FBParameters.userListIDs);
		Assert.False(fb);
		Assert.Equal("main", Application.loadedLevelName);
		// After the next step the reloaded scene holds exactly one AppExit.
		Engine.Step();
		Assert.Single(UnityEngine.Object.FindObjectsOfType<AppExit>());
	}

	[Fact]
	public void InvitingOneFriendSendsTheRequest()
	{
		DHFacebook fb = MainMenu();
		Login(fb);
		// The invite is stored as an app request whose data is "install", which the request list
		// then returns.
		fb.invitetoafriend(FB.UserId);
		Engine.Run(0.2f);
		string answer = null;
		FB.API("me/apprequests", Facebook.HttpMethod.GET, r => answer = r.Text);
		Engine.Run(0.2f);
		Assert.Contains("\"data\":\"install\"", answer);
	}

	static DHGamecenter GooglePlayPanel()
	{
		// Only the Google Play panel is built into "main"; half a second lets it check whether it
		// is connected.
		Engine.SceneBuilder = s => Engine.CreateSceneObject("DHGamecenter");
		Application.LoadLevel("main");
		Engine.Run(0.5f);
		return UnityEngine.Object.FindObjectOfType<DHGamecenter>();
	}

	[Fact]
	public void GooglePlaySignInPaysOnceThenTheScoreAndAchievementsGoToTheirIds()
	{
		SaveLoadData.saveInt("zombies_killed", 650);
		SaveLoadData.saveInt("region_unlocked_2", 1);
		DHGamecenter panel = GooglePlayPanel();
		// Before any connection the not-connected flag is 1 and the login button is visible.
		Assert.Equal(1, PlayerPrefs.GetInt("goopleplay_NOconnect"));
		Assert.True(panel.login_googleplay_obj.activeSelf);
		// The first connection pays 3 of the spankys currency, clears the flag, hides the button
		// and shows the player's name.
		panel.ConnectGoogle();
		Engine.Run(0.2f);
		Assert.Equal(3, SaveLoadData.loadInt("spankys", 0));
		Assert.Equal(0, PlayerPrefs.GetInt("goopleplay_NOconnect"));
		Assert.False(panel.login_googleplay_obj.activeSelf);
		Assert.Equal("Local Player", panel.name_text.text);
		// A freshly opened panel posts the 650 kills to the total-zombies leaderboard and unlocks
		// achievements 1 and 5 for this save, saving logro_1 but not logro_2.
		panel = GooglePlayPanel();
		panel.goLeaderboard();
		panel.goAchievement();
		Assert.Contains("com.peltara.zhunter.leaderboard.totalzombies = 650", Output.ToString());
		Assert.Contains("achievements unlocked: YOUR_ACHIEVEMENT_ID_1, YOUR_ACHIEVEMENT_ID_5", Output.ToString());
		Assert.Equal(1, PlayerPrefs.GetInt("logro_1"));
		Assert.Equal(0, PlayerPrefs.GetInt("logro_2"));
		// Connecting again pays nothing more.
		panel.ConnectGoogle();
		Engine.Run(0.2f);
		Assert.Equal(3, SaveLoadData.loadInt("spankys", 0));
	}

	[Fact]
	public void InterstitialsSkipPayersAndEarlyPlayersAndFollowTheFrequency()
	{
		admobScript ads = Engine.CreateSceneObject("admobScript").GetComponent<admobScript>();
		// At exactly the mission threshold no interstitial is chosen even though the counter is
		// full; the threshold must be passed.
		SaveLoadData.saveInt("last_diary_day_unblocked_1", DeadHunter.mission_map_to_show_admob);
		DeadHunter.counter_show_admob = DeadHunter.frecuencia_show_admob;
		ads.check_if_show_instertitial();
		Assert.False(DeadHunter.show_admob);
		// Past the threshold, a counter one below the frequency is not enough; one more counted
		// mission is.
		SaveLoadData.saveInt("last_diary_day_unblocked_1", DeadHunter.mission_map_to_show_admob + 1);
		DeadHunter.counter_show_admob = DeadHunter.frecuencia_show_admob - 1;
		ads.check_if_show_instertitial();
		Assert.False(DeadHunter.show_admob);
		ads.AddInterstitialCounter();
		ads.check_if_show_instertitial();
		Assert.True(DeadHunter.show_admob);
		// Showing the ad resets the counter to 0.
		ads.request_instertitial();
		ads.show_instertitial();
		Assert.Equal(0, DeadHunter.counter_show_admob);
		Assert.Contains("showCachedInterstitial", Output.ToString());
		DeadHunter.counter_show_admob = DeadHunter.frecuencia_show_admob;
		// A paying player gets no interstitial even with a full counter and enough progress.
		SaveLoadData.saveInt("usuarioPago", 1);
		ads.check_if_show_instertitial();
		Assert.False(DeadHunter.show_admob);
	}

	[Fact]
	public void ThePushLabelShowsOnlyWithAPushAndTheRewardCountsDown()
	{
		// The double-reward period ends 3726 s from now, which is 1:02:06; after about a second of
		// running the countdown must read between 1:02:02 and 1:02:05.
		PlayerPrefs.SetInt("galmeriadouble_datefin", (int)ConvertTime.convert_seconds(DateTime.Now) + 3726);
		push_sample quiet = Engine.CreateSceneObject("push_sample").GetComponent<push_sample>();
		galmeria_doblerewardcountdown countdown = Engine.CreateSceneObject("galmeria_doblerewardcountdown").GetComponent<galmeria_doblerewardcountdown>();
		Engine.Step();
		// Without an active push the label object stays hidden.
		Assert.False(quiet.obj.activeSelf);
		DeadHunter.PUSH_active = true;
		DeadHunter.PUSH_GIFT = "10gold";
		// With a push and a gift set, the label shows within a second and its message text ends
		// with the gift.
		push_sample shown = Engine.CreateSceneObject("push_sample").GetComponent<push_sample>();
		Engine.Run(1.1f);
		Assert.True(shown.obj.activeSelf);
		shown.RecuperaMensaje();
		Assert.StartsWith("PUSH RECEIVED!!! TODO A MITAD DE PRECIO?:10gold", shown.mytext.text);
		Assert.Matches("^1:02:0[2-5]$", countdown.countertext.text);
	}

	[Fact]
	public void TheBackupIsWrittenReadBackAndNotOverwrittenByALowerRank()
	{
		// The in-memory backup and its rank are cleared so that the first save is not compared
		// with a rank left by another test.
		Backup.DatosBackup.Clear();
		Backup.rango_data = 0;
		SaveLoadData.saveInt("money", 500);
		SaveLoadData.saveInt("gold", 20);
		SaveLoadData.saveFloat("rank", 3f);
		Backup.Backup_save_to_file();
		SaveLoadData.resetall();
		// After a full reset the file is read back, and each entry is stored as "value/type".
		Backup.Backup_load_from_file();
		Assert.Equal("500/int", Backup.DatosBackup["money"]);
		// A game started again (rank 0) does not overwrite the better backup.
		SaveLoadData.saveInt("gold", 0);
		// Saved again with rank 0 and no gold, the file keeps the rank-3 data, and recovering
		// restores gold 20, money 500 and rank 3.
		Backup.Backup_save_to_file();
		Backup.Backup_load_from_file();
		Backup.Recovering_data();
		Assert.Equal(20, SaveLoadData.loadInt("gold", 0));
		Assert.Equal(500, SaveLoadData.loadInt("money", 0));
		Assert.Equal(3f, SaveLoadData.loadFloat("rank", 0));
	}

	[Fact]
	public void LifetimeStatisticsAreKeptAcrossARestart()
	{
		Metricas.estadisticas_resetall();
		// Incremental saves add to the stored total (12 + 5 = 17), and the total is read back from
		// the file after the in-memory data is cleared.
		Metricas.estadisticas_saveIntIncremental("zombies_killed", 12);
		Metricas.estadisticas_saveIntIncremental("zombies_killed", 5);
		Metricas.estadisticas_saveInt("secret_box_opened", 2);
		Metricas.Datos.Clear();
		Metricas.estadisticas_load_from_file();
		Assert.Equal(17, Metricas.estadisticas_loadInt("zombies_killed", 0));
		Assert.Equal(2, Metricas.estadisticas_loadInt("secret_box_opened", 0));
		// resetall also clears the file, so a reload finds nothing.
		Metricas.estadisticas_resetall();
		Metricas.estadisticas_load_from_file();
		Assert.Equal(0, Metricas.estadisticas_loadInt("secret_box_opened", 0));
	}

	[Fact]
	public void ThePlayLogIsWrittenOnlyWhenKeptLocally()
	{
		Metricas.checkpath();
		string log = Metricas.filepath + Metricas.myfilename;
		File.Delete(log);
		DeadHunter.REGISTRY_METRICAS_LOCALLY = false;
		// The finally block turns local logging back on even if the call throws, so later tests
		// still write their logs.
		try
		{
			Metricas.add_refill_energy_to_file();
		}
		finally
		{
			DeadHunter.REGISTRY_METRICAS_LOCALLY = true;
		}
		Assert.False(File.Exists(log));
		Metricas.played_region = 2;
		Metricas.add_datos_to_file();
		Metricas.add_compra_arma_to_file("COLT", 500);
		Metricas.add_mejora_to_file("COLT", "power", 2, 300);
		Metricas.add_refill_energy_to_file();
		Metricas.resetall();
		// The log holds a header, one data row of 30 fields starting with region 2, then the
		// purchase, upgrade and refill lines in the order they were written.
		string[] lines = File.ReadAllLines(log);
		Assert.Equal(5, lines.Length);
		Assert.StartsWith("region;type_mission;", lines[0]);
		Assert.Equal(30, lines[1].Split(';').Length);
		Assert.StartsWith("2;", lines[1]);
		Assert.Equal("arma_comprada;COLT;coste;500", lines[2]);
		Assert.Equal("arma;COLT;mejora;power;nivel;2;coste;300", lines[3]);
		Assert.Equal("FULL REFILL ENERGY", lines[4]);
	}
}
