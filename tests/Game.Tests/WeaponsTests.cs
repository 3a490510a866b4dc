/*
 * Exercises the weapon table, the weapon shop, timed upgrades, rank rewards, secret boxes and the
 * coin counters through the game's own static state and scene prefabs. The constructor resets
 * shared statics, and helpers build a shop or upgrade screen and tap it with SendMessage. Values
 * persist in SaveLoadData across Engine.Reset, which lets one test simulate a restart. Expected
 * prices, counts and timings come straight from the loaded weapon data, so the assertions double
 * as worked examples of how purchases and upgrades change saved money and gold.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class WeaponsTests : GameTest
{
	/// <summary>
	/// xUnit makes a new instance for each test, so this constructor runs before every test and
	/// puts the static selection, shop deep link and mission type back to known values; without it
	/// one test's choices would leak into the next.
	/// </summary>
	public WeaponsTests()
	{
		WeaponsManager.id_arma_selected = -1;
		DeadHunter.MODE_LEVEL_TEST = false;
		DeadHunter.shop_show_id_weapon = 0;
		WeaponsManager.id_arma_primaria = 0;
		WeaponsManager.id_arma_secundaria = 1;
		LoadMission.mission_type = 1;
	}

	/// <summary>
	/// The CheckUpgradeWeapons object is created before the screen, and one engine step runs before
	/// returning, so assertions see the screen after its first frame.
	/// </summary>
	static MejoraArmaMenuControl ImproveScreen()
	{
		Engine.CreateSceneObject("CheckUpgradeWeapons");
		MejoraArmaMenuControl screen = Engine.CreateSceneObject("Prefabs/MejoraArmaMenuControl").GetComponent<MejoraArmaMenuControl>();
		Engine.Step();
		return screen;
	}

	/// <summary>
	/// Seconds from ConvertTime, the same scale as the saved future_*_timestamp values, so a test
	/// can compare or forge them.
	/// </summary>
	static long Now => ConvertTime.convert_seconds(DateTime.Now);

	[Fact]
	public void TheWeaponTableLoadsEveryWeaponTheCodeNames()
	{
		// Asserts 28 weapons split 18 primary, 6 secondary and 4 consumable, with each table index
		// equal to its own id.
		WeaponsManager.Load_armas();
		Assert.True(WeaponsManager.weapons_loaded);
		Assert.Equal(28, WeaponsManager.numWeapons);
		Assert.Equal((18, 6, 4), (WeaponsManager.armas_primarias_total, WeaponsManager.armas_secundarias_total, WeaponsManager.armas_consumibles_total));
		for (int i = 0; i < WeaponsManager.numWeapons; i++)
			Assert.Equal(i, WeaponsManager.id_arma[i]);
		foreach (int id in new[] { 1, 5, 22 })
			Assert.Equal(0, WeaponsManager.is_primary[id]);
		foreach (int id in new[] { 12, 13, 14, 16 })
			Assert.Equal(2, WeaponsManager.is_primary[id]);
		Assert.Equal(new[] { "spankys", "bullets_hollow", "missiles", "radarcells" },
			new[] { 12, 13, 14, 16 }.Select(id => WeaponsManager.arma_prefab_name[id]));
		// BuildWeaponData gives per-step upgrade tables; weapon 2's first power step is worth 300
		// and its fourth capacity step takes 3600.
		ZHunterWeapon w = WeaponsManager.BuildWeaponData(2);
		Assert.Equal("COLTM4", w.WeaponName);
		Assert.Equal(300, w.PowerUpgrades[0].UpgradeValue);
		Assert.Equal(3600, w.CapacityUpgrades[3].UpgradeTime);
		Assert.Equal(0, w.ZoomUpgrades[4].UpgradeGold);

		// Stats grow from base to max with the saved level; a region weapon waits for its region.
		SaveLoadData.saveInt("status_weapon_2_power", 2);
		// Weapon 2 at saved power level 2 shows 30 in the shop.
		WeaponsManager.update_parameters_shop(2);
		Assert.Equal(30f, WeaponsManager.shop_actual_power);
		// Weapon 11 stays unavailable until region_unlocked_3 is saved, and GetWeaponRegion
		// confirms region 3 is its region.
		Assert.False(WeaponsManager.CheckRegionAvailability(11));
		SaveLoadData.saveInt("region_unlocked_3", 1);
		Assert.True(WeaponsManager.CheckRegionAvailability(11));
		Assert.Equal(3, WeaponsManager.GetWeaponRegion(11));

		// Reloading through OnAGermanDevice must still read weapon 2's fire interval as 0.1.
		OnAGermanDevice(WeaponsManager.Load_armas);
		Assert.Equal(0.1f, WeaponsManager.time_next_fire[2]);
	}

	static GameObject Shop(int deepLink = 0)
	{
		// Set before the shop is created so it opens on that weapon; 0 opens it with no deep link.
		DeadHunter.shop_show_id_weapon = deepLink;
		GameObject shop = Engine.CreateSceneObject("Prefabs/WeaponShopControl");
		Engine.Step();
		return shop;
	}

	static void Tap(GameObject go, string method)
	{
		// Advancing half a second after the message lets timed effects of the tap finish before
		// the test checks them.
		go.SendMessage(method);
		Engine.Run(0.5f);
	}

	[Fact]
	public void TheShopShowsACategoryAndBuysAWeaponWithCoins()
	{
		SaveLoadData.saveInt("money", 5000);
		GameObject shop = Shop();
		Tap(shop, "select_primary");
		Tap(shop, "show_next_weapon");
		Assert.Contains("[text] WeaponShopControl/weapon_name: COLTM4", Output.ToString());
		Assert.Contains("[text] WeaponShopControl/weapon_money: 1500", Output.ToString());
		// The first purchase call only opens a confirmation window; purchase_weapon_2 performs the
		// buy.
		Tap(shop, "purchase_weapon");
		Assert.True(DeadHunter.is_ui_window_opened);
		Tap(shop, "purchase_weapon_2");
		// 5000 coins minus COLTM4's 1500 leaves 3500, and the new weapon becomes both the primary
		// and the selected one.
		Assert.Equal(3500, SaveLoadData.loadInt("money", 0));
		Assert.Equal(1, SaveLoadData.loadInt("weapon_2_unlocked", 0));
		Assert.Equal((2, 2), (SaveLoadData.loadInt("id_arma_primaria", 0), SaveLoadData.loadInt("id_arma_selected", 0)));
		Assert.Equal("3500", GameObject.Find("UIUpperMenu(Clone)/money").GetComponent<tk2dTextMesh>().text);
		Assert.False(DeadHunter.is_ui_window_opened);

		// An owned weapon is not charged again.
		Tap(shop, "purchase_weapon_2");
		Assert.Equal(3500, SaveLoadData.loadInt("money", 0));
	}

	[Fact]
	public void GoldAndDollarWeaponsArePaidInGoldAndAShortfallOpensTheGoldStore()
	{
		SaveLoadData.saveInt("gold", 100);
		GameObject shop = Shop(6);
		Tap(shop, "purchase_weapon_2");
		// 100 gold minus 90 for weapon 6 leaves 10.
		Assert.Equal(10, SaveLoadData.loadInt("gold", 0));
		Assert.Equal(1, SaveLoadData.loadInt("weapon_6_unlocked", 0));

		// Weapon 23 is priced in "$": checked against gold and charged in gold.
		Engine.Reset();
		shop = Shop(23);
		Tap(shop, "purchase_weapon_2");
		// 10 gold minus 5 for weapon 23 leaves 5.
		Assert.Equal(5, SaveLoadData.loadInt("gold", 0));
		Assert.Equal(1, SaveLoadData.loadInt("weapon_23_unlocked", 0));

		Engine.Reset();
		shop = Shop(18);
		Tap(shop, "purchase_weapon_2");
		// With 5 gold left weapon 18 is not unlocked and the shortfall message is shown.
		Assert.Equal(0, SaveLoadData.loadInt("weapon_18_unlocked", 0));
		Assert.Contains("ui_sms_text: NOT ENOUGH GOLD", Output.ToString());
	}

	[Fact]
	public void ConsumablesAreBoughtByPacks()
	{
		SaveLoadData.saveInt("money", 1000);
		SaveLoadData.saveInt("gold", 100);
		SaveLoadData.saveInt("spankys", 2);
		GameObject shop = Shop(12);
		Tap(shop, "purchase_weapon_2");
		Tap(shop, "purchase_weapon_2");
		// Two pack purchases take spankys from 2 to 22 (10 each) and money from 1000 to 400 (300
		// each).
		Assert.Equal(22, SaveLoadData.loadInt("spankys", 0));
		Assert.Equal(400, SaveLoadData.loadInt("money", 0));
		Assert.Contains("[text] WeaponShopControl/consumibles_actual_value: 22", Output.ToString());

		// Missiles come by 20, and the launcher (weapon 5) brings a pack of them.
		Tap(shop, "show_next_weapon");
		// Two steps forward from weapon 12 reach the missiles.
		Tap(shop, "show_next_weapon");
		Tap(shop, "purchase_weapon_2");
		Assert.Equal(20, SaveLoadData.loadInt("missiles", 0));
		Engine.Reset();
		shop = Shop(5);
		Tap(shop, "purchase_weapon_2");
		// After Engine.Reset the saved 20 missiles remain, and buying the launcher adds 10 to
		// reach 30 and makes weapon 5 the secondary.
		Assert.Equal(30, SaveLoadData.loadInt("missiles", 0));
		Assert.Equal(20, SaveLoadData.loadInt("gold", 0));
		Assert.Equal(5, SaveLoadData.loadInt("id_arma_secundaria", 0));
	}

	[Fact]
	public void ATimedUpgradeCostsCoinsShowsItsWaitAndIsFinishedNowWithGold()
	{
		SaveLoadData.saveInt("money", 1000);
		SaveLoadData.saveInt("gold", 20);
		SaveLoadData.saveInt("id_arma_selected", 0);
		SaveLoadData.saveInt("weapon_0_unlocked", 1);
		MejoraArmaMenuControl screen = ImproveScreen();
		Assert.Equal("10", screen.ui_power_value.text);
		Tap(screen.gameObject, "upgrade_power");
		// The power upgrade costs 200 coins and is queued about 60 seconds ahead; the range allows
		// for the clock ticking.
		Assert.Equal(800, SaveLoadData.loadInt("money", 0));
		Assert.InRange(SaveLoadData.loadInt("future_weapon_0_power_timestamp", 0) - Now, 58, 60);
		Assert.Equal(1, SaveLoadData.loadInt("future_weapon_0_power_futurestatus", 0));
		Assert.True(screen.ui_wait_power.activeSelf);
		Assert.False(screen.ui_power.activeSelf);
		// While the upgrade waits, finishing it now is priced at 3 gold.
		Assert.Equal("3", screen.txtcountergold_power.text);
		Engine.Run(1f);
		// the wall clock may cross a second meanwhile
		Assert.Contains(screen.txttime_power.text, new[] { "00:01:00", "00:00:59" });

		Tap(screen.gameObject, "upgrade_power_now");
		// Paying 3 of the 20 gold applies level 1 at once, raising the shown power from 10 to 15.
		Assert.Equal(17, SaveLoadData.loadInt("gold", 0));
		Assert.Equal(1, SaveLoadData.loadInt("status_weapon_0_power", 0));
		Assert.True(screen.ui_power.activeSelf);
		Assert.Equal("15", screen.ui_power_value.text);

		// Too few coins: nothing is queued and the store opens on the coins.
		SaveLoadData.saveInt("money", 100);
		// With 100 coins the zoom upgrade is refused before any timestamp is saved.
		Tap(screen.gameObject, "upgrade_zoom");
		Assert.False(SaveLoadData.exist("future_weapon_0_zoom_timestamp"));
		Assert.Contains("ui_sms_text: NOT ENOUGH MONEY", Output.ToString());
	}

	[Fact]
	public void TheUpgradeScreenAnswersSwipesBetweenItsTwoWeapons()
	{
		SaveLoadData.saveInt("id_arma_selected", 0);
		SaveLoadData.saveInt("weapon_0_unlocked", 1);
		MejoraArmaMenuControl screen = ImproveScreen();
		// A left swipe moves to weapon 1 and a right swipe returns to weapon 0.
		screen.SendMessage("OnSwipe", new SwipeGesture { Direction = FingerGestures.SwipeDirection.Left });
		Assert.Equal(1, WeaponsManager.id_arma_selected);
		Assert.Equal("PIGUA8", screen.ui_weapon_name.text);
		screen.SendMessage("OnSwipe", new SwipeGesture { Direction = FingerGestures.SwipeDirection.Right });
		Assert.Equal(0, WeaponsManager.id_arma_selected);
	}

	[Fact]
	public void AnUpgradeWhoseTimeHasPassedBecomesTheStatusAcrossARestart()
	{
		// One upgrade is still 100 seconds away and one expired 5 seconds ago; Engine.Reset then
		// acts as a restart with these values saved.
		SaveLoadData.saveInt("future_weapon_3_zoom_timestamp", (int)Now + 100);
		SaveLoadData.saveInt("future_weapon_3_zoom_futurestatus", 2);
		SaveLoadData.saveInt("future_weapon_0_power_timestamp", (int)Now - 5);
		SaveLoadData.saveInt("future_weapon_0_power_futurestatus", 1, true);
		Engine.Reset();

		MejoraArmaMenuControl screen = ImproveScreen();
		CheckUpgradeWeapons cuw = UnityEngine.Object.FindObjectOfType<CheckUpgradeWeapons>();
		// On load the expired power upgrade becomes status level 1 and its timestamp key is
		// removed.
		Assert.Equal(1, SaveLoadData.loadInt("status_weapon_0_power", 0));
		Assert.Equal("15", screen.ui_power_value.text);
		Assert.False(SaveLoadData.exist("future_weapon_0_power_timestamp"));
		Assert.True(cuw.uibtn.activeSelf);
		// Only the pending zoom upgrade of weapon 3 is listed, and its remaining time is about 100
		// seconds; a pair with nothing queued reports 0.
		Assert.Equal(new[] { 3 }, cuw.weapon_id);
		Assert.Equal(new[] { "zoom" }, cuw.weapon_mejora);
		Assert.Equal(new[] { 2 }, cuw.weapon_future_status);
		Assert.InRange(cuw.timeRemain(3, "zoom"), 98, 100);
		Assert.Equal(0, cuw.timeRemain(3, "power"));
		// Closing the pending-upgrades panel hides its button and clears the window flag.
		cuw.SendMessage("cerrar");
		Assert.False(cuw.uibtn.activeSelf);
		Assert.False(DeadHunter.is_ui_window_opened);
	}

	[Fact]
	public void ARankGainPastAWholeRankOpensTheLevelUpWithItsReward()
	{
		SaveLoadData.saveFloat("rank", 2.8f);
		SaveLoadData.saveInt("gold", 10);
		EncryptedPlayerPrefs.SetInt("actual_hearts", 1);
		Engine.CreateSceneObject("Prefabs/UIUpperMenu");
		Engine.Step();
		rankcontrol rank = UnityEngine.Object.FindObjectOfType<rankcontrol>();
		Assert.Equal("2", rank.rank_text.text);

		// 2.8 plus 0.5 gives 3.3: the rank shows 3, the bar shows the 0.3 fraction, gold rises
		// from 10 to 12 and hearts refill to their maximum.
		rank.suma(0.5f, 0f, true);
		Engine.Run(4f);
		Assert.Equal(3.3f, SaveLoadData.loadFloat("rank", 0), 3);
		Assert.Equal("3", rank.rank_text.text);
		Assert.Equal(0.3f, rank.progressbar.Value, 3);
		Assert.Equal(12, SaveLoadData.loadInt("gold", 0));
		HeartsControl hearts = UnityEngine.Object.FindObjectOfType<HeartsControl>();
		Assert.Equal(hearts.maxHearts, hearts.actual_hearts);
		Assert.True(DeadHunter.is_ui_window_opened);
		tk2dAssignTargetToButton panel = UnityEngine.Object.FindObjectOfType<tk2dAssignTargetToButton>();
		// Clicking the level-up button hides the panel and clears the window flag.
		panel.itembutton.Click();
		Assert.False(panel.gameObject.activeSelf);
		Assert.False(DeadHunter.is_ui_window_opened);

		// A gain inside the same rank gives no reward.
		rank.suma(0.2f, 0f, true);
		Engine.Run(4f);
		Assert.Equal(12, SaveLoadData.loadInt("gold", 0));
	}

	[Fact]
	public void ASecretBoxInAMissionOpensItsPrizeAndResumesThePlay()
	{
		SaveLoadData.saveInt("money", 100);
		Application.LoadLevel("missions");
		Engine.Run(1f);
		Application.LoadLevel("room");
		Engine.Run(1f);
		boxhelp box = GameObject.Find("secretbox").GetComponent<boxhelp>();
		// Calling desactivarCaja twice must still open a single prize window.
		box.desactivarCaja(Vector3.forward, box.transform.position, false);
		box.desactivarCaja(Vector3.forward, box.transform.position, false);
		Engine.Run(0.6f);
		boxhelp_ui window = UnityEngine.Object.FindObjectOfType<boxhelp_ui>();
		Assert.Single(UnityEngine.Object.FindObjectsOfType<boxhelp_ui>());
		Assert.Equal(99, DeadHunter.status_game);
		Assert.Equal(0, window.tipo_premio);  // the first missions always give coins
		int opened = Metricas.estadisticas_loadInt("secret_box_opened", 0);
		Tap(window.gameObject, "open_box");
		Engine.Run(1f);
		// The prize is added to the starting 100 coins, with Mathf.Max keeping the expected total
		// from going below zero.
		Assert.Equal(Mathf.Max(0, 100 + window.premio_valor), SaveLoadData.loadInt("money", 0));
		Assert.Equal(window.premio_valor + "", window.valor_text.text);
		// Opening the box also adds one to the secret_box_opened statistic.
		Assert.Equal(opened + 1, Metricas.estadisticas_loadInt("secret_box_opened", 0));
		Tap(window.gameObject, "close_box");
		// Unity's overloaded bool conversion reports a destroyed object as false, so this checks
		// the window was destroyed.
		Assert.False(window);
		Assert.False(DeadHunter.is_ui_window_opened);
	}

	[Fact]
	public void EverySecretBoxPrizeCanBeDrawn()
	{
		// The static prize tables are swapped for small known ones and the random seed is fixed;
		// the finally block puts the tables back so later tests see the real ones.
		int[] types = DeadHunter.secretbox_master_types_series, money = DeadHunter.secretbox_money_values;
		DeadHunter.secretbox_master_types_series = new[] { 1, 0 };
		DeadHunter.secretbox_money_values = new[] { 10, 20 };
		LoadMission.mission_id = 3;
		UnityEngine.Random.seed = 7;
		try
		{
			boxhelp[] boxes = Enumerable.Range(0, 40).Select(i => Engine.CreateSceneObject("Prefabs/boxhelp").GetComponent<boxhelp>()).ToArray();
			Engine.Step();
			// Each box opens its window and the newest window's prize type and value are recorded;
			// over 40 boxes both coin values must appear.
			var prizes = boxes.Select(b => { b.SendMessage("abrir_ui"); boxhelp_ui w = UnityEngine.Object.FindObjectsOfType<boxhelp_ui>().Last(); return (w.tipo_premio, w.premio_valor); }).ToList();
			Assert.Contains((0, 10), prizes);
			Assert.Contains((0, 20), prizes);
		}
		finally
		{
			DeadHunter.secretbox_master_types_series = types;
			DeadHunter.secretbox_money_values = money;
		}
	}

	[Fact]
	public void TheConsumableCountersShowTheSavedCounts()
	{
		SaveLoadData.saveInt("spankys", 7);
		SaveLoadData.saveInt("missiles", 9);
		ui_consumibles spankys = Engine.CreateSceneObject("ui_consumibles").GetComponent<ui_consumibles>();
		ui_consumibles missiles = Engine.CreateSceneObject("ui_consumibles").GetComponent<ui_consumibles>();
		spankys.spankys = true;
		missiles.missiles = true;
		// With activawarningifzero set, this counter shows its warning object when the count is
		// zero.
		missiles.activawarningifzero = true;
		Engine.Step();
		Assert.Equal("7", spankys.ui_value.text);
		// Missiles count only once the launcher (weapon 5) is owned; one or none shows the warning.
		Assert.Equal("0", missiles.ui_value.text);
		Assert.True(missiles.warningzero.activeSelf);
		SaveLoadData.saveInt("weapon_5_unlocked", 1);
		// After unlocking weapon 5, update_values rereads the saves and shows the 9 missiles.
		missiles.update_values();
		Assert.Equal("9", missiles.ui_value.text);
		Assert.False(missiles.warningzero.activeSelf);
	}

	[Fact]
	public void TheCountersChargeThePriceAndFinishCountingSmallSums()
	{
		SaveLoadData.saveInt("money", 1000);
		SaveLoadData.saveInt("gold", 50);
		Engine.CreateSceneObject("Prefabs/UIUpperMenu");
		Engine.Step();
		moneycontrol money = UnityEngine.Object.FindObjectOfType<moneycontrol>();
		goldcontrol gold = UnityEngine.Object.FindObjectOfType<goldcontrol>();
		// A write made after the counter started (a prize) is kept when a price is charged.
		SaveLoadData.saveInt("money", 1200);
		money.restacoins(300);
		gold.restacoins(20);
		Engine.Run(1f);
		Assert.Equal(900, SaveLoadData.loadInt("money", 0));
		Assert.Equal(30, SaveLoadData.loadInt("gold", 0));
		Assert.Equal("900", money.GetComponent<tk2dTextMesh>().text);

		// Adding 7 finishes within one second, so both the save and the label read 907.
		money.sumacoins(7, true);
		Engine.Run(1f);
		Assert.Equal(907, SaveLoadData.loadInt("money", 0));
		Assert.Equal("907", money.GetComponent<tk2dTextMesh>().text);
	}
}
