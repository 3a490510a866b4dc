/*
 * Developer menu actions for the game. Each private method edits saved progress, currency, offers,
 * timers or display flags, and most of them then reload a scene ("main", "missions" or "intro0").
 * State is shared through PlayerPrefs, through SaveLoadData and EncryptedPlayerPrefs, and through
 * static fields on DeadHunter and LoadMission that outlive a scene load. The explorer tools find
 * the ExploradorScript on the board, edit keys suffixed with that explorer's ID, and send it a
 * message to recompute. The encryption test writes random values to a long list of keys and reads
 * them back, 100 times in a row.
 */
using UnityEngine;

public class developerUI : MonoBehaviour {
	
	void Start () {}
	

	void Update () {
	}

#region "Métodos DeadHunter"


	
	/// <summary>
	/// Deleting the key leaves no stored value for it, so anything that reads it after the "main"
	/// reload gets its default.
	/// </summary>
	void MODO_ZOMBIE()
	{
		PlayerPrefs.DeleteKey("lasteventoBeZombie" );
		Application.LoadLevel("main");			
	}
	
	/// <summary>
	/// Clears explorer slots 0 to 3. The board script, if one is in the scene, is told first to
	/// reset its own data by SendMessage; the if skips that step when no board is loaded.
	/// </summary>
	void reset_explorer()
	{
		
		//resetear datos en el script del tablón explorador
		ExploradorScript exploradorScript = GameObject.FindObjectOfType<ExploradorScript>();
		if (exploradorScript) {
			exploradorScript.SendMessage("reset_datos_explorador");
		}
		
		// Keys are the base name plus the slot index, e.g. "boy_life" + 2 gives "boy_life2", so
		// the loop covers suffixes 0 through 3.
		for (int i=0; i<4; i++) {
			PlayerPrefs.DeleteKey("boy_starttime"+i);
			PlayerPrefs.DeleteKey("boy_returntime"+i);
			PlayerPrefs.DeleteKey("boy_lastlogintime"+i);
			PlayerPrefs.DeleteKey("boy_life"+i);
			PlayerPrefs.DeleteKey("boy_coins"+i);
			PlayerPrefs.DeleteKey("boy_gold"+i);
			PlayerPrefs.DeleteKey("boy_spankys"+i);
			PlayerPrefs.DeleteKey("boy_hollow"+i);
			PlayerPrefs.DeleteKey("boy_radar"+i);
			PlayerPrefs.DeleteKey("boy_dogs"+i);
			PlayerPrefs.DeleteKey("boy_missiles"+i);
			PlayerPrefs.DeleteKey("boy_energy"+i);
			PlayerPrefs.DeleteKey("boy_isdead"+i);
			PlayerPrefs.DeleteKey("boy_recogerpremio"+i);
			PlayerPrefs.DeleteKey("boy_resucita"+i);


			// The explorer logger file is deleted for each of the same four indices.
			ExploradorLogger.delete_file_explorer(i);
		}
		Application.LoadLevel("main");			
	}
	// The key of the explorer on the board (explorer 1 when none is shown).
	string explorer_key(string key)
	{
		// FindObjectOfType yields null when no board exists, and a null Unity object tests false.
		// So explorer_key("boy_starttime") gives "boy_starttime1" without a board, or
		// "boy_starttime3" for an explorer whose ExplorerID is 3.
		ExploradorScript explorador = GameObject.FindObjectOfType<ExploradorScript>();
		return key + (explorador ? explorador.ExplorerID : 1);
	}

	/// <summary>
	/// Makes 10 minutes seem to pass by moving the stored start and last-login times 600 seconds
	/// into the past. A missing key defaults to the current time from ConvertTime.convert_seconds,
	/// so a new explorer ends at now − 600. A stored start of 100000 becomes 99400.
	/// </summary>
	void add10minutes_explorer()
	{
		// PlayerPrefs stores 32-bit ints, so the default from convert_seconds is cast to int
		// before use.
		int starttime=PlayerPrefs.GetInt(explorer_key("boy_starttime"),(int)ConvertTime.convert_seconds(System.DateTime.Now) );
		starttime = starttime - 600;
		PlayerPrefs.SetInt(explorer_key("boy_starttime"),starttime);

		int lastlogintime=PlayerPrefs.GetInt(explorer_key("boy_lastlogintime"),(int)ConvertTime.convert_seconds(System.DateTime.Now) );
		lastlogintime = lastlogintime - 600;
		PlayerPrefs.SetInt(explorer_key("boy_lastlogintime"),lastlogintime);

		//recalcular esto en el script del tablón
		ExploradorScript exploradorScript = GameObject.FindObjectOfType<ExploradorScript>();
		// Both keys are written before the message, so the board's hack_Clock handler sees the
		// shifted times.
		if (exploradorScript) {
			exploradorScript.SendMessage("hack_Clock");
		}

		Application.LoadLevel("main");			
	}

