/*
 * Runs an in-scene mission editor. It clones each child of the "spawns" object into a tappable
 * box, lets the user tap a route of up to five boxes for each character, and stores every saved
 * character as one shared index across many parallel lists: route points, body, type, timings,
 * line, preview, start marker and list entry. Missions are read through LoadMission.carga_mision
 * in open_mission_selected and written through SaveMissions in create_mission_file, which emits
 * the header lines and then one line per entry in uniqueIDs. Awake must build the spawns array
 * before Start, the file load or any route work, because all of them index into it. Most button
 * handlers end by calling an update_ui_* or check_ui_character method, which copies the edited
 * fields into tk2d text meshes.
 */
using System;
using System.Collections.Generic;
using UnityEngine; 

public class ModeEditor : MonoBehaviour 
{
	/// <summary>
	/// Current editor step. Methods set it as the flow moves on, for example esperandonuevozombie
	/// once a character can be started and zombie_seleccionado after a list entry is picked.
	/// </summary>
	public type_status status;
	public enum type_status {inicio,
		nuevamision,esperandonuevozombie,nuevozombie,puntoinicial,otrospuntos,panel_general_abierto,panel_player_abierto,guardando_mision,guardando_zombie,zombie_actualizado,zombie_seleccionado,zombie_eliminado};

	/// <summary>
	/// Located in Awake. Its change_lightmap is called after a weather change and after a mission
	/// load.
	/// </summary>
	private createmutantes mycreatemutantes;
	/// <summary>
	/// Editor boxes cloned in child order from the "spawns" object, each named after its source
	/// child. Stored point IDs index this array. OnFingerDown stores int.Parse of a tapped box's
	/// name, while new_human_random_line stores the array index, so the two agree only when the
	/// children are named by index. A 0 in any waypoint or objective list means no point, so spawn
	/// 0 can only serve as a start.
	/// </summary>
	private Transform[] spawns;
	public GameObject boxspawn;
	public GameObject boxspawn_character;
	public Transform spawn_container;
	public Camera CamCharacter;

	public Camera CamEditor;
	private TBPan CamEditorTBPan;
	/// <summary>
	/// The camera field of view is kept between min_zoom and max_zoom. zoom_in and zoom_out move it
	/// in steps of 20, and actual_zoom tracks the tweened value.
	/// </summary>
	private float max_zoom=60;
	private float min_zoom=20;
	private float actual_zoom;

	/// <summary>
	/// The Selected colours mark tapped boxes and the route being edited. The plain Zombie and
	/// Human colours mark saved lines and start markers.
	/// </summary>
	public Color BoxColorDefault = Color.white;
	public Color BoxColorZombieSelected = Color.red;
	public Color BoxColorHumanSelected = Color.green;
	public Color BoxColorZombie = Color.red;
	public Color BoxColorHuman = Color.green;

	
	private GameObject selected;
	/// <summary>
	/// True while a route is being built or a saved character is open for editing. Only then do
	/// layer-16 taps add or remove points, and back() treats it as a cancel.
	/// </summary>
	public bool creating_new_zombie_state=false;
	
	/// <summary>
	/// Mission header values. They are seeded from the scene name in ResetAll, from LoadMission on
	/// open, or by the change_* handlers, and create_mission_file writes them.
	/// </summary>
	private int mapa_id=0;
	private int type_mission_id = 3;
	private int number_mission = 1;
	private string description;
	private int reward = 0;
	private int rec_power = 0;
	private float rec_stability = 0;
	private float rec_zoom = 0;
	private int rec_capacity = 0;
	private float rec_infrared= 0;
	/// <summary>
	/// Holds the loaded aumento_rank divided by DeadHunter.multiplicador_rank. It is shown, edited
	/// and passed to add_line_1 in that divided form.
	/// </summary>
	private float rank_incremento=0;
	private int rec_obligatorio=0;
	/// <summary>
	/// zombies_objetive and humans_permitted are kept within the counted totals by
	/// update_zombies_objetive_and_humans.
	/// </summary>
	private int zombies_objetive =0;
	private int total_zombies = 0;
	private int humans_permitted=0;
	private int total_humans = 0;
	private int unlock_nexttype=0;
	private int unlock_nextmap =0;
	private string scenename="";
	private string weather="default";
	private int helicopter=0;
	private int helicopterTime=0;
	/// <summary>
	/// A nonzero value selects the add_line_2 overload that also takes the path ID.
	/// </summary>
	private int CarPathId=0;


	/// <summary>
	/// Offset of the player box from its spawn along X or Z. update_posPlayer rounds it up to a
	/// tenth and clamps it.
	/// </summary>
	private float posOffset=0;
	/// <summary>
	/// Player box Euler angles. updateRotationPlayer holds x and y inside the current spawn's pitch
	/// and yaw limits.
	/// </summary>
	private Vector3 PlayerRotation;
	/// <summary>
	/// Index into spawnplayervalues. change_posID_* wrap it at both ends.
	/// </summary>
	private int PlayerPosId;
	
	/// <summary>
	/// Loaded, shown and saved only when type_mission_id is 4. The four status levels cycle through
	/// 1 to 4.
	/// </summary>
	private int arma_cedida_id=0;
	private int power_status_arma_cedida=0;
	private int capacity_status_arma_cedida=0;
	private int stability_status_arma_cedida=0;
	private int zoom_status_arma_cedida = 0;
	
	
	/// <summary>
	/// One entry per child of the "SpawnsPlayer" object, filled in Start before anything reads
	/// PlayerPosId.
	/// </summary>
	public SpawnPlayerValues[] spawnplayervalues;
	public Transform boxPlayerEditor;
	
	/// <summary>
	/// Defines row order. The position of an ID in this list is the index into every *_final list
	/// and every per-row object list.
	/// </summary>
	public List<int> uniqueIDs;
	/// <summary>
	/// ID of the character being edited. A new character gets counter+1, and save_character_line
	/// replaces a row when uniqueIDs already holds this ID and appends one otherwise.
	/// </summary>
	public int uniqueID_selected=0;
	/// <summary>
	/// Highest ID issued so far. Deletion never lowers it, so IDs are not reused until ResetAll
	/// sets it back to 0.
	/// </summary>
	private int counter=0;
	
	public Transform ui_character_created_container;
	public Transform ui_downleft_menu_ref;
	public Transform lineRenderer_container;
	public Transform box_initials_spawn_container;
	public Transform ui_middleleft_menu_container;
	public Transform ui_upper_left_ref;
	
	/// <summary>
	/// Flipped by show_hide_characters_list. ResetAll sets it to false and then calls the toggle,
	/// which leaves the list at the reference position with the flag set to true.
	/// </summary>
	public bool ui_menu_character_replegado=false;
	
	
	public LineRenderer lineRendererTemplate;
	/// <summary>
	/// Per-row route lists, indexed like uniqueIDs. Each holds a spawn ID, with 0 for an absent
	/// intermediate or objective.
	/// </summary>
	private List<int> initialpositionsID;
	private List<int> objetiveposition;
	private List<int> intermedio_points_1;
	private List<int> intermedio_points_2;
	private List<int> intermedio_points_3;
	private List<int> typehuman_final;
	private List<int> body_final;
	private List<int> isobjetive_final;
	private List<float> initial_rotation_final;
	private List<float> initial_speed_final;
	private List<float> initial_starttowalk_final;
	private List<float> initial_waittime1_final;
	private List<float> initial_waittime2_final;
	private List<float> initial_waittime3_final;
	private List<float> timetoup_final;
	/// <summary>
	/// Numbered start markers, one per row, each placed above the row's first spawn.
	/// </summary>
	private List<GameObject> initialboxspawn;
	
	public GameObject ui_character_created_template;
	private List<GameObject> ui_characters_created;
	public tk2dUIScrollableArea ui_contentzombies_scrollArea;
	
	/// <summary>
	/// Per-row line and preview objects. clean_temp never destroys an object found in these lists,
	/// so cancelling an edit keeps the saved ones.
	/// </summary>
	public List<GameObject> lineRenderersFinal;
	public List<GameObject> character_saved;
	

	/// <summary>
	/// Spawn IDs of the route in progress, in tap order: the start, up to three intermediates, then
	/// the objective. OnFingerDown caps it at five.
	/// </summary>
	public List<int> points_selected;
	/// <summary>
	/// The box objects for points_selected, kept in the same order. Line vertices and the preview
	/// position come from these.
	/// </summary>
	public List<GameObject> box_points_selected;
	public LineRenderer lineRendererSelected;
	public GameObject zombie_character_selected;
	/// <summary>
	/// 0 means human. Zombies use 1 to 4, cycled by change_zombie_status_*, and types 3 and 4
	/// enable the time-to-up field.
	/// </summary>
	public int type_body_selected=0;
	/// <summary>
	/// Body ID that picks the preview prefab. create_zombie_character handles 0-12 and 21-38.
	/// </summary>
	public int id_body_selected =0;
	public int is_objetive_selected =0;
	public bool iszombie = true;
	/// <summary>
	/// Yaw in degrees for the preview. clean_temp resets it to 180, and OnFingerDown recomputes it
	/// once a second point exists.
	/// </summary>
	private float initial_rotation_selected = 180;
	public float initial_speed_selected=0;
	public float initial_starttowalk_selected=0;
	public float initial_waittime1_selected=0;
	public float initial_waittime2_selected=0;
	public float initial_waittime3_selected=0;
	public float timetoup_selected=0;
	
	public tk2dTextMesh zombiestatus_text;
	public tk2dTextMesh manualrotation_text;
	public tk2dTextMesh initialspeed_text;
	public tk2dTextMesh initialstarttowalk_text;
	public tk2dTextMesh waittime1_text;
	public tk2dTextMesh waittime2_text;
	public tk2dTextMesh waittime3_text;
	public tk2dTextMesh timetoup_text;
	
	public tk2dTextMesh mapa_id_text;
	public tk2dTextMesh type_mission_text;
	public tk2dTextMesh number_mission_text;
	public tk2dTextMesh reward_text;
	public tk2dTextMesh rec_power_text;
	public tk2dTextMesh rec_stability_text;
	public tk2dTextMesh rec_zoom_text;
	public tk2dTextMesh rec_capacity_text;
	public tk2dTextMesh rank_text;
	public tk2dTextMesh obligatorio_text;
	public tk2dTextMesh zombies_objetive_text;
	public tk2dTextMesh humans_permitted_text;
	public tk2dTextMesh unlocknexttype_text;
	public tk2dTextMesh unlocknextmap_text;
	public tk2dTextMesh weather_text;
	public tk2dTextMesh posOffset_text;
	public tk2dTextMesh Player_rotation_y_text;
	public tk2dTextMesh Player_rotation_x_text;
	public tk2dTextMesh Player_posID_text;
	public tk2dTextMesh arma_text;
	public tk2dTextMesh power_text;
	public tk2dTextMesh stability_text;
	public tk2dTextMesh zoom_text;
	public tk2dTextMesh capacity_text;
	public tk2dTextMesh helicopter_text;
	public tk2dTextMesh helicopterTime_text;
	
	public GameObject ui_character_parameters;
	public GameObject ui_general_parameters;
	public GameObject ui_player_parameters;
	public GameObject ui_arma_parameters;
	/// <summary>
	/// These flags record whether each panel is in its shown position, and the show_hide_* toggles
	/// read them.
	/// </summary>
	private bool ui_general_parameters_visible=false;
	private bool ui_character_parameters_visible=false;
	private bool ui_player_parameters_visible=false;
	private bool ui_arma_parameters_visible=false;
	
	public GameObject ui_character_zombiestatus;
	public GameObject ui_character_initialspeed;
	public GameObject ui_character_initialwaittime;
	public GameObject ui_character_waittime1;
	public GameObject ui_character_waittime2;
	public GameObject ui_character_waittime3;
	public GameObject ui_character_starttoup;
	
	public GameObject ui_panel_filemenu;
	public GameObject ui_btn_newzombie;
	public GameObject ui_btn_newzombierandom;
	public GameObject ui_btn_newhuman;
	public GameObject ui_btn_savecharacter;
	public GameObject ui_btn_savemission;
	
	public GameObject ui_touchfirstbutton;
	
	
	public Transform contentbrowser;
	public tk2dUIScrollableArea ui_contentbrowser_scrollArea;
	public GameObject btn_filename_template;
	/// <summary>
	/// One cloned filename button per mission file. create_content_files destroys and rebuilds
	/// them.
	/// </summary>
	public List<GameObject> content_filenames_obj;
	/// <summary>
	/// Set by select_mission_file and read by open_mission_selected and test_mission_file.
	/// </summary>
	public string filename_selected;

	
	/// <summary>
	/// Alpha applied to every _RenderBehindColor, so hidden parts of boxes and lines draw at 35%
	/// opacity.
	/// </summary>
	private float alphacolor=0.35f;
	
	public bool secret_box_creation = false;
	public GameObject secret_box_prefab;
	public Vector3 secret_box_position;
	public float secret_box_rotation_y;

	/// <summary>
	/// Filled by create_zombies_times with one entry per non-human row in file order. These indices
	/// therefore skip human rows and do not match row indices.
	/// </summary>
	public List<float> zombies_distances_objetivo;
	public List<float> zombies_tiempo_objetivo;

