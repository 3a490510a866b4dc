/*
 * Runs an options screen and a set of developer actions by reading and writing saved values
 * through SaveLoadData, PlayerPrefs and EncryptedPlayerPrefs, and by changing static settings on
 * DeadHunter. Start sets up the language picker and decides which buttons appear, while OnEnable
 * and update_ui refresh the axis label and the sensitivity bar. Many other methods change one
 * saved value or flag and then reload a scene such as "main", "missions" or "intro0". Choosing a
 * language takes two steps: the plus and minus methods only move an index and relabel the buttons,
 * and change_language applies the chosen code. The on-screen text entry needs open_hack before
 * execute_hack, because execute_hack reads the keyboard object that open_hack creates.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class options : MonoBehaviour {
	public tk2dTextMesh invertirtext;
	public Transform sensibilidad_container;
	private float sensi;
	public GameObject uiconfigurator;
	/// <summary>
	/// Created by open_hack and null until then.
	/// </summary>
	private TouchScreenKeyboard touch_keyboard_input;
	public tk2dTextMesh hack_text;
	public tk2dTextMesh aditional_cam_text;
	public tk2dTextMesh btn_language_text;
	public GameObject options_container;
	/// <summary>
	/// Language codes in the order the picker cycles through them; indicelanguage indexes this
	/// list, and the position decides which label update_language shows.
	/// </summary>
	List<string> languages_ids = new List<string>{"en","es","fr","it","de","ru"};
	/// <summary>
	/// Starts at 0, so when the saved language is not in the list the picker starts on "en".
	/// </summary>
	int indicelanguage;
	public GameObject btn_apply_language;
	public tk2dTextMesh btn_apply_text;
	public GameObject btn_googleplay;
	public GameObject btn_restorepurchases_ios;
	public GameObject btn_facebooklogout;
	
	// Use this for initialization
	void Start () {
		// The apply button stays hidden until the player steps to another language with
		// select_language_plus or select_language_minus.
		options_container.SetActive(true);
		btn_apply_language.SetActive(false);
		// The Contains check guards IndexOf, which would return -1 for an unknown code and make
		// languages_ids[indicelanguage] throw in update_language.
		if(languages_ids.Contains(LoadLanguage.language)){
			indicelanguage = languages_ids.IndexOf(LoadLanguage.language);
			
		}
		update_language();
		
		// The restore-purchases button is optional in the scene, and when it is assigned it is
		// always hidden here.
		if(btn_restorepurchases_ios){
			btn_restorepurchases_ios.SetActive(false);
		}
		
		
		
		// The Google Play button is shown only while a Play Games session is signed in; the null
		// checks let a scene leave it unassigned.
		if(PlayGameServices.isSignedIn()){
			if(btn_googleplay){
				btn_googleplay.SetActive(true);
			}
			
		}else{
			if(btn_googleplay){
				btn_googleplay.SetActive(false);
			}
		}
		
		if(DeadHunter.MODE_DEVELOPER){
			Debug.Log("CREA DEVELOPER MENU");
			
			// The developer menu prefab is loaded from Resources and instantiated only when
			// DeadHunter.MODE_DEVELOPER is set.
			GameObject developerUI = (Instantiate(Resources.Load("Prefabs/ui_developerUI")) as GameObject);
		}
		
	}
	
	/// <summary>
	/// Refreshes the axis label each time the panel is enabled, so it matches the current static
	/// DeadHunter.ejes whenever the panel reappears.
	/// </summary>
	void OnEnable(){
		checkejes();
	}
	
	/// <summary>
	/// Reloads the stored sensitivity into sensi, falling back to
	/// DeadHunter.move_sensibilidad_default, and redraws the bar. It then consumes the one-shot
	/// open_ui_options flag by clearing it before it opens the control configurator.
	/// </summary>
	void update_ui(){
		Debug.Log("update_ui_options");
		checkejes();
		sensi = SaveLoadData.loadFloat("move_sensibilidad",DeadHunter.move_sensibilidad_default);
		update_sensibilidad(sensi);
		if(DeadHunter.open_ui_options){
			DeadHunter.open_ui_options=false;
			show_uiconfigurator();	
		}
	}
	

	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Deletes every PlayerPrefs key, then resets SaveLoadData's data and the statistics, deletes
	/// the backup file and loads the "intro0" scene.
	/// </summary>
	void reset_values(){

		PlayerPrefs.DeleteAll();
		
		SaveLoadData.resetall();
		
		Metricas.estadisticas_resetall();
		
		Backup.backup_deletefile();
		
		Application.LoadLevel("intro0");
	}
	
	/// <summary>
	/// Toggles extreme mode. Both branches set tutorial_status to 99 and delete its saved key.
	/// Enabling sets MODE_EXTREME and MODE_EXTREMEv2 and writes "mode_extreme" twice, so the stored
	/// value ends at 2. Disabling clears both flags and deletes that key.
	/// </summary>
	void activarModeExtreme(){
		if(!DeadHunter.MODE_EXTREME){
			// ACTIVO EXTREME 1
			DeadHunter.tutorial_status = 99;
			SaveLoadData.deleteKey("tutorial_status",false);
			DeadHunter.MODE_EXTREME = true;
			SaveLoadData.saveInt("mode_extreme",1,true);
			// ACTIVO EXTREME 2
			DeadHunter.MODE_EXTREMEv2 = true;
			SaveLoadData.saveInt("mode_extreme",2,true);
		}else{
			// DESACTIVO EXTREME 1
			DeadHunter.tutorial_status = 99;
			SaveLoadData.deleteKey("tutorial_status",false);
			DeadHunter.MODE_EXTREME = false;
			SaveLoadData.deleteKey("mode_extreme", false);
			// DESACTIVO EXTREME 2
			DeadHunter.MODE_EXTREMEv2 = false;
			SaveLoadData.deleteKey("mode_extreme", false);
			
		}
	}
	
	/// <summary>
	/// Resets the offer state in OffersManager, removes three offer-related PlayerPrefs keys and
	/// reloads "main".
	/// </summary>
	void RESET_OFFERS(){
		OffersManager.ResetOffers();
		
		PlayerPrefs.DeleteKey("starterlastoffer");
		
		PlayerPrefs.DeleteKey("timeplayed");
			
		PlayerPrefs.DeleteKey("startermiddleoffer");
		
		Application.LoadLevel("main");
	}
	
	void RESET_WEAPONS_OFFERS(){
		resetWeaponsOffers();
	}
	
	/// <summary>
	/// For each offer index from 0 to OffersManager.NumOffers - 1, relocks that offer's weapon and
	/// sets its power, stability, capacity and zoom levels back to 0. When NumOffers is 0, nothing
	/// is written.
	/// </summary>
	void resetWeaponsOffers(){
		for(int i=0;i<OffersManager.NumOffers;i++){
			IOffer offerItem = OffersManager.GetOffer(i);
			SaveLoadData.saveInt("weapon_"+offerItem.WeaponID+"_unlocked", 0,false);
			// reset ramps to default
			string weaponIDString;
			
			weaponIDString = "status_weapon_"+offerItem.WeaponID+"_power";
            SaveLoadData.saveInt(weaponIDString, 0,true);
            weaponIDString = "status_weapon_"+offerItem.WeaponID+"_stability";
            SaveLoadData.saveInt(weaponIDString, 0,true);
            weaponIDString = "status_weapon_"+offerItem.WeaponID+"_capacity";
            SaveLoadData.saveInt(weaponIDString, 0,true);
            weaponIDString = "status_weapon_"+offerItem.WeaponID+"_zoom";
            SaveLoadData.saveInt(weaponIDString, 0,true);
			
			
		}
		
	}
	
	/// <summary>
	/// Multiplying by -1 flips DeadHunter.ejes between 1 and -1 (any other value just changes
	/// sign), and checkejes relabels the button to match.
	/// </summary>
	void invert_eje(){
		
		DeadHunter.ejes *= -1;
		checkejes();
		
	}
	
	void activa_editorplus(){
		PlayerPrefs.SetString("editorplus", "Z");
		
		Application.LoadLevel("main");
	}
	
	void reset_editorplus(){
				PlayerPrefs.DeleteKey("editorplus");
		Application.LoadLevel("main");
	}
	
	void exportexcel(){
		
		SaveMissions.export_estadisticas();
		
	}
	
	void cache_ads(){
		DeadHunter.show_admob = true;
		GAdsLibManager.CacheInterstitial();
	}
	
	void reset_bundles(){
		AssetBundleManager.Unload(true);
		Caching.CleanCache();
		if(Caching.CleanCache()){
			Debug.LogWarning("Successfully cleaned all caches.");
		}else{
			Debug.LogWarning("Cache was in use.");
		}
	}
	
	/// <summary>
	/// The label offers "invert" only while ejes is exactly 1 and "restore" for any other value.
	/// The text goes through LoadLanguage so it follows the current language, and Commit pushes it
	/// to the tk2d mesh.
	/// </summary>
	void checkejes(){
		if(DeadHunter.ejes==1){
			invertirtext.text = LoadLanguage.gettext("INVERTIR EJES");
		}else{
			invertirtext.text = LoadLanguage.gettext("RESTAURAR EJES");
		}
		invertirtext.Commit();
	}

	
	/// <summary>
	/// Adds 1000 coins through the scene's moneycontrol; if the scene has none, nothing happens.
	/// </summary>
	void sumadinero(){
		moneycontrol actualmanager = GameObject.FindObjectOfType<moneycontrol>();
		if(actualmanager){
			actualmanager.sumacoins(1000,true);
		}
	}
	
	/// <summary>
	/// Adds 50000 to the saved money directly, without going through moneycontrol, then reloads
	/// "main".
	/// </summary>
	void dinero_reset(){
		
		int money = SaveLoadData.loadInt("money",0);
		
		money += 50000;
		
		SaveLoadData.saveInt("money",money,true);
		
		Application.LoadLevel("main");
	}
	
	/// <summary>
	/// gold_plus and gold_plus_10 differ only in the amount added to the saved gold (500 or 10)
	/// before "main" reloads.
	/// </summary>
	void gold_plus(){
		int gold = SaveLoadData.loadInt("gold",0);
		
		gold += 500;
		
		SaveLoadData.saveInt("gold",gold,true);
		
		Application.LoadLevel("main");
	}
	
	void gold_plus_10(){
		int gold = SaveLoadData.loadInt("gold",0);
		
		gold += 10;
		
		SaveLoadData.saveInt("gold",gold,true);
		
		Application.LoadLevel("main");
	}
	
	void aumenta_sensibilidad(){
		// Sensitivity rises one step at a time and is capped at min + 9 steps, so together with
		// the floor in reduce_sensiblidad there are ten levels, numbered 0 to 9.
		sensi = Mathf.Min(sensi+DeadHunter.move_sensibilidad_scalon, DeadHunter.move_sensibilidad_min+DeadHunter.move_sensibilidad_scalon*9);
		update_sensibilidad(sensi);
	}
	void reduce_sensiblidad(){
		// The floor is move_sensibilidad_min, which is the level 0 value.
		sensi = Mathf.Max(sensi-DeadHunter.move_sensibilidad_scalon, DeadHunter.move_sensibilidad_min);
		update_sensibilidad(sensi);
	}
	
	
	/// <summary>
	/// Turns a sensitivity value into a level index and lights the first index + 1 children of
	/// sensibilidad_container. Example with min 1 and step 0.5: a value of 2.0 gives round(1.0 /
	/// 0.5) = 2, so children 0, 1 and 2 show and the rest are hidden.
	/// </summary>
	void update_sensibilidad(float counter){
		// The parameter is overwritten with the level index here. The value saved below is the
		// sensi field, which is what every caller in this class passes in.
		counter = Mathf.Round((counter - DeadHunter.move_sensibilidad_min)/DeadHunter.move_sensibilidad_scalon);
		int i=0;
		// Children are visited in hierarchy order, and each one is expected to have a renderer.
		foreach(Transform parentsensi in sensibilidad_container){
			if(counter>=i){
				parentsensi.renderer.enabled = true;
			}else{
				parentsensi.renderer.enabled = false;
			}
			i++;
		}
		
		
		SaveLoadData.saveFloat("move_sensibilidad",sensi,false);
		Debug.Log("sensi:"+sensi);
	}
	
	
	
	void show_uiconfigurator(){
		uiconfigurator.SetActive(true);
	}
	
	/// <summary>
	/// Fills the hearts up to HeartsControl.maxHearts, so the scene must contain a HeartsControl.
	/// </summary>
	void fulllife(){
		HeartsControl heartscontrol = GameObject.FindObjectOfType<HeartsControl>();
		heartscontrol.update_hearts(heartscontrol.maxHearts);
	}
	
	/// <summary>
	/// Writes usuarioPago as 0 and sets DeadHunter.partidas_multiplo_daily_weapons to 0.
	/// </summary>
	void usuariopagofalse(){
		SaveLoadData.saveInt("usuarioPago",0,false);
		DeadHunter.partidas_multiplo_daily_weapons = 0;
	}
	
	/// <summary>
	/// Flips the special-effects flag and reloads "main"; shadow_off and noshadows do the same for
	/// DeadHunter.show_shadows.
	/// </summary>
	void effects_off(){
		if(DeadHunter.show_SpecialEffectsFX){
			DeadHunter.show_SpecialEffectsFX = false;
		}else{
			DeadHunter.show_SpecialEffectsFX = true;
		}
		
		Application.LoadLevel("main");
	}
	
	void shadow_off(){
		if(DeadHunter.show_shadows){
			DeadHunter.show_shadows = false;
		}else{
			DeadHunter.show_shadows = true;
		}
		
		Application.LoadLevel("main");
	}
	
	/// <summary>
	/// First prepares LoadMission (path check, available regions, region names and existing
	/// missions) and resets last_mission_1_unblocked to 0.
	/// </summary>
	void unlock_all(){
		SaveMissions.checkpath();
		LoadMission.check_available_regions();
		LoadMission.load_regions_names();
		LoadMission.busca_misiones_existentes(1);
		LoadMission.last_mission_1_unblocked=0;
		// Regions are numbered from 1 to numero_regiones inclusive.
		for(int i=1;i<=DeadHunter.numero_regiones;i++){
			SaveLoadData.saveInt("region_unlocked_"+i,1,false);
			
			LoadMission.mission_map = i;
			// This first unlock_next_mission call uses whatever mission_type and unblock_next_type
			// were already set. The next four calls step both values through types 1 to 4 in
			// order.
			LoadMission.unlock_next_mission();
			LoadMission.mission_type = 1;
			LoadMission.unblock_next_type = 1;
			LoadMission.unlock_next_mission();
			LoadMission.mission_type = 2;
			LoadMission.unblock_next_type = 2;
			LoadMission.unlock_next_mission();
			LoadMission.mission_type = 3;
			LoadMission.unblock_next_type = 3;
			LoadMission.unlock_next_mission();
			LoadMission.mission_type = 4;
			LoadMission.unblock_next_type = 4;
			LoadMission.unlock_next_mission();
			
			SaveLoadData.saveInt("last_zombie_day_unblocked_"+i ,1,false);
			
			SaveLoadData.saveInt("last_special_day_unblocked_"+i ,1,false);
			
			SaveLoadData.saveInt("last_daily_day_unblocked_" + i, 1,false);
		
			
		}
		// Only region 1 gets its diary day set to 10, and this happens outside the loop.
		SaveLoadData.saveInt("last_diary_day_unblocked_" + 1, 10,false);
		SaveLoadData.saveInt("new_type_unblocked",0,false);
		SaveLoadData.saveInt("new_region_unblocked",0,true);
		
		// As in activarModeExtreme, tutorial_status is set to 99 and its saved key is deleted,
		// then the missions scene loads.
		DeadHunter.tutorial_status = 99;
		SaveLoadData.deleteKey("tutorial_status",false);
		Application.LoadLevel("missions");
	}
	
	/// <summary>
	/// Adds cantidad coins through a moneycontrol when the scene has one, and otherwise adds it
	/// straight to the saved "money" value, so it works from any scene.
	/// </summary>
	void add_coins(int cantidad){
		moneycontrol actualmanager = GameObject.FindObjectOfType<moneycontrol>();
		if(actualmanager){
			actualmanager.sumacoins(cantidad,true);
		}else{
			int money = SaveLoadData.loadInt("money",0);
			
			money += cantidad;
			
			SaveLoadData.saveInt("money",money,true);
		}
	}
	
	void del_checkpackextreme(){
		PlayerPrefs.DeleteKey("pack03_bug_recover");
		Application.LoadLevel("main");
	}
	
	/// <summary>
	/// Opens the on-screen keyboard with empty starting text and starts calling update_text_hack
	/// every 0.2 seconds from now. execute_hack stops those calls.
	/// </summary>
	void open_hack(){
		touch_keyboard_input = TouchScreenKeyboard.Open("",TouchScreenKeyboardType.Default,false,false,false,true);
		
		InvokeRepeating("update_text_hack",0.0f,0.2f);
	}
	void update_text_hack(){
	}
	
	/// <summary>
	/// Must run after open_hack, which creates touch_keyboard_input. The typed text is matched
	/// exactly and case-sensitively, and unknown text falls to default and does nothing.
	/// </summary>
	void execute_hack(){
		CancelInvoke("update_text_hack");
		string missingit = touch_keyboard_input.text;
					
		HeartsControl heartscontrol;
		int spankyactual;
		int bulletshollactual;
		
		switch(missingit) {
			case "money":
							add_coins(10000);
							write_hack_text(LoadLanguage.gettext("hack succesfully"));
			  break;
			case "full life":
							heartscontrol = GameObject.FindObjectOfType<HeartsControl>();
							// Sets the hearts to a fixed 7, whereas fulllife uses maxHearts.
							heartscontrol.update_hearts(7);
							write_hack_text(LoadLanguage.gettext("hack succesfully"));
			  break;
			case "unlock all":
							unlock_all();
							write_hack_text(LoadLanguage.gettext("hack succesfully"));
			  break;
			case "reset":
							write_hack_text(LoadLanguage.gettext("hack succesfully"));
							Application.LoadLevel("main"); 
			  break;
			case "spanky":
							// The "spanky" and "bullet" commands each add 5 to their saved counts
							// and do not reload a scene.
							spankyactual = SaveLoadData.loadInt("spankys",0);
							SaveLoadData.saveInt("spankys",spankyactual+5,false);
			  break;
			case "bullet":
							bulletshollactual = SaveLoadData.loadInt("bullets_hollow",0);
							SaveLoadData.saveInt("bullets_hollow",bulletshollactual+5,false);
			  break;
		  default: break; }
	}
	
	void write_hack_text(string texto){
	}
	
	/// <summary>
	/// The extra camera size moves up or down by 0.05 with no bound, and update_cam_Text stores
	/// each step immediately.
	/// </summary>
	void aditional_cam_mas(){
		DeadHunter.multiplier_cam_size_aditional += 0.05f;
		update_cam_Text();
	}
	
	void aditional_cam_menos(){
		DeadHunter.multiplier_cam_size_aditional -= 0.05f;
		update_cam_Text();
	}
	
	void update_cam_Text(){
		// Saved through plain PlayerPrefs. The label shows the raw float, so repeated 0.05 steps
		// can show floating-point rounding digits.
		PlayerPrefs.SetFloat("cam_aditional",DeadHunter.multiplier_cam_size_aditional );
		aditional_cam_text.text = DeadHunter.multiplier_cam_size_aditional+"";
		aditional_cam_text.Commit();
	}
	
	/// <summary>
	/// Applies the language at indicelanguage, then reloads "main".
	/// </summary>
	void change_language(){
		string language_chosse = languages_ids[indicelanguage];
		LoadLanguage.change_language_to(language_chosse);
		
		Application.LoadLevel("main");
	}
	
	
	/// <summary>
	/// Moves forward and wraps around: from index 5 ("ru") the next is 0 ("en"). Showing the apply
	/// button marks that a choice is pending.
	/// </summary>
	void select_language_plus(){
		indicelanguage +=1;
		if(indicelanguage>=languages_ids.Count){
			indicelanguage =0;
		}
		btn_apply_language.SetActive(true);
		update_language();
		
	}
	/// <summary>
	/// Moves backward and wraps around: from 0 ("en") it goes to Count - 1, which is 5 ("ru").
	/// </summary>
	void select_language_minus(){
		indicelanguage -=1;
		if(indicelanguage<0){
			indicelanguage =languages_ids.Count-1;
		}
		btn_apply_language.SetActive(true);
		update_language();
	}
	
	/// <summary>
	/// Shows the selected language's name and the apply caption written in that language, not in
	/// the current interface language. A code without a case leaves both texts unchanged.
	/// </summary>
	void update_language(){
		string language_chosse = languages_ids[indicelanguage];
		
		switch(language_chosse) { case "es":
				btn_language_text.text = "ESPAÑOL";
				btn_apply_text.text = "APLICAR";
  			break;
			case "en":
				btn_language_text.text = "ENGLISH";
				btn_apply_text.text = "APPLY";
			break;
			case "fr":
				btn_language_text.text = "FRANÇAIS";
				btn_apply_text.text = "APPLIQUER";
			break;
			case "it":
				btn_language_text.text = "ITALIANO";
				btn_apply_text.text = "APPLICA";
			break;
			case "de":
				btn_language_text.text = "DEUTSCH";
			  btn_apply_text.text = "ANWENDEN";
			break;
			case "ru":
				btn_language_text.text = "русский";
				btn_apply_text.text = "ОТНОСИТЬСЯ";
			break;
		  default: break; }
		
		
		btn_language_text.Commit();
		btn_apply_text.Commit();
		
	}
	
	/// <summary>
	/// Sets trailer mode and rainy weather, then loads the "room" scene.
	/// </summary>
	void show_credits(){
		DeadHunter.MODE_TRAILER=true;
		LoadMission.weather = "rain";
		Application.LoadLevel("room");		
	}
	
	void hide_credits(){
		options_container.SetActive(true);
	}
	
	/// <summary>
	/// Sets DeadHunter.secondsNextDaily to 10 and reloads "main".
	/// </summary>
	void daily_to_seconds(){
		DeadHunter.secondsNextDaily = 10;
		Application.LoadLevel("main");
	}
	
	/// <summary>
	/// dogsplus and radarcellsplus each add 5 to their saved count and reload "main".
	/// </summary>
	void dogsplus(){
		int dogsactuales = SaveLoadData.loadInt("dogs_received",0);
		
		SaveLoadData.saveInt("dogs_received",dogsactuales+5,false);
		
		Application.LoadLevel("main");
	}
	
	void radarcellsplus(){
		int radarcells = SaveLoadData.loadInt("radarcells",0);
		
		SaveLoadData.saveInt("radarcells",radarcells+5,false);
		
		Application.LoadLevel("main");
	}
	
	/// <summary>
	/// Sets both money and gold to 0 and reloads "main".
	/// </summary>
	void reset_coins(){
		SaveLoadData.saveInt("money",0,false);
		SaveLoadData.saveInt("gold",0,true);
		Application.LoadLevel("main");

	}
	
	/// <summary>
	/// Sets DeadHunter.OneDogEverySeconds to 60 and reloads "main".
	/// </summary>
	void dog_eachseconds(){
		
		DeadHunter.OneDogEverySeconds = 60;
		
		Application.LoadLevel("main");
	}
	
	/// <summary>
	/// Marks notes 1 to 12 as won ("note_1_win" to "note_12_win"), sets show_note_unlocked to 12
	/// and opens the missions scene.
	/// </summary>
	void notes_unlock(){
		for(int i=0;i<12;i++){
			PlayerPrefs.SetInt("note_"+(i+1)+"_win",1);
		}
		
		DeadHunter.show_note_unlocked = 12;
		Application.LoadLevel("missions");
	}
	
	void noshadows(){
		if(DeadHunter.show_shadows){
			DeadHunter.show_shadows = false;
		}else{
			DeadHunter.show_shadows = true;
		}
			
		Application.LoadLevel("main");
	}

	/// <summary>
	/// This only switches glow effects off; nothing in this class switches them back on.
	/// </summary>
	void noglow(){
		DeadHunter.show_GLOW_EFFECTS = false;
		Application.LoadLevel("main");
	}
	
	
	/// <summary>
	/// Sets DeadHunter.maxFramesPerSecond to 60 and reloads "main".
	/// </summary>
	void set60fps(){
		DeadHunter.maxFramesPerSecond = 60;
		Application.LoadLevel("main");
	}
	
	void restore_purchases(){
	}
	
	
	/// <summary>
	/// Runs 100 rounds of writing random values to the saved keys and reading them back, logging
	/// the round number each time.
	/// </summary>
	void TEST_ENCRYPTACION_LOOP(){
		
		for(int i=0;i<100;i++){
			Debug.Log("intento:"+i);
			TEST_SAVE_ENCRYPTACION();
			TEST_LOAD_ENCRYPTACION();
		}
		
	}
	
	
	/// <summary>
	/// Writes random values into region keys, weapon keys and many single keys. With integer
	/// bounds, Random.Range excludes the maximum, so Range(1,4) gives 1 to 3, Range(1,2) always
	/// gives 1, and Range(1,1) returns 1.
	/// </summary>
	void TEST_SAVE_ENCRYPTACION(){
		// SAVE INT
		for(int i=0;i<=DeadHunter.numero_regiones;i++){
			// This region loop runs from 0 to numero_regiones inclusive, one index more than
			// unlock_all covers.
			SaveLoadData.saveInt("last_diary_day_unblocked_" + i, UnityEngine.Random.Range(1,10),false);
			SaveLoadData.saveInt("last_type_mission_selected" + i, UnityEngine.Random.Range(1,4),false);
			SaveLoadData.saveInt("last_zombie_day_unblocked_" + i, UnityEngine.Random.Range(1,4),false);
			SaveLoadData.saveInt("last_special_day_unblocked_" + i, UnityEngine.Random.Range(1,40),false);
			SaveLoadData.saveInt("last_type_mission_selected" + i, UnityEngine.Random.Range(1,4),false);
			SaveLoadData.saveInt("last_daily_day_unblocked_" + i, UnityEngine.Random.Range(1,4),false);
			SaveLoadData.saveInt("couldplay_daily_" + i, UnityEngine.Random.Range(1,2),false);
			SaveLoadData.saveInt("last_daily_" + i, UnityEngine.Random.Range(1,10),false);
			
			SaveLoadData.saveInt("region_unlocked_" + i, UnityEngine.Random.Range(1,4),false);
			SaveLoadData.saveInt("last_partidasjugadas_" + i, UnityEngine.Random.Range(1,40),false);
			SaveLoadData.saveInt("partidasjugadas_" + i, UnityEngine.Random.Range(1,100),false);
			
		}
		for(int i=0;i<20;i++){
			// Covers weapon ids 0 to 19.
			SaveLoadData.saveInt("weapon_"+i+"_unlocked",UnityEngine.Random.Range(1,2),false);
			
			SaveLoadData.saveInt("status_weapon_"+i+"_power",UnityEngine.Random.Range(1,5),false);
			
			SaveLoadData.saveInt("status_weapon_"+i+"_stability",UnityEngine.Random.Range(1,5),false);
			
			SaveLoadData.saveInt("status_weapon_"+i+"_zoom",UnityEngine.Random.Range(1,5),false);
			
			SaveLoadData.saveInt("status_weapon_"+i+"_capacity",UnityEngine.Random.Range(1,5),false);
			
			SaveLoadData.saveInt("future_weapon_"+i+"_capacity_timestamp",UnityEngine.Random.Range(1,100000),false);
			
			SaveLoadData.saveInt("future_weapon_"+i+"_zoom_timestamp",UnityEngine.Random.Range(1,100000),false);
			
			SaveLoadData.saveInt("future_weapon_"+i+"_stability_timestamp",UnityEngine.Random.Range(1,100000),false);
			
			SaveLoadData.saveInt("future_weapon_"+i+"_power_timestamp",UnityEngine.Random.Range(1,100000),false);
			
			SaveLoadData.saveInt("future_weapon_"+i+"_capacity_futurestatus",UnityEngine.Random.Range(1,5),false);
			
			SaveLoadData.saveInt("future_weapon_"+i+"_zoom_futurestatus",UnityEngine.Random.Range(1,5),false);
			
			SaveLoadData.saveInt("future_weapon_"+i+"_stability_futurestatus",UnityEngine.Random.Range(1,5),false);
			
			SaveLoadData.saveInt("future_weapon_"+i+"_power_futurestatus",UnityEngine.Random.Range(1,5),false);
			
		}
		
		
		// SAVE INT
		SaveLoadData.saveInt("lastday_reward",UnityEngine.Random.Range(1,50),false);
		
		SaveLoadData.saveInt("last_mission_number_unblocked",UnityEngine.Random.Range(1,20),false);
		
		SaveLoadData.saveInt("last_type_mission_selected",UnityEngine.Random.Range(1,5),false);
		
		SaveLoadData.saveInt("last_type_mission_unblocked",UnityEngine.Random.Range(1,4),false);
		
		SaveLoadData.saveInt("last_map_unblocked",UnityEngine.Random.Range(1,5),false);
		
		SaveLoadData.saveInt("new_type_unblocked",UnityEngine.Random.Range(1,5),false);
		
		SaveLoadData.saveInt("new_region_unblocked",UnityEngine.Random.Range(1,5),false);
		
		SaveLoadData.saveInt("mode_extreme",UnityEngine.Random.Range(1,5),false);
		
		
		SaveLoadData.saveInt("missiles",UnityEngine.Random.Range(1,500),false);
		
		SaveLoadData.saveInt("zombies_killed",UnityEngine.Random.Range(1,5000000),false);
		
		SaveLoadData.saveInt("radarcells",UnityEngine.Random.Range(1,5000000),false);
		
		SaveLoadData.saveInt("bullets_hollow",UnityEngine.Random.Range(1,5000000),false);
		
		SaveLoadData.saveInt("spankys",UnityEngine.Random.Range(1,5000000),false);
		
		SaveLoadData.saveInt("dogs_received",UnityEngine.Random.Range(1,5000000),false);
		
		SaveLoadData.saveInt("fbinitialgold",UnityEngine.Random.Range(1,5000000),false);
		
		SaveLoadData.saveInt("maxfbfriends",UnityEngine.Random.Range(1,5000000),false);
		
		SaveLoadData.saveInt("gold",UnityEngine.Random.Range(1,5000000),false);
		
		SaveLoadData.saveInt("heart_every_minutes",UnityEngine.Random.Range(1,5000),false);
		
		SaveLoadData.saveInt("multiplier_coins",UnityEngine.Random.Range(1,50),false);
		
		SaveLoadData.saveInt("multiplier_secretbox",UnityEngine.Random.Range(1,4),false);
		
		SaveLoadData.saveInt("usuarioPago",UnityEngine.Random.Range(1,2),false);
		
		SaveLoadData.saveInt("id_arma_primaria",UnityEngine.Random.Range(1,17),false);
		
		SaveLoadData.saveInt("id_arma_selected",UnityEngine.Random.Range(1,17),false);
		
		SaveLoadData.saveInt("id_arma_secundaria",UnityEngine.Random.Range(1,17),false);
		
		SaveLoadData.saveInt("money",UnityEngine.Random.Range(1,170000000),false);
		
		SaveLoadData.saveInt("transactions",UnityEngine.Random.Range(1,17000),false);
		
		SaveLoadData.saveInt("usuarioPago",UnityEngine.Random.Range(1,2),false);
		
		SaveLoadData.saveInt("tutorial_status",UnityEngine.Random.Range(1,99),false);
		
		SaveLoadData.saveInt("show_improve_tutorial",UnityEngine.Random.Range(1,17),false);
		
		SaveLoadData.saveInt("isCopyScenes",UnityEngine.Random.Range(1,1),false);
		
		SaveLoadData.saveInt("last_map_selected",UnityEngine.Random.Range(1,5),false);
		
		SaveLoadData.saveInt("partidasjugadas",UnityEngine.Random.Range(1,174),false);
		
		// These three keys go directly through EncryptedPlayerPrefs rather than through
		// SaveLoadData.
		EncryptedPlayerPrefs.SetInt("last_dog_date",UnityEngine.Random.Range(1,17));
		
		EncryptedPlayerPrefs.SetInt("actual_hearts",UnityEngine.Random.Range(-17,17));
		
		EncryptedPlayerPrefs.SetInt("install_date",UnityEngine.Random.Range(1,12323237));
		
		SaveLoadData.saveInt("last_scrollzoom",UnityEngine.Random.Range(-17,17),false);
		
		SaveLoadData.saveInt("dinerogastado",UnityEngine.Random.Range(-17,17),false);
		
		SaveLoadData.saveInt("move_sensibilidad",UnityEngine.Random.Range(-17,17),false);
		
		
		// SAVE FLOATS
		SaveLoadData.saveFloat("rank",UnityEngine.Random.Range(1.0f,10.123233f),false);
		EncryptedPlayerPrefs.SetFloat("cam_aditional",UnityEngine.Random.Range(1.0f,10.123233f));
		
		// SAVE VECTOR 3
		SaveLoadData.saveInt("btn_fire_x", UnityEngine.Random.Range(-17,17),false);
		SaveLoadData.saveInt("btn_fire_y", UnityEngine.Random.Range(-17,17),false);
		
		SaveLoadData.saveInt("btn_swap_x", UnityEngine.Random.Range(-17,17),false);
		SaveLoadData.saveInt("btn_swap_y", UnityEngine.Random.Range(-17,17),false);
		
		SaveLoadData.saveInt("btn_zoom_x", UnityEngine.Random.Range(-17,17),false);
		SaveLoadData.saveInt("btn_zoom_y", UnityEngine.Random.Range(-17,17),false);
		
		SaveLoadData.saveInt("btn_extras_x", UnityEngine.Random.Range(-17,17),false);
		SaveLoadData.saveInt("btn_extras_y", UnityEngine.Random.Range(-17,17),false);
		
		SaveLoadData.saveInt("ui_panelbalas_x", UnityEngine.Random.Range(-17,17),false);
		SaveLoadData.saveInt("ui_panelbalas_y", UnityEngine.Random.Range(-17,17),false);
		
		SaveLoadData.saveInt("btn_right_x", UnityEngine.Random.Range(-17,17),false);
		SaveLoadData.saveInt("btn_right_y", UnityEngine.Random.Range(-17,17),false);
		
		SaveLoadData.saveInt("btn_left_x", UnityEngine.Random.Range(-17,17),false);
		SaveLoadData.saveInt("btn_left_y", UnityEngine.Random.Range(-17,17),false);
		
		SaveLoadData.saveInt("btn_slider_x", UnityEngine.Random.Range(-17,17),false);
		SaveLoadData.saveInt("btn_slider_y", UnityEngine.Random.Range(-17,17),false);
		
		SaveLoadData.saveInt("btn_pause_x", UnityEngine.Random.Range(-17,17),false);
		SaveLoadData.saveInt("btn_pause_y", UnityEngine.Random.Range(-17,17),false);
		
		// The email key is given a number converted to a string.
		SaveLoadData.saveString("email",UnityEngine.Random.Range(-17,17)+"",false);
		
	}
	
	/// <summary>
	/// Reads back every key the save test wrote, using the same region range, the same weapon ids
	/// and the same stores. The values read are discarded and never compared with what was written.
	/// </summary>
	void TEST_LOAD_ENCRYPTACION(){
		// LOAD INT
		for(int i=0;i<=DeadHunter.numero_regiones;i++){
			SaveLoadData.loadInt("last_diary_day_unblocked_" + i, 0);
			SaveLoadData.loadInt("last_type_mission_selected" + i, 0);
			SaveLoadData.loadInt("last_zombie_day_unblocked_" + i, 0);
			SaveLoadData.loadInt("last_special_day_unblocked_" + i, 0);
			SaveLoadData.loadInt("last_type_mission_selected" + i, 0);
			SaveLoadData.loadInt("last_daily_day_unblocked_" + i, 0);
			SaveLoadData.loadInt("couldplay_daily_" + i, 0);
			SaveLoadData.loadInt("last_daily_" + i, 0);
			
			SaveLoadData.loadInt("region_unlocked_" + i, 0);
			SaveLoadData.loadInt("last_partidasjugadas_" + i, 0);
			SaveLoadData.loadInt("partidasjugadas_" + i, 0);
			
		}
		for(int i=0;i<20;i++){
			SaveLoadData.loadInt("weapon_"+i+"_unlocked",0);
			
			SaveLoadData.loadInt("status_weapon_"+i+"_power",0);
			
			SaveLoadData.loadInt("status_weapon_"+i+"_stability",0);
			
			SaveLoadData.loadInt("status_weapon_"+i+"_zoom",0);
			
			SaveLoadData.loadInt("status_weapon_"+i+"_capacity",0);
			
			SaveLoadData.loadInt("future_weapon_"+i+"_capacity_timestamp",0);
			
			SaveLoadData.loadInt("future_weapon_"+i+"_zoom_timestamp",0);
			
			SaveLoadData.loadInt("future_weapon_"+i+"_stability_timestamp",0);
			
			SaveLoadData.loadInt("future_weapon_"+i+"_power_timestamp",0);
			
			SaveLoadData.loadInt("future_weapon_"+i+"_capacity_futurestatus",0);
			
			SaveLoadData.loadInt("future_weapon_"+i+"_zoom_futurestatus",0);
			
			SaveLoadData.loadInt("future_weapon_"+i+"_stability_futurestatus",0);
			
			SaveLoadData.loadInt("future_weapon_"+i+"_power_futurestatus",0);
			
		}
		
		
		// LOAD INT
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
		
		SaveLoadData.loadInt("id_arma_primaria",0);
		
		SaveLoadData.loadInt("id_arma_selected",0);
		
		SaveLoadData.loadInt("id_arma_secundaria",0);
		
		SaveLoadData.loadInt("money",0);
		
		SaveLoadData.loadInt("transactions",0);
		
		SaveLoadData.loadInt("usuarioPago",0);
		
		SaveLoadData.loadInt("tutorial_status",0);
		
		SaveLoadData.loadInt("show_improve_tutorial",0);
		
		SaveLoadData.loadInt("isCopyScenes",0);
		
		SaveLoadData.loadInt("last_map_selected",0);
		
		SaveLoadData.loadInt("partidasjugadas",0);
		
		EncryptedPlayerPrefs.GetInt("last_dog_date",0);
		
		EncryptedPlayerPrefs.GetInt("actual_hearts",0);
		
		EncryptedPlayerPrefs.GetInt("install_date",0);
		
		SaveLoadData.loadInt("last_scrollzoom",0);
		
		SaveLoadData.loadInt("dinerogastado",0);
		
		SaveLoadData.loadInt("move_sensibilidad",0);
		
		
		// LOAD FLOATS
		SaveLoadData.loadFloat("rank",0.0f);
		// Read through EncryptedPlayerPrefs, matching how the save test wrote this key.
		EncryptedPlayerPrefs.GetFloat("cam_aditional",0);
		
		// LOAD VECTOR 3
		SaveLoadData.loadInt("btn_fire_x", 0);
		SaveLoadData.loadInt("btn_fire_y", 0);
		
		SaveLoadData.loadInt("btn_swap_x", 0);
		SaveLoadData.loadInt("btn_swap_y", 0);
		
		SaveLoadData.loadInt("btn_zoom_x",0);
		SaveLoadData.loadInt("btn_zoom_y",0);
		
		SaveLoadData.loadInt("btn_extras_x",0);
		SaveLoadData.loadInt("btn_extras_y",0);
		
		SaveLoadData.loadInt("ui_panelbalas_x", 0);
		SaveLoadData.loadInt("ui_panelbalas_y",0);
		
		SaveLoadData.loadInt("btn_right_x",0);
		SaveLoadData.loadInt("btn_right_y",0);
		
		SaveLoadData.loadInt("btn_left_x",0);
		SaveLoadData.loadInt("btn_left_y",0);
		
		SaveLoadData.loadInt("btn_slider_x",0);
		SaveLoadData.loadInt("btn_slider_y",0);
		
		SaveLoadData.loadInt("btn_pause_x",0);
		SaveLoadData.loadInt("btn_pause_y",0);
		
		SaveLoadData.loadString("email","");
		
	}
	
}