	/// <summary>
	/// Same steps as add10minutes_explorer, but the start time moves back 3600 seconds (one hour).
	/// The last-login time moves back 600 seconds, as in the 10-minute action.
	/// </summary>
	void add60minutes_explorer()
	{
		int starttime=PlayerPrefs.GetInt(explorer_key("boy_starttime"),(int)ConvertTime.convert_seconds(System.DateTime.Now) );
		starttime = starttime - 3600;
		PlayerPrefs.SetInt(explorer_key("boy_starttime"),starttime);

		int lastlogintime=PlayerPrefs.GetInt(explorer_key("boy_lastlogintime"),(int)ConvertTime.convert_seconds(System.DateTime.Now) );
		lastlogintime = lastlogintime - 600;
		PlayerPrefs.SetInt(explorer_key("boy_lastlogintime"),lastlogintime);

		//recalcular esto en el script del tablón
		ExploradorScript exploradorScript = GameObject.FindObjectOfType<ExploradorScript>();
		if (exploradorScript) {
			exploradorScript.SendMessage("hack_Clock");
		}

		Application.LoadLevel("main");			
	}



	/// <summary>
	/// The start time moves back 86400 seconds (24 hours); the last-login time moves back 600
	/// seconds.
	/// </summary>
	void add24horas_explorer()
	{
		int starttime=PlayerPrefs.GetInt(explorer_key("boy_starttime"),(int)ConvertTime.convert_seconds(System.DateTime.Now) );
		starttime = starttime - 86400;
		PlayerPrefs.SetInt(explorer_key("boy_starttime"),starttime);

		int lastlogintime=PlayerPrefs.GetInt(explorer_key("boy_lastlogintime"),(int)ConvertTime.convert_seconds(System.DateTime.Now) );
		lastlogintime = lastlogintime - 600;
		PlayerPrefs.SetInt(explorer_key("boy_lastlogintime"),lastlogintime);

		//recalcular esto en el script del tablón
		ExploradorScript exploradorScript = GameObject.FindObjectOfType<ExploradorScript>();
		if (exploradorScript) {
			exploradorScript.SendMessage("hack_Clock");
		}

		Application.LoadLevel("main");			
	}

	/// <summary>
	/// Each push action sets three static DeadHunter fields: the gift code, the active flag and the
	/// description text. Static fields survive Application.LoadLevel, so the values are still set
	/// after "main" reloads. Only the code string differs between the three actions.
	/// </summary>
	void push_doublecoins()
	{
		DeadHunter.PUSH_GIFT="doublecoins";
		DeadHunter.PUSH_active=true;
		DeadHunter.push_message_description="doble Coins";

		Application.LoadLevel("main");			
	}

	void push_5000coins()
	{
		DeadHunter.PUSH_GIFT="5000coins";
		DeadHunter.PUSH_active=true;
		DeadHunter.push_message_description="5000 coins";
		
		Application.LoadLevel("main");			
	}

	void push_10gold()
	{
		DeadHunter.PUSH_GIFT="10gold";
		DeadHunter.PUSH_active=true;
		DeadHunter.push_message_description="10 golds";
		
		Application.LoadLevel("main");			
	}

	/// <summary>
	/// Full wipe: every PlayerPrefs key, then SaveLoadData, the metrics and the backup file. It
	/// restarts at "intro0" rather than "main".
	/// </summary>
	void reset_values()
	{
		PlayerPrefs.DeleteAll();
		SaveLoadData.resetall();
		Metricas.estadisticas_resetall();
		Backup.backup_deletefile();
	    Application.LoadLevel("intro0");
	}

	/// <summary>
	/// Toggles extreme mode without reloading. Both branches set tutorial_status to 99 and delete
	/// its stored key. Turning the mode on sets both static flags and saves "mode_extreme" twice,
	/// so 2, the later value, is left stored. Turning it off clears both flags and deletes the key.
	/// </summary>
	void activarModeExtreme()
	{
		if (!DeadHunter.MODE_EXTREME) {
			DeadHunter.tutorial_status=99;
			SaveLoadData.deleteKey("tutorial_status",false);
			DeadHunter.MODE_EXTREME=true;
			SaveLoadData.saveInt("mode_extreme",1,true);
			DeadHunter.MODE_EXTREMEv2=true;
			SaveLoadData.saveInt("mode_extreme",2,true);
		}
		else
		{
			DeadHunter.tutorial_status=99;
			SaveLoadData.deleteKey("tutorial_status",false);
			DeadHunter.MODE_EXTREME=false;
			SaveLoadData.deleteKey("mode_extreme",false);
			DeadHunter.MODE_EXTREMEv2=false;
			SaveLoadData.deleteKey("mode_extreme",false);

		}
	}


#endregion
    
#region "Offers  + Online Weapons"

	
	/// <summary>
	/// Resets offers through OffersManager and removes three offer and play-time keys from plain
	/// PlayerPrefs before reloading.
	/// </summary>
	void RESET_OFFERS() {
		OffersManager.ResetOffers();
		PlayerPrefs.DeleteKey("starterlastoffer");
		PlayerPrefs.DeleteKey("timeplayed");
		PlayerPrefs.DeleteKey("startermiddleoffer");

		Application.LoadLevel("main");			
	}
	void RESET_WEAPONS_OFFERS() {
		resetWeaponsOffers();
	}