	/// <summary>
	/// For each non-human row of the loaded file, sums the straight-line distance from the start
	/// through each nonzero waypoint to a nonzero objective. Time is distance divided by 1.1 times
	/// the speed, plus the three waits, start_to_up and start_to_walk, plus 2.5 for type 1.
	/// Example: start and objective 11 apart, speed 1, start_to_walk 0.1, other times 0, gives
	/// 11/1.1 + 0.1 = 10.1, or 12.6 for type 1. It reads LoadMission, not the editor lists.
	/// </summary>
	private void  create_zombies_times() {

		zombies_tiempo_objetivo = new List<float>();
		zombies_distances_objetivo = new List<float>();
		for(int i=0;i<LoadMission.person_initial_position.Count;i++){
			if(LoadMission.person_type_human[i]!=0){
				
				List<Vector3> temp_points=new List<Vector3>();
				// Uses the spawns array built in Awake, so this must run after create_spawns.
				temp_points.Add(spawns[LoadMission.person_initial_position[i]].position);
				if(LoadMission.waypoint_intermedio_1[i]!=0){
					temp_points.Add(spawns[LoadMission.waypoint_intermedio_1[i]].position);
				}
				if(LoadMission.waypoint_intermedio_2[i]!=0){
					temp_points.Add(spawns[LoadMission.waypoint_intermedio_2[i]].position);
				}
				if(LoadMission.waypoint_intermedio_3[i]!=0){
					temp_points.Add(spawns[LoadMission.waypoint_intermedio_3[i]].position);
				}
				if(LoadMission.person_objetive_position[i]!=0){
					temp_points.Add(spawns[LoadMission.person_objetive_position[i]].position);
				}
				float distancetotal = 0;
				// Runs Count-1 times over consecutive pairs, so a route with only its start point
				// gets distance 0.
				for(int point=0;point<temp_points.Count-1;point++){
					distancetotal+=Vector3.Distance(temp_points[point],temp_points[point+1]);
				}
				zombies_distances_objetivo.Add(distancetotal);

				float tiempototal = 0;
				// A speed of 0 would divide by zero, so a non-moving character instead gets a flat
				// 1000 and none of the waits.
				if(LoadMission.initial_speed[i]!=0){
					tiempototal = distancetotal/(LoadMission.initial_speed[i]*1.10f);
					
					tiempototal+= LoadMission.waittimes0[i]+LoadMission.waittimes1[i]+LoadMission.waittimes2[i]+LoadMission.start_to_up[i]+LoadMission.start_to_walk[i];
					if(LoadMission.person_type_human[i]==1){tiempototal+=2.5f;}

				}else{
					tiempototal+=1000;
				}
				zombies_tiempo_objetivo.Add(tiempototal);
				Debug.Log("zombie"+i+" distancia: "+distancetotal+" tiempo: "+tiempototal);
			}
		}
		
	}
	
	/// <summary>
	/// Binds the pan script's move area to the box collider on "CameraEditorLimits" and sets
	/// DeadHunter.MODE_LEVEL_EDITOR. mycreatemutantes is looked up before change_weather, because
	/// that call uses it. Starting from "default", change_weather sets the weather to "sunny" and
	/// writes it to LoadMission.weather.
	/// </summary>
	private void Awake()
	{
		Debug.Log("Mode Editor");
		
		CamEditorTBPan = CamEditor.GetComponent<TBPan>();
		GameObject limits = GameObject.Find("CameraEditorLimits");
		CamEditorTBPan.moveArea = limits.GetComponent<BoxCollider>();

		this.status = type_status.inicio;
		 

		DeadHunter.MODE_LEVEL_EDITOR = true;
		
		mycreatemutantes = FindObjectOfType<createmutantes>();
		
		create_spawns();
		change_weather();


	}
	
	/// <summary>
	/// Unparents the player box so its world position is set directly. spawnplayervalues is filled
	/// before ResetAll because ResetAll's update_posPlayer and ResetRotation index it with
	/// PlayerPosId. After the reset, type, mission number (the next after
	/// LoadMission.number_mission) and reward are taken from LoadMission.
	/// </summary>
	private void Start() {
		boxPlayerEditor.parent=null;


		GameObject theplayerbox_edito = GameObject.Find("SpawnsPlayer");
		spawnplayervalues = new SpawnPlayerValues[theplayerbox_edito.transform.childCount];
		int counter = 0;
		foreach (Transform t in theplayerbox_edito.transform) {
			spawnplayervalues[counter] = t.GetComponent<SpawnPlayerValues>();
			counter++;
		}

		ResetAll();
		type_mission_id = LoadMission.mission_type;
		number_mission = LoadMission.number_mission+1;
		reward = LoadMission.mission_reward;
	}
	
	/// <summary>
	/// Returns the editor to the file menu. It destroys every row-owned object (lines, previews,
	/// list entries, start markers), recreates all row lists empty, resets zoom and counter, and
	/// rebuilds the file browser. It runs at startup, after a save and on back().
	/// </summary>
	private void ResetAll() {
		
		counter = 0;
		disable_cam_character();
		ui_character_created_template.SetActive(false);
		ui_panel_filemenu.SetActive(true);
		ui_btn_newhuman.SetActive(false);
		ui_btn_newzombie.SetActive(false);
		ui_btn_newzombierandom.SetActive(false);
		ui_btn_savecharacter.SetActive(false);
		ui_btn_savemission.SetActive(false);
		
		initialpositionsID = new  List<int>();
		objetiveposition = new  List<int>();
		intermedio_points_1 =new  List<int>();
		intermedio_points_2 =new  List<int>();
		intermedio_points_3 =new  List<int>();

		// Each loop destroys the objects before the list is replaced, because the new list would
		// otherwise lose the only references to them.
		if(lineRenderersFinal.Count>0){
			foreach(GameObject lineholder in lineRenderersFinal){
				Destroy(lineholder);
			}
		}
		lineRenderersFinal = new List<GameObject>();
		typehuman_final = new List<int>();
		body_final = new List<int>();
		isobjetive_final = new List<int>();
		initial_rotation_final = new List<float>();
		
		if(character_saved.Count>0){
			foreach(GameObject characterholder in character_saved){
				Destroy(characterholder);
			}
		}
		character_saved = new List<GameObject>();
		initial_rotation_final = new List<float>();
		initial_speed_final = new List<float>();
		initial_starttowalk_final = new List<float>();
		initial_waittime1_final = new List<float>();
		initial_waittime2_final = new List<float>();
		initial_waittime3_final = new List<float>();
		timetoup_final = new List<float>();
		if(ui_characters_created!=null){
			foreach(GameObject charactercreatedcontainer in ui_characters_created){
				Destroy(charactercreatedcontainer);
			}
		}
		ui_characters_created = new List<GameObject>();
		uniqueIDs = new List<int>();
		if(initialboxspawn!=null){
			foreach(GameObject initialboxholder in initialboxspawn){
				Destroy(initialboxholder);
			}
		}
		initialboxspawn = new  List<GameObject>();


		CamEditor.fieldOfView = max_zoom;
		actual_zoom = max_zoom;

		
		// Only "room" and "room2" set the map ID (1 and 2). Any other scene keeps the previous
		// mapa_id and scenename.
		string room = Application.loadedLevelName;
		switch(room) {
			case "room":
				mapa_id = 1;
				scenename = "room";
			break;
			case "room2":
				mapa_id = 2;
				scenename = "room2";
			break;
		}
		
		
		ui_touchfirstbutton.SetActive(false);
		
		// The hide_* calls reactivate panels and move them 50 units down. The SetActive(false)
		// lines after them then switch every panel off while the file menu is shown.
		hide_ui_general_parameters();
		hide_ui_character_parameters();
		hide_ui_player_parameters();
		hide_ui_arma_parameters();
		ui_general_parameters.SetActive(false);
		ui_character_parameters.SetActive(false);
		ui_player_parameters.SetActive(false);
		ui_arma_parameters.SetActive(false);
		ui_menu_character_replegado = false;
		show_hide_characters_list();
		ui_middleleft_menu_container.gameObject.SetActive(false);
		
		update_ui_generalparameters();
		update_posPlayer();
		ResetRotation();
		update_ui_player_parameters();
		
		create_content_files();
		
		this.status = type_status.inicio;
	}
	
	/// <summary>
	/// Lists mission files via SaveMissions.getFilesfromFolder for LoadMission's map and type. It
	/// clones the template once per file, 8 units lower each time, and sets the scroll length to 8
	/// per file. Example: 3 files give offsets 0, -8 and -16 and a content length of 24.
	/// </summary>
	private void create_content_files() {
		

		if(content_filenames_obj.Count>0){
			foreach(GameObject content_filenames_objs in content_filenames_obj){
				Destroy(content_filenames_objs);
			}
		}
		content_filenames_obj = new List<GameObject>();
		SaveMissions.getFilesfromFolder(LoadMission.mission_map,LoadMission.mission_type,false);
		
		if(SaveMissions.filesFromPath.Count>0){
			Debug.Log("EXISTEN "+SaveMissions.filesFromPath.Count+" FICHEROS");
			for(int i=0;i<SaveMissions.filesFromPath.Count;i++){
				GameObject tempbtn = Instantiate(btn_filename_template, btn_filename_template.transform.position-new Vector3(0,8*i,0),Quaternion.identity) as GameObject;
				tempbtn.transform.parent = contentbrowser;
				content_filenames_obj.Add(tempbtn);
				EditorFilename thiseditorfile = tempbtn.GetComponent<EditorFilename>();
				thiseditorfile.filename = SaveMissions.filesFromPath[i];
				thiseditorfile.updatetext();
				tempbtn.SetActive(true);
				Debug.Log("add "+i+" file");
			}
		}
		// The template is hidden only after cloning, so each clone needs the explicit
		// SetActive(true) inside the loop.
		btn_filename_template.SetActive(false);
		ui_contentbrowser_scrollArea.ContentLength= SaveMissions.filesFromPath.Count*8;
	}
	
	/// <summary>
	/// Stores the file name and tints the pressed button white and every other button dark grey
	/// (0.25), so only one file appears chosen.
	/// </summary>
	public void select_mission_file(string filename,GameObject thisbtn) {
		Debug.Log("select file:"+filename);
		
		filename_selected=filename;
		foreach(GameObject file_content in content_filenames_obj){
			tk2dSlicedSprite temptk2 = file_content.GetComponent<tk2dSlicedSprite>();
			if(file_content==thisbtn){
				temptk2.color = new Color(1f,1f,1f,1f);
			}else{
				temptk2.color = new Color(0.25f,0.25f,0.25f,1f);
			}
		}
		
	}
	
