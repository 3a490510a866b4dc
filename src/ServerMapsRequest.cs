/*
 * Runs the level-editor menu: it lists the local missions as scrollable rows, shows the details
 * and action buttons for whichever one is picked, and starts editing, playing or sharing it. Start
 * refreshes ServerMaps' local file list before loadMissions turns ServerMaps.local_maps into row
 * objects; filterByTag and delete_local_mission rebuild the rows the same way. select_local_map
 * stores the pick both here and in ServerMaps.local_map_selected. The edit and play methods load
 * that mission into LoadMission and switch to LoadMission.scenename, through the shared loading
 * screen when one exists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ServerMapsRequest : MonoBehaviour {
		/// <summary>
		/// Scene loader found or spawned in Start. When it is missing, the scene changes fall back
		/// to Application.LoadLevelAsync.
		/// </summary>
		private ui_loading_scene myloader;

		/// <summary>
		/// Tag index that rows must match, or -1 to show every mission. Its value also indexes
		/// tagsbase, so it must stay within that array's range.
		/// </summary>
		public int tagFiltered = -1;

		public tk2dUIScrollableArea scrollableArea;
		public GameObject mission_template;
		public GameObject mission_create;
		public Transform content_list;
	


		/// <summary>
		/// These three lists run in parallel: entry i of each belongs to the same row, and
		/// loadMissions replaces all three on every rebuild, so they hold only the rows that passed
		/// the filter.
		/// </summary>
		public List<ServerMaps.mapainfo> local_mapainfos;
		public List<localmission_info> localmission_infos;
		public List<GameObject> mission_objs;

		/// <summary>
		/// Mission picked in the list. The edit and play methods do nothing while it is null.
		/// </summary>
		public ServerMaps.mapainfo local_mapainfo_selected;

		public GameObject description_mission;
		public tk2dSprite selectedlevel_regionicon;
		public tk2dTextMesh selectedlevel_name;
		public tk2dTextMesh selectedlevel_region;
		public tk2dTextMesh selectedlevel_description;
		public tk2dTextMesh selectedlevel_mode;

		public GameObject selectedlevel_helicoptero;

		public GameObject reward_obj;
		public tk2dTextMesh reward_text;

		public GameObject ui_completed_obj;

		public GameObject btns_local;
		public  GameObject btns_external;

		public GameObject ui_locked;
		public GameObject ui_locked_superzombie;

		public GameObject btn_example;

		/// <summary>
		/// Handle from the fallback Application.LoadLevelAsync call, waited on by Load.
		/// </summary>
		private AsyncOperation async;

		/// <summary>
		/// Set by the first accepted play_external_mission call so that later presses cannot spend
		/// another heart.
		/// </summary>
		private bool pressplay;
		/// <summary>
		/// When true, region locks and superzombie locks are both ignored in select_local_map.
		/// </summary>
		private bool unlockall;

		/// <summary>
		/// One sprite per filter tag, dimmed or highlighted by filterByTag.
		/// </summary>
		public tk2dBaseSprite[] tagsbase;

		public GameObject tutorial_obj;
		public GameObject main_obj;

		public tk2dTextMesh lockedzombies_text;

	
		void Start () {
				DeadHunter.ultima_pantalla_visitada = "EditorMenu Screen";
				DeadHunter.is_ui_window_opened = false;

				// Reuses a loading screen that is already in the scene and spawns the prefab only
				// when none is found.
				myloader = FindObjectOfType<ui_loading_scene> ();
				if (!myloader) {
						GameObject myobj = Instantiate (Resources.Load ("Prefabs/UI_LOADING_SCENE")) as GameObject;
						myloader = myobj.GetComponent<ui_loading_scene> ();
				}

				// The stored value "Z" turns on unlockall; any other value, or no saved key,
				// leaves locks in force.
				string temp = PlayerPrefs.GetString ("editorplus", "A");
				if (temp == "Z") {
						unlockall = true;
				}

				// These calls must run in this order before loadMissions, because the rows are
				// built from ServerMaps.local_maps, which the file scan fills.
				SaveMissions.checkpath ();

				LoadMission.load_regions_names ();
				ServerMaps.getFilesfromLocalFolder ();
				loadMissions ();
		
				if (DeadHunter.downloadFromURL && DeadHunter.URLLevel != string.Empty) {
						open_download_ui ();
				}

				// Runs before the TestScene lookup below, whose call to select_local_map can read
				// ServerMaps' zombie lists.
				ServerMaps.Load_ZombiesFile ();

				// After a test run, selects the mission whose path matches the scene that was
				// tested, clears the marker so it happens only once, and opens the share window.
				// This only works because loadMissions has already filled local_mapainfos.
				if (DeadHunter.TestScene != string.Empty) {
						for (int i =0; i< local_mapainfos.Count; i++) {
								if (local_mapainfos [i].path == DeadHunter.TestScene) {
										select_local_map (local_mapainfos [i]);
										DeadHunter.TestScene = string.Empty;
										share_local_mission ();
										break;
								}
						}
				}

				// The tutorial panel replaces the main panel until the saved flag "hidetutEditor"
				// equals 1.
				bool hideTut = PlayerPrefs.GetInt ("hidetutEditor", 0) == 1;
				if (hideTut) {
						main_obj.SetActive (true);
						tutorial_obj.SetActive (false);
				} else {
						main_obj.SetActive (false);
						tutorial_obj.SetActive (true);
				}

		}

		/// <summary>
		/// Creates a blank local mission titled with the translated "TUTORIAL" text and then opens
		/// it in the editor through create_new_local_mission.
		/// </summary>
		void show_tutorial ()
		{
				string t1 = LoadLanguage.gettext ("TUTORIAL");

				// Only the first five characters of the device identifier are kept.
				string s = SystemInfo.deviceUniqueIdentifier;
				if (s.Length > 5) {
						s = s.Substring (0,5);
				}

				// The per-device counter is saved before use, so each call gets a new number even
				// if the mission is never saved.
				int localCounter = PlayerPrefs.GetInt ("localcountermap", 0);
				localCounter++;
				PlayerPrefs.SetInt ("localcountermap", localCounter);

				// Pads the number to three digits: 7 becomes "007" and 42 becomes "042", while 150
				// stays "150" and 1000 gets four digits. The path is this number followed by the
				// shortened device id.
				string cadenaEnteros = localCounter + string.Empty;
				if (localCounter < 10) {
						cadenaEnteros = "00" + localCounter;
				} else if (localCounter < 100) {
						cadenaEnteros = "0" + localCounter;
				} 

				string pathdevice = cadenaEnteros + string.Empty + s;

				ServerMaps.create_empty_local_mision (pathdevice, s, t1, 1, 50, 0);

				create_new_local_mission ();
		}

		void filterByTag_0 ()
		{
				filterByTag (0);
		}

		void filterByTag_1 ()
		{
				filterByTag (1);
		}

		void filterByTag_2 ()
		{
				filterByTag (2);
		}

		void filterByTag_3 ()
		{
				filterByTag (3);
		}



		/// <summary>
		/// Pressing the active tag again switches it off: with tag 2 active, filterByTag(2) sets
		/// -1, while filterByTag(1) switches to tag 1.
		/// </summary>
		public void filterByTag(int tagSelected)
		{
				if (tagFiltered != tagSelected) {
						tagFiltered = tagSelected;
				} else {
						tagFiltered = -1;
				}

				// Every tag sprite is dimmed first, and then only the active one is lit, so at
				// most one is ever highlighted.
				foreach (tk2dBaseSprite spr in tagsbase) {
						spr.color = new Color32 (0, 0, 0, 132);
				}

				if (tagFiltered != -1) {
						tagsbase [tagFiltered].color = new Color32 (255, 255, 255, 255);
				}


				// Old rows are destroyed before loadMissions replaces the lists, because the
				// replaced lists no longer reference those objects.
				foreach (GameObject mimisinobj in mission_objs) {
						Destroy (mimisinobj);
				}

				Debug.Log ("Filter by:" + tagFiltered);
				loadMissions ();
		}

		/// <summary>
		/// Clones mission_template once for each non-null ServerMaps.local_maps entry that passes
		/// tagFiltered, and hides the details panel because the old selection may no longer be
		/// listed.
		/// </summary>
		void loadMissions ()
		{			
				description_mission.SetActive (false);
		
				int counter = 0;
				local_mapainfos = new List<ServerMaps.mapainfo> ();
				localmission_infos = new List<localmission_info> ();
				mission_objs = new List<GameObject> ();

				foreach (ServerMaps.mapainfo mapainfoitem in ServerMaps.local_maps) {
						if (mapainfoitem != null) {
								Debug.Log ("mapa local filter:" + mapainfoitem.tagtype);
								if (tagFiltered == -1 || mapainfoitem.tagtype == tagFiltered) {			

										// Rows are offset 35 units along x from the template, so
										// the fourth row (counter 3) sits 105 units right of it.
										GameObject myobj = Instantiate (mission_template, mission_template.transform.position + new Vector3 (35 * counter, 0, 0), Quaternion.identity) as GameObject;
										myobj.SetActive (true);

										localmission_info myinfo = myobj.GetComponent<localmission_info> ();
										myinfo.mymapainfo = mapainfoitem;
										myinfo.update_info ();

										myobj.transform.parent = content_list;

										local_mapainfos.Add (mapainfoitem);
										localmission_infos.Add (myinfo);
										mission_objs.Add (myobj);
										counter++;
								}
						}
				}
				// The template is hidden only after cloning, so the clones start from the
				// template's current state and are switched on one by one.
				mission_template.SetActive (false);
		
				// Scroll length grows 50 per row plus 70: four rows give 270.
				scrollableArea.ContentLength = counter * 50 + 70;
				scrollableArea.SetScrollPercentWithoutEvent (0.0f);
		}


			
		/// <summary>
		/// Fills the details panel from mymapa and picks the button set: locked region, locked
		/// superzombie, downloaded mission, user mission or example mission.
		/// </summary>
		public  void select_local_map (ServerMaps.mapainfo mymapa)
		{
				local_mapainfo_selected = mymapa;
				// The static copy is what ServerMaps code sees as the current selection.
				ServerMaps.local_map_selected = mymapa;


				// Every row is cleared and redrawn; this method does not set isselected on the
				// picked row itself.
				foreach (localmission_info info in localmission_infos) {
						info.isselected = false;
						info.update_info ();
				}

				description_mission.SetActive (true);
		
				selectedlevel_name.text = mymapa.description;
				selectedlevel_name.Commit ();
		
				string regionicon = "btn_editmissions_" + mymapa.region;
				int regionid = selectedlevel_regionicon.GetSpriteIdByName (regionicon);
				selectedlevel_regionicon.spriteId = regionid;
		
				// Regions are numbered from 1, so region 1 reads maps_titles[0].
				selectedlevel_region.text = LoadMission.maps_titles [mymapa.region - 1] + string.Empty;
				selectedlevel_region.Commit ();

				// Singular and plural use separate translated phrases: 1 zombie gives "one
				// zombie", 3 gives "3 zombies".
				string txtzombis = mymapa.zombies != 1 ? mymapa.zombies + " " + LoadLanguage.gettext ("zombies") : LoadLanguage.gettext ("one zombie");
				string txthumans = mymapa.humans != 1 ? mymapa.humans + " " + LoadLanguage.gettext ("humans die") : LoadLanguage.gettext ("a human dies");
				selectedlevel_description.text = LoadLanguage.gettext ("Kill") + " " + txtzombis + " " + LoadLanguage.gettext ("before") + " " + txthumans + string.Empty;
				selectedlevel_description.Commit ();

				selectedlevel_mode.text = ServerMaps.modefrommission (mymapa.difficult);
				selectedlevel_mode.Commit ();

				Debug.Log ("helicoptr:" + mymapa.helicopter);
				if (mymapa.helicopter > 0) {
						selectedlevel_helicoptero.SetActive (true);
				} else {
						selectedlevel_helicoptero.SetActive (false);
				}

				if (mymapa.istestedOK) {
						ui_completed_obj.SetActive (true);
						reward_obj.SetActive (false);
				} else {
						ui_completed_obj.SetActive (false);
						if (!mymapa.iscreatedbyuser) {
								reward_obj.SetActive (true);
								// The reward shown equals the difficulty value. It appears only
								// for missions that are not yet tested OK and were not created by
								// the user.
								reward_text.text = (mymapa.difficult * 1) + string.Empty;
								reward_text.Commit ();
						} else {
								reward_obj.SetActive (false);
						}
				}

				Debug.Log ("region unlocked "+mymapa.region+" --> "+SaveLoadData.loadInt("region_unlocked_"+mymapa.region,0));

				// Region 1 is always open. Any other region stays locked until its saved
				// "region_unlocked_" value is nonzero, unless unlockall is set.
				if (SaveLoadData.loadInt("region_unlocked_"+mymapa.region,0) == 0 && mymapa.region != 1 && !unlockall) {
						ui_locked.SetActive (true);
						btns_local.SetActive (false);
						btns_external.SetActive (false);
						ui_locked_superzombie.SetActive (false);

						btn_example.SetActive (false);

				} else {

						ui_locked.SetActive (false);

						// Lists each included superzombie id missing from
						// ServerMaps.superzombies_permitted by its name, found through the
						// matching index in list_zombies_id and list_zombies_names.
						if (mymapa.hasZombiesBlocked && !unlockall) {

								string textozombesbloqueados1 = string.Empty;
								foreach (int zmbib in mymapa.superzombies_included) {
										if (!ServerMaps.superzombies_permitted.Contains (zmbib)) {
												int idindex = ServerMaps.list_zombies_id.IndexOf (zmbib);
												// A missing id (-1) is left out of the list.
												if (idindex >= 0) {
														string namez = ServerMaps.list_zombies_names [idindex];
														textozombesbloqueados1 = textozombesbloqueados1 + namez + " ";
														Debug.Log ("zombies bloqueados:" + namez);
												}
										}
								}

								lockedzombies_text.text = LoadLanguage.gettext ("CONTAINS A SUPERZOMBIE LOCKED") + ":" + textozombesbloqueados1;
								lockedzombies_text.Commit ();

								ui_locked_superzombie.SetActive (true);
								btns_local.SetActive (false);
								btns_external.SetActive (false);

								btn_example.SetActive (false);

						} else {
								ui_locked_superzombie.SetActive (false);

								// Exactly one button set is shown: downloaded missions get the
								// external buttons, other user missions get the local buttons, and
								// missions whose id_user is "example" get the example button.
								if (mymapa.isdownloaded) {
										btns_local.SetActive (false);
										btns_external.SetActive (true);
										btn_example.SetActive (false);
								} else if (mymapa.id_user != "example") {
										btns_local.SetActive (true);
										btns_external.SetActive (false);
										btn_example.SetActive (false);
								} else {
										btns_local.SetActive (false);
										btns_external.SetActive (false);
										btn_example.SetActive (true);
								}
						}
				}
		}

		void Update () {

		}

		void open_create_ui ()
		{
				GameObject ui_create = Instantiate(Resources.Load("Prefabs/ui_create_level")) as GameObject;
				if(ui_create){

				}

		}

		void open_download_ui ()
		{
				GameObject ui_download = Instantiate(Resources.Load("Prefabs/ui_download_level")) as GameObject;
				if(ui_download){

				}
		}

		/// <summary>
		/// When no empty mission is ready, this returns after show_tutorial, which creates one and
		/// calls back into this method.
		/// </summary>
		public void create_new_local_mission(){
				// With no new mission set up, one is set up first, as show_tutorial does.
				if (!ServerMaps.newemptymission) {
						show_tutorial ();
						return;
				}
				DeadHunter.MODE_LEVEL_LOCAL_EDITOR = true;
				DeadHunter.MODE_TEST_LOCALMISSION = false;

				Debug.Log ("create new local mission in:" + LoadMission.scenename);

				// The same two-way scene switch is used by every launch method in this class.
				if(myloader){
						myloader.LoadScene(LoadMission.scenename);
				}else{
						async = Application.LoadLevelAsync (LoadMission.scenename);
				}
		}

		/// <summary>
		/// Loads the picked mission into LoadMission in editor mode before switching to
		/// LoadMission.scenename.
		/// </summary>
		public void edit_local_mission(){
				if (local_mapainfo_selected == null) {
						return;
				}

				DeadHunter.MODE_LEVEL_LOCAL_EDITOR = true;
				DeadHunter.MODE_TEST_LOCALMISSION = false;

				ServerMaps.carga_local_mision_inLoadMission (local_mapainfo_selected.path,local_mapainfo_selected.region);

				if(myloader){
						myloader.LoadScene(LoadMission.scenename);
				}else{
						async = Application.LoadLevelAsync (LoadMission.scenename);
				}
		}

		/// <summary>
		/// Spends one heart and then starts the picked mission. With no hearts left, the purchase
		/// prompt from HeartsControl opens instead.
		/// </summary>
		public void play_external_mission(){
				HeartsControl heart_control = FindObjectOfType<HeartsControl> ().GetComponent<HeartsControl> ();
				// Both HeartsControl.presstoplay and pressplay must still be false, so repeated
				// presses do nothing once play has started.
				if (!heart_control.presstoplay) {
						if (heart_control.actual_hearts > 0) {
								if (!pressplay) {
										pressplay = true;
										heart_control.presstoplay = true;

										heart_control.delete_heart ();
										// The launch is delayed by 0.1 s and made by method name,
										// so renaming play_local_mission would silently stop it
										// from running.
										Invoke ("play_local_mission", 0.1f);
										// While this flag is set, go_back ignores presses.
										DeadHunter.is_ui_window_opened = true;
								}
						} else {
								string[] sBtns = new string[]{ "Close"};
								string myTitle = LoadLanguage.gettext ("You need more hearts to play");

								heart_control.show_more_energy ();
						}
				}
		}

		/// <summary>
		/// Same flow as edit_local_mission, but with the test-mission mode flags instead of the
		/// editor flags.
		/// </summary>
		public void play_local_mission ()
		{
				if (local_mapainfo_selected == null) {
						return;
				}

				DeadHunter.MODE_TEST_LOCALMISSION = true;
				DeadHunter.MODE_LEVEL_LOCAL_EDITOR = false;

				ServerMaps.carga_local_mision_inLoadMission (local_mapainfo_selected.path, local_mapainfo_selected.region);

				if (myloader) {
						myloader.LoadScene (LoadMission.scenename);
				} else {
						async = Application.LoadLevelAsync (LoadMission.scenename);
				}
		}

		public void share_local_mission(){
				GameObject ui_share = Instantiate(Resources.Load("Prefabs/ui_share_level")) as GameObject;
		
		}

		/// <summary>
		/// Deletes the file, then rebuilds the list the same way Start does.
		/// </summary>
		public void delete_local_mission(ServerMaps.mapainfo mymapa){
				ServerMaps.delete_local_mission (mymapa.path);
				Debug.Log ("archivo borrado");

				// The template is shown again here; loadMissions hides it after cloning.
				mission_template.SetActive (true);

				// Old rows are destroyed through localmission_infos, which holds the same rows as
				// mission_objs.
				foreach (localmission_info info in localmission_infos) {
						Destroy (info.gameObject);
				}

				SaveMissions.checkpath ();
				LoadMission.load_regions_names ();
				ServerMaps.getFilesfromLocalFolder ();
				loadMissions ();
		}
	
	
		/// <summary>
		/// Coroutine that finishes once the stored async scene load completes.
		/// </summary>
		IEnumerator Load()
		{
				yield return async;
		}

		/// <summary>
		/// Does nothing while a window has set is_ui_window_opened; otherwise it returns to the
		/// "missions" scene.
		/// </summary>
		public void go_back(){
				if (DeadHunter.is_ui_window_opened) {
						return;
				}
				Application.LoadLevel ("missions");
		}

}