	/// <summary>
	/// For each offer index from 0 to NumOffers − 1, relocks that offer's weapon and sets its four
	/// stat keys to 0. For WeaponID 7 the keys are "weapon_7_unlocked", "status_weapon_7_power" and
	/// so on.
	/// </summary>
	void resetWeaponsOffers()
	{
		for(int i=0;i<OffersManager.NumOffers;i++)
		{
			IOffer currentOffer = OffersManager.GetOffer(i);
			SaveLoadData.saveInt("weapon_"+currentOffer.WeaponID+"_unlocked",0,false);
			
			// Go by the string suffixes, not the variable names: codeWorldCapacity holds the
			// "_power" key and codeWorldBullets holds the "_capacity" key.
			string codeWorldCapacity="status_weapon_"+currentOffer.WeaponID+"_power";
			string codeWorldStability="status_weapon_"+currentOffer.WeaponID+"_stability";
			string codeWorldBullets="status_weapon_"+currentOffer.WeaponID+"_capacity";
			string codeWorldZoom="status_weapon_"+currentOffer.WeaponID+"_zoom";
			// The unlock flag above passes false as the third argument, while these four stat
			// writes pass true.
			SaveLoadData.saveInt(codeWorldCapacity,0,true);
			SaveLoadData.saveInt(codeWorldStability,0,true);
			SaveLoadData.saveInt(codeWorldBullets,0,true);
			SaveLoadData.saveInt(codeWorldZoom,0,true);
		}
	}
	
	#endregion


#region "Logger"


	/// <summary>
	/// Shows the logger through ScreenCapture and displays the same text in a native alert titled
	/// "CONTENIDO LOGGER".
	/// </summary>
	void ver_logger()
	{
		ScreenCapture.show_logger();
		EtceteraAndroid.showAlert("CONTENIDO LOGGER",ScreenCapture.loggertxt(),"OK");
	}

    /// <summary>
    /// Starts the logger upload through ScreenCapture.activaEnvioLogger with a fixed identifier
    /// string.
    /// </summary>
    void subir_logger() {
        ScreenCapture.activaEnvioLogger("com.peltara.zhunter.test");
    }
    /// <summary>
    /// Writes "editorpurchased" as "Z" straight to PlayerPrefs, not through SaveLoadData, then
    /// reloads.
    /// </summary>
    void activa_editorplus() {
        PlayerPrefs.SetString("editorpurchased","Z");
		Application.LoadLevel("main");			
    }
	/// <summary>
	/// Toggles "nIAP". If the key is present it is deleted and "main" reloads; if absent it is set
	/// to 1 and the game restarts at "intro0". Two presses return to the starting state.
	/// </summary>
	void reset_editorplus() {
        if (PlayerPrefs.HasKey("nIAP")) {
		    PlayerPrefs.DeleteKey("nIAP");
			Application.LoadLevel("main");
		}
		else {
			PlayerPrefs.SetInt("nIAP",1);
		    Application.LoadLevel("intro0");
		}
	}
	/// <summary>
	/// Hands the export to SaveMissions.export_estadisticas and does nothing else.
	/// </summary>
	void exportexcel()
	{
        SaveMissions.export_estadisticas();
	}


#endregion

#region "TRUCOS"

	/// <summary>
	/// Sets the show_admob flag and asks GAdsLibManager to cache an interstitial. No scene reload
	/// follows.
	/// </summary>
	void cache_ads() {
		DeadHunter.show_admob=true;
		GAdsLibManager.CacheInterstitial();
	}
	/// <summary>
	/// Adds 1000 coins only through a moneycontrol in the scene. With none present nothing happens,
	/// unlike add_coins, which falls back to saved data.
	/// </summary>
	void sumadinero()
	{
		moneycontrol moneyControl = GameObject.FindObjectOfType<moneycontrol>();
		if (moneyControl) 
		{
			moneyControl.sumacoins(1000,true);
		}
	}