	/// <summary>
	/// Loads the chosen file through LoadMission, copies its header into the editor fields, then
	/// rebuilds every row: route lists, line, numbered start marker, preview and list entry. It
	/// ends ready for new characters and computes route times. Rows are given IDs counting up from
	/// counter in file order.
	/// </summary>
	public void open_mission_selected() {
		Debug.Log("open file:"+filename_selected);
		
		ui_panel_filemenu.SetActive(false);
		
		//map 0 mision 0 pq carga del juego
		LoadMission.carga_mision(filename_selected,LoadMission.mission_map,LoadMission.mission_type,0);
		
		mapa_id = LoadMission.mission_map;
		type_mission_id = LoadMission.mission_type;
		
		number_mission = 1;
		int.TryParse(LoadMission.mission_daytext, out number_mission);
		
		reward = LoadMission.mission_reward;
		rec_power = (int)LoadMission.mission_recomended_power;
		rec_stability = LoadMission.mission_recomended_stability;
		rec_zoom = LoadMission.mission_recomended_zoom;
		rec_capacity = LoadMission.mission_recomended_capacity;
		rec_infrared = LoadMission.mission_recomended_infrared;
		rank_incremento = LoadMission.aumento_rank/DeadHunter.multiplicador_rank;
		rec_obligatorio = LoadMission.mission_recomended_obligatorio;
		zombies_objetive = LoadMission.mission_zombies_objetive;
		// Totals are seeded from the file's objective values. update_zombies_objetive_and_humans
		// recounts them from the rows after the next save.
		total_zombies = zombies_objetive;
		
		humans_permitted = LoadMission.human_died_permitted;
		total_humans = humans_permitted;
		
		unlock_nexttype = LoadMission.unblock_next_type;
		unlock_nextmap = LoadMission.unblock_next_map;
		
		scenename = LoadMission.scenename;
		weather = LoadMission.weather;
		helicopter = LoadMission.helicopter;
		helicopterTime = LoadMission.helicopterTime;
		CarPathId = LoadMission.CarPathId;
		
		posOffset = LoadMission.initialposXoffset;
		PlayerRotation = LoadMission.initialrotation;
		PlayerPosId = LoadMission.SpawnPlayerID;
		
		// Only mission type 4 carries the arma_cedida values, and only then is that panel shown.
		if(type_mission_id==4){
			arma_cedida_id = LoadMission.temporal_arma_cedida_id;
			power_status_arma_cedida = LoadMission.temporal_level_power_arma_cedida;
			stability_status_arma_cedida = LoadMission.temporal_level_stability_arma_cedida;
			zoom_status_arma_cedida= LoadMission.temporal_level_zoom_arma_cedida;
			capacity_status_arma_cedida = LoadMission.temporal_level_capacity_arma_cedida;
		}
		
		for (int i=0;i< LoadMission.person_initial_position.Count;i++){
			
			counter++;
			uniqueIDs.Add(counter);
			initialpositionsID.Add(LoadMission.person_initial_position[i]);
			objetiveposition.Add(LoadMission.person_objetive_position[i]);
			intermedio_points_1.Add(LoadMission.waypoint_intermedio_1[i]);
			intermedio_points_2.Add(LoadMission.waypoint_intermedio_2[i]);
			intermedio_points_3.Add(LoadMission.waypoint_intermedio_3[i]);
			
			typehuman_final.Add(LoadMission.person_type_human[i]);
			body_final.Add(LoadMission.person_cuerpo[i]);
			isobjetive_final.Add(LoadMission.is_objetive[i]);
			initial_rotation_final.Add(LoadMission.person_initial_rotation[i]);
			initial_speed_final.Add(LoadMission.initial_speed[i]);
			initial_starttowalk_final.Add(LoadMission.start_to_walk[i]);
			initial_waittime1_final.Add(LoadMission.waittimes0[i]);
			initial_waittime2_final.Add(LoadMission.waittimes1[i]);
			initial_waittime3_final.Add(LoadMission.waittimes2[i]);
			timetoup_final.Add(LoadMission.start_to_up[i]);
			
			// The line must be in lineRenderersFinal before update_line_rendere_create(i), because
			// that method looks it up by index i alongside the route lists filled just above.
			GameObject newline = Instantiate(lineRendererTemplate.gameObject) as GameObject;
			newline.transform.parent = lineRenderer_container;
			lineRenderersFinal.Add(newline);
			update_line_rendere_create(i);
			
			// dibujar box sobre inicio spawn
			Vector3 tempinitialpos = spawns[LoadMission.person_initial_position[i]].transform.position;
			// Start markers sit 0.5 above the spawn. Type 0 is coloured as human and every other
			// type as zombie.
			GameObject temp_initialboxspawn = Instantiate(boxspawn_character,tempinitialpos+new Vector3(0,0.5f,0),Quaternion.identity) as GameObject;
			if(LoadMission.person_type_human[i]==0) {
				temp_initialboxspawn.GetComponent<Renderer>().material.color = BoxColorHuman;
			}else{
				temp_initialboxspawn.GetComponent<Renderer>().material.color = BoxColorZombie;
			}
			temp_initialboxspawn.SetActive(true);
			temp_initialboxspawn.transform.parent = box_initials_spawn_container;
			tk2dTextMesh mytk2dspawn =  temp_initialboxspawn.GetComponentInChildren<tk2dTextMesh>();
			mytk2dspawn.text = counter+"";
			mytk2dspawn.Commit();
			initialboxspawn.Add(temp_initialboxspawn);
			// maniqui 
			GameObject myspawnperson = new GameObject();
			
			Quaternion rotaspawn = Quaternion.Euler(new Vector3(0,LoadMission.person_initial_rotation[i],0));

			// Same body-to-prefab mapping as create_zombie_character.
			switch(LoadMission.person_cuerpo[i]){
				case 7:
				case 8:
				case 9:
					myspawnperson = Instantiate(Resources.Load("Prefabs/character07"),tempinitialpos,rotaspawn ) as GameObject;
				break;
				case 0:
				case 1:
				case 2:
				case 3:
				case 4:
				case 5:
				case 6:
				case 10:
				case 11:
				case 12:
					myspawnperson = Instantiate(Resources.Load("Prefabs/character01v2"),tempinitialpos, rotaspawn ) as GameObject;
				break;
				case 21:
				case 22:
				case 23:
				case 24:
				case 25:
				case 26:
				case 27:
				case 28:
				case 29:
				case 30:
				case 31:
				case 32:
				case 33:
				case 34:
				case 35:
				case 36:
				case 37:
				case 38:
					string _characterSppath ="Prefabs/characterSp"+LoadMission.person_cuerpo[i];
					myspawnperson = Instantiate(Resources.Load(_characterSppath),tempinitialpos, rotaspawn ) as GameObject;
				break;
			}

			myspawnperson.SetActive(true);
			PersonControl2 mypersoncontrol = myspawnperson.GetComponent<PersonControl2>();
			mypersoncontrol.person_actual_type = LoadMission.person_type_human[i];
			// The preview's isobjetive flag comes from the type (nonzero gives 1), while the
			// file's own is_objetive value is kept in isobjetive_final.
			if(LoadMission.person_type_human[i]!=0){
				mypersoncontrol.isobjetive = 1;
			}else{
				mypersoncontrol.isobjetive = 0;
			}
			// Bodies under 20 map to cuerpo_id body-2 (body 5 gives 3). Bodies of 20 and above
			// give 0.
			if(LoadMission.person_cuerpo[i]<20){
				mypersoncontrol.cuerpo_id = LoadMission.person_cuerpo[i]-2;
			}else{
				mypersoncontrol.cuerpo_id = 0;
			}
			character_saved.Add(myspawnperson);
			
			GameObject temp_ui = Instantiate(ui_character_created_template) as GameObject;
			EditorCharacter tempeditorcharacter = temp_ui.GetComponent<EditorCharacter>();
			// The list entry's idfromlist and uniqueID are both the new counter value, which is
			// the same ID just added to uniqueIDs.
			tempeditorcharacter.idfromlist = counter;
			tempeditorcharacter.iszombie = (LoadMission.person_type_human[i]==0?false:true);
			tempeditorcharacter.uniqueID = counter;
			tempeditorcharacter.update_text();
			temp_ui.transform.parent = ui_character_created_container;
			ui_characters_created.Add(temp_ui);
		}
		
		update_posPlayer();
		updateRotationPlayer();
		update_ui_player_parameters();
		
		update_ui_generalparameters();
		
		
		update_list_ui_character();
		
		if(type_mission_id==4){
			update_ui_arma_parameters();
			ui_arma_parameters.SetActive(true);
		}
		
		mycreatemutantes.change_lightmap();
		
		
		update_ui_player_parameters();
		
		ui_general_parameters.SetActive(true);
		ui_player_parameters.SetActive(true);
		
		ui_btn_newhuman.SetActive(true);
		ui_btn_newzombie.SetActive(true);
		ui_btn_newzombierandom.SetActive(true);
		ui_btn_savemission.SetActive(true);
		this.status = type_status.esperandonuevozombie;

		// Runs last, after every row has been rebuilt from LoadMission.
		create_zombies_times();

	}

	/// <summary>
	/// Starts editing with whatever header values are current and no rows. The save-mission button
	/// stays hidden until save_character_line has stored at least two rows.
	/// </summary>
	public void create_new_mission() {
			this.status = type_status.nuevamision;
			ui_panel_filemenu.SetActive(false);
			ui_general_parameters.SetActive(false);
			ui_player_parameters.SetActive(false);
			ui_arma_parameters.SetActive(false);
		
			ui_btn_newhuman.SetActive(true);
			ui_btn_newzombie.SetActive(true);
			ui_btn_newzombierandom.SetActive(true);

			this.status = type_status.esperandonuevozombie;
	}
	
	/// <summary>
	/// Loads the selected file from disk and swaps the editor flag for the test flag before loading
	/// the scene named in the file. Unsaved editor changes are not part of the test.
	/// </summary>
	public void test_mission_file() {
		
		Debug.Log("test mission selected"+filename_selected);
		
		ui_panel_filemenu.SetActive(false);
		
		//map 0 mision 0 pq carga del juego
		LoadMission.carga_mision(filename_selected,LoadMission.mission_map,LoadMission.mission_type,0);
		DeadHunter.MODE_LEVEL_EDITOR = false;
		DeadHunter.MODE_LEVEL_TEST = true;
		
		Application.LoadLevel(LoadMission.scenename);
	}
	
	/// <summary>
	/// Writes the header through add_line_1, add_line_2 and add_line_3 (or the arma variant for
	/// type 4), then one add_line_zombie per row in uniqueIDs order. The file is saved under
	/// scenes/map/type/. Example: map 1, type 3, number 2 gives "scenes/1/3/mission_1_3_2.txt".
	/// ResetAll then clears the editor.
	/// </summary>
	private void create_mission_file() {
		
		this.status = type_status.guardando_mision;
		SaveMissions.checkpath();
		SaveMissions.reset_Values();
		
		SaveMissions.add_line_1(mapa_id,type_mission_id,number_mission,reward,rec_power,rec_stability,rec_zoom,rec_capacity,rec_infrared,rank_incremento,rec_obligatorio);
		if(CarPathId!=0){
			SaveMissions.add_line_2(zombies_objetive,humans_permitted,unlock_nexttype,unlock_nextmap,scenename,weather,helicopter,helicopterTime,CarPathId);
		}else{
			SaveMissions.add_line_2(zombies_objetive,humans_permitted,unlock_nexttype,unlock_nextmap,scenename,weather,helicopter,helicopterTime);
		}

		if(type_mission_id!=4){
			SaveMissions.add_line_3(posOffset,PlayerRotation,PlayerPosId);
		}else{
			SaveMissions.add_line_3_arma(posOffset,PlayerRotation,PlayerPosId,arma_cedida_id,power_status_arma_cedida,capacity_status_arma_cedida,stability_status_arma_cedida,zoom_status_arma_cedida);
			
		}
		// Every row list must hold the same count as uniqueIDs here. The literal 0 argument is
		// passed unchanged for every row.
		for(int i=0;i<this.uniqueIDs.Count;i++){
			SaveMissions.add_line_zombie(initialpositionsID[i],objetiveposition[i],intermedio_points_1[i],intermedio_points_2[i],intermedio_points_3[i],initial_rotation_final[i],typehuman_final[i],isobjetive_final[i],0,body_final[i],initial_speed_final[i],
			                             timetoup_final[i],initial_starttowalk_final[i],initial_waittime1_final[i],initial_waittime2_final[i],initial_waittime3_final[i]);
			
		}

		SaveMissions.save_mission("scenes/"+mapa_id+"/"+type_mission_id+"/mission_"+mapa_id+"_"+type_mission_id+"_"+number_mission+".txt");
		
		ResetAll();
	}
	
	/// <summary>
	/// While a character is being built, this only cancels it. Otherwise it loads the "missions"
	/// scene if the file menu is showing; in both cases it then clears the temporary state and
	/// resets the editor.
	/// </summary>
	private void  back() {
		if(creating_new_zombie_state){
			//cancel creating new zombie
			clean_temp();
		}else{
			if(ui_panel_filemenu.activeSelf==true) {
				//cerrar el editor
				Application.LoadLevel("missions");
			}
			clean_temp();
			ResetAll();
		}
	}
	
	
	
	/// <summary>
	/// Clones the box template at each spawn child's position and rotation and records the clones
	/// in child order. The colour is set on sharedMaterial, so all boxes start from the same
	/// material. Later per-box changes go through .material, which Unity gives each renderer as its
	/// own copy.
	/// </summary>
	private void create_spawns() {
		GameObject spawnfirstpass = GameObject.Find("spawns");
		spawns = new Transform[spawnfirstpass.transform.childCount];
		int counter = 0;
		foreach (Transform t in spawnfirstpass.transform) {
			
			GameObject newspawn = Instantiate(boxspawn,t.position,t.rotation) as GameObject;
			newspawn.name = t.name;
			newspawn.transform.parent = spawn_container;
			newspawn.GetComponent<Renderer>().sharedMaterial.color = BoxColorDefault;
			newspawn.GetComponent<Renderer>().sharedMaterial.SetColor("_RenderBehindColor",new Color(BoxColorDefault.r,BoxColorDefault.g,BoxColorDefault.b,alphacolor));			
			
			spawns[counter] = newspawn.transform;
			Debug.Log("spawn:"+counter+" pos:"+spawns[counter].position);
			counter++;
		}
		// Templates are hidden after cloning. The clones were made while the template was active,
		// so they stay visible.
		boxspawn.SetActive(false);
		boxspawn_character.SetActive(false);
		
	}
	
	private void Update() {
		
	}
	
	/// <summary>
	/// Returns the unsigned angle between a and b, signed by the y of their cross product. Example:
	/// a=(0,0,1), b=(1,0,0) gives cross y=1, so +90. Swapping them gives -90.
	/// </summary>
	private float SignedAngle(Vector3 a, Vector3 b) {
		float angle= Vector3.Angle(a,b);
		return angle * Mathf.Sign(Vector3.Cross(a,b).y);
	}
	
	/// <summary>
	/// Lifting the finger re-enables camera panning after a layer-10 press turned it off.
	/// </summary>
	private void OnFingerUp( FingerUpEvent e )
	{
		CamEditorTBPan.enabled=true;
	}	
	
