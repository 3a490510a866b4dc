/*
 * Drives the mission selection screen: Start loads weapons, statistics and regions, awards notes
 * and unlocks regions from stored progress, picks the region to show, then builds its panel
 * through update_mission. The shared state is the current region, its unlocked flag and the
 * selected mission type held in LoadMission.last_type_mission_selected. Swipes, the region arrows
 * and the four mission-type buttons change that state and call update_mission again to rebuild the
 * panel. Progress is kept in SaveLoadData and PlayerPrefs keys such as region_unlocked_N and
 * note_N_win, so values one method writes are read back by others and by the next visit. A play
 * press checks hearts, weapon requirements and the daily allowance, then loads the level scene
 * after a short delay; DeadHunter.is_ui_window_opened blocks most input while a popup or load is
 * active.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
using System;

public class MissionControl : MonoBehaviour
{
	/// <summary>
	/// Scene loader found or created in Start; load_game_scene uses it when present and falls back
	/// to an async load otherwise.
	/// </summary>
	ui_loading_scene myloader;
	/// <summary>
	/// Looked up again on every play press rather than cached at Start.
	/// </summary>
	HeartsControl heartscontrol;

	public tk2dTextMesh title_region;
	/// <summary>
	/// Id of the region on show, as stored in LoadMission.available_regions; update_mission indexes
	/// titles by this id's position in that list, so it must be a member.
	/// </summary>
	public int region;
	/// <summary>
	/// Stored region_unlocked_&lt;region&gt; flag, 0 or 1. Region 1 is treated as playable even
	/// when this is 0, which is why most checks also test region == 1.
	/// </summary>
	public int region_unlocked;
	public int actual_mission;
	public int region_selected;
	/// <summary>
	/// Mission count for the selected type; update_mission sets it for types 1 to 3 and leaves the
	/// previous value for type 4.
	/// </summary>
	public int mission_max_value;
	/// <summary>
	/// Mission id passed to LoadMission.carga_mision, taken from the last unlocked mission of the
	/// selected type.
	/// </summary>
	public int mission_selected_id;

	public btn_missionbox diary_btn;
	public btn_missionbox specialday_btn;
	public btn_missionbox zombieday_btn;
	public btn_missionbox dailyday_btn;

	public tk2dTextMesh description_mission_text;
	public tk2dTextMesh reward_mission_text;
	public tk2dTextMesh armamento_cedido_name_text;
	public tk2dTextMesh armamento_cedido_level_text;

	public GameObject ui_recommended_container;
	public GameObject ui_armamento_cedido_container;
	public Transform ui_armamento_pos;
	/// <summary>
	/// Spinning model of the lent weapon; each refresh deactivates the previous one before creating
	/// a new one.
	/// </summary>
	private GameObject armamento_prefab;
	public GameObject ui_btn_see_superzombies;
	public GameObject ui_btn_see_misiondescription;
	public ProgressBarSelected[] barras_arma_cedida;
	public GameObject ui_recomended_obj_template;
	/// <summary>
	/// Every requirement tag created by create_recomended_tag, passed or failed; update_mission
	/// destroys them at the start of the next rebuild.
	/// </summary>
	public List<GameObject> ui_recomended;
	/// <summary>
	/// Only the failed tags; rebuilt as a new list on each refresh.
	/// </summary>
	public List<GameObject> ui_NOT_recomended;
	/// <summary>
	/// Count of failed requirement tags. It gates the warning dialogs in play and the best-weapon
	/// or improve buttons, and is zero when the mission lends a weapon.
	/// </summary>
	public int no_recomended_values = 0;
	public GameObject uiuppermenu_prefab;

	/// <summary>
	/// Set once play has started the level load, so repeated presses do nothing.
	/// </summary>
	bool pressplay;
	public GameObject btn_improve_weapon;
	public GameObject btn_show_best_Weapon;
	public tk2dTextMesh recommended_weapon_text;
	public tk2dSlicedSprite btn_play;
	public BoxCollider btn_play_collider;
	public tk2dTextMesh btn_text;
	public tk2dTextMesh ui_equiporecomendado;
	public GameObject ui_box_recomended;
	public GameObject ui_box_accept;
	public GameObject ui_box_obligatoriobetterweapon;
	public GameObject ui_box_aceptar_con_shop;

	public GameObject btn_next_region;
	public GameObject btn_previous_region;
	public GameObject ui_box_template;
	public GameObject ui_detailedmission_container;
	public GameObject ui_locked_container;
	public tk2dTextMesh text_lock_description;

	public GameObject btn_editor;
	/// <summary>
	/// Set only by the fallback async load; Update shows its progress on the play button text.
	/// </summary>
	AsyncOperation async;
	/// <summary>
	/// Set when play starts a load; show_best_weapon, load_mejora_scene and atras then refuse to
	/// change scene.
	/// </summary>
	bool loadinggame;

	//UNLOCK NOTES
	public tk2dTextMesh[] notes_text;
	/// <summary>
	/// The note arrays are parallel and indexed by slot 0 to 3; update_notes loops over four slots,
	/// so each needs at least four entries.
	/// </summary>
	public tk2dTextMesh[] notes_counter_text;
	public GameObject[] notes_icon_ok;
	public GameObject[] notes_icon_nook;
	public GameObject[] notes_icon_sprite;
	public tk2dSprite note_bg_sprite;
	public tk2dSprite[] note_bts_bg_sprite;
	//UNLOCK NOTES

	public GameObject icon_weapon_primary;
	public GameObject icon_weapon_secundary;

	public tk2dBaseSprite btn_editor_sprite;
	public tk2dTextMesh editor_text;
	public tk2dTextMesh editor_unlockzombies_text;
	public GameObject editor_locked;
	public GameObject btn_editmision;
	public GameObject btn_NEW_editmision_master;
	public GameObject btn_NEW_editmision_request;
	public GameObject btn_NEW_editmision_purchased;
	public tk2dTextMesh unlockpreciotext;
	public GameObject unlockmap_btn;

	//EXTREME
	public GameObject unlockmodeextreme_obj;
	public Transform unlockmodeextreme_weaponreference;
	/// <summary>
	/// Model shown on the extreme page, created once by next_region and reused on later visits.
	/// </summary>
	private GameObject WEAPON26;
	//END EXTREME

	void Start () {
		// Start order matters: weapons, statistics and regions are loaded before
		// check_unlock_notes, which may write new_region_unblocked, and that key is read
		// afterwards to pick the region.
		DeadHunter.ultima_pantalla_visitada = "Mission Screen";
		myloader = FindObjectOfType<ui_loading_scene>();
		// Reuses a loader already in the scene, otherwise creates one from its prefab.
		if(!myloader){
			GameObject obj = Instantiate(Resources.Load("Prefabs/UI_LOADING_SCENE")) as GameObject;
			myloader = obj.GetComponent<ui_loading_scene>();
		}

		// Clears flags that may still be set from the previous scene, so input on this screen
		// starts unblocked.
		DeadHunter.is_ui_window_opened = false;
		DeadHunter.open_ui_options = false;
		if(DeadHunter.MODE_DEVELOPER){
			if(btn_editor){
				btn_editor.SetActive(true);
			}
		}else{
			if(btn_editor){
				btn_editor.SetActive(false);
			}
		}

		// Entering this screen always leaves local editor and test mission modes.
		DeadHunter.MODE_LEVEL_LOCAL_EDITOR = false;
		DeadHunter.MODE_TEST_LOCALMISSION = false;
		if(DeadHunter.MODE_EXTREME){
			GameObject extremeobj = Instantiate(Resources.Load("Prefabs/modeextreme")) as GameObject;
		}

		// In extreme mode, but not its second version, region 5 is unlocked once and flagged as
		// newly unlocked, so the popup below shows it on this visit.
		if(DeadHunter.MODE_EXTREME && !DeadHunter.MODE_EXTREMEv2){
			if(SaveLoadData.loadInt("region_unlocked_5", 0) == 0){
				SaveLoadData.saveInt("region_unlocked_5", 1);
				SaveLoadData.saveInt("new_region_unblocked", 5,true);
			}
		}

		// Creates the upper menu only when the scene does not already have one.
		GameObject UIUpperMenu = GameObject.Find("UIUpperMenu");
		if(!UIUpperMenu){
			Instantiate(uiuppermenu_prefab);
		}
		// Reloads the weapon tables when they were never loaded or no weapon is selected, and
		// restores the stored primary, secondary and selected ids. The defaults are 0, 0 and 1.
		if(!WeaponsManager.weapons_loaded || WeaponsManager.id_arma_selected == -1){
			WeaponsManager.Load_armas();
			Debug.Log("MissionControl: CARGA ARMAMENTO POR DEFECTO");
			WeaponsManager.id_arma_selected = SaveLoadData.loadInt("id_arma_selected",0);
			WeaponsManager.id_arma_primaria = SaveLoadData.loadInt("id_arma_primaria",0);
			WeaponsManager.id_arma_secundaria = SaveLoadData.loadInt("id_arma_secundaria",1);
		}
		if(!Metricas.estadisticas_fileloaded){
			Metricas.estadisticas_load_from_file();
		}

		SaveMissions.checkpath();
		int issceneCopy = SaveLoadData.loadInt("isCopyScenes",0);
		// Copies the bundled missions to documents storage once; the isCopyScenes flag stops
		// repeats on later visits. Builds that load levels from resources skip the copy.
		if(issceneCopy != 1 && !DeadHunter.MODE_LEVEL_LOADFROMRESOURCES){
			SaveMissions.copyResourcesToDocuments();
			SaveLoadData.saveInt("isCopyScenes",1);
		}

		LoadMission.check_available_regions();
		LoadMission.load_regions_names();
		// Must run before new_region_unblocked is read below, because awarding the last note of a
		// group writes that key.
		check_unlock_notes();

		// Joins map, type and mission number with no separator, so map 1, type 1, mission 2 gives
		// "112"; only this string drives the tutorial switch below. Multi-digit parts such as
		// mission 10 give "1110", which matches no case.
		string last_map_played_name = SaveLoadData.loadInt("last_map_unblocked",1)+""+SaveLoadData.loadInt("last_type_mission_unblocked",1)+""+SaveLoadData.loadInt("last_mission_number_unblocked",1);
		string last_map_played_current = LoadMission.last_map_played+""+LoadMission.last_type_mission_played+""+LoadMission.last_number_mission_played;

		int new_type_unblocked = SaveLoadData.loadInt("new_type_unblocked",0);

		// Picks the region in priority order: a newly unlocked region (with a congratulation
		// popup, after which the key is deleted so it shows once), then the last selected map,
		// then the last played map, then the first available region.
		int new_region_unblocked = SaveLoadData.loadInt("new_region_unblocked",0);
		if(new_region_unblocked != 0){
			DeadHunter.is_ui_window_opened = true;
			GameObject obj = Instantiate(ui_box_template) as GameObject;
			obj.SendMessage("changetext",LoadLanguage.gettext("CONGRATULATIONS"), SendMessageOptions.DontRequireReceiver);
			obj.SendMessage("changetext2",LoadLanguage.gettext("NEW PLACE UNLOCKED!"), SendMessageOptions.DontRequireReceiver);
			region = new_region_unblocked;
			SaveLoadData.deleteKey("new_region_unblocked");
		}else if(SaveLoadData.exist("last_map_selected")){
			region = SaveLoadData.loadInt("last_map_selected",1);
		}else if(LoadMission.last_map_played != 0){
			region = LoadMission.last_map_played;
		}else{
			region = LoadMission.available_regions[0];
		}

		// A newly unlocked mission type gets its own popup, and its flag is deleted so the popup
		// shows once. Types 2 to 4 are stored as this region's selected type, and type 4 is also
		// set in memory.
		if(new_type_unblocked != 0){
			DeadHunter.is_ui_window_opened = true;
			GameObject obj = Instantiate(ui_box_template) as GameObject;
			obj.SendMessage("changetext",LoadLanguage.gettext("CONGRATULATIONS"), SendMessageOptions.DontRequireReceiver);
			obj.SendMessage("changetext2",LoadLanguage.gettext("NEW MODE UNLOCKED!"), SendMessageOptions.DontRequireReceiver);
			SaveLoadData.deleteKey("new_type_unblocked");
			if(new_type_unblocked == 2  || new_type_unblocked == 3 || new_type_unblocked == 4){
				Debug.Log("new type unbloqueck"+new_type_unblocked);
				SaveLoadData.saveInt("last_type_mission_selected"+region,new_type_unblocked);
			}
			if(new_type_unblocked == 4){
				LoadMission.last_type_mission_selected = 4;
			}


		}

		// Read after the region is chosen, because the key includes the region id.
		region_unlocked = SaveLoadData.loadInt("region_unlocked_"+region,0);


		// Unless this flag is set, the selected type is reset to 1 in memory and in storage for
		// this region. That also replaces a type stored by the new-type block above. The flag is
		// then cleared, so it applies to one visit only.
		if(DeadHunter.hasupdateeweapon){

		}else{
			LoadMission.last_type_mission_selected = 1;
			SaveLoadData.saveInt("last_type_mission_selected"+region,1);
		}

		DeadHunter.hasupdateeweapon = false;

		update_mission();

		int open_tutorial = 0;

		// Tutorial 1 follows mission "112"; tutorial 2 follows missions 1, 3 and 4 to 9 of map 1,
		// type 1. Any other string leaves 0, which means no tutorial.
		switch(last_map_played_name){
			case "112":
				open_tutorial = 1;
				break;
			case "111":
				open_tutorial = 2;
				break;
			case "113":
				open_tutorial = 2;
				break;
			case "114":
				open_tutorial = 2;
				break;
			case "115":
				open_tutorial = 2;
				break;
			case "116":
				open_tutorial = 2;
				break;
			case "117":
				open_tutorial = 2;
				break;
			case "118":
				open_tutorial = 2;
				break;
			case "119":
				open_tutorial = 2;
				break;
	
		
		}

		// The tutorial is suppressed once more than 9 diary days of region 1 are unlocked or
		// region 2 is unlocked. For example, a last diary day of 10 cancels it even after "113".
		int last_diary_unlock = SaveLoadData.loadInt("last_diary_day_unblocked_1",0);
		int second_map_unlocked = SaveLoadData.loadInt("region_unlocked_2",0);
		if(last_diary_unlock > 9 || second_map_unlocked == 1){
			open_tutorial = 0;
		}

		// The prefab is renamed so other code can find it by name; the tutorial starts only if the
		// component is present.
		if(open_tutorial != 0){
			GameObject obj = Instantiate(Resources.Load("Prefabs/MODE_TUTORIAL")) as GameObject;
			obj.name = "MODE_TUTORIAL";
			ModeTutorial _modetutorial = obj.GetComponent<ModeTutorial>();
			if(_modetutorial){
				_modetutorial.ActivarTutorialMissions(open_tutorial);
			}
		}

		check_editor_button();


		//CHECK VICTORY ADMOB

		admobScript ads_admob = FindObjectOfType<admobScript>();
		if(ads_admob){
			ads_admob.check_if_show_instertitial();
			Debug.Log("show_admob: "+DeadHunter.show_admob);
			if(DeadHunter.show_admob){
				ads_admob.request_instertitial ();
			}
		}

		if(DeadHunter.doBackup)
		{
			Backup.Backup_save_to_file();
		}


		if(DeadHunter.ALLOW_LOGGER){
			ScreenCapture.logger_add_line("MENU MISIONES");
		}

	}

	/// <summary>
	/// Only the fallback path in load_game_scene sets async. Progress 0.453 becomes ceil(45.3) =
	/// 46, shown as "LOADING... 46%".
	/// </summary>
	void Update () {

		if(async!=null){
			int progress = Mathf.CeilToInt(async.progress * 100);
			btn_text.text = LoadLanguage.gettext("LOADING")+"... "+progress+"%";
			btn_text.Commit();
		}

	}
	/// <summary>
	/// Opens the level editor on the mission's scene, or "room" when no scene name is set. Like
	/// Start, it copies bundled missions once, but without the resources-mode check.
	/// </summary>
	void mode_editor(){
		if(DeadHunter.is_ui_window_opened){
			return;
		}

		DeadHunter.MODE_LEVEL_EDITOR = true;

		int issceneCopy = SaveLoadData.loadInt("isCopyScenes",0);
		if(issceneCopy != 1){
			SaveMissions.copyResourcesToDocuments();
			SaveLoadData.saveInt("isCopyScenes",1);
		}

		string scene_to_load = "room";
		if(LoadMission.scenename != string.Empty && LoadMission.scenename != null){
			scene_to_load = LoadMission.scenename;
		}

		Application.LoadLevel(scene_to_load);
	}
	/// <summary>
	/// A right swipe goes to the previous region and a left swipe to the next; swipes are ignored
	/// while a popup is open.
	/// </summary>
	void OnSwipe( SwipeGesture gesture) {
		if(DeadHunter.is_ui_window_opened){
			return;
		}
		
		if(gesture.Direction == FingerGestures.SwipeDirection.Right){
			previous_region();
		}else if(gesture.Direction == FingerGestures.SwipeDirection.Left){
			next_region();
		}
	}

	void next_region(){

		if(DeadHunter.is_ui_window_opened){
			return;
		}
		Debug.Log("nextregion");
		// max_regions is the target index: one past the current region, capped at the list size.
		// With regions [1,2,3,4,5] and region 5 at index 4, the cap gives 5, which equals Count
		// and opens the extreme page. With the nIAP key the cap is Count-1, so region 5 is
		// reselected instead. A region missing from the list gives IndexOf -1, so the target
		// becomes index 0.
		int index_region = LoadMission.available_regions.IndexOf(region);
		int max_regions = Mathf.Min(LoadMission.available_regions.Count,index_region+1);

		if(PlayerPrefs.HasKey("nIAP")){
			max_regions = Mathf.Min(LoadMission.available_regions.Count-1,index_region+1);
		}


		// The extreme page is shown past the last region: every mission control is hidden and the
		// rotating model is created on the first visit only.
		if(max_regions == LoadMission.available_regions.Count){
			title_region.text = LoadLanguage.gettext("MODE EXTREME")+"";
			title_region.Commit();
			btn_next_region.SetActive(false);
			unlockmodeextreme_obj.SetActive(true);
			ui_detailedmission_container.SetActive(false);
			btn_play_collider.gameObject.SetActive(false);
			diary_btn.gameObject.SetActive(false);
			zombieday_btn.gameObject.SetActive(false);
			specialday_btn.gameObject.SetActive(false);
			dailyday_btn.gameObject.SetActive(false);
			if(PlayerPrefs.HasKey("nIAP")){
				btn_NEW_editmision_master.SetActive(false);
			}else{
				btn_editmision.SetActive(false);
			}
			ui_locked_container.SetActive(false);
			if(WEAPON26 == null){
				// The model is parented to the reference transform and given an endless linear
				// 360-degree turn every 15 seconds.
				WEAPON26 = Instantiate(Resources.Load("Prefabs/DH_Beast_menu"),unlockmodeextreme_weaponreference.position,Quaternion.Euler(9,223,16)) as GameObject;
				WEAPON26.transform.parent = unlockmodeextreme_weaponreference; 
				iTween.RotateAdd(WEAPON26, iTween.Hash("y", 360, "time", 15, "delay", .1f,"easetype", "linear", "looptype", iTween.LoopType.loop));
			}
		}else{
			unlockmodeextreme_obj.SetActive(false);
			// Safe to index because the other branch took the case where max_regions equals Count.
			int new_region = LoadMission.available_regions[max_regions];
			int new_region_unlocked = SaveLoadData.loadInt("region_unlocked_"+new_region,0);
			// Only a region that passes existeregion becomes current. Its selection is stored only
			// when unlocked, so a locked region is not reopened on the next visit.
			if(LoadMission.existeregion(new_region)){
				region_unlocked = new_region_unlocked;
				region = new_region;
				if(region_unlocked == 1){
					SaveLoadData.saveInt("last_map_selected",new_region);
				}
				// Changing region always starts on mission type 1.
				LoadMission.last_type_mission_selected = 1;
				update_mission();
			}

			if(DeadHunter.ALLOW_LOGGER){
				ScreenCapture.logger_add_line("MIRAS LA REGION SIGUIENTE "+new_region);
			}
		}
	}
	void previous_region(){
		if(DeadHunter.is_ui_window_opened){
			return;
		}
		// From the extreme page (past the last region) back is the last region.
		int index_region = unlockmodeextreme_obj.activeSelf ? LoadMission.available_regions.Count : LoadMission.available_regions.IndexOf(region);
		unlockmodeextreme_obj.SetActive(false);
		// The index is clamped at 0, so pressing back on the first region stays there. From the
		// extreme page the index is Count, so back lands on the last region.
		int max_regions = Mathf.Max(0,index_region-1);
		int new_region = LoadMission.available_regions[max_regions];
		
		int new_region_unlocked = SaveLoadData.loadInt("region_unlocked_"+new_region,0);
		if(LoadMission.existeregion(new_region)){
			region_unlocked = new_region_unlocked;
			region = new_region;
			// Region 1 is stored even when its flag is 0, because it is always playable.
			if(region_unlocked == 1 || region == 1){
				SaveLoadData.saveInt("last_map_selected",new_region);
			}

			LoadMission.last_type_mission_selected = 1;
			update_mission();
		}

		if(DeadHunter.ALLOW_LOGGER){
			ScreenCapture.logger_add_line("MIRAS LA REGION ANTERIOR "+new_region);
		}

	}

	void check_editor_button(){
		// Each region's superzombie count is capped at 4 before summing, so both regions must
		// contribute and the editor unlocks at 6 or more. For example, 4 + 1 = 5 stays locked and
		// shows min(5, 6-5) = 1 missing. With 0 + 0 it shows min(5, 6) = 5.
		int last_zombie_1 = Mathf.Min(4,SaveLoadData.loadInt("last_zombie_day_unblocked_1",0));
		int last_zombie_2 = Mathf.Min(4,SaveLoadData.loadInt("last_zombie_day_unblocked_2",0));
		int last_zombies = last_zombie_1+last_zombie_2;
		if(last_zombies > 5){
			editor_locked.SetActive(false);
			btn_editor_sprite.color = new Color(1,1,1,1);
			editor_text.color = new Color(1,1,1,0.6f);
			btn_editor_sprite.collider.enabled = true;
		}else{
			editor_locked.SetActive(true);
			btn_editor_sprite.color = new Color(1,1,1,0.5f);
			editor_text.color = new Color(1,1,1,0.3f);
			btn_editor_sprite.collider.enabled = false;

			int superzombies_missing = Mathf.Min(5,6-last_zombies);
			editor_unlockzombies_text.text = LoadLanguage.gettext("UNLOCK")+" "+superzombies_missing+" "+LoadLanguage.gettext("SUPERZOMBIES");
			editor_unlockzombies_text.Commit();
		}

		// In developer mode the button can be pressed even while it still looks locked.
		if(DeadHunter.MODE_DEVELOPER){
			btn_editor_sprite.collider.enabled = true;
		}

	}

	/// <summary>
	/// Checks the 16 notes, four per group. Group k unlocks region k+1, and
	/// notes_values_check[id-1] records each note's current progress for update_notes. A note is
	/// awarded once: note_N_win marks it earned, and the PlayerPrefs note_N_check key stops it from
	/// being announced again. Each award also stores that group's target region as the last
	/// selected map, so the next visit opens there.
	/// </summary>
	void check_unlock_notes(){
		//NOTES 1
		int last_diary_day_unblocked_1 = SaveLoadData.loadInt("last_diary_day_unblocked_1",0);
		DeadHunter.notes_values_check[0] = last_diary_day_unblocked_1;
		if(last_diary_day_unblocked_1 >= 25 && PlayerPrefs.GetInt("note_1_check",0) == 0){
			SaveLoadData.saveInt("note_1_win",1);
			DeadHunter.show_note_unlocked = 1;
			PlayerPrefs.SetInt("note_1_check",1);
			SaveLoadData.saveInt("last_map_selected",2);
		}
		int zombies_killed = Metricas.estadisticas_loadInt("zombies_killed",0);
		DeadHunter.notes_values_check[1] = zombies_killed;
		if(zombies_killed >= 50 && PlayerPrefs.GetInt("note_2_check",0) == 0){
			SaveLoadData.saveInt("note_2_win",1);
			PlayerPrefs.SetInt("note_2_check",1);
			DeadHunter.show_note_unlocked = 2;
			SaveLoadData.saveInt("last_map_selected",2);
		}
		int weapon_n6 = SaveLoadData.loadInt("weapon_6_unlocked",0);
		int weapon_n18 = SaveLoadData.loadInt("weapon_18_unlocked",0);
		DeadHunter.notes_values_check[2] = weapon_n6+weapon_n18;
		if(weapon_n6 == 1 || weapon_n18 == 1){
			if(PlayerPrefs.GetInt("note_3_check",0) == 0){
				Debug.Log("NOTA 3 CUMPLIDA");
				SaveLoadData.saveInt("note_3_win",1);
				PlayerPrefs.SetInt("note_3_check",1);
				DeadHunter.show_note_unlocked = 3;
				SaveLoadData.saveInt("last_map_selected",2);
			}
		}

		int last_zombie_day_unblocked_1 = SaveLoadData.loadInt("last_zombie_day_unblocked_1",0);
		DeadHunter.notes_values_check[3] = last_zombie_day_unblocked_1;
		// Notes 4, 8, 12 and 16 need the zombie-day value to equal exactly 99, not reach a
		// threshold.
		if(last_zombie_day_unblocked_1 == 99 && PlayerPrefs.GetInt("note_4_check",0) == 0){
			SaveLoadData.saveInt("note_4_win",1);
			PlayerPrefs.SetInt("note_4_check",1);
			DeadHunter.show_note_unlocked = 4;
			SaveLoadData.saveInt("last_map_selected",2);
		}
		

		//NOTES 2
		int secret_box_viewed = Metricas.estadisticas_loadInt("secret_box_opened",0);
		DeadHunter.notes_values_check[4] = secret_box_viewed;
		if(secret_box_viewed >= 15 && PlayerPrefs.GetInt("note_5_check",0) == 0){
			SaveLoadData.saveInt("note_5_win",1);
			PlayerPrefs.SetInt("note_5_check",1);
			DeadHunter.show_note_unlocked = 5;
			SaveLoadData.saveInt("last_map_selected",3);
		}
		int last_diary_day_unblocked_2 = SaveLoadData.loadInt("last_diary_day_unblocked_2",0);
		DeadHunter.notes_values_check[5] = last_diary_day_unblocked_2;
		if(last_diary_day_unblocked_2 >= 30 && PlayerPrefs.GetInt("note_6_check",0) == 0){
			SaveLoadData.saveInt("note_6_win",1);
			PlayerPrefs.SetInt("note_6_check",1);
			DeadHunter.show_note_unlocked = 6;
			SaveLoadData.saveInt("last_map_selected",3);
		}
		int zombies_headshots = Metricas.estadisticas_loadInt("zombies_headshots",0);
		DeadHunter.notes_values_check[6] = zombies_headshots;
		if(zombies_headshots >= 150 && PlayerPrefs.GetInt("note_7_check",0) == 0){
			SaveLoadData.saveInt("note_7_win",1);
			PlayerPrefs.SetInt("note_7_check",1);
			DeadHunter.show_note_unlocked = 7;
			SaveLoadData.saveInt("last_map_selected",3);
		}
		int last_zombie_day_unblocked_2 = SaveLoadData.loadInt("last_zombie_day_unblocked_2",0);
		DeadHunter.notes_values_check[7] = last_zombie_day_unblocked_2;
		if(last_zombie_day_unblocked_2 == 99 && PlayerPrefs.GetInt("note_8_check",0) == 0){
			SaveLoadData.saveInt("note_8_win",1);
			PlayerPrefs.SetInt("note_8_check",1);
			DeadHunter.show_note_unlocked = 8;
			SaveLoadData.saveInt("last_map_selected",3);
		}
		//NOTES 3

		int last_diary_day_unblocked_3 = SaveLoadData.loadInt("last_diary_day_unblocked_3",0);
		DeadHunter.notes_values_check[8] = last_diary_day_unblocked_3;
		if(last_diary_day_unblocked_3 >= 30 && PlayerPrefs.GetInt("note_9_check",0) == 0){
			SaveLoadData.saveInt("note_9_win",1);
			PlayerPrefs.SetInt("note_9_check",1);
			DeadHunter.show_note_unlocked = 9;
			SaveLoadData.saveInt("last_map_selected",4);
		}

		// zombies_killed is reused, with thresholds of 50, 500 and 600 for notes 2, 10 and 14.
		DeadHunter.notes_values_check[9] = zombies_killed;
		if(zombies_killed >= 500 && PlayerPrefs.GetInt("note_10_check",0) == 0){
			SaveLoadData.saveInt("note_10_win",1);
			PlayerPrefs.SetInt("note_10_check",1);
			DeadHunter.show_note_unlocked = 10;
			SaveLoadData.saveInt("last_map_selected",4);
		}
		int spankys_used = Metricas.estadisticas_loadInt("spankys_usados",0);
		DeadHunter.notes_values_check[10] = spankys_used;
		if(spankys_used >= 10 && PlayerPrefs.GetInt("note_11_check",0) == 0){
			SaveLoadData.saveInt("note_11_win",1);
			PlayerPrefs.SetInt("note_11_check",1);
			DeadHunter.show_note_unlocked = 11;
			SaveLoadData.saveInt("last_map_selected",4);
		}
		int last_zombie_day_unblocked_3 = SaveLoadData.loadInt("last_zombie_day_unblocked_3",0);
		DeadHunter.notes_values_check[11] = last_zombie_day_unblocked_3;
		if(last_zombie_day_unblocked_3 == 99 && PlayerPrefs.GetInt("note_12_check",0) == 0){
			SaveLoadData.saveInt("note_12_win",1);
			PlayerPrefs.SetInt("note_12_check",1);
			DeadHunter.show_note_unlocked = 12;
			SaveLoadData.saveInt("last_map_selected",4);
		}
		//NOTES 4
		int last_diary_day_unblocked_4 = SaveLoadData.loadInt("last_diary_day_unblocked_4",0);
		DeadHunter.notes_values_check[12] = last_diary_day_unblocked_4;
		if(last_diary_day_unblocked_4 >= 25 && PlayerPrefs.GetInt("note_13_check",0) == 0){
			SaveLoadData.saveInt("note_13_win",1);
			DeadHunter.show_note_unlocked = 13;
			PlayerPrefs.SetInt("note_13_check",1);
			SaveLoadData.saveInt("last_map_selected",5);
		}
		DeadHunter.notes_values_check[13] = zombies_killed;
		if(zombies_killed >= 600 && PlayerPrefs.GetInt("note_14_check",0) == 0){
			SaveLoadData.saveInt("note_14_win",1);
			PlayerPrefs.SetInt("note_14_check",1);
			DeadHunter.show_note_unlocked = 14;
			SaveLoadData.saveInt("last_map_selected",5);
		}
		DeadHunter.notes_values_check[14] = zombies_headshots;
		if(zombies_headshots >= 250 && PlayerPrefs.GetInt("note_15_check",0) == 0){
			SaveLoadData.saveInt("note_15_win",1);
			PlayerPrefs.SetInt("note_15_check",1);
			DeadHunter.show_note_unlocked = 15;
			SaveLoadData.saveInt("last_map_selected",5);
		}
		int last_zombie_day_unblocked_4 = SaveLoadData.loadInt("last_zombie_day_unblocked_4",0);
		DeadHunter.notes_values_check[15] = last_zombie_day_unblocked_4;
		if(last_zombie_day_unblocked_4 == 99 && PlayerPrefs.GetInt("note_16_check",0) == 0){
			SaveLoadData.saveInt("note_16_win",1);
			PlayerPrefs.SetInt("note_16_check",1);
			DeadHunter.show_note_unlocked = 16;
			SaveLoadData.saveInt("last_map_selected",5);
		}
		// Local flag that hides the field of the same name. It records whether a region was
		// unlocked during this call, so the notes popup is skipped in favour of the region popup
		// that Start shows from new_region_unblocked.
		bool region_unlocked = false;

		// A group unlocks its region only when all four of its notes are won and the region is
		// still locked. It also resets the last unlocked map, type and mission keys to that
		// region's first diary mission, which feed the tutorial string in Start.
		if(SaveLoadData.loadInt("note_1_win",0) == 1 && SaveLoadData.loadInt("note_2_win",0) == 1 && SaveLoadData.loadInt("note_3_win",0) == 1 && SaveLoadData.loadInt("note_4_win",0) == 1  && SaveLoadData.loadInt("region_unlocked_2",0) == 0){
			SaveLoadData.saveInt("region_unlocked_2",1);
			SaveLoadData.saveInt("last_type_mission_unblocked",1);
			SaveLoadData.saveInt("last_mission_number_unblocked", 1);
			SaveLoadData.saveInt("last_map_unblocked", 2);
			SaveLoadData.saveInt("new_region_unblocked",2);
			region_unlocked = true;
		}
		if(SaveLoadData.loadInt("note_5_win",0) == 1 && SaveLoadData.loadInt("note_6_win",0) == 1 && SaveLoadData.loadInt("note_7_win",0) == 1 && SaveLoadData.loadInt("note_8_win",0) == 1  && SaveLoadData.loadInt("region_unlocked_3",0) == 0){
			
			SaveLoadData.saveInt("region_unlocked_3",1);
			SaveLoadData.saveInt("last_type_mission_unblocked",1);
			SaveLoadData.saveInt("last_mission_number_unblocked", 1);
			SaveLoadData.saveInt("last_map_unblocked", 3);
			SaveLoadData.saveInt("new_region_unblocked",3);
			region_unlocked = true;
		}

		if(SaveLoadData.loadInt("note_9_win",0) == 1 && SaveLoadData.loadInt("note_10_win",0) == 1 && SaveLoadData.loadInt("note_11_win",0) == 1 && SaveLoadData.loadInt("note_12_win",0) == 1  && SaveLoadData.loadInt("region_unlocked_4",0) == 0){
			
			SaveLoadData.saveInt("region_unlocked_4",1);
			SaveLoadData.saveInt("last_type_mission_unblocked", 1);
			SaveLoadData.saveInt("last_mission_number_unblocked", 1);
			SaveLoadData.saveInt("last_map_unblocked", 4);
			SaveLoadData.saveInt("new_region_unblocked",4);
			region_unlocked = true;
		}

		if(SaveLoadData.loadInt("note_13_win",0) == 1 && SaveLoadData.loadInt("note_14_win",0) == 1 && SaveLoadData.loadInt("note_15_win",0) == 1 && SaveLoadData.loadInt("note_16_win",0) == 1  && SaveLoadData.loadInt("region_unlocked_5",0) == 0){
			
			SaveLoadData.saveInt("region_unlocked_5",1);
			SaveLoadData.saveInt("last_type_mission_unblocked", 1);
			SaveLoadData.saveInt("last_mission_number_unblocked", 1);
			SaveLoadData.saveInt("last_map_unblocked", 5);
			SaveLoadData.saveInt("new_region_unblocked",5);
			region_unlocked = true;
		}


		// show_note_unlocked holds the highest note announced in this call, because later checks
		// overwrite earlier ones.
		if(DeadHunter.show_note_unlocked != 0 && !region_unlocked){
			DeadHunter.is_ui_window_opened = true;
			GameObject obj = Instantiate(Resources.Load("Prefabs/notes")) as GameObject;
		}
	}

	/// <summary>
	/// Fills the four note slots on a locked region's panel. Region r shows the group that unlocks
	/// it: region 2 shows notes 1 to 4, and region 4 shows notes 9 to 12. Region 1 falls back to
	/// group 1. The defaults cover regions outside 1 to 5.
	/// </summary>
	void update_notes(){
		int[] notes = new int[]{1,2,3,4};
		int[] max_values = new int[]{25,50,1,4};
		switch(region){
			case 1:
				notes = new int[]{1,2,3,4};
				max_values = new int[]{25,50,1,4};
				break;
			case 2:
				notes = new int[]{1,2,3,4};
				max_values = new int[]{25,50,1,4};
				break;
			case 3:
				notes = new int[]{5,6,7,8};
				max_values = new int[]{15,30,150,4};
				break;
			case 4:
				notes = new int[]{9,10,11,12};
				max_values = new int[]{30,500,10,4};
				break;
			case 5:
				notes = new int[]{13,14,15,16};
				max_values = new int[]{25,600,250,4};
				break;
		}
		// A won note shows "See Note" with the OK icon. An unwon note shows its locked text and
		// progress, read from notes_values_check at note id minus 1. For example, region 4, slot 0
		// shows note 9 as the region-3 diary day over 30, such as "12/30".
		for(int i=0;i<4;i++){
			int value = SaveLoadData.loadInt("note_"+notes[i]+"_win",0);
			if(value == 1){

				notes_text[i].text = LoadLanguage.gettext("See Note");
				notes_text[i].Commit();
				notes_icon_ok[i].SetActive(true);
				notes_icon_nook[i].SetActive(false);
				notes_icon_sprite[i].SetActive(true);
				note_bts_bg_sprite[i].color = new Color32(255,185,0,255);
				notes_counter_text[i].text = string.Empty;
				notes_counter_text[i].Commit();
			}else{
				notes_text[i].text = LoadLanguage.gettext("note_"+notes[i]+"_locked");
				notes_text[i].Commit();
				notes_icon_ok[i].SetActive(false);
				notes_icon_nook[i].SetActive(true);
				notes_icon_sprite[i].SetActive(false);
				note_bts_bg_sprite[i].color = new Color32(0,0,0,111);
				notes_counter_text[i].text = DeadHunter.notes_values_check[notes[i]-1]+"/"+max_values[i];
				notes_counter_text[i].Commit();
			}
		}

	}

	/// <summary>
	/// Slot buttons map to note ids by region. Regions 1 and 2 use notes 1 to 4. Regions 3 to 5
	/// use 4*(region-2)+slot, for example region 4, slot 1 gives note 9.
	/// </summary>
	void show_note_1(){
		// Regions outside 1 to 5 leave show_note_unlocked unchanged, so the popup shows whatever
		// note was set last.
		switch(region){
			case 1:
				DeadHunter.show_note_unlocked = 1;
				break;
			case 2:
				DeadHunter.show_note_unlocked = 1;
				break;
			case 3:
				DeadHunter.show_note_unlocked = 5;
				break;
			case 4:
				DeadHunter.show_note_unlocked = 9;
				break;
			case 5:
				DeadHunter.show_note_unlocked = 13;
				break;
		}
		DeadHunter.is_ui_window_opened = true;
		GameObject obj = Instantiate(Resources.Load("Prefabs/notes")) as GameObject;
	}

	/// <summary>
	/// Same mapping for slot 2; for example, region 3 gives note 6.
	/// </summary>
	void show_note_2(){
		switch(region){
			case 1:
				DeadHunter.show_note_unlocked = 2;
				break;
			case 2:
				DeadHunter.show_note_unlocked = 2;
				break;
			case 3:
				DeadHunter.show_note_unlocked = 6;
				break;
			case 4:
				DeadHunter.show_note_unlocked = 10;
				break;
			case 5:
				DeadHunter.show_note_unlocked = 14;
				break;
		}
		DeadHunter.is_ui_window_opened = true;
		GameObject obj = Instantiate(Resources.Load("Prefabs/notes")) as GameObject;
	}

	/// <summary>
	/// Slot 3; for example, region 5 gives note 15.
	/// </summary>
	void show_note_3(){
		switch(region){
			case 1:
				DeadHunter.show_note_unlocked = 3;
				break;
			case 2:
				DeadHunter.show_note_unlocked = 3;
				break;
			case 3:
				DeadHunter.show_note_unlocked = 7;
				break;
			case 4:
				DeadHunter.show_note_unlocked = 11;
				break;
			case 5:
				DeadHunter.show_note_unlocked = 15;
				break;
		}
		DeadHunter.is_ui_window_opened = true;
		GameObject obj = Instantiate(Resources.Load("Prefabs/notes")) as GameObject;
	}

	/// <summary>
	/// Slot 4; these are the zombie-day notes 4, 8, 12 and 16.
	/// </summary>
	void show_note_4(){
		switch(region){
			case 1:
				DeadHunter.show_note_unlocked = 4;
				break;
			case 2:
				DeadHunter.show_note_unlocked = 4;
				break;
			case 3:
				DeadHunter.show_note_unlocked = 8;
				break;
			case 4:
				DeadHunter.show_note_unlocked = 12;
				break;
			case 5:
				DeadHunter.show_note_unlocked = 16;
				break;
		}
		DeadHunter.is_ui_window_opened = true;
		GameObject obj = Instantiate(Resources.Load("Prefabs/notes")) as GameObject;
	}

	/// <summary>
	/// Rebuilds the whole panel for the current region and mission type: title and arrows, locked
	/// or unlocked layout, the four type buttons, mission text and reward, then either the lent
	/// weapon or the requirement tags compared with the player's weapon. It is called after every
	/// change of region or type.
	/// </summary>
	public void update_mission(){
		// IndexOf returns -1 for a region not in the list, which would make the title lookup fail.
		int realmap = LoadMission.available_regions.IndexOf(region);
		LoadMission.actual_map_title = LoadMission.maps_titles[realmap];
		title_region.text = LoadMission.actual_map_title;
		title_region.Commit();
		if(realmap == 0){
			btn_previous_region.SetActive(false);
		}else{
			btn_previous_region.SetActive(true);
		}
		
		// With the nIAP key the next arrow hides on the last region. Without it the comparison
		// with Count never matches, so the arrow stays visible and leads to the extreme page.
		if(PlayerPrefs.HasKey("nIAP")){
			if(realmap == LoadMission.available_regions.Count-1){
				btn_next_region.SetActive(false);
			}else {
				btn_next_region.SetActive(true);
			}
		}else{
			if(realmap == LoadMission.available_regions.Count){
				btn_next_region.SetActive(false);
			}else {
				btn_next_region.SetActive(true);
			}
		}

		if(region_unlocked == 1 || region == 1){
			btn_play_collider.enabled = true;
			btn_play_collider.gameObject.SetActive(true);
			ui_detailedmission_container.SetActive(true);
			ui_locked_container.SetActive(false);
			diary_btn.gameObject.SetActive(true);
			zombieday_btn.gameObject.SetActive(true);
			specialday_btn.gameObject.SetActive(true);
			dailyday_btn.gameObject.SetActive(true);
			// Editor buttons depend on the nIAP key. With it, the new editor button appears once
			// region 2 is unlocked, showing the purchased state when either stored purchase string
			// equals "Z". Without it, the older editor button is shown.
			if(PlayerPrefs.HasKey("nIAP")){
				if(SaveLoadData.loadInt("region_unlocked_2",0) != 0){
					btn_NEW_editmision_master.SetActive(true);
					btn_editmision.SetActive(false);
					if(PlayerPrefs.GetString("editorpurchased",string.Empty) == "Z" || PlayerPrefs.GetString("editorplus",string.Empty) == "Z"){
						btn_NEW_editmision_purchased.SetActive(true);
						btn_NEW_editmision_request.SetActive(false);
					}else{
						btn_NEW_editmision_purchased.SetActive(false);
						btn_NEW_editmision_request.SetActive(true);
					}

				}else{
					btn_NEW_editmision_master.SetActive(false);
					btn_editmision.SetActive(false);
				}
			}else{
				btn_NEW_editmision_master.SetActive(false);
				btn_editmision.SetActive(true);
			}
		}else{
			ui_detailedmission_container.SetActive(false);
			string previousmaptitle = realmap <= 0 ? " "+LoadLanguage.gettext("THE PREVIOUS MAP") : LoadMission.maps_titles[realmap-1];
			text_lock_description.text = LoadLanguage.gettext("COLLECT ALL NOTES TO UNLOCK THIS MAP");
			text_lock_description.Commit();
			ui_locked_container.SetActive(true);
			btn_play_collider.enabled = false;
			btn_play_collider.gameObject.SetActive(false);
			diary_btn.gameObject.SetActive(false);
			zombieday_btn.gameObject.SetActive(false);
			specialday_btn.gameObject.SetActive(false);
			dailyday_btn.gameObject.SetActive(false);
			if(PlayerPrefs.HasKey("nIAP")){
				btn_NEW_editmision_master.SetActive(false);
			}else{
				btn_editmision.SetActive(false);
			}


			update_notes();

			// The gold unlock button appears only for the next region in the chain, whose previous
			// region is already unlocked. For example, region 4 needs region_unlocked_3 set and
			// region_unlocked_4 clear; otherwise the button is hidden.
			if(region == 2 && SaveLoadData.loadInt("region_unlocked_2",0) == 0){

				unlockmap_btn.SetActive(true);
				unlockpreciotext.text = DeadHunter.gold_unlock_map2+"";
				unlockpreciotext.Commit();
			}else if(region == 3 && SaveLoadData.loadInt("region_unlocked_2",0) == 1 && SaveLoadData.loadInt("region_unlocked_3",0) == 0){
			

				unlockmap_btn.SetActive(true);
				unlockpreciotext.text = DeadHunter.gold_unlock_map3+"";
				unlockpreciotext.Commit();
			}else if(region == 4 && SaveLoadData.loadInt("region_unlocked_3",0) == 1 && SaveLoadData.loadInt("region_unlocked_4",0) == 0){
			
				unlockmap_btn.SetActive(true);
				unlockpreciotext.text = DeadHunter.gold_unlock_map4+"";
				unlockpreciotext.Commit();
			}else if(region == 5 && SaveLoadData.loadInt("region_unlocked_4",0) == 1 && SaveLoadData.loadInt("region_unlocked_5",0) == 0){

				unlockmap_btn.SetActive(true);
				unlockpreciotext.text = DeadHunter.gold_unlock_map5+"";
				unlockpreciotext.Commit();
			}else{
				unlockmap_btn.SetActive(false);
			}


		}

		//Busca los días RETO que esten desbloqueados
		diary_btn.number_region = region;
		zombieday_btn.number_region = region;
		specialday_btn.number_region = region;
		dailyday_btn.number_region = region;
		
		// The last_mission_*_unblocked and ids_type_mission_* values read below are taken after
		// this call, so it must come after the region is set.
		LoadMission.busca_misiones_existentes(region);

		diary_btn.button_selected = false;
		zombieday_btn.button_selected = false;
		specialday_btn.button_selected = false;
		dailyday_btn.button_selected = false;

		diary_btn.type_mission = 1;
		zombieday_btn.type_mission = 2;
		specialday_btn.type_mission = 3;
		dailyday_btn.type_mission = 4;

		Debug.Log("lasttype selected1:"+LoadMission.last_type_mission_selected);
		// Falls back from the daily type to the diary type when this region has no daily play
		// available.
		int couldplaydaily = SaveLoadData.loadInt("couldplay_daily_"+region,0);
		if(couldplaydaily == 0  && LoadMission.last_type_mission_selected == 4){
			LoadMission.last_type_mission_selected = 1;
		}

		// When a type's last unlocked mission equals DeadHunter.nivel_id_completado, selection
		// moves to the next type. The checks run in order, so if both type 1 and type 2 match,
		// selection goes from 1 to 2 to 3 in one pass. The press handlers refuse the same types.
		if(LoadMission.last_mission_1_unblocked == DeadHunter.nivel_id_completado && LoadMission.last_type_mission_selected == 1){
			LoadMission.last_type_mission_selected = 2;
		}

		if(LoadMission.last_mission_2_unblocked == DeadHunter.nivel_id_completado && LoadMission.last_type_mission_selected == 2){
			LoadMission.last_type_mission_selected = 3;
		}

		Debug.Log("lasttype selected2:"+LoadMission.last_type_mission_selected);
		
		ui_btn_see_superzombies.SetActive(false);
		ui_btn_see_misiondescription.SetActive(true);
		// The selected type picks its last unlocked mission and highlights its button. The zombie
		// type swaps the description button for the superzombies button. Zombie and daily types
		// turn interstitial ads off.
		switch(LoadMission.last_type_mission_selected){
			case 1:
				mission_selected_id = LoadMission.last_mission_1_unblocked;
				diary_btn.button_selected = true;
			break;
			case 2:
				mission_selected_id = LoadMission.last_mission_2_unblocked;
				zombieday_btn.button_selected = true;
				ui_btn_see_superzombies.SetActive(true);
				ui_btn_see_misiondescription.SetActive(false);
		
				DeadHunter.show_admob = false;
			break;
			case 3:
				mission_selected_id = LoadMission.last_mission_3_unblocked;
				specialday_btn.button_selected = true;
			break;
			case 4:
				mission_selected_id = LoadMission.last_mission_4_unblocked;
				dailyday_btn.button_selected = true;
				DeadHunter.show_admob = false;
				break;
		}

		// Loads the mission data that the description, reward and weapon sections below read.
		LoadMission.carga_mision("",region,LoadMission.last_type_mission_selected,mission_selected_id);

		// A type with no unlocked mission (value below 1) is blocked and shows 0 of 0; otherwise
		// it shows the unlocked number over that type's mission count.
		if(LoadMission.last_mission_1_unblocked < 1){
			diary_btn.button_blocked = true;
			diary_btn.number_mission = 0;
			diary_btn.number_total_missions = 0;
		}else{
			diary_btn.button_blocked = false;
			diary_btn.number_mission = LoadMission.last_mission_1_unblocked;
			diary_btn.number_total_missions = LoadMission.ids_type_mission_1.Count;
		}

		if(LoadMission.last_mission_2_unblocked < 1){
			zombieday_btn.button_blocked = true;
			zombieday_btn.number_mission = 0;
			zombieday_btn.number_total_missions = 0;
		}else{
			zombieday_btn.button_blocked = false;
			zombieday_btn.number_mission = LoadMission.last_mission_2_unblocked;
			zombieday_btn.number_total_missions = LoadMission.ids_type_mission_2.Count;
		}

		if(LoadMission.last_mission_3_unblocked < 1){
			specialday_btn.button_blocked = true;
			specialday_btn.number_mission = 0;
			specialday_btn.number_total_missions = 0;
		}else{
			specialday_btn.button_blocked = false;
			specialday_btn.number_mission = LoadMission.last_mission_3_unblocked;
			specialday_btn.number_total_missions = LoadMission.ids_type_mission_3.Count;
		}

		if(LoadMission.last_mission_4_unblocked < 1){
			dailyday_btn.button_blocked = true;
			dailyday_btn.number_mission = 0;
			dailyday_btn.number_total_missions = 0;
		}else{
			dailyday_btn.button_blocked = false;
			dailyday_btn.number_mission = LoadMission.last_mission_4_unblocked;
			dailyday_btn.number_total_missions = LoadMission.ids_type_mission_4.Count;
		}

		// A locked region blocks all four types, whatever their mission counts.
		if(region_unlocked == 0 && region != 1){
			diary_btn.button_blocked = true;
			zombieday_btn.button_blocked = true;
			specialday_btn.button_blocked = true;
			dailyday_btn.button_blocked = true;
		}
		diary_btn.update_button();
		zombieday_btn.update_button();
		specialday_btn.update_button();
		dailyday_btn.update_button();

		// Runs for every region except an unlocked region 1, copying the diary button's box sprite
		// to the note background and the daily button's sprite to each note slot.
		if(region_unlocked == 0 || region != 1){
			note_bg_sprite.spriteId = diary_btn.btn_box_sprite.spriteId;
			foreach (tk2dSprite bg_sprite in note_bts_bg_sprite){
				bg_sprite.spriteId = dailyday_btn.btn_box_sprite.spriteId;
			}
		}
		switch(LoadMission.last_type_mission_selected){
			
			case 1:
				mission_max_value = LoadMission.ids_type_mission_1.Count;
				break;
			
			case 2:
				mission_max_value = LoadMission.ids_type_mission_2.Count;
				break;
			
			case 3:
				mission_max_value = LoadMission.ids_type_mission_3.Count;
				break;
		}

		// Uses singular wording for exactly one. For example, 5 zombies and 1 human read as "Kill
		// 5 zombies before a human dies" after translation of each piece.
		string zombies_txt = LoadMission.mission_zombies_objetive != 1 ?  LoadMission.mission_zombies_objetive+" "+LoadLanguage.gettext("zombies") : LoadLanguage.gettext("one zombie");
		string humandies_txt =  LoadMission.human_died_permitted != 1 ?  LoadMission.human_died_permitted+" "+LoadLanguage.gettext("humans die") : LoadLanguage.gettext("a human dies");
		description_mission_text.text = LoadLanguage.gettext("Kill")+" "+zombies_txt+" "+LoadLanguage.gettext("before")+" "+humandies_txt+"";
		description_mission_text.Commit();

		int total_reward = LoadMission.mission_reward + (LoadMission.mission_zombies_objetive * 10) + (LoadMission.mission_zombies_objetive * 30);
		reward_mission_text.text = LoadMission.mission_reward+"";
		reward_mission_text.Commit();


		if(armamento_prefab){
			armamento_prefab.SetActive(false);
		}

		// A mission with a lent weapon shows that weapon's rotating model, scaled to 0.45, with
		// its name and bars. It hides the requirement tags and sets no_recomended_values to 0, so
		// no warnings or weapon buttons follow.
		if(LoadMission.armamento_especifico){
			ui_armamento_cedido_container.SetActive(true);
			
			
			string arma_prefab = "Prefabs/"+WeaponsManager.arma_prefab_name[LoadMission.temporal_arma_cedida_id]+"_menu";
			armamento_prefab = Instantiate(Resources.Load(arma_prefab),ui_armamento_pos.position,Quaternion.Euler(13,-183,-5)) as GameObject;
			armamento_prefab.transform.localScale = 0.45f * armamento_prefab.transform.localScale;
			armamento_prefab.SetActive(true);
			iTween.RotateAdd(armamento_prefab, iTween.Hash("y", 360, "time", 15, "easetype", "linear", "looptype", iTween.LoopType.loop));

			ui_recommended_container.SetActive(false);

			armamento_cedido_name_text.text = WeaponsManager.arma_name[LoadMission.temporal_arma_cedida_id];
			armamento_cedido_name_text.Commit();

			no_recomended_values = 0;

			WeaponsManager.update_parameters_arma_cedida();

			foreach(ProgressBarSelected barra in barras_arma_cedida){
				barra.updateValues();
			}

		}else{
			// The player's primary is used by default. The secondary is used only for mission type
			// 3 that also has a helicopter or more than two target zombies.
			WeaponsManager.id_arma_selected = WeaponsManager.id_arma_primaria;
			if(LoadMission.helicopter > 0 || LoadMission.mission_zombies_objetive > 2){
				if(LoadMission.mission_type == 3){
					WeaponsManager.id_arma_selected = WeaponsManager.id_arma_secundaria;
				}
			}

			WeaponsManager.update_parameters_selected();
			ui_armamento_cedido_container.SetActive(false);
			ui_recommended_container.SetActive(true);

			if(armamento_prefab){
				armamento_prefab.SetActive(false);
			}

			LoadMission.mission_recomended_weapon = 0;
			no_recomended_values = 0;
			// Destroys the tags from the previous rebuild before creating new ones.
			if(ui_recomended.Count > 0){
				foreach(GameObject obj in ui_recomended){
					Destroy(obj);
				}
			}else{
				ui_recomended = new List<GameObject>();
			}
			ui_NOT_recomended = new List<GameObject>();
			
			// The template is activated only while it is cloned so the clones start active, then
			// hidden again at the end of this branch.
			ui_recomended_obj_template.SetActive(true);
			Vector3 firstpos = ui_recomended_obj_template.transform.position;
			if(LoadMission.mission_recomended_power > 0){
				create_recomended_tag(firstpos,"ui_rec_power","POTENCIA",LoadMission.mission_recomended_power,WeaponsManager.selected_actual_power,"");
			}

			// Each later tag moves 20 units right of the last position before it is placed. With
			// all four tags present they sit at 0, 20, 40 and 60; with only zoom required it sits
			// at 20.
			if(LoadMission.mission_recomended_stability > 0){
				firstpos = firstpos+new Vector3(20,0,0);
				// Stability is shown as a percentage, where a lower raw stability scores higher.
				// For example, a selected stability of 15 compares as 100 - 30 = 70.
				create_recomended_tag(firstpos,"ui_rec_stability","ESTABILIDAD",LoadMission.mission_recomended_stability,100 - (WeaponsManager.selected_actual_stability*2) ,"%");
			}

			if(LoadMission.mission_recomended_zoom > 0){
				firstpos = firstpos+new Vector3(20,0,0);
				// Both zoom values are mapped as (max - zoom) * 0.5, so a lower raw zoom shows a
				// higher number and the "recommended <= actual" test keeps its direction. For
				// example, with a maximum of 60, a recommended zoom of 40 shows 10x.
				float normalizemission_zoom = (DeadHunter.zoom_max_value - LoadMission.mission_recomended_zoom)*0.5f;
				float normalizeactualzoom = (DeadHunter.zoom_max_value - WeaponsManager.selected_actual_zoom)*0.5f;
				create_recomended_tag(firstpos,"ui_rec_zoom","ZOOM",normalizemission_zoom,normalizeactualzoom,"x");
			}

			if(LoadMission.mission_recomended_capacity > 0){
				firstpos = firstpos+new Vector3(20,0,0);
				create_recomended_tag(firstpos,"ui_rec_capacidad","CAPACIDAD",LoadMission.mission_recomended_capacity,WeaponsManager.selected_actual_capacity,"");
			}
			



			// The heading says mandatory when the mission requires the equipment. Otherwise it
			// names the primary or the secondary, matching the weapon chosen above.
			if(LoadMission.mission_recomended_obligatorio == 0){
				if(WeaponsManager.id_arma_selected == WeaponsManager.id_arma_primaria){
					ui_equiporecomendado.text = LoadLanguage.gettext("EQUIPO RECOMENDADO");
					icon_weapon_primary.SetActive(true);
					icon_weapon_secundary.SetActive(false);
				}else{
					ui_equiporecomendado.text = LoadLanguage.gettext("ARMA SECUNDARIA RECOMENDADA");
					icon_weapon_primary.SetActive(false);
					icon_weapon_secundary.SetActive(true);
				}
			}else{
				ui_equiporecomendado.text = LoadLanguage.gettext("EQUIPO OBLIGATORIO");
				icon_weapon_primary.SetActive(true);
				icon_weapon_secundary.SetActive(false);
			}
			ui_equiporecomendado.Commit();
			ui_recomended_obj_template.SetActive(false);
		}

		DeadHunter.not_recomended_requeriments_weapon = no_recomended_values;
			
		btn_improve_weapon.SetActive(false);
		btn_show_best_Weapon.SetActive(false);
		// With failed requirements, the weapon meeting the minimums is compared by list rank with
		// the weapon in use. A higher-ranked weapon shows its name and the best-weapon button and
		// is stored as the recommended weapon. Otherwise the improve-weapon button is shown and
		// the stored recommendation is 0.
		if(no_recomended_values > 0){
			int weapon_min_req = WeaponsManager.idweapon_minimum_requeriments(LoadMission.mission_recomended_power, LoadMission.mission_recomended_stability, LoadMission.mission_recomended_capacity, LoadMission.mission_recomended_zoom);
			int current_weapon_level = WeaponsManager.orden_listado_arma[WeaponsManager.id_arma_primaria];
			if(WeaponsManager.id_arma_selected == WeaponsManager.id_arma_secundaria){
				current_weapon_level = WeaponsManager.orden_listado_arma[WeaponsManager.id_arma_secundaria];
			}
			if(WeaponsManager.orden_listado_arma[weapon_min_req] > current_weapon_level){
				btn_show_best_Weapon.SetActive(true);
				recommended_weapon_text.text = WeaponsManager.arma_name[WeaponsManager.id_arma.IndexOf(weapon_min_req)]+"";
				recommended_weapon_text.Commit();
				Debug.Log("show best weapon:"+weapon_min_req);
				LoadMission.mission_recomended_weapon = weapon_min_req;
			}else{
				btn_improve_weapon.SetActive(true);
				LoadMission.mission_recomended_weapon = 0;
			}

		}

	}

	/// <summary>
	/// Clones the template into the same parent and fills its ui_text and ui_value children; the
	/// template must have ui_text, ui_value, ui_ok and ui_no children. A requirement passes when
	/// its value is at most the compared value, with ties passing. A failure shows the ui_no
	/// renderer, colours both texts red and increments no_recomended_values. Every tag is added to
	/// ui_recomended for later destruction.
	/// </summary>
	void create_recomended_tag(Vector3 initialpos,string name,string title,float valor,float valorAcomparar, string extratext){
		GameObject obj = Instantiate(ui_recomended_obj_template,initialpos,Quaternion.identity) as GameObject;
		obj.name = name;
		obj.transform.parent = ui_recomended_obj_template.transform.parent;
		tk2dTextMesh texto = obj.transform.Find("ui_text").GetComponent<tk2dTextMesh>();
		texto.text = LoadLanguage.gettext(title);
		texto.Commit();

		tk2dTextMesh valor_text = obj.transform.Find("ui_value").GetComponent<tk2dTextMesh>();
		valor_text.text = valor+extratext;
		valor_text.Commit();
		
		if(valor <= valorAcomparar){
			Renderer ok_sprite = obj.transform.Find("ui_ok").GetComponent<Renderer>();
			ok_sprite.enabled = true;
			valor_text.color = new Color(1,1,1,1);
				texto.color = new Color(1,1,1,1);
		}else{
			Renderer no_sprite = obj.transform.Find("ui_no").GetComponent<Renderer>();
			no_sprite.enabled = true;
			no_recomended_values++;
			ui_NOT_recomended.Add(obj);
			valor_text.color = new Color(1,0,0,1);
				texto.color = new Color(1,0,0,1);
		}
		ui_recomended.Add(obj);
		
		
	}

	
	/// <summary>
	/// Selects the diary type. Unlike the other handlers it does not check the button's blocked
	/// flag. The button highlights set here are set again by update_mission.
	/// </summary>
	void press_diary_days(){
		if(DeadHunter.is_ui_window_opened){
			return;
		}

		// Refuses the type whose last unlocked mission equals the completed-level value, matching
		// the fallback in update_mission.
		if(LoadMission.last_mission_1_unblocked == DeadHunter.nivel_id_completado){
			return;
		}

		ui_btn_see_superzombies.SetActive(false);
		ui_btn_see_misiondescription.SetActive(true);


		LoadMission.last_type_mission_selected = 1;
		SaveLoadData.saveInt("last_type_mission_selected"+region,1);

		diary_btn.button_selected = true;
		specialday_btn.button_selected = false;
		zombieday_btn.button_selected = false;
		dailyday_btn.button_selected = false;
		
		update_mission();
		
	}
	
	/// <summary>
	/// Selects the special type when its button is not blocked and stores it as this region's type.
	/// </summary>
	void press_special_days(){
		if(DeadHunter.is_ui_window_opened){
			return;
		}

		if(LoadMission.last_mission_3_unblocked == DeadHunter.nivel_id_completado){
			return;
		}
	
		if(!specialday_btn.button_blocked){

			ui_btn_see_superzombies.SetActive(false);
			ui_btn_see_misiondescription.SetActive(true);

			LoadMission.last_type_mission_selected = 3;
			SaveLoadData.saveInt("last_type_mission_selected"+region,3);
			
			diary_btn.button_selected = false;
			specialday_btn.button_selected = true;
			zombieday_btn.button_selected = false;
			dailyday_btn.button_selected = false;
			
			update_mission();
		}
	}
	
	/// <summary>
	/// Selects the zombie type and shows the superzombies button in place of the description
	/// button.
	/// </summary>
	void press_zombies_days(){
		if(DeadHunter.is_ui_window_opened){
			return;
		}

		if(LoadMission.last_mission_2_unblocked == DeadHunter.nivel_id_completado){
			return;
		}
		
		
		if(!zombieday_btn.button_blocked){

			ui_btn_see_superzombies.SetActive(true);
			ui_btn_see_misiondescription.SetActive(false);


			LoadMission.last_type_mission_selected = 2;
			SaveLoadData.saveInt("last_type_mission_selected"+region,2);
			
			diary_btn.button_selected = false;
			specialday_btn.button_selected = false;
			zombieday_btn.button_selected = true;
			dailyday_btn.button_selected = false;
			
			update_mission();
		}
	}

	/// <summary>
	/// The daily type also needs the button's couldplay flag before the blocked check.
	/// </summary>
	void press_daily_days(){
		if(DeadHunter.is_ui_window_opened){
			return;
		}


		if(LoadMission.last_mission_4_unblocked == DeadHunter.nivel_id_completado){
			return;
		}


		if(!dailyday_btn.couldplay){
			return;
		}

		if(!dailyday_btn.button_blocked){


			ui_btn_see_superzombies.SetActive(false);
			ui_btn_see_misiondescription.SetActive(true);

			LoadMission.last_type_mission_selected = 4;
			SaveLoadData.saveInt("last_type_mission_selected"+region,4);
			
			diary_btn.button_selected = false;
			specialday_btn.button_selected = false;
			zombieday_btn.button_selected = false;
			dailyday_btn.button_selected = true;
			
			update_mission();
		}
	}

	/// <summary>
	/// Works out which region can be bought with the same chain rule update_mission uses to show
	/// the button. With enough gold and a gold controller in the scene, it spends the gold, stores
	/// the region as unlocked and selected, logs the purchase, then reloads the missions scene so
	/// Start rebuilds everything. Without enough gold it opens the purchase store.
	/// </summary>
	void press_unlockMap(){
		if(DeadHunter.ALLOW_LOGGER){
			ScreenCapture.logger_add_line("PULSAS DESBLOQUEAR REGION CON ORO");
		}
		
		// Default cost when no region matches the chain rule.
		int gold_to_unlock = DeadHunter.gold_unlock_map2;
		int gold_actual = SaveLoadData.loadInt("gold",0);
		int _regioneditada = 1;

		if(region == 2 && SaveLoadData.loadInt("region_unlocked_2",0) == 0){
			gold_to_unlock = DeadHunter.gold_unlock_map2;
			_regioneditada = 2;
		}else if(region == 3 && SaveLoadData.loadInt("region_unlocked_2",0) == 1 && SaveLoadData.loadInt("region_unlocked_3",0) == 0){
			gold_to_unlock = DeadHunter.gold_unlock_map3;
			_regioneditada = 3;
		}else if(region == 4 && SaveLoadData.loadInt("region_unlocked_3",0) == 1 && SaveLoadData.loadInt("region_unlocked_4",0) == 0){
			gold_to_unlock = DeadHunter.gold_unlock_map4;
			_regioneditada = 4;
		}else if(region == 5 && SaveLoadData.loadInt("region_unlocked_4",0) == 1 && SaveLoadData.loadInt("region_unlocked_5",0) == 0){
			gold_to_unlock = DeadHunter.gold_unlock_map5;
			_regioneditada = 5;
		}
		if(gold_actual >= gold_to_unlock){
			goldcontrol _goldcontrol = FindObjectOfType<goldcontrol>();
			if(_goldcontrol){
				_goldcontrol.restacoins(gold_to_unlock,false);
				SaveLoadData.saveInt("region_unlocked_"+_regioneditada,1);
				SaveLoadData.saveInt("last_map_selected",_regioneditada);
				Metricas.flurry_logUnlockMapGold(_regioneditada);
				if(DeadHunter.sendGA){
					string regionname = _regioneditada+"";
					GameAnalyticsSDK.GA_Design.NewEvent("DesbloquearMapaConOro:"+_regioneditada+":SeeVideoPreviously:"+DeadHunter.SCENEPREVIEW);
				}
				Application.LoadLevel("missions");
			}
		}else{
			GameObject obj = Instantiate(Resources.Load("Prefabs/uiIAPurchases")) as GameObject;
			DHStorekit objstore = obj.GetComponent<DHStorekit>();
			if(objstore){
				objstore.pre_load_store(2,null);
			}
		}

	}

	/// <summary>
	/// Starts the selected mission when the region is playable, no popup is open and the player has
	/// hearts. Unmet weapon requirements stop it here and open one of four dialogs instead.
	/// </summary>
	public void play(){
		if(DeadHunter.is_ui_window_opened){
			return;
		}
		
		if(region_unlocked == 0 && region != 1){
			return;
		}

		// presstoplay is set below, so a second press while the load is pending falls through
		// without effect.
		heartscontrol = FindObjectOfType<HeartsControl>().GetComponent<HeartsControl> ();
		if (heartscontrol.presstoplay == false) {
			if (heartscontrol.actual_hearts > 0) {
				if(!pressplay){
					if(no_recomended_values > 0){
						float power_max_value = WeaponsManager.damageShoot_max[WeaponsManager.id_arma_primaria];
						// For mandatory equipment only the primary's maximum damage is compared
						// with the recommended power. Otherwise the weapon in use is compared.
						// Meeting the power figure picks the plain dialog, and falling short picks
						// the one that leads to a better weapon or the shop.
						if(LoadMission.mission_recomended_obligatorio == 1){
							if(power_max_value >= LoadMission.mission_recomended_power){
								GameObject obj = Instantiate(ui_box_recomended) as GameObject;
							}else{
								GameObject obj1 = Instantiate(ui_box_obligatoriobetterweapon) as GameObject;
							}
						}else{
							if(WeaponsManager.id_arma_selected == WeaponsManager.id_arma_secundaria){
								power_max_value = WeaponsManager.damageShoot_max[WeaponsManager.id_arma_secundaria];
							}

							if(power_max_value >= LoadMission.mission_recomended_power){
								GameObject obj2 = Instantiate(ui_box_accept) as GameObject;
							}else{
								GameObject obj3 = Instantiate(ui_box_aceptar_con_shop) as GameObject;
							}
						}

						return;
					}

					
					// A daily mission consumes this region's daily allowance before starting and
					// returns without playing when none is left. It also copies this region's play
					// count into a key named by the loaded mission's map.
					if(LoadMission.last_type_mission_selected == 4){
						
						int couldplaydaily = SaveLoadData.loadInt("couldplay_daily_"+region,0);
						if(couldplaydaily == 0){
							return;
						}else{
							SaveLoadData.saveInt("couldplay_daily_"+region,0);
						}
						//metricas partidas jugadas
						int partidasjugadaspordia = SaveLoadData.loadInt("partidasjugadas_"+region,0);
						SaveLoadData.saveInt("last_partidasjugadas_"+LoadMission.mission_map,partidasjugadaspordia);
					}

					// Order of the start: the heart is spent and the scene load is scheduled 0.75
					// seconds later. The window flag and loadinggame then block swipes, type
					// changes and scene changes in the meantime. The play button is dimmed to show
					// it is used.
					DeadHunter.MODE_LEVEL_EDITOR = false;
					pressplay = true;
					heartscontrol.presstoplay = true;
					heartscontrol.delete_heart();
					Invoke("load_game_scene",0.75f);
					DeadHunter.is_ui_window_opened = true;
					btn_play.color = new Color(1,1,1,0.3f);

					loadinggame = true;

					int clics = PlayerPrefs.GetInt("clics",0);
					PlayerPrefs.SetInt("clics",clics+1);

					DeadHunter.partidasjugadas++;

					if(DeadHunter.ALLOW_LOGGER){
						ScreenCapture.logger_add_line("START "+Metricas.formatMission(LoadMission.mission_map,LoadMission.mission_type,LoadMission.number_mission)+" REQ NO CUMPLIDOS: "+DeadHunter.not_recomended_requeriments_weapon);
					}
				}
			} else {
				string[] buttons = {"Close"};
				string msg = LoadLanguage.gettext("You need more hearts to play");
				// With no hearts left, only the energy prompt is shown.
				heartscontrol.show_more_energy();

				if(DeadHunter.ALLOW_LOGGER){
					ScreenCapture.logger_add_line("QUIERES JUGAR PERO NO TIENES MAS VIDAS");
				}
			}
		}
		
	}

	/// <summary>
	/// Opens the shop focused on the best weapon, unless a level load has already started.
	/// </summary>
	void show_best_weapon(){
		if(loadinggame){
			return;
		}

		DeadHunter.shop_show_best_weapon = true;
		Application.LoadLevel("tienda");
	}

	/// <summary>
	/// Opens the notes popup with whatever note id DeadHunter.show_note_unlocked holds.
	/// </summary>
	void show_notes(){
		DeadHunter.is_ui_window_opened = true;
		GameObject obj = Instantiate(Resources.Load("Prefabs/notes")) as GameObject;
	}
	
	/// <summary>
	/// Runs from the Invoke in play. It uses the loader when present; otherwise it starts an async
	/// load whose progress Update shows on the button.
	/// </summary>
	void load_game_scene(){


		string scene_to_load = "room";
		if(LoadMission.scenename != string.Empty && LoadMission.scenename != null){
			scene_to_load = LoadMission.scenename;
		}

		if(myloader){
			myloader.LoadScene(scene_to_load);
		}else{
			async = Application.LoadLevelAsync(scene_to_load);
		}
	}

	IEnumerator Load()
	{
		yield return async;
	}

	void load_mejora_scene(){
		if(loadinggame){
			return;
		}
		Application.LoadLevel("improveweapon");
	}

	/// <summary>
	/// Back from a locked region moves to the previous region instead of leaving. From a playable
	/// region it returns to the main scene. Both are refused while a popup is open or a load has
	/// started.
	/// </summary>
	void atras() {
		if(DeadHunter.is_ui_window_opened){
			return;
		}

		if(loadinggame){
			return;
		}

		// Reads the stored flag afresh instead of using the field.
		int region_unlocked = SaveLoadData.loadInt("region_unlocked_"+region,0);
		if(region_unlocked == 0 && region != 1){
			previous_region();
		}else{
			Application.LoadLevel("main");
		}
	}

	/// <summary>
	/// Opens the server maps scene.
	/// </summary>
	void load_mymissions(){
		Application.LoadLevel("ServerMaps");
	}

	/// <summary>
	/// Shows the editor pack purchase banner.
	/// </summary>
	void open_purchaseEditor(){
		GameObject obj = Instantiate(Resources.Load("Prefabs/ui_banner_editorPack")) as GameObject;
	}

	/// <summary>
	/// Opens the zombies scene.
	/// </summary>
	void load_zombies_room(){
		Application.LoadLevel("zombies");
	}
	
	/// <summary>
	/// Opens the preview scene named after the region, such as "room3" for region 3. The region is
	/// kept in DeadHunter.SCENEPREVIEW, which press_unlockMap later adds to its analytics event.
	/// </summary>
	void load_scenepreview(){
		DeadHunter.MODE_SCENEPREVIEW = true;
		DeadHunter.SCENEPREVIEW = region;

		if(DeadHunter.sendGA){
			GameAnalyticsSDK.GA_Design.NewEvent("ViewScenePreview:"+DeadHunter.SCENEPREVIEW);
		}

		Application.LoadLevel("room"+region);
	}

	/// <summary>
	/// Converts a time to whole seconds since the epoch built on the next line, summing the
	/// difference's days, hours, minutes and seconds. For example, a difference of 1 day, 1 hour
	/// and 5 seconds gives 86400 + 3600 + 5 = 90005. Fractions of a second are dropped, and earlier
	/// times give a negative result.
	/// </summary>
	long convert_seconds(DateTime mytime){
		DateTime date1 = new DateTime(1970, 1, 1, 0, 0, 0, 0);
		TimeSpan diff = mytime - date1;
		
		long totalseconds = (long)diff.Days * 86400 + (long)diff.Hours*3600 + (long)diff.Minutes*60 + (long)diff.Seconds;
		return totalseconds;
	}


}