	/// <summary>
	/// Go by the code, not the name: it adds 50000 to the stored "money" (1200 becomes 51200), and
	/// a missing key counts as 0.
	/// </summary>
	void dinero_reset()
	{
		int actualMoney=SaveLoadData.loadInt("money",0);
		actualMoney=actualMoney + 50000;
		SaveLoadData.saveInt("money",actualMoney,true);
		Application.LoadLevel("main");		
	}
	/// <summary>
	/// Adds 500 to the stored gold, starting from 0 when the key is missing.
	/// </summary>
	void gold_plus()
	{
		int actualGold=SaveLoadData.loadInt("gold",0);
		actualGold=actualGold + 500;
		SaveLoadData.saveInt("gold",actualGold,true);
		Application.LoadLevel("main");		
	}
	/// <summary>
	/// Same as gold_plus, but adds 10.
	/// </summary>
	void gold_plus_10()
	{
		int actualGold=SaveLoadData.loadInt("gold",0);
		actualGold=actualGold + 10;
		SaveLoadData.saveInt("gold",actualGold,true);
		Application.LoadLevel("main");		
	}
	void fulllife()
	{
		// The result is used without a null check, so this needs a HeartsControl in the current
		// scene. It sets the hearts to maxHearts.
		HeartsControl heartsControl=GameObject.FindObjectOfType<HeartsControl>();
		heartsControl.update_hearts(heartsControl.maxHearts);
	}
	void usuariopagofalse()
	{
		// Stores 0 for "usuarioPago" and resets the static partidas_multiplo_daily_weapons
		// counter, without reloading.
		SaveLoadData.saveInt("usuarioPago",0,false);
		DeadHunter.partidas_multiplo_daily_weapons=0;
	}
	void effects_off()
	{
		// Flips the special-effects flag. The flag is static, so the new value applies once "main"
		// reloads.
		if (DeadHunter.show_SpecialEffectsFX==true) DeadHunter.show_SpecialEffectsFX=false;
		else DeadHunter.show_SpecialEffectsFX=true;
		Application.LoadLevel("main");
	}

	void shadow_off()
	{
		// Flips the shadows flag, exactly as noshadows does.
		if (DeadHunter.show_shadows==true) DeadHunter.show_shadows=false;
		else DeadHunter.show_shadows=true;
		Application.LoadLevel("main");
	}
	
	/// <summary>
	/// Unlocks all content. It first prepares LoadMission state (paths, available regions, region
	/// names, missions of type 1) and resets last_mission_1_unblocked, then works through the
	/// regions and finishes in the "missions" scene.
	/// </summary>
	void unlock_all()
	{
		SaveMissions.checkpath();
		LoadMission.check_available_regions();
		LoadMission.load_regions_names();
		LoadMission.busca_misiones_existentes(1);
		LoadMission.last_mission_1_unblocked=0;
		// Regions run from 1 to numero_regiones inclusive. unlock_next_mission reads the static
		// fields set before it, so each region gets five calls: one with the map alone, then one
		// for each type 1 to 4. In the first call, mission_type still holds the value left from
		// before; from the second region on, that is 4.
		for (int n=1;n<=DeadHunter.numero_regiones;n++)
		{
			//desbloquear el mapa en ese tipo
			SaveLoadData.saveInt("region_unlocked_"+n,1,false);
			LoadMission.unblock_next_map=n;
			LoadMission.unlock_next_mission();
			LoadMission.mission_type=1;
			LoadMission.unblock_next_type=1;
			LoadMission.unlock_next_mission();
			LoadMission.mission_type=2;
			LoadMission.unblock_next_type=2;
			LoadMission.unlock_next_mission();
			LoadMission.mission_type=3;
			LoadMission.unblock_next_type=3;
			LoadMission.unlock_next_mission();
			
			LoadMission.mission_type=4;
			LoadMission.unblock_next_type=4;
			LoadMission.unlock_next_mission();
			
			// Each region's zombie, special and daily day counters are set to 1.
			SaveLoadData.saveInt("last_zombie_day_unblocked_"+n,1,false);
			SaveLoadData.saveInt("last_special_day_unblocked_"+n,1,false);
			SaveLoadData.saveInt("last_daily_day_unblocked_"+n,1,false);
		}
		// After the loop, region 1's diary day is set to 10. The new-type and new-region notices
		// are cleared, and the tutorial is marked finished (99) with its stored key removed.
		SaveLoadData.saveInt("last_diary_day_unblocked_1",10,false);
		SaveLoadData.saveInt("new_type_unblocked",0,false);
		SaveLoadData.saveInt("new_region_unblocked",0,true);
		DeadHunter.tutorial_status=99;
		SaveLoadData.deleteKey("tutorial_status",false);
		Application.LoadLevel("missions");
	}
	