	/// <summary>
	/// Taps with no object are ignored. A layer-10 object stops camera panning until finger up.
	/// During route editing, a tap on a layer-16 box adds it, if fewer than five points are set, or
	/// removes it if already chosen. Every tap ends in check_ui_character.
	/// </summary>
	private void OnFingerDown( FingerDownEvent e )
	{
		if(e.Selection == null)
			return;

		if(e.Selection.layer==10) {
			CamEditorTBPan.enabled=false;
		}
		Debug.Log("touch:"+e.Selection);
		this.selected = e.Selection;
		



		if(creating_new_zombie_state && e.Selection.layer == 16) {
			if( ! box_points_selected.Contains(e.Selection)) {
				
				// With five points already set, a new box is ignored, but the lines after this
				// block still run.
				if(points_selected.Count<5){
					this.box_points_selected.Add(e.Selection);
					
					e.Selection.GetComponent<Renderer>().material.color=(!this.iszombie?this.BoxColorHumanSelected:this.BoxColorZombieSelected);
					Color newcolor = e.Selection.GetComponent<Renderer>().material.color;
					e.Selection.GetComponent<Renderer>().material.SetColor("_RenderBehindColor",new Color(newcolor.r,newcolor.g,newcolor.b,alphacolor));
					// The route stores the box's name parsed as an integer, so box names must be
					// numeric.
					points_selected.Add(int.Parse(e.Selection.name));
					update_line_renderer_selected();
				}
				
				ui_character_initialspeed.SetActive(true);
				
				// The first point creates the preview at that box and opens the character panel.
				if(this.points_selected.Count==1) {
					this.status = type_status.puntoinicial;
					ui_touchfirstbutton.SetActive(false);
					show_ui_character_parameters();
					
					ui_btn_savecharacter.SetActive(true);
					
					new_zombie_character_selected();
					
				}
				if(this.points_selected.Count>1) {
					this.status = type_status.otrospuntos;
					ui_character_initialwaittime.SetActive(true); 
					
					// With two or more points, the preview faces from point 0 toward point 1,
					// using the yaw rounded up to a whole degree. Example: point 1 directly +X of
					// point 0 gives 90.
					Vector3 temp_targetPos = (this.box_points_selected[1].transform.position - this.box_points_selected[0].transform.position);
					Quaternion rightRotation = Quaternion.LookRotation(temp_targetPos);
					this.initial_rotation_selected = Mathf.CeilToInt(rightRotation.eulerAngles.y); 
					
					zombie_character_selected.transform.eulerAngles = new Vector3(0,initial_rotation_selected,0);
					manualrotation_text.text = ""+initial_rotation_selected;
					manualrotation_text.Commit();
				}
			}else{
				//borrar punto si esta seleccionado anteriormente
				int indexpoint = this.box_points_selected.IndexOf(e.Selection);
				// IndexOf returns 0 only for the start box, so the start can never be untapped;
				// the route must be cancelled instead.
				if(indexpoint==0 && this.box_points_selected.Count>0) {
					//no borrar pto inicial 
					return;
				}else{

					//borra punto seleccionado
					this.box_points_selected.Remove(e.Selection);
					
					e.Selection.GetComponent<Renderer>().material.color=this.BoxColorDefault;
					e.Selection.GetComponent<Renderer>().material.SetColor("_RenderBehindColor",new Color(BoxColorDefault.r,BoxColorDefault.g,BoxColorDefault.b,alphacolor));
					// Removes the first matching ID, so the later points keep their order.
					points_selected.Remove(int.Parse(e.Selection.name));
					update_line_renderer_selected();
					this.status = type_status.otrospuntos;
					if(this.points_selected.Count==0) {
						this.status = type_status.nuevozombie;
						delete_zombie_character_selected();
					}else if(this.points_selected.Count==1) {
						this.status = type_status.puntoinicial;
					}

				}
			}
		}

		check_ui_character();
	}
	
	/// <summary>
	/// Draws a saved row's line from its start, its nonzero intermediates and a nonzero objective,
	/// each lifted 0.5. Example: start 4, inter1 0, inter2 7, inter3 0, objective 9 gives three
	/// vertices at spawns 4, 7 and 9. It is coloured as human for type 0, otherwise as zombie.
	/// </summary>
	private void update_line_rendere_create(int idsel) {
		LineRenderer newline = lineRenderersFinal[idsel].GetComponent<LineRenderer>();
		List<int> temp_points = new List<int>();
		temp_points.Add(initialpositionsID[idsel]);
		if(intermedio_points_1[idsel]!=0){temp_points.Add(intermedio_points_1[idsel]);}
		if(intermedio_points_2[idsel]!=0){temp_points.Add(intermedio_points_2[idsel]);}
		if(intermedio_points_3[idsel]!=0){temp_points.Add(intermedio_points_3[idsel]);}
		if(objetiveposition[idsel]!=0){temp_points.Add(objetiveposition[idsel]);}
		
		newline.SetVertexCount(temp_points.Count);
		for(int n=0;n<temp_points.Count;n++)
		{
			newline.SetPosition(n,spawns[temp_points[n]].gameObject.transform.position+new Vector3(0,0.5f,0));
		}
		
		newline.GetComponent<Renderer>().material.color=(typehuman_final[idsel]==0?this.BoxColorHumanSelected:this.BoxColorZombieSelected);
		Color newcolor = newline.GetComponent<Renderer>().material.color;
		newline.GetComponent<Renderer>().material.SetColor("_RenderBehindColor",new Color(newcolor.r,newcolor.g,newcolor.b,alphacolor));
		
	}
	
	/// <summary>
	/// Rebuilds the in-progress line from the tapped boxes in tap order, coloured by iszombie.
	/// </summary>
	private void update_line_renderer_selected() {
		
		lineRendererSelected.SetVertexCount(this.box_points_selected.Count);
		for(int n=0;n<this.box_points_selected.Count;n++)
		{
			lineRendererSelected.SetPosition(n,this.box_points_selected[n].transform.position+new Vector3(0,0.5f,0));
		}
		lineRendererSelected.GetComponent<Renderer>().material.color=(!this.iszombie?this.BoxColorHumanSelected:this.BoxColorZombieSelected);
		Color newcolor = lineRendererSelected.GetComponent<Renderer>().material.color;
		lineRendererSelected.GetComponent<Renderer>().material.SetColor("_RenderBehindColor",new Color(newcolor.r,newcolor.g,newcolor.b,alphacolor));
	}
	
	
	

	
	/// <summary>
	/// iszombie is set before new_character_line because boxes, line and preview read it for colour
	/// and type.
	/// </summary>
	private void new_zombie_line() {
		this.iszombie = true;
		new_character_line();
		
	}
	
	private void new_human_line() {
		this.iszombie = false;
		new_character_line();
	}
	
	
	/// <summary>
	/// Starts a human route at a random spawn index (0 to Length-1) instead of waiting for a tap,
	/// then performs the first-point steps of OnFingerDown directly and flies the camera to the new
	/// preview.
	/// </summary>
	private void new_human_random_line() {
		iszombie = false;

		this.status=type_status.nuevozombie;
		ui_btn_newhuman.SetActive(false);
		ui_btn_newzombie.SetActive(false);
		ui_btn_newzombierandom.SetActive(false);
		uniqueID_selected = counter+1;
		
		
		this.creating_new_zombie_state = true;
		
		this.points_selected = new List<int>();
		this.box_points_selected = new List<GameObject>();
		
		if(lineRendererSelected!=null) {
			Destroy(lineRendererSelected.gameObject);
		}
		lineRendererSelected = null;
		GameObject newline = Instantiate(lineRendererTemplate.gameObject) as GameObject;
		newline.transform.parent = lineRenderer_container;
		lineRendererSelected = newline.GetComponent<LineRenderer>();
		
		int ramdomispointinicial = UnityEngine.Random.Range(0,spawns.Length);
		GameObject lastselected =spawns[ramdomispointinicial].gameObject;
		iszombie = false;
		this.box_points_selected.Add(lastselected);
		lastselected.GetComponent<Renderer>().material.color=(!this.iszombie?this.BoxColorHumanSelected:this.BoxColorZombieSelected);
		Color newcolor = lastselected.GetComponent<Renderer>().material.color;
		lastselected.GetComponent<Renderer>().material.SetColor("_RenderBehindColor",new Color(newcolor.r,newcolor.g,newcolor.b,alphacolor));
		points_selected.Add(ramdomispointinicial);
		update_line_renderer_selected();
		
		ui_character_initialspeed.SetActive(true); 
		
		this.status = type_status.puntoinicial;
		ui_touchfirstbutton.SetActive(false);

		
		show_ui_character_parameters();
		
		ui_btn_savecharacter.SetActive(true);
		
		new_zombie_character_selected();
		
		check_ui_character();

		CamEditorTBPan.FlyTo(zombie_character_selected.transform.position);
		
	}
	
	/// <summary>
	/// Hides the add buttons, shows the tap prompt, reserves ID counter+1 and swaps any leftover
	/// in-progress line for a fresh clone. The route then grows through OnFingerDown.
	/// </summary>
	private void new_character_line() {
		this.status=type_status.nuevozombie;
		ui_btn_newhuman.SetActive(false);
		ui_btn_newzombie.SetActive(false);
		ui_btn_newzombierandom.SetActive(false);
		ui_touchfirstbutton.SetActive(true);
		uniqueID_selected = counter+1;
		this.creating_new_zombie_state = true;
		
		this.points_selected = new List<int>();
		this.box_points_selected = new List<GameObject>();
		if(lineRendererSelected!=null) {
			Destroy(lineRendererSelected.gameObject);
		}
		lineRendererSelected = null;
		GameObject newline = Instantiate(lineRendererTemplate.gameObject) as GameObject;
		newline.transform.parent = lineRenderer_container;
		lineRendererSelected = newline.GetComponent<LineRenderer>();
		check_ui_character();
	}
	
