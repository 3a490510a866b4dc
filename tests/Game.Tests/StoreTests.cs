/*
 * Tests of the in-app store and the offers around it: the store tabs, the pack list rules, paid
 * and cancelled purchases, the rewards of each pack, the starter and promo countdowns, the
 * one-time weapon offers, the offers update and the remote config. Remote files are written under
 * a per-process temp folder by Serve and served by LoopbackServer. Clean removes that folder
 * together with the saved config and the downloaded bundles, both when a test starts and when it
 * ends. The install date is set 100 s in the past so that the time-limited packs are inside their
 * window.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The in-app store, packs, starter and promo offers, one-time weapon offers, the offers update and the remote config.
public class StoreTests : GameTest, IDisposable
{
	/// <summary>
	/// One folder per process, so parallel test runs do not serve each other's files.
	/// </summary>
	static readonly string Served = Path.Combine(Path.GetTempPath(), "store-tests-server-" + Environment.ProcessId);

	public StoreTests()
	{
		// The IAP lists, the starter last-chance flag and the played-seconds counter are static,
		// so they are reset to force a fresh load in each test.
		IAPManager.IAPlist_PRE_loaded = IAPManager.IAPlist_loaded = false;
		DeadHunter.starterlastopportunidad = false;
		DeadHunter.contadorsegundosjugados = 0;
		// Objects of earlier tests were reset without OnDisable: their billing and pack handlers are dropped here.
		foreach (FieldInfo f in typeof(GoogleIABManager).GetFields(BindingFlags.NonPublic | BindingFlags.Static).Concat(typeof(IAPManager).GetFields(BindingFlags.NonPublic | BindingFlags.Static)))
			if (typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(null, null);
		Clean();
		// Installed 100 s ago: the packs that end three days after install are still running.
		EncryptedPlayerPrefs.SetInt("install_date", Now - 100);
	}

	/// <summary>
	/// An int count of seconds, because the install date is saved as an int.
	/// </summary>
	static int Now => (int)ConvertTime.convert_seconds(DateTime.Now);

	void IDisposable.Dispose()
	{
		// Files are removed before the base disposal.
		Clean();
		Dispose();
	}

	// No served file, saved config or downloaded bundle is left for the next test.
	static void Clean()
	{
		if (Directory.Exists(Served)) Directory.Delete(Served, true);
		foreach (string f in new[] { "ServerDataSaveServer.txt", "bundles" }.Select(n => Path.Combine(Application.persistentDataPath, n)))
			if (File.Exists(f)) File.Delete(f); else if (Directory.Exists(f)) Directory.Delete(f, true);
	}

	static void Serve(string path, string text)
	{
		string f = Path.Combine(Served, path);
		Directory.CreateDirectory(Path.GetDirectoryName(f));
		// Plain files are written as text; a .unity3d path becomes a zip holding a single
		// OneTimeOffers.txt entry with the text.
		if (!f.EndsWith(".unity3d")) { File.WriteAllText(f, text); return; }
		using var zip = ZipFile.Open(f, ZipArchiveMode.Create);
		using var w = new StreamWriter(zip.CreateEntry("OneTimeOffers.txt").Open());
		w.Write(text);
	}

	static DHStorekit OpenStore(int tab)
	{
		GameObject go = (GameObject)Object.Instantiate(Resources.Load("Prefabs/uiIAPurchases"));
		// Tab numbers follow the store's tabs (1 coins, 2 gold, 3 packs, 4 special); 0.3 s lets
		// the list and prices load.
		go.GetComponent<DHStorekit>().pre_load_store(tab, null);
		Engine.Run(0.3f);
		return go.GetComponent<DHStorekit>();
	}

	/// <summary>
	/// Empty slots are skipped and each product id is cut to its last dotted part, for example
	/// "coinspack01".
	/// </summary>
	static string[] Listed(DHStorekit s) => s.itemskit.Where(i => i != null).Select(i => i.productidentifier.Split('.').Last()).ToArray();

	/// <summary>
	/// Matches by suffix, so "goldpack01" finds the first product ending in that name.
	/// </summary>
	static DHStoreKit_Item Item(DHStorekit s, string id) => s.itemskit.First(i => i != null && i.productidentifier.EndsWith(id));

	[Fact]
	public void TheStoreListsEachTabFromTheCatalogueWithPrices()
	{
		DHStorekit store = OpenStore(1);
		Assert.True(store);  // the first open loads the list and stays open
		Assert.Equal(new[] { "coinspack01", "coinspack02", "coinspack03", "coinspack04", "coinspack05" }, Listed(store));
		// The displayed price comes from the product catalogue.
		Assert.Equal("0.99", Item(store, "coinspack04").storekit_price);
		Assert.Contains("item_template(Clone)/pack_text: COINS PACK 4", Output.ToString());
		store.SendMessage("show_gold");
		Engine.Run(0.2f);
		Assert.Equal(5, Listed(store).Count(id => id.StartsWith("goldpack")));
		store.SendMessage("show_packs");
		Engine.Run(0.2f);
		Assert.Equal(new[] { "doublepack01", "extremepack01", "survivalpack", "powerpack" }, Listed(store));

		// The starter pack shows once the player is past mission 6; the weapon pack in its region.
		Engine.Reset();
		// The starter pack shows once mission 7 is unblocked, and the weapon pack once region 1 is
		// unlocked.
		SaveLoadData.saveInt("last_mission_number_unblocked", 7);
		SaveLoadData.saveInt("region_unlocked_1", 1);
		string[] special = Listed(OpenStore(4));
		Assert.Equal("starterpack01", special[0]);
		Assert.Contains("weaponpack01", special);
		Assert.True(DeadHunter.is_ui_window_opened);
	}

	[Fact]
	public void ThePackListShowsAPackOnlyInItsTimeRegionAndWeaponWindow()
	{
		IAPManager.Load_IAPs();
		// The catalogue has 17 packs, and the visibility checks use their indexes.
		Assert.Equal(17, IAPManager.NumPacks);
		Assert.False(IAPManager.CanBeShowed(5));  // type 0, the editor pack, is bought from its own offer
		Assert.True(IAPManager.CanBeShowed(2));
		Assert.False(IAPManager.CanBeShowed(16));  // its region is locked
		SaveLoadData.saveInt("region_unlocked_1", 1);
		// With region 1 unlocked, the MP5 pack is the only weapon pack; owning weapon 18 then
		// hides it.
		Assert.Equal("MP5 PACK", IAPManager.ObtainWeaponsPack().Single().Name);
		SaveLoadData.saveInt("weapon_18_unlocked", 1);
		Assert.False(IAPManager.CanBeShowed(16));
		// 259300 s is 100 s past three days (259200 s), so pack 2 has ended.
		EncryptedPlayerPrefs.SetInt("install_date", Now - 259300);
		Assert.False(IAPManager.CanBeShowed(2));  // past its end
	}

	[Fact]
	public void AnUnpaidPurchaseIsCancelledAndGrantsNothing()
	{
		// Without AllowNextPurchaseForTest the purchase is cancelled: no gold, no paying-player
		// flag and no purchase count.
		DHStorekit store = OpenStore(2);
		Item(store, "goldpack01").press_button();
		Engine.Run(0.2f);
		Assert.Contains("ui_purchasing_mensaje: THE PURCHASE WAS CANCELLED", Output.ToString());
		Assert.Equal((0, 0, 0), (SaveLoadData.loadInt("gold", 0), SaveLoadData.loadInt("usuarioPago", 0), PlayerPrefs.GetInt("comprasIAP", 0)));
	}

	[Fact]
	public void APaidPurchaseGrantsItsRewardOnceAndClosesTheStore()
	{
		DHStorekit store = OpenStore(2);
		// This pack pays 520 gold, logs a business event with the product id and sets the paying
		// flag, the purchase count and one extra heart.
		GoogleIAB.AllowNextPurchaseForTest();
		Item(store, "goldpack03").press_button();
		Engine.Run(0.3f);
		Assert.Equal(520, SaveLoadData.loadInt("gold", 0));
		Assert.Contains("[GA] business Pack com.peltara.zhunter.goldpack03", Output.ToString());
		Assert.Equal((1, 1, 1), (SaveLoadData.loadInt("usuarioPago", 0), PlayerPrefs.GetInt("comprasIAP"), PlayerPrefs.GetInt("extraHearts")));
		Assert.False(PlayerPrefs.HasKey("consumopendiente"));  // consumed, so it can be bought again
		store.SendMessage("close_ui_purchasing_info");  // closing the message closes the store
		Engine.Step();
		Assert.False(store);
		Assert.False(DeadHunter.is_ui_window_opened);
		// A second try without a new allowance is cancelled, so the gold stays 520.
		store = OpenStore(2);
		Item(store, "goldpack03").press_button();
		Engine.Run(0.3f);
		Assert.Equal(520, SaveLoadData.loadInt("gold", 0));
	}

	[Fact]
	public void EachPackGrantsWhatItsProductSays()
	{
		// Packs change these statics, so they are saved here and put back in the finally block.
		int hearts = DeadHunter.heart_every_minutes, coins = DeadHunter.multiplier_coins, box = DeadHunter.multiplier_secretbox;
		WeaponsManager.Load_armas();
		DHStorekit store = OpenStore(3);
		Engine.CreateSceneObject("HeartsControl");
		try
		{
			// The starter pack gives weapons 6 and 27, 10 spankys and 10 radar cells, and closes
			// its last-chance offer.
			store.CompraRealizada("com.peltara.zhunter.starterpack01");
			Assert.Equal((1, 1, 10, 10, 1), (SaveLoadData.loadInt("weapon_6_unlocked", 0), SaveLoadData.loadInt("weapon_27_unlocked", 0),
				SaveLoadData.loadInt("spankys", 0), SaveLoadData.loadInt("radarcells", 0), PlayerPrefs.GetInt("starterlastoffer")));
			// The double pack sets a heart every 5 minutes, doubles the coins and secret boxes,
			// and fills the hearts to 10.
			store.CompraRealizada("com.peltara.zhunter.doublepack01");
			Assert.Equal((5, 2, 2, 10), (DeadHunter.heart_every_minutes, DeadHunter.multiplier_coins, SaveLoadData.loadInt("multiplier_secretbox", 0), EncryptedPlayerPrefs.GetInt("actual_hearts")));
			store.CompraRealizada("com.peltara.zhunter.extremepack01");
			store.CompraRealizada("com.peltara.zhunter.extremepack01");  // the items come with the first one only
			Assert.Equal(25, SaveLoadData.loadInt("bullets_hollow", 0));
			store.CompraRealizada("com.peltara.zhunter.survivalpack");
			// The survival pack pays 15 gold, 2000 money and 5 dogs.
			Assert.Equal((15, 2000, 5), (SaveLoadData.loadInt("gold", 0), SaveLoadData.loadInt("money", 0), SaveLoadData.loadInt("dogs_received", 0)));
			store.CompraRealizada("com.peltara.zhunter.weaponpack01");
			Assert.Equal((1, 1), (SaveLoadData.loadInt("weapon_18_unlocked", 0), SaveLoadData.loadInt("weapon_26_unlocked", 0)));
			Assert.Contains("ui_purchasing_mensaje: MP5 PACK", Output.ToString());
			store.CompraRealizada("com.peltara.zhunter.editorpack");
			Assert.Equal("Z", PlayerPrefs.GetString("editorplus"));
			// Seven calls give a count of 7; the repeated extreme pack is counted even though it
			// grants no items the second time.
			Assert.Equal(7, PlayerPrefs.GetInt("comprasIAP"));
		}
		finally
		{
			(DeadHunter.heart_every_minutes, DeadHunter.multiplier_coins, DeadHunter.multiplier_secretbox) = (hearts, coins, box);
		}
	}

	[Fact]
	public void TheStarterBannerCountsDownOpensItsPackAndEndsInTheLastChance()
	{
		SaveLoadData.saveInt("last_mission_number_unblocked", 7);
		SaveLoadData.saveInt("region_unlocked_1", 1);
		// Played time 3000 s below the limit makes the banner read 0:50:00 (3000 s is 50 minutes).
		PlayerPrefs.SetInt("timeplayed", DeadHunter.starterpackSecondsAvailable - 3000);
		PacksManager packs = Engine.CreateSceneObject("PacksManager").GetComponent<PacksManager>();
		Engine.Run(0.1f);
		starterpack_counterdown banner = packs.StarterPackUI;
		Assert.True(banner.starter_obj.activeSelf);
		Assert.Equal("0:50:00", banner.countertext.text);

		// A purchase reselects the weapon offer; the starter banner is not the offer's to destroy.
		IAPManager.NotifyPurchase("other");
		Engine.Step();
		Assert.True(banner.starter_obj.activeSelf);
		Assert.NotNull(packs.CurrentOffer.GetComponent<OpenPack>());
		banner.SendMessage("show_starter_pack");
		Engine.Run(0.3f);
		Assert.Equal("starterpack01", Listed(Object.FindObjectOfType<DHStorekit>())[0]);

		// Once played time reaches the limit, the banner hides within a second and the last-chance
		// offer opens.
		PlayerPrefs.SetInt("timeplayed", DeadHunter.starterpackSecondsAvailable);  // the countdown is of time played
		Engine.Run(1.1f);
		Assert.False(banner.starter_obj.activeSelf);
		Assert.True(DeadHunter.starterlastopportunidad);
		starterpack_buttons last = Object.FindObjectsOfType<starterpack_buttons>().Last();
		// Refusing for real saves both the last-offer flag and the last-seconds flag as 1.
		last.cancelarofertadeverdad = true;
		last.SendMessage("rechazar_ultima_oferta");
		Assert.Equal(1, PlayerPrefs.GetInt("starterlastoffer"));
		Assert.Equal(1, PlayerPrefs.GetInt("starterlastseconds"));
	}

	[Fact]
	public void ThePromoCountdownRunsToTheEndOfItsPackAndOpensTheShop()
	{
		IAPManager.Load_IAPs();
		Engine.CreateSceneObject("HeartsControl");
		PROMOPACK_counterdown promo = Engine.CreateSceneObject("PROMOPACK_counterdown").GetComponent<PROMOPACK_counterdown>();
		Engine.Run(2f);
		Assert.True(promo.starter_obj.activeSelf);
		// 3 days minus the 100 s since install leaves 259100 s, that is 71:58:20; 2 s of running
		// takes it to 71:58:16–19.
		Assert.InRange(promo.diference_inseconds_left, 259100 - 4, 259100 - 1);  // the extreme pack ends 3 days after install
		Assert.Matches(@"^71:58:\d\d$", promo.countertext.text);
		promo.SendMessage("show_starter_pack");
		Engine.Run(0.3f);
		Assert.Contains("extremepack01", Listed(Object.FindObjectOfType<DHStorekit>()));
	}

	[Fact]
	public void ThePowerAndEditorPackOffersShowTheirPriceAndGrantWhenPaid()
	{
		WeaponsManager.Load_armas();
		DHStoreKit_PowerPack power = Engine.CreateSceneObject("DHStoreKit_PowerPack").GetComponent<DHStoreKit_PowerPack>();
		DHStoreKit_PowerUps ups = Engine.CreateSceneObject("DHStoreKit_PowerUps").GetComponent<DHStoreKit_PowerUps>();
		Engine.Run(0.3f);
		Assert.Equal(("0.99", "0.99"), (power.precioenpantalla.text, ups.precioenpantalla.text));  // both products are in the catalogue
		Assert.True(ups.precioobj.activeSelf);
		power.SendMessage("purchase_pack");
		Engine.Run(0.2f);
		// Without an allowance the power pack grants nothing; once paid it gives 20 each of
		// spankys, hollow bullets and radar cells and then hides itself.
		Assert.Equal(0, SaveLoadData.loadInt("spankys", 0));
		GoogleIAB.AllowNextPurchaseForTest();
		power.SendMessage("purchase_pack");
		Engine.Run(0.2f);
		Assert.Equal((20, 20, 20), (SaveLoadData.loadInt("spankys", 0), SaveLoadData.loadInt("bullets_hollow", 0), SaveLoadData.loadInt("radarcells", 0)));
		Assert.False(power.gameObject.activeSelf);
		Object.Destroy(ups.gameObject);

		Action<string> builder = Engine.SceneBuilder;
		// An empty builder keeps the ServerMaps scene that the editor pack loads from building any
		// objects; the old builder is restored in the finally block.
		Engine.SceneBuilder = scene => { };
		try
		{
			DHStoreKit_pack4 pack4 = Engine.CreateSceneObject("DHStoreKit_pack4").GetComponent<DHStoreKit_pack4>();
			Engine.Run(0.2f);
			GoogleIAB.AllowNextPurchaseForTest();
			pack4.SendMessage("purchase_pack");
			Engine.Run(0.1f);
			Assert.Equal("Z", PlayerPrefs.GetString("editorplus"));  // the key that the editor screens read
			Assert.Equal("ServerMaps", Application.loadedLevelName);
			// Once the editor pack is owned, a new offer object hides itself after one step.
			pack4 = Engine.CreateSceneObject("DHStoreKit_pack4").GetComponent<DHStoreKit_pack4>();
			Engine.Step();
			Assert.False(pack4.gameObject.activeSelf);
		}
		finally
		{
			Engine.SceneBuilder = builder;
			// neither offer consumes its product: the stand-in's list of owned products is cleared for the next tests
			GoogleIAB.consumeProducts(new[] { "com.peltara.zhunter.powerpack", "com.peltara.zhunter.editorpack" });
		}
	}

	[Fact]
	public void AOneTimeWeaponOfferShowsInTheShopAtItsDiscountAndIsBought()
	{
		// Installed an hour ago with 5000 money, the offer to show is for weapon 3.
		EncryptedPlayerPrefs.SetInt("install_date", Now - 3600);
		SaveLoadData.saveInt("money", 5000);
		LoadMission.last_map_played = 0;  // not after mission 111, which has its own offer
		OffersManager.Load_Offers();
		Assert.Equal(3, OffersManager.GetOfferToShow().WeaponID);
		WeaponShopControl shop = Engine.CreateSceneObject("Prefabs/WeaponShopControl").GetComponent<WeaponShopControl>();
		Engine.Step();
		shop.go_directly(3);
		Assert.True(shop.oneTimesaleOBJ.activeSelf);
		// Thirty percent off 3000 gives 2100; buying it leaves 5000 − 2100 = 2900, unlocks weapon
		// 3 and sets its power status to 1.
		Assert.Equal(("2100", "30%", "3000"), (shop.weapon_money.text, shop.porcentaje_descuento_text.text, shop.weapon_money_before_sale.text));
		shop.SendMessage("purchase_weapon_2");
		Engine.Run(1f);
		Assert.Equal(2900, SaveLoadData.loadInt("money", 0));
		Assert.Equal((1, 1), (SaveLoadData.loadInt("weapon_3_unlocked", 0), SaveLoadData.loadInt("status_weapon_3_power", 0)));
	}

	[Fact]
	public void TheOffersUpdateComesFromTheServerOnceAndIsUsedAfterwards()
	{
		LoopbackServer.Start(Served);
		// The server has offers version 2 and a bundle with one offer for weapon 4.
		Serve("android/en/version.txt", "2");
		Serve("android/en/OneTimeOffers.unity3d", "offerID;7;title;PRISMA;weapon;4;upgrade;0;customcoin;0;customprice;-1;moneyorgold;0;percentage;40;time;1;mission;0;goldmin;0;goldmax;0;moneymin;0;moneymax;0\n");
		// A private static field named sync is set to true before the loader starts.
		typeof(ServerOffersLoader).GetField("sync", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
		OffersManager.OffersLoaded = false;
		ServerOffersLoader loader = Engine.CreateSceneObject("ServerOffersLoader").GetComponent<ServerOffersLoader>();
		Assert.True(OffersManager.OffersLoaded);  // the built-in table, loaded at the start
		Assert.Equal(2, OffersManager.NumOffers);
		Engine.Run(0.5f);  // a fresh install checks at once
		// The new version is saved locally, and a second loader then reads the downloaded bundle,
		// leaving one offer for weapon 4.
		Assert.Equal(2, loader.GetCurrentLocalVersion());
		Engine.CreateSceneObject("ServerOffersLoader");
		Assert.Equal((1, 4), (OffersManager.NumOffers, OffersManager.GetOffer(0).WeaponID));

		SaveLoadData.SaveLong("offers_last_sync", 0);  // a day later the same version is not fetched again
		Engine.CreateSceneObject("ServerOffersLoader");
		Engine.Run(0.5f);
		// The version file is fetched twice (two checks) but the bundle only once, because the
		// version did not change.
		Assert.Equal(2, Output.ToString().Split("GET /android/en/version.txt 200").Length - 1);
		Assert.Equal(1, Output.ToString().Split("GET /android/en/OneTimeOffers.unity3d 200").Length - 1);
		Assert.Equal(1, OffersManager.NumOffers);
	}

	[Fact]
	public void TheRemoteConfigIsAppliedToTheGameAndOnlyANewerOneReplacesIt()
	{
		// These statics are changed by the config, so they are saved and restored in the finally
		// block.
		var saved = (DeadHunter.frecuencia_show_admob, DeadHunter.mission_map_to_show_admob, DeadHunter.ZHunterAssetBundleVersion, DeadHunter.FirstLoadFromAssetBundle, DeadHunter.show_HIGH_EFFECTS);
		try
		{
			LoopbackServer.Start(Served);
			Serve("v2/com.example.zhunter/ServerDataSave.json", "{\"versionfichero\":2,\"mission_show_adv\":4,\"frecuency_show_adv\":5,\"asset_bundle_version\":3,\"load_asset_bundle\":1,\"desactivarFoV\":1}");
			DeadHunter.show_HIGH_EFFECTS = true;
			Scenes.Start(3f);
			Assert.Equal("main", Application.loadedLevelName);
			// The config sets an ad every 5 missions from mission 4, asset bundle version 3 with
			// loading on, and a FoV value of 1 turns the high effects off.
			Assert.Equal((5, 4, 3, true, false), (DeadHunter.frecuencia_show_admob, DeadHunter.mission_map_to_show_admob, DeadHunter.ZHunterAssetBundleVersion, DeadHunter.FirstLoadFromAssetBundle, DeadHunter.show_HIGH_EFFECTS));
			Assert.Equal(3, PlayerPrefs.GetInt("AssetBundleVersion"));

			// The saved copy is kept; an older file on the server does not replace it.
			Serve("v2/com.example.zhunter/ServerDataSave.json", "{\"versionfichero\":1,\"frecuency_show_adv\":9}");
			Engine.Reset();
			DeadHunter.frecuencia_show_admob = 3;
			Scenes.Start(3f);
			// Frequency 3, set by hand, is overwritten with 5 from the saved copy, and the saved
			// file still holds version 2.
			Assert.Equal(5, DeadHunter.frecuencia_show_admob);
			Assert.Contains("\"versionfichero\":2", File.ReadAllText(Path.Combine(Application.persistentDataPath, "ServerDataSaveServer.txt")));
		}
		finally
		{
			(DeadHunter.frecuencia_show_admob, DeadHunter.mission_map_to_show_admob, DeadHunter.ZHunterAssetBundleVersion, DeadHunter.FirstLoadFromAssetBundle, DeadHunter.show_HIGH_EFFECTS) = saved;
		}
	}

	[Fact]
	public void AnOfferTiedToAMissionShowsInTheShopOnceThatMissionIsPlayed()
	{
		EncryptedPlayerPrefs.SetInt("install_date", Now);
		SaveLoadData.saveInt("money", 5000);
		LoadMission.last_map_played = 0;
		// Unloading the bundle leaves the built-in offers table.
		AssetBundleLoaderManager.Unload(ServerOffersLoader.BUNDLE_NAME, false);  // the built-in table
		OffersManager.Load_Offers();  // at the start, before any mission
		WeaponShopControl shop = Engine.CreateSceneObject("Prefabs/WeaponShopControl").GetComponent<WeaponShopControl>();
		Engine.Step();
		shop.go_directly(7);
		// Before any mission is played, the offer for weapon 7 is not shown.
		Assert.False(shop.oneTimesaleOBJ.activeSelf);
		(LoadMission.last_map_played, LoadMission.last_type_mission_played, LoadMission.last_number_mission_played) = (1, 1, 1);
		shop.go_directly(7);
		Assert.True(shop.oneTimesaleOBJ.activeSelf);
		Assert.Equal("50", shop.weapon_money.text);  // offer 1 of the table, for mission 111, in its own coin
	}

	[Fact]
	public void AMissionsEndCountsForTheInterstitialWhichShowsOnceEnoughMissionsArePlayed()
	{
		SaveLoadData.saveInt("last_diary_day_unblocked_1", 4);  // past the progress threshold (3)
		DeadHunter.counter_show_admob = 2;
		DeadHunter.iscompleted = false;  // lost missions, which unlock nothing
		admobScript ads = Engine.CreateSceneObject("admobScript").GetComponent<admobScript>();
		Engine.Step();  // the check that the missions screen makes: 2 missions of 3, no ad
		Engine.CreateSceneObject("Prefabs/ui_resultado");
		Engine.Step();
		// The results screen counts the lost mission, taking the counter from 2 to 3.
		Assert.Equal(3, DeadHunter.counter_show_admob);
		Assert.DoesNotContain("showCachedInterstitial", Output.ToString());
		// With the counter at 3 and the progress threshold passed, this check picks an ad; the
		// next results screen shows it and resets the counter to 0.
		ads.check_if_show_instertitial();  // the next missions screen
		Engine.CreateSceneObject("Prefabs/ui_resultado");
		Engine.Step();
		Assert.Contains("showCachedInterstitial", Output.ToString());
		Assert.Equal(0, DeadHunter.counter_show_admob);
	}
}