	/// <summary>
	/// Uses the live moneycontrol when there is one; otherwise it edits the stored "money"
	/// directly. With no counter and 1000 stored, cantidad 250 leaves 1250. No reload follows.
	/// </summary>
	void add_coins(int cantidad)
	{
		
		moneycontrol moneyControl = GameObject.FindObjectOfType<moneycontrol>();
		if (moneyControl) 
		{
			moneyControl.sumacoins(cantidad,true);
		}
		else {
			int profile_money=SaveLoadData.loadInt("money",0);
			profile_money=profile_money + cantidad;
			SaveLoadData.saveInt("money",profile_money,true);
		}
	
		
	}
	void del_checkpackextreme()
	{
		// Removes the pack recovery marker key so it is absent after "main" reloads.
		PlayerPrefs.DeleteKey("pack03_bug_recover" );
        Application.LoadLevel("main");
	}

	/// <summary>
	/// Adds 5 to the stored dog count; a missing key counts as 0.
	/// </summary>
	void dogsplus()
	{
        int actualdogs=SaveLoadData.loadInt("dogs_received",0);
        SaveLoadData.saveInt("dogs_received",actualdogs+5,false);
		Application.LoadLevel("main");		
	}
	/// <summary>
	/// Adds 5 radar cells the same way.
	/// </summary>
	void radarcellsplus()
	{
        int actualcells=SaveLoadData.loadInt("radarcells",0);        
        SaveLoadData.saveInt("radarcells",actualcells+5,false);        
		Application.LoadLevel("main");		
	}

	/// <summary>
	/// Sets money and gold to 0. Only the gold write passes true as the third argument.
	/// </summary>
	void reset_coins()
	{
		SaveLoadData.saveInt("money",0,false);
		SaveLoadData.saveInt("gold",0,true);
        Application.LoadLevel("main");
	}

	/// <summary>
	/// Sets the static dog interval to 60, which holds across the "main" reload.
	/// </summary>
	void dog_eachseconds()
	{ 
		DeadHunter.OneDogEverySeconds = 60;
		Application.LoadLevel("main");	

	}

	/// <summary>
	/// Writes keys note_1_win to note_12_win (the i + 1 shifts 0..11 to 1..12) and sets
	/// show_note_unlocked to 12 before opening "missions".
	/// </summary>
	void notes_unlock()
	{ 
		//desbloquea todas las notas
		for (int i=0;i<12;i++)
		{
			PlayerPrefs.SetInt("note_" + (i+1) +"_win",1);
		}
		DeadHunter.show_note_unlocked=12;
		Application.LoadLevel("missions");	

	}
	void noshadows()
	{ 
		// Duplicates shadow_off: flips the shadows flag and reloads.
		if (DeadHunter.show_shadows==true)
			DeadHunter.show_shadows = false;
		else
			DeadHunter.show_shadows = true;

		Application.LoadLevel("main");
	}
	/// <summary>
	/// Only switches glow effects off; unlike the shadow actions it does not toggle.
	/// </summary>
	void noglow()
	{ 
		//no GLOW EFFECTS
		DeadHunter.show_GLOW_EFFECTS =false;
		Application.LoadLevel("main");
	}
	/// <summary>
	/// Sets the static frame cap to 60 and reloads so the new value is used.
	/// </summary>
	void set60fps()
	{ 
		DeadHunter.maxFramesPerSecond=60;
		Application.LoadLevel("main");
	}
	//ENCRYPTACION
	#region "TEST_ENCRYPTACION"
	
	void TEST_ENCRYPTACION_LOOP()
	{
		// Runs 100 rounds of save then load, logging the round number. The load results are
		// discarded, so the rounds run the read path without comparing values.
		for(int i=0; i<100 ;i++)
		{
			Debug.Log("intento:"+i);
			TEST_SAVE_ENCRYPTACION();
			TEST_LOAD_ENCRYPTACION();
		}
	}
	