	/// <summary>
	/// Stores the edited route, either into an existing row with a matching ID or as a new row.
	/// With n points, the start is p[0] and the objective is the last point when n&gt;1.
	/// Intermediates 1, 2 and 3 are p[1], p[2] and p[3] when n exceeds 2, 3 and 4. Example: [4,7,9]
	/// gives start 4, inter1 7, objective 9, and inter2 and inter3 both 0.
	/// </summary>
	private void save_character_line() {
		
		this.creating_new_zombie_state = false;
		this.status=type_status.guardando_zombie;
		
		if(uniqueIDs.Contains(uniqueID_selected)) {
			Debug.Log("reemplaza zombie existente");
			// reemplaza zombie existente 
			int thisindex = uniqueIDs.IndexOf(uniqueID_selected);
			initialpositionsID[thisindex]=this.points_selected[0];
			if(points_selected.Count>2) {
				intermedio_points_1[thisindex]=this.points_selected[1];
			}else{
				intermedio_points_1[thisindex]=0;
			}
			if(points_selected.Count>3) {
				intermedio_points_2[thisindex]=this.points_selected[2];
			}else{
				intermedio_points_2[thisindex]=0;
			}
			if(points_selected.Count>4) {
				intermedio_points_3[thisindex]=this.points_selected[3];
			}else{
				intermedio_points_3[thisindex]=0;
			}
			
			if(points_selected.Count>1) {
				objetiveposition[thisindex]=this.points_selected[points_selected.Count-1];
			}else{
				objetiveposition[thisindex]=0;
			}
			
			// In the replace branch, the line and preview came from this row via select_character.
			// Clearing the selection fields afterwards stops clean_temp from treating them as
			// temporary.
			lineRenderersFinal[thisindex] = this.lineRendererSelected.gameObject;
			lineRendererSelected = null;
			typehuman_final[thisindex] = this.type_body_selected;
			body_final[thisindex] = this.id_body_selected;
			isobjetive_final[thisindex] = this.is_objetive_selected;
			initial_rotation_final[thisindex] = this.initial_rotation_selected;
			character_saved[thisindex]=this.zombie_character_selected;
			zombie_character_selected = null;
			
			initial_speed_final[thisindex] =this.initial_speed_selected;
			initial_starttowalk_final[thisindex] = this.initial_starttowalk_selected;
			initial_waittime1_final[thisindex] =this.initial_waittime1_selected;
			initial_waittime2_final[thisindex] =this.initial_waittime2_selected;
			initial_waittime3_final[thisindex] =this.initial_waittime3_selected;
			timetoup_final[thisindex] = this.timetoup_selected;
			initialboxspawn[thisindex].transform.position = this.box_points_selected[0].transform.position+new Vector3(0,1f,0);
			update_list_ui_character();
			update_zombies_objetive_and_humans(iszombie);
			
			ui_btn_newhuman.SetActive(true);
			ui_btn_newzombie.SetActive(true);
			ui_btn_newzombierandom.SetActive(true);
			ui_btn_savecharacter.SetActive(false);
			
			ui_character_parameters.SetActive(false);
			
			clean_temp();
			
		}else{
			
			uniqueIDs.Add(uniqueID_selected);
			counter++;
			// A new row is stored only when at least one point is set.
			if(points_selected.Count>0) {
				
				initialpositionsID.Add(this.points_selected[0]);
				if(points_selected.Count>1) {
					objetiveposition.Add(this.points_selected[points_selected.Count-1]);
				}else{
					objetiveposition.Add(0);
				}
				if(points_selected.Count>2) {
					intermedio_points_1.Add(this.points_selected[1]);
				}else{
					intermedio_points_1.Add(0);
				}
				if(points_selected.Count>3) {
					intermedio_points_2.Add(this.points_selected[2]);
				}else{
					intermedio_points_2.Add(0);
				}
				if(points_selected.Count>4) {
					intermedio_points_3.Add(this.points_selected[3]);
				}else{
					intermedio_points_3.Add(0);
				} 
				
				this.lineRenderersFinal.Add(lineRendererSelected.gameObject);
				
				// Once saved, the line and start marker change from the Selected colours to the
				// plain colours.
				lineRendererSelected.GetComponent<Renderer>().material.color=(!this.iszombie?this.BoxColorHuman:this.BoxColorZombie);
				Color newcolor = lineRendererSelected.GetComponent<Renderer>().material.color;
				lineRendererSelected.GetComponent<Renderer>().material.SetColor("_RenderBehindColor",new Color(newcolor.r,newcolor.g,newcolor.b,alphacolor));
				lineRendererSelected = null;
				
				
			// dibujar box sobre inicio spawn
				GameObject temp_initialboxspawn = Instantiate(boxspawn_character,this.box_points_selected[0].transform.position+new Vector3(0,0.5f,0),Quaternion.identity) as GameObject;
				temp_initialboxspawn.GetComponent<Renderer>().material.color=(!this.iszombie?this.BoxColorHuman:this.BoxColorZombie);
				Color newcolor2 = temp_initialboxspawn.GetComponent<Renderer>().material.color;
				temp_initialboxspawn.GetComponent<Renderer>().material.SetColor("_RenderBehindColor",new Color(newcolor2.r,newcolor2.g,newcolor2.b,alphacolor));
				
				temp_initialboxspawn.SetActive(true);
				temp_initialboxspawn.transform.parent = box_initials_spawn_container;
				tk2dTextMesh mytk2dspawn =  temp_initialboxspawn.GetComponentInChildren<tk2dTextMesh>();
				mytk2dspawn.text = uniqueID_selected+"";
				mytk2dspawn.Commit();
				initialboxspawn.Add(temp_initialboxspawn);




				
				this.typehuman_final.Add(this.type_body_selected);
				this.body_final.Add(this.id_body_selected);
				this.isobjetive_final.Add(this.is_objetive_selected);
				this.initial_rotation_final.Add(this.initial_rotation_selected);
				this.character_saved.Add(this.zombie_character_selected);
				zombie_character_selected = null;
				
				// A moving character saved with 0 speed gets 0.5, and with 0 start-to-walk gets
				// 0.1.
				if(points_selected.Count>1 && initial_speed_selected==0){
					initial_speed_selected = 0.5f;
				}
				this.initial_speed_final.Add(this.initial_speed_selected);
				if(points_selected.Count>1 && initial_starttowalk_selected==0){
					initial_starttowalk_selected = 0.1f;
				}
				this.initial_starttowalk_final.Add(this.initial_starttowalk_selected);
				this.initial_waittime1_final.Add(this.initial_waittime1_selected);
				this.initial_waittime2_final.Add(this.initial_waittime2_selected);
				this.initial_waittime3_final.Add(this.initial_waittime3_selected);
				
				// Types 3 and 4 need a nonzero time-to-up, so a 0 becomes 0.1.
				if(type_body_selected == 3 || type_body_selected==4){
					if(timetoup_selected==0){
						timetoup_selected=0.1f;
					}
				}
				this.timetoup_final.Add(this.timetoup_selected);
				
				
				
				GameObject temp_ui = Instantiate(ui_character_created_template) as GameObject;
				EditorCharacter tempeditorcharacter = temp_ui.GetComponent<EditorCharacter>();
				tempeditorcharacter.idfromlist = this.initialpositionsID.Count-1;
				tempeditorcharacter.iszombie = iszombie;
				tempeditorcharacter.uniqueID = uniqueID_selected;
				tempeditorcharacter.update_text();
				temp_ui.transform.parent = ui_character_created_container;
				ui_characters_created.Add(temp_ui);
					
				update_list_ui_character();
				update_zombies_objetive_and_humans(iszombie);

				ui_btn_newhuman.SetActive(true);
				ui_btn_newzombie.SetActive(true);
				ui_btn_newzombierandom.SetActive(true);
				ui_btn_savecharacter.SetActive(false);
				ui_character_parameters.SetActive(false);
				
				// The save-mission button only appears once at least two rows exist.
				if(uniqueIDs.Count>1) {
					ui_btn_savemission.SetActive(true);
				}
				
				clean_temp();
				
			}
		}
	}

	/// <summary>
	/// Recounts humans (type 0) and zombies from the rows. Saving a zombie (newzombie true) resets
	/// the objective to the full zombie count. The objective is capped at the total, and a value of
	/// zero or less wraps to the total; with 3 zombies, 5 becomes 3 and 0 becomes 3. Permitted
	/// human deaths become at least 1 and at most the human count, so with 0 humans the result is
	/// 0.
	/// </summary>
	private void update_zombies_objetive_and_humans(bool newzombie) {
		total_zombies = 0;
		total_humans=0;
		for(int i=0;i<typehuman_final.Count;i++){
			if(typehuman_final[i]==0){
				total_humans++;
			}else{
				total_zombies++;
			}
		}
		
		if(newzombie){
			zombies_objetive = total_zombies;
		}

		if(zombies_objetive>total_zombies){
			zombies_objetive = total_zombies;
		}
		if(zombies_objetive<=0){
			zombies_objetive=total_zombies;
		}

		
		if(total_humans>0 && humans_permitted==0){
			humans_permitted=1;
		}
		if(humans_permitted<1){
			humans_permitted=1;
		}
		humans_permitted = Mathf.Min(total_humans,humans_permitted);

		update_ui_player_parameters();
		
		
	}
	
	/// <summary>
	/// This drops the in-progress character: it destroys an unsaved preview and line, resets the tapped
	/// boxes' colour and restores every selection default.
	/// </summary>
	private void  clean_temp() {
		
		// The preview and line are destroyed only when no saved row owns them.
		if(zombie_character_selected!=null && !character_saved.Contains(zombie_character_selected)) {
			Destroy(zombie_character_selected);
		}
		if(lineRendererSelected!=null && !lineRenderersFinal.Contains(lineRendererSelected.gameObject)) {
			Destroy(lineRendererSelected.gameObject);
		}
		if(box_points_selected.Count>0){
			foreach(GameObject thisbox in box_points_selected){
				thisbox.GetComponent<Renderer>().material.color = this.BoxColorDefault;
				thisbox.GetComponent<Renderer>().material.SetColor("_RenderBehindColor",new Color(BoxColorDefault.r,BoxColorDefault.g,BoxColorDefault.b,alphacolor));
			}
			
		}
		points_selected.Clear();
		box_points_selected.Clear();
		type_body_selected=0;
		id_body_selected=0;
		is_objetive_selected = 0;
		iszombie = false;
		initial_rotation_selected = 180;
		lineRendererSelected = null;
		zombie_character_selected = null;
		initial_speed_selected=0;
		initial_starttowalk_selected=0;
		initial_waittime1_selected=0;
		initial_waittime2_selected=0;
		initial_waittime3_selected=0;
		timetoup_selected=0;
		hide_ui_character_parameters();
		disable_cam_character();
		creating_new_zombie_state= false;
		this.status = type_status.esperandonuevozombie;
	}
	
	private void  check_interface() {
		
	}
	
	
	/// <summary>
	/// Stacks list entries 8 units apart in row order and sets the scroll length to 8.16 per entry
	/// (5 entries give 40.8).
	/// </summary>
	private void update_list_ui_character() {
		
		ui_middleleft_menu_container.gameObject.SetActive(true);
		
		for(int ccc=0;ccc<ui_characters_created.Count;ccc++){
			ui_characters_created[ccc].transform.localPosition = new Vector3(0,-8*ccc,0);
			ui_characters_created[ccc].SetActive(true);
		}

		ui_contentzombies_scrollArea.ContentLength=ui_characters_created.Count*8*(1.02f);
		ui_character_created_template.SetActive(false);
	}
	
	/// <summary>
	/// iTween calls this on each step of a zoom tween with the interpolated field of view.
	/// </summary>
	void OnUpdateZoom(float newzoom)
	{
		CamEditor.fieldOfView =newzoom;
		actual_zoom = newzoom;
	}
	
	/// <summary>
	/// Tweens over one second toward 20 less than the current value, never below min_zoom. Example:
	/// from 60 to 40; from 30 to 20.
	/// </summary>
	void zoom_in() {
		Debug.Log("zoom in");
		
		float temp_min_zoom = Mathf.Max(min_zoom,actual_zoom-20);
		iTween.ValueTo(gameObject, iTween.Hash("from", actual_zoom, "to", temp_min_zoom, "time", 1f,"onupdate","OnUpdateZoom","easetype",iTween.EaseType.easeOutCubic));
	}
	
	void zoom_out() {
		float temp_max_zoom = Mathf.Min(max_zoom,actual_zoom+20);
		iTween.ValueTo(gameObject, iTween.Hash("from", actual_zoom, "to", temp_max_zoom, "time", 1f,"onupdate","OnUpdateZoom","easetype",iTween.EaseType.easeOutCubic));
		
	}

	
	/// <summary>
	/// Steps the body up: 2 to 12 one by one, then 21 for zombies or back to 2 for humans. Zombies
	/// continue to DeadHunter.ultimo_id_superzombie and then wrap to 2. That limit must stay within
	/// 38, the highest body create_zombie_character handles.
	/// </summary>
	private void change_body_up() {
		if(id_body_selected<12) {
			id_body_selected++;
		}else if(id_body_selected==12) {
			if(iszombie){
				id_body_selected=21;
			}else{
				id_body_selected=2;
			}
		}else if(id_body_selected>20 && id_body_selected < DeadHunter.ultimo_id_superzombie) {
			id_body_selected++;
		}else if(id_body_selected>=DeadHunter.ultimo_id_superzombie) {
			id_body_selected=2;
		}
		
		
		create_zombie_character();
	}
	
	/// <summary>
	/// Steps the body down: within 3-19 and 22 up to the limit one at a time. From 2 it goes to the
	/// superzombie limit for zombies or to 8 for humans. From 21 it goes to 8.
	/// </summary>
	private void change_body_down() {
		if(id_body_selected >2 && id_body_selected<20) {
			id_body_selected--;
		}else if(id_body_selected==2) {
			if(iszombie){
				id_body_selected=DeadHunter.ultimo_id_superzombie;
			}else{
				id_body_selected=8;
			}
		}else if(id_body_selected>21 && id_body_selected<=DeadHunter.ultimo_id_superzombie) {
			id_body_selected--;
		}else if(id_body_selected==21) {
			id_body_selected=8;
		}

		create_zombie_character();
	}
	
	/// <summary>
	/// Rotates the preview in 45-degree steps and wraps 360 to 0 (315 becomes 0). A non-multiple
	/// from OnFingerDown keeps its remainder; 100 becomes 145.
	/// </summary>
	private void change_rotation_up() {
		initial_rotation_selected+=45;
		if(initial_rotation_selected>=360) {
			initial_rotation_selected = 0;
		}
		
		zombie_character_selected.transform.eulerAngles = new Vector3(0,initial_rotation_selected,0);
		
		check_ui_character();
	}
	
	/// <summary>
	/// Stepping down from 45 lands on 0, which becomes 360. Both rotation handlers require a
	/// preview to exist.
	/// </summary>
	private void change_rotation_down() {
		initial_rotation_selected-=45;
		if(initial_rotation_selected<=0) {
			initial_rotation_selected = 360;
		}
		
		zombie_character_selected.transform.eulerAngles = new Vector3(0,initial_rotation_selected,0);
		check_ui_character();
	}
	
	private void delete_zombie_character_selected() {
		if(zombie_character_selected!=null) {
			Destroy(zombie_character_selected);
		}
		disable_cam_character();
	}
	
	/// <summary>
	/// Humans get type 0 and zombies type 2. The body is a random integer from 2 to 8, since the
	/// integer Random.Range excludes its upper bound.
	/// </summary>
	private void new_zombie_character_selected() {
		type_body_selected = (!iszombie?0:2);
		id_body_selected = UnityEngine.Random.Range(2,9);
		create_zombie_character();
	}
	
	/// <summary>
	/// Cycles zombie type through 1 to 4, with 4 wrapping to 1. The preview is rebuilt so its type
	/// and objective flag follow.
	/// </summary>
	private void change_zombie_status_up() {
		if(type_body_selected < 4) {
			type_body_selected++;
		}else{
			type_body_selected =1;
		}
		create_zombie_character();
	}
	
	/// <summary>
	/// Types 1 and 0 both wrap to 4.
	/// </summary>
	private void change_zombie_status_down() {
		if(type_body_selected >1) {
			type_body_selected--;
		}else{
			type_body_selected = 4;
		}
		create_zombie_character();
	}
	
	/// <summary>
	/// The character camera is not disabled; it is parked at (1000,1000,1000), away from the scene.
	/// </summary>
	void  disable_cam_character() {
		CamCharacter.transform.position = new Vector3(1000,1000,1000);
	}
	
	/// <summary>
	/// Syncs the character panel with the selection. The point count decides which timing fields
	/// show, and five points match no case, so the four-point layout stays. The camera follows the
	/// preview from 5.5 up and 5 back. Types 3 and 4 show time-to-up, defaulting to 3, while other
	/// types force it to 0. Speed is rounded to one decimal before display.
	/// </summary>
	void check_ui_character() {
		
		if(!iszombie) {
			ui_character_zombiestatus.SetActive(false);
		}else{
			ui_character_zombiestatus.SetActive(true);
		}
		switch(this.points_selected.Count) {
			case 0:
				ui_character_initialwaittime.SetActive(false);
				ui_character_initialspeed.SetActive(false);
				ui_character_waittime1.SetActive(false);
				ui_character_waittime2.SetActive(false);
				ui_character_waittime3.SetActive(false);
			break;
			case 1:
				ui_character_initialwaittime.SetActive(false);
				ui_character_initialspeed.SetActive(false);
				ui_character_waittime1.SetActive(false);
				ui_character_waittime2.SetActive(false);
				ui_character_waittime3.SetActive(false);
			break;
			case 2:
				// A second point implies movement, so a zero speed starts at 0.5.
				if(initial_speed_selected==0){
					initial_speed_selected = 0.5f;
				}
				ui_character_initialwaittime.SetActive(true);
				ui_character_initialspeed.SetActive(true);
				ui_character_waittime1.SetActive(true);
				ui_character_waittime2.SetActive(false);
				ui_character_waittime3.SetActive(false);
			break;
			case 3:
				ui_character_initialwaittime.SetActive(true);
				ui_character_initialspeed.SetActive(true);
				ui_character_waittime1.SetActive(true);
				ui_character_waittime2.SetActive(true);
				ui_character_waittime3.SetActive(false);
			break;
			case 4:
				ui_character_initialwaittime.SetActive(true);
				ui_character_initialspeed.SetActive(true);
				ui_character_waittime1.SetActive(true);
				ui_character_waittime2.SetActive(true);
				ui_character_waittime3.SetActive(true);
			break;
		}

		if(this.zombie_character_selected!=null) {
			CamCharacter.transform.position = zombie_character_selected.transform.position+new Vector3(0,5.5f,-5);		

			CamCharacter.enabled=true;
			
		}else{
			
			disable_cam_character();
		}
		
		if(type_body_selected==3 || type_body_selected == 4){
			
			ui_character_starttoup.SetActive(true);
			if(timetoup_selected==0){
				timetoup_selected = 3;
			}
		}else{
			ui_character_starttoup.SetActive(false);
			timetoup_selected =0;
		}

		// Routes with more than one point keep speed and start-to-walk at 0.1 or more; a
		// single-point route has both forced to 0.
		if(points_selected.Count>1) {
			initial_speed_selected = Mathf.Max(0.1f,initial_speed_selected);
			initial_starttowalk_selected = Mathf.Max(0.1f,initial_starttowalk_selected);
		}else{
			initial_speed_selected = 0;
			initial_starttowalk_selected=0;
		}
		zombiestatus_text.text=""+type_body_selected;
		zombiestatus_text.Commit();
		
		
		manualrotation_text.text=""+initial_rotation_selected;
		manualrotation_text.Commit();
		
		// Rounding to tenths removes drift from repeated +0.1 steps. Example: 0.30000001 times 10
		// rounds to 3, giving 0.3.
		initial_speed_selected = 0.1f*Mathf.RoundToInt(initial_speed_selected*10);
		initialspeed_text.text = ""+initial_speed_selected;
		initialspeed_text.Commit();
		
		initialstarttowalk_text.text = ""+initial_starttowalk_selected;
		initialstarttowalk_text.Commit();
		
		waittime1_text.text=""+initial_waittime1_selected;
		waittime1_text.Commit();
		
		waittime2_text.text=""+initial_waittime2_selected;
		waittime2_text.Commit();
		
		waittime3_text.text=""+initial_waittime3_selected;
		waittime3_text.Commit();
		
		timetoup_text.text = ""+timetoup_selected;
		timetoup_text.Commit();
		
	}
	
	/// <summary>
	/// Does nothing until a start box exists. Otherwise it replaces the preview with a new one at
	/// the start box and the current yaw, then sets the objective flag to 1 for any nonzero type
	/// and 0 for humans.
	/// </summary>
	private void create_zombie_character() {
		
		if(box_points_selected.Count==0){
			return;
		}
		if(zombie_character_selected!=null){
			Destroy(zombie_character_selected);
		}

		Quaternion myrotation = Quaternion.Euler(new Vector3(0,initial_rotation_selected,0));
		
		Debug.Log("creat_charcter_body:"+id_body_selected);
		
		// Bodies 7-9 share one prefab, bodies 0-6 and 10-12 share another, and bodies 21-38 load
		// "characterSp" followed by the body number.
		switch(id_body_selected){
			case 7:
			case 8:
			case 9:
				zombie_character_selected = Instantiate(Resources.Load("Prefabs/character07"),box_points_selected[0].transform.position, myrotation ) as GameObject;

				break;
			case 0:
			case 1:
			case 2:
			case 3:
			case 4:
			case 5:
			case 6:
			case 10:
			case 11:
			case 12:
						zombie_character_selected = Instantiate(Resources.Load("Prefabs/character01v2"),box_points_selected[0].transform.position, myrotation ) as GameObject;
						break;
			case 21:
			case 22:
				case 23:
				case 24:
				case 25:
				case 26:
				case 27:
				case 28:
				case 29:
				case 30:
				case 31:
				case 32:
				case 33:
				case 34:
				case 35:
				case 36:
				case 37:
				case 38:
				string _characterSppath ="Prefabs/characterSp"+id_body_selected;
				zombie_character_selected = Instantiate(Resources.Load(_characterSppath),box_points_selected[0].transform.position, myrotation ) as GameObject;
				break;
		}
		
		zombie_character_selected.SetActive(true);
		PersonControl2 mypersoncontrol = zombie_character_selected.GetComponent<PersonControl2>();
		mypersoncontrol.person_actual_type = this.type_body_selected;
		if(this.type_body_selected!=0){
			mypersoncontrol.isobjetive = 1;
			this.is_objetive_selected = 1;
		}else{
			mypersoncontrol.isobjetive = 0;
			this.is_objetive_selected = 0;
		}
		
		// Same cuerpo_id rule as the file load: bodies under 20 subtract 2, higher bodies use 0.
		if(id_body_selected<20){
			mypersoncontrol.cuerpo_id = id_body_selected-2;
		}else{
			mypersoncontrol.cuerpo_id = 0;
		}

		check_ui_character();
		
	}

	/// <summary>
	/// Speed goes up in 0.1 steps with a cap of 3. Going down floors it at 0, though
	/// check_ui_character lifts it back to 0.1 on a moving route.
	/// </summary>
	private void change_initial_speed_up() {
		initial_speed_selected+=0.1f;
		if(initial_speed_selected>3){
			initial_speed_selected = 3;
		}
		check_ui_character();
	}
	private void change_initial_speed_down() {
		initial_speed_selected-=0.1f;
		if(initial_speed_selected<0){
			initial_speed_selected = 0;
		}
		check_ui_character();
	}

	
	/// <summary>
	/// Start-to-walk rises in 0.5 steps with no upper cap; the down handler floors it at 0.
	/// </summary>
	private void change_initial_waittime_up() {
		initial_starttowalk_selected+=0.5f;
		
		
		check_ui_character();
	}
	
	private void change_initial_waittime_down() {
		initial_starttowalk_selected-=0.5f;
		
		if(initial_starttowalk_selected<0) {
			initial_starttowalk_selected = 0;
		}
		check_ui_character();
	}
	
	/// <summary>
	/// Each wait time moves in 0.5 steps with no upper cap and a floor of 0.
	/// </summary>
	private void change_waittime1_up() {
		initial_waittime1_selected+=0.5f;
		
		
		check_ui_character();
	}
	
	private void change_waittime1_down() {
		initial_waittime1_selected-=0.5f;
		initial_waittime1_selected = Mathf.Max(0,initial_waittime1_selected);
		check_ui_character();
	}
	
	private void change_waittime2_up() {
		initial_waittime2_selected+=0.5f;
		
		check_ui_character();
	}
	
	private void change_waittime2_down() {
		initial_waittime2_selected-=0.5f;
		initial_waittime2_selected = Mathf.Max(0,initial_waittime2_selected);
		check_ui_character();
	}
	
	private void change_waittime3_up() {
		initial_waittime3_selected+=0.5f;
		
		
		check_ui_character();
	}
	
	private void change_waittime3_down() {
		initial_waittime3_selected-=0.5f;
		initial_waittime3_selected = Mathf.Max(0,initial_waittime3_selected);
		check_ui_character();
	}
	
	/// <summary>
	/// Time-to-up moves in 0.5 steps with a floor of 0. For types 3 and 4, check_ui_character turns
	/// a 0 back into 3.
	/// </summary>
	private void change_timeup_up() {
		timetoup_selected+=0.5f;
		
		
		check_ui_character();
	}
	
	private void change_timeup_down() {
		timetoup_selected-=0.5f;
		timetoup_selected = Mathf.Max(0,timetoup_selected);
		check_ui_character();
	}

	public void select_character(int unique_idlist,bool iszombielist) {
		// clean_temp runs first because it clears whatever the selection fields point to. Only
		// after that are the saved line and character placed in those fields.
		clean_temp();
		// Loads a saved row into the selection fields: its spawn IDs, skipping zeros, with boxes
		// taken from the spawns array by those IDs, plus its own line and preview objects. Setting
		// creating_new_zombie_state lets taps edit the route, and save_character_line later finds
		// the ID and replaces the row.
		this.status = type_status.zombie_seleccionado;
		Debug.Log("select character:"+unique_idlist);
		
		int thisindex = uniqueIDs.IndexOf(unique_idlist);
		this.uniqueID_selected = unique_idlist;
		
		points_selected.Add(this.initialpositionsID[thisindex]);
		box_points_selected.Add(spawns[points_selected[0]].gameObject);
		
		if(this.intermedio_points_1[thisindex]!=0){
			points_selected.Add(this.intermedio_points_1[thisindex]);
			box_points_selected.Add(spawns[points_selected[1]].gameObject);
		}
		if(this.intermedio_points_2[thisindex]!=0){
			points_selected.Add(this.intermedio_points_2[thisindex]);
			box_points_selected.Add(spawns[points_selected[2]].gameObject);
		}
		if(this.intermedio_points_3[thisindex]!=0){
			points_selected.Add(this.intermedio_points_3[thisindex]);
			box_points_selected.Add(spawns[points_selected[3]].gameObject);
		}
		if(this.objetiveposition[thisindex]!=0){
			points_selected.Add(this.objetiveposition[thisindex]);
			box_points_selected.Add(spawns[points_selected[points_selected.Count-1]].gameObject);
		}

		lineRendererSelected = this.lineRenderersFinal[thisindex].GetComponent<LineRenderer>();
		this.type_body_selected=this.typehuman_final[thisindex];
		this.id_body_selected=this.body_final[thisindex];
		this.is_objetive_selected=this.isobjetive_final[thisindex];
		this.initial_rotation_selected=this.initial_rotation_final[thisindex];
		zombie_character_selected = this.character_saved[thisindex];
		this.initial_speed_selected=this.initial_speed_final[thisindex];
		this.initial_starttowalk_selected = this.initial_starttowalk_final[thisindex];
		this.initial_waittime1_selected=this.initial_waittime1_final[thisindex];
		this.initial_waittime2_selected=this.initial_waittime2_final[thisindex];
		this.initial_waittime3_selected=this.initial_waittime3_final[thisindex];
		this.timetoup_selected = this.timetoup_final[thisindex];
		this.iszombie = iszombielist;
		foreach(GameObject box_points_selecteditem in box_points_selected){
			box_points_selecteditem.GetComponent<Renderer>().material.color=(!this.iszombie?this.BoxColorHumanSelected:this.BoxColorZombieSelected);
			Color newcolor = box_points_selecteditem.GetComponent<Renderer>().material.color;
			box_points_selecteditem.GetComponent<Renderer>().material.SetColor("_RenderBehindColor",new Color(newcolor.r,newcolor.g,newcolor.b,alphacolor));
		}
		
		ui_btn_newhuman.SetActive(false);
		ui_btn_newzombie.SetActive(false);
		ui_btn_newzombierandom.SetActive(false);
		ui_btn_savecharacter.SetActive(true);
		
		
		CamEditorTBPan.FlyTo(zombie_character_selected.transform.position);
		
		this.creating_new_zombie_state = true;
		
		show_ui_character_parameters();
		check_ui_character();
	}
	