	/// <summary>
	/// Fills the saved keys with random values. Per-region keys go from n = 0 to numero_regiones
	/// inclusive, which is one more index than unlock_all covers. Weapon keys go from 0 to 19, and
	/// single keys follow.
	/// </summary>
	void TEST_SAVE_ENCRYPTACION()
	{
		
		for (int n=0;n<=DeadHunter.numero_regiones;n++)
		{
			// Random.Range with ints excludes the upper bound, so Range(1,10) gives 1 to 9 and
			// Range(1,2) always gives 1.
			SaveLoadData.saveInt("last_diary_day_unblocked_"+n,Random.Range(1,10), false);
			SaveLoadData.saveInt("last_type_mission_selected"+n, Random.Range(1,4), false);
			SaveLoadData.saveInt("last_zombie_day_unblocked_"+n,Random.Range(1,4),false);
			SaveLoadData.saveInt("last_special_day_unblocked_"+n,Random.Range(1,40),false);
			SaveLoadData.saveInt("last_type_mission_selected"+n,Random.Range(1,4),false);
			SaveLoadData.saveInt("last_daily_day_unblocked_"+n,Random.Range(1,4),false);
			SaveLoadData.saveInt("couldplay_daily_"+n,Random.Range(1,2),false);
			SaveLoadData.saveInt("last_daily_"+n,Random.Range(1,10),false);
			SaveLoadData.saveInt("region_unlocked_"+n,Random.Range(1,4),false);
			SaveLoadData.saveInt("last_partidasjugadas_"+n,Random.Range(1,40),false);
			SaveLoadData.saveInt("partidasjugadas_"+n,Random.Range(1,100),false);
			
		}
		for (int n=0;n<20;n++)
		{
			SaveLoadData.saveInt("weapon_" + n + "_unlocked",Random.Range(1,2),false);
			SaveLoadData.saveInt("status_weapon_"+ n +"_power",Random.Range(1,5),false);
			SaveLoadData.saveInt("status_weapon_"+ n +"_stability",Random.Range(1,5),false);
			SaveLoadData.saveInt("status_weapon_"+ n +"_zoom",Random.Range(1,5),false);
			SaveLoadData.saveInt("status_weapon_"+ n +"_capacity",Random.Range(1,5),false);
			SaveLoadData.saveInt("future_weapon_"+ n + "_capacity_timestamp",Random.Range(1,100000),false);
			SaveLoadData.saveInt("future_weapon_"+ n + "_zoom_timestamp",Random.Range(1,100000), false);
			SaveLoadData.saveInt("future_weapon_"+ n + "_stability_timestamp",Random.Range(1,100000), false);
			SaveLoadData.saveInt("future_weapon_"+ n + "_power_timestamp",Random.Range(1,100000), false);
			SaveLoadData.saveInt("future_weapon_"+ n + "_capacity_futurestatus",Random.Range(1,5), false);
			SaveLoadData.saveInt("future_weapon_"+ n + "_zoom_futurestatus",Random.Range(1,5), false);
			SaveLoadData.saveInt("future_weapon_"+ n + "_stability_futurestatus",Random.Range(1,5), false);
			SaveLoadData.saveInt("future_weapon_"+ n + "_power_futurestatus",Random.Range(1,5), false);
			
		}
		
		
		
		SaveLoadData.saveInt("lastday_reward",Random.Range(1,50), false);
		SaveLoadData.saveInt("last_mission_number_unblocked", Random.Range(1,20), false);
		SaveLoadData.saveInt("last_type_mission_selected",Random.Range(1,5), false);
		SaveLoadData.saveInt("last_type_mission_unblocked",Random.Range(1,4), false);
		SaveLoadData.saveInt("last_map_unblocked",Random.Range(1,5), false);
		SaveLoadData.saveInt("new_type_unblocked", Random.Range(1,5),false);
		SaveLoadData.saveInt("new_region_unblocked",Random.Range(1,5),false);
		SaveLoadData.saveInt("mode_extreme", Random.Range(1,5), false);
		SaveLoadData.saveInt("missiles",Random.Range(1,500), false);
		SaveLoadData.saveInt("zombies_killed",Random.Range(1,5000000), false);
		SaveLoadData.saveInt("radarcells",Random.Range(1,5000000), false);
		SaveLoadData.saveInt("bullets_hollow",Random.Range(1,5000000), false);
		SaveLoadData.saveInt("spankys", Random.Range(1,5000000),false);
		SaveLoadData.saveInt("dogs_received", Random.Range(1,5000000),false);
		SaveLoadData.saveInt("fbinitialgold",Random.Range(1,5000000),false);
		SaveLoadData.saveInt("maxfbfriends",Random.Range(1,5000000), false);
		SaveLoadData.saveInt("gold", Random.Range(1,5000000), false);
		SaveLoadData.saveInt("heart_every_minutes", Random.Range(1,5000),false);
		SaveLoadData.saveInt("multiplier_coins", Random.Range(1,50), false);
		SaveLoadData.saveInt("multiplier_secretbox", Random.Range(1,4), false);
		SaveLoadData.saveInt("usuarioPago", Random.Range(1,2), false);
		SaveLoadData.saveInt("id_arma_primaria", Random.Range(1,17), false);
		SaveLoadData.saveInt("id_arma_selected", Random.Range(1,17), false);
		SaveLoadData.saveInt("id_arma_secundaria", Random.Range(1,17), false);
		SaveLoadData.saveInt("money", Random.Range(1,170000000), false);
		SaveLoadData.saveInt("transactions",Random.Range(1,17000), false);
		SaveLoadData.saveInt("usuarioPago",Random.Range(1,2), false);
		SaveLoadData.saveInt("tutorial_status", Random.Range(1,99),false);
		SaveLoadData.saveInt("show_improve_tutorial", Random.Range(1,17), false);
		SaveLoadData.saveInt("isCopyScenes", Random.Range(1,1),false);
		SaveLoadData.saveInt("last_map_selected",Random.Range(1,5),false);
		SaveLoadData.saveInt("partidasjugadas",Random.Range(1,174),false);
		
		// These three keys go through EncryptedPlayerPrefs directly instead of SaveLoadData, and
		// the load test reads them back the same way.
		EncryptedPlayerPrefs.SetInt("last_dog_date",Random.Range(1,17));
		EncryptedPlayerPrefs.SetInt("actual_hearts",Random.Range(-17,17));
		EncryptedPlayerPrefs.SetInt("install_date",Random.Range(1,12323237));
		

        SaveLoadData.saveInt("last_scrollzoom",Random.Range(-17,17),false);
        SaveLoadData.saveInt("dinerogastado", Random.Range(-17,17), false);
        SaveLoadData.saveInt("move_sensibilidad",Random.Range(-17,17), false);
        // The float overload of Random.Range includes both bounds.
        SaveLoadData.saveFloat("rank",Random.Range(1f,10.123233f), false);
		EncryptedPlayerPrefs.SetFloat("cam_aditional",Random.Range(1f,10.123233f));
		
        SaveLoadData.saveInt("btn_fire_x",Random.Range(-17,17),false);
	    SaveLoadData.saveInt("btn_fire_y",Random.Range(-17,17),false);
	    SaveLoadData.saveInt("btn_swap_x",Random.Range(-17,17),false);
	    SaveLoadData.saveInt("btn_swap_y",Random.Range(-17,17),false);
	    SaveLoadData.saveInt("btn_zoom_x",Random.Range(-17,17),false);
	    SaveLoadData.saveInt("btn_zoom_y",Random.Range(-17,17),false);
	    SaveLoadData.saveInt("btn_extras_x",Random.Range(-17,17),false);
	    SaveLoadData.saveInt("btn_extras_y",Random.Range(-17,17),false);
	    SaveLoadData.saveInt("ui_panelbalas_x",Random.Range(-17,17),false);
	    SaveLoadData.saveInt("ui_panelbalas_y",Random.Range(-17,17),false);
	    SaveLoadData.saveInt("btn_right_x",Random.Range(-17,17),false);
	    SaveLoadData.saveInt("btn_right_y",Random.Range(-17,17),false);
	    SaveLoadData.saveInt("btn_left_x",Random.Range(-17,17),false);
	    SaveLoadData.saveInt("btn_left_y",Random.Range(-17,17),false);
	    SaveLoadData.saveInt("btn_slider_x",Random.Range(-17,17),false);
	    SaveLoadData.saveInt("btn_slider_y",Random.Range(-17,17),false);
	    SaveLoadData.saveInt("btn_pause_x",Random.Range(-17,17),false);
	    SaveLoadData.saveInt("btn_pause_y",Random.Range(-17,17),false);
	    // The email is stored as text made from a random number between −17 and 16.
	    SaveLoadData.saveString("email",Random.Range(-17,17).ToString(),false);
	}
	/// <summary>
	/// Mirrors TEST_SAVE_ENCRYPTACION key by key with defaults of 0 or string.Empty, discarding
	/// every value read.
	/// </summary>
	void TEST_LOAD_ENCRYPTACION()
	{
		
		for (int n=0;n<=DeadHunter.numero_regiones;n++)
		{
			SaveLoadData.loadInt("last_diary_day_unblocked_"+n,0);
			SaveLoadData.loadInt("last_type_mission_selected"+n,0);
			SaveLoadData.loadInt("last_zombie_day_unblocked_"+n,0);
			SaveLoadData.loadInt("last_special_day_unblocked_"+n,0);
			SaveLoadData.loadInt("last_type_mission_selected"+n,0);
			SaveLoadData.loadInt("last_daily_day_unblocked_"+n,0);
			SaveLoadData.loadInt("couldplay_daily_"+n,0);
			SaveLoadData.loadInt("last_daily_"+n,0);
			SaveLoadData.loadInt("region_unlocked_"+n,0);
			SaveLoadData.loadInt("last_partidasjugadas_"+n,0);
			SaveLoadData.loadInt("partidasjugadas_"+n,0);
			
		}
		for (int n=0;n<20;n++)
		{
			SaveLoadData.loadInt("weapon_" + n + "_unlocked",0);
			SaveLoadData.loadInt("status_weapon_"+ n +"_power",0);
			SaveLoadData.loadInt("status_weapon_"+ n +"_stability",0);
			SaveLoadData.loadInt("status_weapon_"+ n +"_zoom",0);
			SaveLoadData.loadInt("status_weapon_"+ n +"_capacity",0);
			SaveLoadData.loadInt("future_weapon_"+ n + "_capacity_timestamp",0);
			SaveLoadData.loadInt("future_weapon_"+ n + "_zoom_timestamp",0);
			SaveLoadData.loadInt("future_weapon_"+ n + "_stability_timestamp",0);
			SaveLoadData.loadInt("future_weapon_"+ n + "_power_timestamp",0);
			SaveLoadData.loadInt("future_weapon_"+ n + "_capacity_futurestatus",0);
			SaveLoadData.loadInt("future_weapon_"+ n + "_zoom_futurestatus",0);
			SaveLoadData.loadInt("future_weapon_"+ n + "_stability_futurestatus",0);
			SaveLoadData.loadInt("future_weapon_"+ n + "_power_futurestatus",0);
			
		}
		
		
		
		SaveLoadData.loadInt("lastday_reward",0);
		SaveLoadData.loadInt("last_mission_number_unblocked",0);
		SaveLoadData.loadInt("last_type_mission_selected",0);
		SaveLoadData.loadInt("last_type_mission_unblocked",0);
		SaveLoadData.loadInt("last_map_unblocked",0);
		SaveLoadData.loadInt("new_type_unblocked",0);
		SaveLoadData.loadInt("new_region_unblocked",0);
		SaveLoadData.loadInt("mode_extreme",0);	
		SaveLoadData.loadInt("missiles",0);
		SaveLoadData.loadInt("zombies_killed",0);
		SaveLoadData.loadInt("radarcells",0);
		SaveLoadData.loadInt("bullets_hollow",0);
		SaveLoadData.loadInt("spankys",0);	
		SaveLoadData.loadInt("dogs_received",0);	
		SaveLoadData.loadInt("fbinitialgold",0);	
		SaveLoadData.loadInt("maxfbfriends",0);	
		SaveLoadData.loadInt("gold",0);	
		SaveLoadData.loadInt("heart_every_minutes",0);
		SaveLoadData.loadInt("multiplier_coins",0);	
		SaveLoadData.loadInt("multiplier_secretbox",0);	
		SaveLoadData.loadInt("usuarioPago",0);	
		SaveLoadData.loadInt("id_arma_primaria", 0);
		SaveLoadData.loadInt("id_arma_selected", 0);
		SaveLoadData.loadInt("id_arma_secundaria",0);
		SaveLoadData.loadInt("money",0);
		SaveLoadData.loadInt("transactions",0);
		SaveLoadData.loadInt("usuarioPago",0);
		SaveLoadData.loadInt("tutorial_status",0);
		SaveLoadData.loadInt("show_improve_tutorial",0);
		SaveLoadData.loadInt("isCopyScenes",0);
		SaveLoadData.loadInt("last_map_selected",0);
		SaveLoadData.loadInt("partidasjugadas",0);

		
		// Read with EncryptedPlayerPrefs to match how these keys were written.
		EncryptedPlayerPrefs.GetInt("last_dog_date",0);
		EncryptedPlayerPrefs.GetInt("actual_hearts",0);
		EncryptedPlayerPrefs.GetInt("install_date",0);
		
        SaveLoadData.loadInt("last_scrollzoom",0);
  		SaveLoadData.loadInt("dinerogastado", 0);
        SaveLoadData.loadInt("move_sensibilidad",0);
        SaveLoadData.loadFloat("rank",0);
		EncryptedPlayerPrefs.GetFloat("cam_aditional",0);
		
		
        SaveLoadData.loadInt("btn_fire_x",0);
        SaveLoadData.loadInt("btn_fire_y",0);
        SaveLoadData.loadInt("btn_swap_x",0);
        SaveLoadData.loadInt("btn_swap_y",0);
        SaveLoadData.loadInt("btn_zoom_x",0);
        SaveLoadData.loadInt("btn_zoom_y",0);
        SaveLoadData.loadInt("btn_extras_x",0);
        SaveLoadData.loadInt("btn_extras_y",0);
        SaveLoadData.loadInt("ui_panelbalas_x",0);
        SaveLoadData.loadInt("ui_panelbalas_y",0);
        SaveLoadData.loadInt("btn_right_x",0);
        SaveLoadData.loadInt("btn_right_y",0);
        SaveLoadData.loadInt("btn_left_x",0);
        SaveLoadData.loadInt("btn_left_y",0);
        SaveLoadData.loadInt("btn_slider_x",0);
        SaveLoadData.loadInt("btn_slider_y",0);
        SaveLoadData.loadInt("btn_pause_x",0);
        SaveLoadData.loadInt("btn_pause_y",0);
        SaveLoadData.loadString("email",string.Empty);
	}
	#endregion

#endregion

}