	/// <summary>
	/// Removes the row at the ID's index from every parallel list and destroys its line, preview,
	/// start marker and list entry, so all lists stay the same length. Every spawn box returns to
	/// the default colour. counter is untouched, so the ID is not reissued.
	/// </summary>
	public void delete_character(int unique_idlist) {
		this.status = type_status.zombie_eliminado;
		int thisindex = uniqueIDs.IndexOf(unique_idlist);
		uniqueIDs.RemoveAt(thisindex);
		initialpositionsID.RemoveAt(thisindex);
		intermedio_points_1.RemoveAt(thisindex);
		intermedio_points_2.RemoveAt(thisindex);
		intermedio_points_3.RemoveAt(thisindex);
		objetiveposition.RemoveAt(thisindex);
		Destroy(lineRenderersFinal[thisindex]);
		lineRenderersFinal.RemoveAt(thisindex);
		typehuman_final.RemoveAt(thisindex);
		body_final.RemoveAt(thisindex);
		isobjetive_final.RemoveAt(thisindex);
		initial_rotation_final.RemoveAt(thisindex);
		Destroy(character_saved[thisindex]);
		character_saved.RemoveAt(thisindex);
		initial_speed_final.RemoveAt(thisindex);
		initial_starttowalk_final.RemoveAt(thisindex);
		initial_waittime1_final.RemoveAt(thisindex);
		initial_waittime2_final.RemoveAt(thisindex);
		initial_waittime3_final.RemoveAt(thisindex);
		timetoup_final.RemoveAt(thisindex);
		foreach(Transform spawnitemcolor in spawns){
			spawnitemcolor.GetComponent<Renderer>().material.color = this.BoxColorDefault;
			spawnitemcolor.GetComponent<Renderer>().material.SetColor("_RenderBehindColor",new Color(BoxColorDefault.r,BoxColorDefault.g,BoxColorDefault.b,alphacolor));
																								
		}
		Destroy(initialboxspawn[thisindex]);
		initialboxspawn.RemoveAt(thisindex);
		
		Destroy(ui_characters_created[thisindex]);	
		ui_characters_created.RemoveAt(thisindex);
		
		
		ui_btn_newhuman.SetActive(true);
		ui_btn_newzombie.SetActive(true);
		ui_btn_newzombierandom.SetActive(true);
		ui_btn_savecharacter.SetActive(false);
		
		clean_temp();
		update_list_ui_character();
	}
	
	/// <summary>
	/// Writes the header values to their labels. Zoom shows as (DeadHunter.zoom_max_value -
	/// rec_zoom) * 0.5, or 0 when rec_zoom is 0. Example: max 10 and rec 4 show "3x". The
	/// required-weapon flag shows the localized YES or NO.
	/// </summary>
	private void update_ui_generalparameters() {
		mapa_id_text.text = ""+mapa_id;
		mapa_id_text.Commit();
		type_mission_text.text = ""+type_mission_id;
		type_mission_text.Commit();
		number_mission_text.text = ""+number_mission;
		number_mission_text.Commit();
		reward_text.text = ""+reward;
		reward_text.Commit();
		rec_power_text.text = ""+rec_power;
		rec_power_text.Commit();
		rec_stability_text.text = ""+rec_stability+"%";
		rec_stability_text.Commit();
		float thiszoom = (DeadHunter.zoom_max_value-rec_zoom)*0.5f;
		if(rec_zoom==0){
			thiszoom=0;
		}
		rec_zoom_text.text = ""+thiszoom+"x";
		rec_zoom_text.Commit();
		rec_capacity_text.text = ""+rec_capacity;
		rec_capacity_text.Commit();
		rank_text.text = ""+rank_incremento;
		rank_text.Commit();
		if(rec_obligatorio==1){
			obligatorio_text.text = LoadLanguage.gettext ("YES");
		}else{
			obligatorio_text.text = LoadLanguage.gettext ("NO"); 
		} 
		obligatorio_text.Commit();
		
	}
	
	/// <summary>
	/// Type cycles 1 to 4, with 5 wrapping to 1. When unlocking is on, the unlocked type follows as
	/// the current type + 1; type 4 gives 5.
	/// </summary>
	private void  change_type_map_up() {
		type_mission_id++;
		if(type_mission_id>=5){
			type_mission_id = 1;
		}
		
		if(unlock_nexttype!=0){
			unlock_nexttype = type_mission_id+1;
		}
		
		update_ui_generalparameters();
	}
	
	/// <summary>
	/// Going down from 1 wraps to 3.
	/// </summary>
	private void  change_type_map_down() {
		type_mission_id--;
		if(type_mission_id<=0){
			type_mission_id=3;
		}

		if(unlock_nexttype!=0){
			unlock_nexttype = type_mission_id+1;
		}
		update_ui_generalparameters();
		
	}
	
	private void change_number_mission_up() {
		number_mission++;
		update_ui_generalparameters();
	}
	
	private void change_number_mission_down() {
		number_mission--;
		if(number_mission <= 0) {
			number_mission = 1;
		}
		update_ui_generalparameters();
	}
	
	private void change_reward_up() {
		reward+=25;
		update_ui_generalparameters();
	}
	/// <summary>
	/// Reward moves in steps of 25 and never goes below 0.
	/// </summary>
	private void change_reward_down() {
		reward-=25;
		if(reward<=0) {
			reward=0;
		}
		update_ui_generalparameters();
	}
	
	/// <summary>
	/// Power is either 0 or at least 20. From 0 the first step of 5 jumps to 20, and going below 20
	/// drops to 0.
	/// </summary>
	private void change_rec_power_up() {
		rec_power+=5;
		if(rec_power<20 && rec_power>0){
			rec_power =20;
		}
		update_ui_generalparameters();
	}
	private void change_rec_power_down() {
		rec_power-=5;
		if(rec_power<20){
			rec_power=0;
		}
		update_ui_generalparameters();
	}
	
	/// <summary>
	/// Stability is either 0 or at least 60, in 0.5 steps. From 0 it jumps to 60, and below 60 it
	/// drops to 0.
	/// </summary>
	private void change_rec_stability_up() {
		rec_stability+=0.5f;
		if(rec_stability>0 && rec_stability<60){
			rec_stability =60;
		}
		update_ui_generalparameters();
	}
	private void change_rec_stability_down() {
		rec_stability-=0.5f;
		if(rec_stability<60){
			rec_stability=0;
		}
		update_ui_generalparameters();
	}
	/// <summary>
	/// The up button lowers rec_zoom, floored at 0, which raises the displayed magnification. The
	/// down button raises it with no cap.
	/// </summary>
	private void change_rec_zoom_up() {
		rec_zoom-=0.5f;
		if(rec_zoom<0){
			rec_zoom=0;
		}
		update_ui_generalparameters();
	}
	private void change_rec_zoom_down() {
		rec_zoom+=0.5f;
		update_ui_generalparameters();
	}
	private void change_rec_capacity_up() {
		rec_capacity++;
		update_ui_generalparameters();
	}
	private void change_rec_capacity_down() {
		rec_capacity--;
		if(rec_capacity<0){
			rec_capacity=0;
		}
		update_ui_generalparameters();
	}
	
	/// <summary>
	/// Rank increment moves in 0.05 steps and is floored at 0.
	/// </summary>
	private void change_rank_up() {
		rank_incremento+=0.05f;
		update_ui_generalparameters();
	}
	private void change_rank_down() {
		rank_incremento-=0.05f;
		if(rank_incremento<0){
			rank_incremento=0;
		}
		update_ui_generalparameters();
	}
	
	private void change_obligatorio_up() {
		rec_obligatorio=1;
		update_ui_generalparameters();
	}
	private void change_obligatorio_down() {
		rec_obligatorio=0;
		update_ui_generalparameters();
		
	}
	
	/// <summary>
	/// Toggles the character list between the upper-left reference position and 70 units to its
	/// left.
	/// </summary>
	private void show_hide_characters_list() {
		if(!ui_menu_character_replegado){
			ui_middleleft_menu_container.transform.position = ui_upper_left_ref.position+new Vector3(0,0,0);
			ui_menu_character_replegado = true;
		}else{
			ui_middleleft_menu_container.transform.position = ui_upper_left_ref.position+new Vector3(-70,0,0);
			ui_menu_character_replegado = false;
		}
	}
	
	private void show_hide_general_parameters() {
		if(this.ui_general_parameters_visible){
			hide_ui_general_parameters();
		}else{
			show_ui_general_parameters();
		}
		
		
	}
	
	/// <summary>
	/// Each show_ui_* moves its panel to the lower-left reference and switches the other panels
	/// off. Each hide_ui_* moves its panel 50 units down and reactivates the others. The arma panel
	/// is switched only for type 4 missions.
	/// </summary>
	private void show_ui_general_parameters() {
		this.ui_general_parameters_visible=true;
		
		ui_general_parameters.transform.position = ui_downleft_menu_ref.position+new Vector3(0,0,0);
		
		ui_character_parameters.SetActive(false);
		
		ui_player_parameters.SetActive(false);

		if(type_mission_id==4){
			ui_arma_parameters.SetActive(false);
		}
	}
	
	private void hide_ui_general_parameters() {
		this.ui_general_parameters_visible=false;
		ui_general_parameters.transform.position = ui_downleft_menu_ref.position+new Vector3(0,-50,0);
		ui_character_parameters.SetActive(true);
		ui_player_parameters.SetActive(true);
		if(type_mission_id==4){
			ui_arma_parameters.SetActive(true);
		}
	}
	
	private void show_hide_ui_character_parameters() {
		if(ui_character_parameters_visible){
			hide_ui_character_parameters();
		}else{
			show_ui_character_parameters();
		}
		
	}
	
	private void show_ui_character_parameters() {
		this.ui_character_parameters_visible=true;
		
		ui_character_parameters.transform.position = ui_downleft_menu_ref.position+new Vector3(0,0,0);
		
		ui_general_parameters.SetActive(false);
		
		ui_character_parameters.SetActive(true);
		ui_player_parameters.SetActive(false);
		
		if(type_mission_id==4){
			ui_arma_parameters.SetActive(false);
		}
	}
	
	private void hide_ui_character_parameters() {
		this.ui_character_parameters_visible=false;
		
		ui_character_parameters.transform.position = ui_downleft_menu_ref.position+new Vector3(0,-50,0);
		
		ui_general_parameters.SetActive(true);
		ui_character_parameters.SetActive(true);
		ui_player_parameters.SetActive(true);

		if(type_mission_id==4){
			ui_arma_parameters.SetActive(true);
		}
		
	}
	
	private void show_hide_ui_player_parameters() {
		if(this.ui_player_parameters_visible){
			hide_ui_player_parameters();
		}else{
			show_ui_player_parameters();
		}
		
		
	}
	
	
	private void show_hide_ui_arma_parameters() {
		if(this.ui_arma_parameters_visible){
			hide_ui_arma_parameters();
		}else{
			show_ui_arma_parameters();
		}
		
	}
	
	private void show_ui_arma_parameters() {
		this.ui_arma_parameters_visible=true;
		ui_arma_parameters.transform.position = ui_downleft_menu_ref.position+new Vector3(0,0,0);
		ui_general_parameters.SetActive(false);
		ui_character_parameters.SetActive(false);
		ui_player_parameters.SetActive(false);
		ui_arma_parameters.SetActive(true);
	}
	
	private void hide_ui_arma_parameters() {
		this.ui_arma_parameters_visible=false;
		
		ui_arma_parameters.transform.position = ui_downleft_menu_ref.position+new Vector3(0,-50,0);
		
		ui_general_parameters.SetActive(true);
		ui_character_parameters.SetActive(true);
		ui_player_parameters.SetActive(true);
		
	}
	
	
	/// <summary>
	/// Also flies the camera to the player box and refreshes the player labels.
	/// </summary>
	private void show_ui_player_parameters() {
		this.ui_player_parameters_visible=true;
		ui_player_parameters.transform.position = ui_downleft_menu_ref.position+new Vector3(0,0,0);
		
		ui_general_parameters.SetActive(false);
		
		ui_character_parameters.SetActive(false);
		
		ui_player_parameters.SetActive(true);
		if(type_mission_id==4){
			ui_arma_parameters.SetActive(false);
		}
		moveCamToPlayer();
		update_ui_player_parameters();
	}
	
	private void hide_ui_player_parameters() {
		this.ui_player_parameters_visible=false;
		ui_player_parameters.transform.position = ui_downleft_menu_ref.position+new Vector3(0,-50,0);
		ui_general_parameters.SetActive(true);
		ui_character_parameters.SetActive(true);
		ui_player_parameters.SetActive(true);
		if(type_mission_id==4){
			ui_arma_parameters.SetActive(true);
		}
	}
	
	/// <summary>
	/// Writes the player and objective labels. posOffset is first rounded up to hundredths; 1.234
	/// becomes 1.24.
	/// </summary>
	private void update_ui_player_parameters() {
		
		zombies_objetive_text.text = ""+zombies_objetive;
		zombies_objetive_text.Commit();

		humans_permitted_text.text = ""+humans_permitted;
		humans_permitted_text.Commit();
		
		unlocknexttype_text.text = ""+unlock_nexttype;
		unlocknexttype_text.Commit();
		
		unlocknextmap_text.text = ""+unlock_nextmap;
		unlocknextmap_text.Commit();
		
		weather_text.text = weather;
		weather_text.Commit();

		posOffset = 0.01f*Mathf.CeilToInt(posOffset*100);
		posOffset_text.text = ""+posOffset;
		posOffset_text.Commit();

		Player_rotation_y_text.text = ""+PlayerRotation.y;
		Player_rotation_y_text.Commit();
		Player_rotation_x_text.text = ""+PlayerRotation.x;
		Player_rotation_x_text.Commit();
		Player_posID_text.text = ""+PlayerPosId;
		Player_posID_text.Commit();
		
		helicopter_text.text = ""+helicopter;
		helicopter_text.Commit();
		helicopterTime_text.text = ""+helicopterTime+"s";
		helicopterTime_text.Commit();

	}

	/// <summary>
	/// Player spawn ID wraps at both ends. Changing it clears the offset, moves the box, flies the
	/// camera and resets the rotation to the new spawn's centre.
	/// </summary>
	private void change_posID_up() {
		PlayerPosId++;
		if(PlayerPosId>=spawnplayervalues.Length){
			PlayerPosId=0;
		}
		posOffset =0;
		update_posPlayer();
		moveCamToPlayer();
		ResetRotation();
		update_ui_player_parameters();
	}
	
	private void change_posID_down() {
		PlayerPosId--;
		if(PlayerPosId<0){
			PlayerPosId = spawnplayervalues.Length-1;
		}
		posOffset =0;
		update_posPlayer();
		moveCamToPlayer();	
		ResetRotation();
		update_ui_player_parameters();
	}
	
	/// <summary>
	/// Offset changes by 1 per press; update_posPlayer then clamps it to the spawn's bounds.
	/// </summary>
	private void change_Offset_up() {
		posOffset++;
		update_posPlayer();
		update_ui_player_parameters();
	}
	
	private void change_Offset_down() {
		posOffset--;
		update_posPlayer();
		update_ui_player_parameters();
	}

	/// <summary>
	/// Pitch and yaw change by 5 degrees per press, and updateRotationPlayer clamps the result.
	/// </summary>
	private void change_rotation_x_up() {
		PlayerRotation+=new Vector3(5,0,0);
		
		updateRotationPlayer();
	}
	private void change_rotation_x_down() {
		PlayerRotation-=new Vector3(5,0,0);
		
		updateRotationPlayer();
	}
	private void change_rotation_y_up() {
		PlayerRotation+=new Vector3(0,5,0);
		
		updateRotationPlayer();
	}
	private void change_rotation_y_down() {
		PlayerRotation-=new Vector3(0,5,0);
		
		updateRotationPlayer();
	}
	
	/// <summary>
	/// Rounds yaw and pitch up to tenths and limits them per spawn. Without ladooPuesto, yaw is
	/// wrapped into 0-360 and the allowed arc passes through 0: values under 180 are capped at
	/// yaw_min, the rest floored at yaw_max. With yaw_min 40 and yaw_max 320, 50 becomes 40, 300
	/// becomes 320 and 10 stays. With ladooPuesto, yaw is clamped directly between min and max.
	/// Pitch always uses the wrapping rule.
	/// </summary>
	private void  updateRotationPlayer() {
		
		float crearotationy = 0.1f*Mathf.CeilToInt(PlayerRotation.y*10);
		if(!spawnplayervalues[PlayerPosId].ladooPuesto){
			if(crearotationy>360){
				crearotationy-=360;
			}
			if(crearotationy<0){
				crearotationy = 360+crearotationy;
			}
			if(crearotationy>=0 && crearotationy<180){
				crearotationy = Mathf.Min(crearotationy,spawnplayervalues[PlayerPosId].yaw_min);
			}else{
				crearotationy = Mathf.Max(crearotationy,spawnplayervalues[PlayerPosId].yaw_max);
			}
		}else{
			crearotationy  = Mathf.Clamp(crearotationy,spawnplayervalues[PlayerPosId].yaw_min,spawnplayervalues[PlayerPosId].yaw_max);
		}
		
		
		float crearotationx = 0.1f*Mathf.CeilToInt(PlayerRotation.x*10);
		if(crearotationx>360){
			crearotationx-=360;
		}
		if(crearotationx<0){
			crearotationx = 360+crearotationx;
		}
		if(crearotationx>=0 && crearotationx<180){
			crearotationx = Mathf.Min(crearotationx,spawnplayervalues[PlayerPosId].pitch_min);
		}else{
			crearotationx = Mathf.Max(crearotationx,spawnplayervalues[PlayerPosId].pitch_max);
		}
		
		PlayerRotation = new Vector3(crearotationx,crearotationy,0);
		boxPlayerEditor.eulerAngles = PlayerRotation;
		
		update_ui_player_parameters();
	}

	/// <summary>
	/// The weapon name is looked up in WeaponsManager.arma_name by the weapon ID itself, not by its
	/// position in id_arma.
	/// </summary>
	private void update_ui_arma_parameters() {
		
		arma_text.text = WeaponsManager.arma_name[arma_cedida_id];
		arma_text.Commit();
		
		power_text.text = ""+power_status_arma_cedida;
		power_text.Commit();
		
		stability_text.text = ""+stability_status_arma_cedida;
		stability_text.Commit();
		
		zoom_text.text = ""+zoom_status_arma_cedida;
		zoom_text.Commit();
		
		capacity_text.text = ""+capacity_status_arma_cedida;
		capacity_text.Commit();
		
	}
	
	/// <summary>
	/// Moves to the next ID in WeaponsManager.id_arma, wrapping at the end. An ID not in the list
	/// gives IndexOf -1, which steps to position 0.
	/// </summary>
	private void change_arma_cedida() {
		int newarma_cedida_id = WeaponsManager.id_arma.IndexOf(arma_cedida_id);
		
		if(newarma_cedida_id>=WeaponsManager.id_arma.Count-1){
			newarma_cedida_id = 0;
		}else{
			newarma_cedida_id++;
		}
		
		arma_cedida_id = WeaponsManager.id_arma[newarma_cedida_id];
		update_ui_arma_parameters();
	}
	
	/// <summary>
	/// Each status cycles through 1 to 4 in both directions; up from 0 gives 1.
	/// </summary>
	private void change_status_power_up() {
		power_status_arma_cedida++;
		if(power_status_arma_cedida>=5){
			power_status_arma_cedida=1;
		}
		update_ui_arma_parameters();
	}
	private void change_status_power_down() {
		power_status_arma_cedida--;
		if(power_status_arma_cedida<=0){
			power_status_arma_cedida=4;
		}
		
		update_ui_arma_parameters();
	}
	
	private void change_status_stability_up() {
		stability_status_arma_cedida++;
		if(stability_status_arma_cedida>=5){
			stability_status_arma_cedida=1;
		}
		update_ui_arma_parameters();
	}
	private void change_status_stability_down() {
		stability_status_arma_cedida--;
		if(stability_status_arma_cedida<=0){
			stability_status_arma_cedida=4;
		}
		update_ui_arma_parameters();
	}
	
	private void change_status_zoom_up() {
		zoom_status_arma_cedida++;
		if(zoom_status_arma_cedida>=5){
			zoom_status_arma_cedida=1;
		}
		update_ui_arma_parameters();
	}
	private void change_status_zoom_down() {
		zoom_status_arma_cedida--;
		if(zoom_status_arma_cedida<=0){
			zoom_status_arma_cedida=4;
		}
		update_ui_arma_parameters();
	}
	
	private void change_status_capacity_up() {
		capacity_status_arma_cedida++;
		if(capacity_status_arma_cedida>=5){
			capacity_status_arma_cedida=1;
		}
		update_ui_arma_parameters();
	}
	private void change_status_capacity_down() {
		capacity_status_arma_cedida--;
		if(capacity_status_arma_cedida<=0){
			capacity_status_arma_cedida=4;
		}
		update_ui_arma_parameters();
	}
	
	/// <summary>
	/// Centres the yaw in the spawn's allowed arc that passes through 0. The width is yaw_min +
	/// (360 - yaw_max), and the centre is yaw_min minus half that, wrapped into 0-360. Example: min
	/// 30 and max 300 give width 90 and centre -15, wrapped to 345. Pitch resets to 0, and
	/// PlayerRotation is read back from the transform.
	/// </summary>
	private void ResetRotation() {
		float residuo = (spawnplayervalues[PlayerPosId].yaw_min+(360-spawnplayervalues[PlayerPosId].yaw_max));
		float centroIntervalor=((spawnplayervalues[PlayerPosId].yaw_min)-(residuo*0.5f));
		if(centroIntervalor<0){
			centroIntervalor = 360+centroIntervalor;
		}
		
		centroIntervalor = 0.1f*Mathf.CeilToInt(centroIntervalor*10);
		boxPlayerEditor.eulerAngles = new Vector3(0,centroIntervalor,0);
		PlayerRotation = boxPlayerEditor.eulerAngles;
	}
	
	/// <summary>
	/// Spawn 0 is viewed from 40 units back along -Z; other spawns centre the camera on the box.
	/// </summary>
	private void moveCamToPlayer() {
		if(PlayerPosId==0){
			CamEditorTBPan.FlyTo(boxPlayerEditor.position+new Vector3( 0,0,-40));
		}else{
			CamEditorTBPan.FlyTo(boxPlayerEditor.position);
		}
	}
	
	/// <summary>
	/// Puts the box back on its spawn and applies the offset, rounded up to tenths, along X when
	/// offsetX_max is nonzero and along Z otherwise. The position is clamped to the world bounds,
	/// and posOffset becomes the clamped difference. Example: spawn x 10, offset 5 and bounds 8-13
	/// give 13, so posOffset is 3.
	/// </summary>
	private void update_posPlayer() {
		boxPlayerEditor.position = spawnplayervalues[PlayerPosId].transform.position;
		
		posOffset = 0.1f*Mathf.CeilToInt(posOffset*10);
		float newoffsetpos = 0;
		if(spawnplayervalues[PlayerPosId].offsetX_max!=0){
			newoffsetpos =boxPlayerEditor.position.x+posOffset;
			newoffsetpos = Mathf.Max(spawnplayervalues[PlayerPosId].offsetX_min,newoffsetpos);
			newoffsetpos = Mathf.Min(spawnplayervalues[PlayerPosId].offsetX_max,newoffsetpos);
			posOffset = newoffsetpos-boxPlayerEditor.position.x;
			boxPlayerEditor.position+=new Vector3(posOffset,0,0);
		}else{
			newoffsetpos =boxPlayerEditor.position.z+posOffset; 
			newoffsetpos = Mathf.Max(spawnplayervalues[PlayerPosId].offsetZ_min,newoffsetpos);
			newoffsetpos = Mathf.Min(spawnplayervalues[PlayerPosId].offsetZ_max,newoffsetpos);
			posOffset = newoffsetpos-boxPlayerEditor.position.z;
			boxPlayerEditor.position+=new Vector3(0,0,posOffset);
		}
	}
	
	/// <summary>
	/// Each press adds 1 with no cap; the no button resets it to 0.
	/// </summary>
	private void change_helicopter_yes() {
		helicopter++;
		
		update_ui_player_parameters();
	}
	
	private void change_helicopter_no() {
		helicopter=0;
		
		update_ui_player_parameters();
	}
	
	/// <summary>
	/// Helicopter time grows by 10 below 40 and by 5 from 40 on: 0, 10, 20, 30, 40, 45, 50.
	/// </summary>
	private void change_helicopter_time_add() {
		if(helicopterTime<40){
			helicopterTime+=10;
		}else{
			helicopterTime+=5;
		}
		update_ui_player_parameters();
	}
	
	private void change_helicopter_time_no() {
		helicopterTime=0;
		update_ui_player_parameters();
	}
	
	/// <summary>
	/// From 0 the first press gives 1, then 2, 3 and 4, and 5 wraps to 2.
	/// </summary>
	private void change_unlonextmode_yes() {
		unlock_nexttype++;
		if(unlock_nexttype>=5){
			unlock_nexttype=2;
		}
		update_ui_player_parameters();
	}
	
	private void change_unlonextmode_no() {
		unlock_nexttype=0;
		update_ui_player_parameters();
	}
	
	/// <summary>
	/// From 0 this goes to 1, then 2 and 3, and 4 wraps to 2.
	/// </summary>
	private void change_unlocknextmap_yes() {
		unlock_nextmap++;
		if(unlock_nextmap>=4){
			unlock_nextmap=2;
		}
		
		update_ui_player_parameters();
	}
	
	private void change_unlocknextmap_no() {
		unlock_nextmap=0;
		update_ui_player_parameters();
	}
	
	/// <summary>
	/// Cycles sunny, night, rain, then sunny. Any other value, including the initial "default",
	/// becomes sunny. LoadMission.weather is set before change_lightmap is called.
	/// </summary>
	private void change_weather() {
		
		if(weather=="sunny"){
			weather=  "night";
		}else if(weather=="night"){
			weather = "rain";
		}else if(weather=="rain"){
			weather=  "sunny";
		}else{
			weather="sunny";
		}
		LoadMission.weather = weather;
		mycreatemutantes.change_lightmap();
		
		update_ui_player_parameters();
	}
	
	
	/// <summary>
	/// The objective changes by 1 and is then re-clamped. With 3 zombies, going down from 1 to 0
	/// wraps to 3, and going up past 3 stays at 3.
	/// </summary>
	private void change_zombiesobjetive_up() {
		zombies_objetive++;
		update_zombies_objetive_and_humans(false);
	}
	
	private void change_zombiesobjetive_down() {
		zombies_objetive--;
		update_zombies_objetive_and_humans(false);
	}
	
	/// <summary>
	/// Permitted human deaths change by 1 and are re-clamped to between 1 and the human count, or 0
	/// when there are no humans.
	/// </summary>
	private void change_human_permitted_up() {
		humans_permitted++;
		update_zombies_objetive_and_humans(false);
	}
	private void change_human_permitted_down() {
		humans_permitted--;
		update_zombies_objetive_and_humans(false);
	}
	

	
	private void create_secretbox() {
	}
	
	private void  delete_secretbox() {
	}

}
