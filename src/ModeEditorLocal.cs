/*
 * Runs the touch-driven mission editor scene. It loads a mission from LoadMission into parallel
 * per-character lists, lets the user build or edit each zombie or human path by tapping spawn
 * boxes, and writes everything back through ServerMaps on save. Start staggers setup with Invoke
 * so spawn data exists before the mission is imported. OnFingerUp is the main input path: while
 * creating_new_zombie_state is set, taps on spawn boxes add or remove path points, and otherwise
 * taps on character marker boxes call select_character. The *_selected fields hold the character
 * being edited until save_character_line copies them into the lists or clean_temp discards them.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Mission editor scene controller. Each placed character is stored as one index across parallel
/// lists (uniqueIDs, the position lists, the *_final lists, lineRenderersFinal, character_saved,
/// initialboxspawn, ui_characters_created). Every add, replace or remove must touch all of them at
/// the same index, or the lists drift out of step.
/// </summary>
public class ModeEditorLocal : MonoBehaviour {

    /// <summary>
    /// Current editor step, handed to mypanelinfo.update_instructions so the info panel shows
    /// matching instructions. Starting1 sets cero, open_mission then sets inicio or nuevamision,
    /// and OnFingerUp, save_character_line, select_character, cancelar_change_character_line and
    /// delete_character move it on from there.
    /// </summary>
    public type_status status;
    /// <summary>
    /// Each state has an explicit number, so the integer value of a state does not depend on its
    /// position in the list.
    /// </summary>
    public enum type_status
    {
        cero = 0,
        inicio = 1,
        nuevamision = 2,
        esperandonuevozombie = 3,
        nuevozombie = 4,
        puntoinicial = 5,
        otrospuntos = 6,
        maximopuntos = 7,
        panel_general_abierto = 8,
        panel_player_abierto = 9,
        guardando_mision = 10,
        guardando_zombie = 11,
        zombie_actualizado = 12,
        zombie_seleccionado = 13,
        zombie_eliminado = 14,
        changespeed = 15,
        changestatus = 16
    }

    public EditorPanelInfo mypanelinfo;
    private createmutantes mycreatemutantes;
    private CameraTouchActions mytouchactions;
    
    /// <summary>
    /// Editor copies of the scene's spawn points, one per child of the object named "spawns", in
    /// child order. Paths store these as indexes. OnFingerUp takes a point's index by parsing the
    /// box name, and that number is later used to index this array, so a box's name has to match
    /// its position here.
    /// </summary>
    private Transform[] spawns;
    /// <summary>
    /// Template cloned once per scene spawn in create_spawns. The template is deactivated only
    /// after cloning, so the clones stay active.
    /// </summary>
    public GameObject boxspawn;
    /// <summary>
    /// Template for the marker box that sits over each character's start point. open_mission and
    /// save_character_line clone and activate it, and create_spawns hides the template itself.
    /// </summary>
    public GameObject boxspawn_character;
    /// <summary>
    /// Parent of the spawn box clones. It is shown only while a path is being built or edited
    /// (new_character_line, select_character) and hidden again by clean_temp and create_spawns.
    /// </summary>
    public Transform spawn_container;

    /// <summary>
    /// Preview camera for the edited character. check_ui_character puts it 6 units above and 5
    /// behind the preview model, and disable_cam_character parks it far away.
    /// </summary>
    public Camera CamCharacter;
    
    /// <summary>
    /// Humans use green and zombies red, with the same colour whether saved or selected. White
    /// marks a spawn box that is not on the path being edited.
    /// </summary>
    Color BoxColorDefault = Color.white;
    Color BoxColorZombieSelected = Color.red;
    Color BoxColorHumanSelected = Color.green;
    Color BoxColorZombie = Color.red;
    Color BoxColorHuman = Color.green;

    /// <summary>
    /// Camera pan controller. Starting1 fills it with FindObjectOfType, which overrides any
    /// assigned value. OnFingerDown and OnFingerUp switch it off and on around presses on layer 10.
    /// </summary>
    public CameraTouchActions CamEditorTBPan;

    private GameObject selected;
    /// <summary>
    /// True while a path is being built or edited. In that state OnFingerUp treats layer 16 taps as
    /// path points and ignores taps on layer 17 character markers.
    /// </summary>
    private bool creating_new_zombie_state;
    
    /// <summary>
    /// Starts from the scene name in ResetAll and is then replaced by LoadMission.mission_map in
    /// open_mission. It picks the map prefab, gates the tutorial (map 1 only) and is written into
    /// the saved header.
    /// </summary>
    private int mapa_id;
    private int reward;
    /// <summary>
    /// Read from LoadMission as an int and written back unchanged on save. No editor control
    /// changes it.
    /// </summary>
    private int rec_power;
    /// <summary>
    /// Number of zombies the mission asks for. update_zombies_objetive_and_humans keeps it between
    /// 1 and the zombie count.
    /// </summary>
    private int zombies_objetive;
    /// <summary>
    /// Recounted from typehuman_final on every update_zombies_objetive_and_humans call. A non-zero
    /// entry counts as a zombie.
    /// </summary>
    private int total_zombies;    
    /// <summary>
    /// Humans allowed to die. It is capped at the number of humans on the map and is 0 only when
    /// there are none.
    /// </summary>
    private int humans_permitted;
    private int total_humans;
    private int unlock_nexttype;
    private int unlock_nextmap;
    private string scenename;
    /// <summary>
    /// Helicopter route number, 1-based. Zero or less means a ground player. draw_helicopter_line
    /// clamps it into 1..number of routes, and the path array is read at helicopter - 1.
    /// </summary>
    private int helicopter;
    /// <summary>
    /// Helicopter flight time in whole seconds. Zero tells draw_helicopter_line to take the route's
    /// own pathTime. The time buttons keep it within 10..140 once used.
    /// </summary>
    private int helicopterTime;

    /// <summary>
    /// Player offset from the chosen spawn along one axis. update_posPlayer rounds it up to tenths,
    /// clamps it to the spawn's limits and then recomputes it from where the box actually lands.
    /// </summary>
    private float posOffset = 0;
    /// <summary>
    /// Player view angles: x is pitch, y is yaw. updateRotationPlayer always writes z as 0.
    /// </summary>
    private Vector3 PlayerRotation;
    /// <summary>
    /// Weather key. It is shown through LoadLanguage.gettext and cycled by change_weather, which
    /// also copies it into LoadMission.weather.
    /// </summary>
    private string weather = "default";
    /// <summary>
    /// Index into spawnplayervalues. change_posID_up and change_posID_down wrap it at both ends.
    /// </summary>
    private int PlayerPosId;
    private int arma_cedida_id;
    private int power_status_arma_cedida;
    private int capacity_status_arma_cedida;
    private int stability_status_arma_cedida;
    private int zoom_status_arma_cedida;

    /// <summary>
    /// One entry per child of the "SpawnsPlayer" object, in child order. Every player placement and
    /// rotation method reads its limits through PlayerPosId.
    /// </summary>
    public SpawnPlayerValues[] spawnplayervalues;
    /// <summary>
    /// Marker for the player start. Starting1 unparents it, so the positions and euler angles set
    /// later are world values.
    /// </summary>
    public Transform boxPlayerEditor;

    /// <summary>
    /// Display IDs of the placed characters, in the same order as the parallel lists. IndexOf on
    /// this list gives the slot for a character; the ID values themselves are not list positions.
    /// </summary>
    public List<int> uniqueIDs;
    /// <summary>
    /// ID of the character being edited. It is counter + 1 for a new character, which is not yet in
    /// uniqueIDs, and an existing ID after select_character. save_character_line picks between
    /// replace and append by checking uniqueIDs.Contains on this value.
    /// </summary>
    public int uniqueID_selected;
    /// <summary>
    /// Highest ID handed out so far. A new character gets counter + 1. It is never decremented, so
    /// IDs freed by deletion are not reused.
    /// </summary>
    private int counter;

    public Transform ui_character_created_container;
    public Transform ui_downleft_menu_ref;
    public Transform lineRenderer_container;
    public Transform box_initials_spawn_container;
    public Transform ui_middleleft_menu_container;
    public Transform ui_upper_left_ref;
    /// <summary>
    /// Screen anchor for the character list and the player panel. Both are placed at fixed offsets
    /// from its position.
    /// </summary>
    public Transform ui_downright_ref;
    /// <summary>
    /// Collapse flag flipped by show_hide_characters_list each time it runs.
    /// </summary>
    private bool ui_menu_character_replegado;

    /// <summary>
    /// Template cloned for every path line: one per imported character and one for each new path in
    /// new_character_line.
    /// </summary>
    public LineRenderer lineRendererTemplate;
    /// <summary>
    /// Preview of the helicopter route, sampled from its bezier. It is hidden for ground missions.
    /// </summary>
    public LineRenderer lineRendererHelicoptero;
    /// <summary>
    /// Looked up only when the mission uses a helicopter, after HelicopterMaster is activated.
    /// </summary>
    public HelicopterController myhelicoptero;

    //Listas y variables para crear zombies
    private List<int> initialpositionsID;
    /// <summary>
    /// Spawn indexes into spawns. Zero means "no point" in this list and the three intermedio
    /// lists, so spawn 0 can only be used as a start point.
    /// </summary>
    private List<int> objetiveposition;
    /// <summary>
    /// Waypoints 1 to 3 in path order, zero when unused. save_character_line fills them from the
    /// front, so when it writes a non-zero intermedio_points_2, intermedio_points_1 is non-zero
    /// too.
    /// </summary>
    private List<int> intermedio_points_1;
    private List<int> intermedio_points_2;
    private List<int> intermedio_points_3;
    /// <summary>
    /// Character type per slot. Zero is a human and any other value a zombie type. Type 1 adds 2.5
    /// s in create_zombies_times, and types 3 and 4 use a rise time.
    /// </summary>
    private List<int> typehuman_final;
    /// <summary>
    /// Body ID per slot, which chooses the prefab: 0–6, 7–9 or 21–38.
    /// </summary>
    private List<int> body_final;
    /// <summary>
    /// Set to 1 for zombies and 0 for humans by create_zombie_character, and saved as is.
    /// </summary>
    private List<int> isobjetive_final;
    /// <summary>
    /// Facing in degrees around Y, applied to the character model with Quaternion.Euler.
    /// </summary>
    private List<float> initial_rotation_final;
    /// <summary>
    /// Walking speed per slot. Moving characters are kept at 0.1 or more while editing, and zero
    /// yields the 1000 s sentinel time in create_zombies_times.
    /// </summary>
    private List<float> initial_speed_final;
    private List<float> initial_starttowalk_final;
    private List<float> initial_waittime1_final;
    private List<float> initial_waittime2_final;
    private List<float> initial_waittime3_final;
    /// <summary>
    /// Rise time per slot. It is only non-zero for types 3 and 4 when set through the editor.
    /// </summary>
    private List<float> timetoup_final;
    /// <summary>
    /// Marker box per character at its start point, in slot order. OnFingerUp relies on this order
    /// to map a tapped box to its list row. The colliders are off while a path is edited.
    /// </summary>
    private List<GameObject> initialboxspawn;


    /// <summary>
    /// Row template for the character list. ResetAll and update_list_ui_character keep the template
    /// itself inactive.
    /// </summary>
    public GameObject ui_character_created_template;
    //ui_list_zombies
    public List<GameObject> ui_characters_created;
    /// <summary>
    /// The scroll length is set from the row count in update_list_ui_character.
    /// </summary>
    public tk2dUIScrollableArea ui_contentzombies_scrollArea;

    /// <summary>
    /// Saved path line per slot. delete_character destroys the line, and select_character hands it
    /// to the edit state.
    /// </summary>
    public List<GameObject> lineRenderersFinal;
    /// <summary>
    /// Preview model per slot. select_character reuses it as the edited model, and
    /// save_character_line stores the edited model back into the same slot.
    /// </summary>
    public List<GameObject> character_saved;

    /// <summary>
    /// Spawn indexes of the path being edited, in tap order. OnFingerUp allows at most 5.
    /// </summary>
    public List<int> points_selected;
    /// <summary>
    /// Spawn boxes matching points_selected, in the same order. The first one is the character's
    /// start point.
    /// </summary>
    public List<GameObject> box_points_selected;
    /// <summary>
    /// Line of the path being edited: a fresh clone from new_character_line, or the saved line
    /// after select_character.
    /// </summary>
    public LineRenderer lineRendererSelected;
    /// <summary>
    /// Preview model of the character being edited. It is rebuilt by create_zombie_character
    /// whenever the body or type changes.
    /// </summary>
    public GameObject zombie_character_selected;

    //Estado del Zombie seleccionado
    private int type_body_selected;
    /// <summary>
    /// Body ID being edited: 2–8 for ordinary bodies, 21 up to DeadHunter.ultimo_id_superzombie for
    /// special ones. New characters get a random 2–8.
    /// </summary>
    private int id_body_selected;
    private int is_objetive_selected;
    /// <summary>
    /// Changed in steps of 0.1 within 0..3. check_ui_character rounds it to one decimal.
    /// </summary>
    private float initial_speed_selected;
    /// <summary>
    /// Default facing of 180°, which clean_temp restores after every save, cancel or selection.
    /// </summary>
    private float initial_rotation_selected = 180;
    /// <summary>
    /// Start delay, changed in steps of 0.5. It is raised to 0.1 for moving paths and zeroed for
    /// single-point ones.
    /// </summary>
    private float initial_starttowalk_selected;
    private float initial_waittime1_selected;
    private float initial_waittime2_selected;
    private float initial_waittime3_selected;
    /// <summary>
    /// Rise time. check_ui_character sets it to 3 when types 3 and 4 have none, and to 0 for other
    /// types.
    /// </summary>
    private float timetoup_selected;

    /// <summary>
    /// Parameter labels. Each write sets text and then calls Commit so the text mesh shows the new
    /// value.
    /// </summary>
    public tk2dTextMesh initialspeed_text;
    public tk2dTextMesh initialstarttowalk_text;
    public tk2dTextMesh waittime1_text;
    public tk2dTextMesh waittime2_text;
    public tk2dTextMesh waittime3_text;
    public tk2dTextMesh timetoup_text;
    public tk2dTextMesh humans_permitted_text;
    public tk2dTextMesh weather_text;
    public tk2dTextMesh helicopterTime_text;

    /// <summary>
    /// Only one of the character panel and the other two panels is shown at a time:
    /// show_ui_character_parameters hides the list and player panels, and
    /// hide_ui_character_parameters shows them again.
    /// </summary>
    public GameObject ui_character_parameters;
    public GameObject ui_player_parameters;
    public GameObject ui_zombielist_parameters;

    /// <summary>
    /// Exactly one of these two subpanels is active, chosen in update_ui_player_parameters by
    /// whether helicopter is above zero.
    /// </summary>
    public GameObject ui_player_player_subpanel;
    public GameObject ui_player_helicopter_subpanel;

    private bool ui_character_parameters_visible = false;
    private bool ui_player_parameters_visible = false;
    
    /// <summary>
    /// Rows of the character panel. check_ui_character shows or hides them from the point count and
    /// the character type.
    /// </summary>
    public GameObject ui_character_zombiestatus;
    public GameObject ui_character_initialspeed;
    public GameObject ui_character_initialwaittime;
    public GameObject ui_character_waittime1;
    public GameObject ui_character_waittime2;
    public GameObject ui_character_waittime3;
    public GameObject ui_character_starttoup;

    //Botones savemission
    public GameObject ui_btn_savemission;
    /// <summary>
    /// Collider, sprite and label of the save-mission button, switched together by
    /// activate_bnt_savemission and deactivate_bnt_savemission.
    /// </summary>
    public BoxCollider ui_btn_savemission_collider;
    public tk2dSlicedSprite ui_btn_savemission_sprite;
    public tk2dTextMesh ui_btn_savemission_text_sprite;


    /// <summary>
    /// Mission name. It is filled from the loaded description and replaced by the text field on
    /// save only when the field is not empty.
    /// </summary>
    private string nombremision = string.Empty;
    //Browser
    public Transform contentbrowser;
    public tk2dUIScrollableArea ui_contentbrowser_scrollArea;
    public GameObject btn_filename_template;
    public List<GameObject> content_filenames_obj;
    public string filename_selected;

    /// <summary>
    /// Kind of character being edited, true for a zombie. It picks colours, line offsets, labels
    /// and body cycling. clean_temp resets it to false.
    /// </summary>
    public bool iszombie = true;
    /// <summary>
    /// Alpha used for every "_RenderBehindColor" set in this class.
    /// </summary>
    private float alphacolor = 0.35f;

    //Calculo del tiempo que tardaria en llegar un humano a su objetivo
    private List<float> zombies_distances_objetivo;
    /// <summary>
    /// One entry per non-human character in LoadMission order. When humans are present these
    /// indexes do not line up with the character lists.
    /// </summary>
    private List<float> zombies_tiempo_objetivo;

	public tk2dUITextInput textinput;

    /// <summary>
    /// Loading overlay. Awake shows it with the mission description, and open_mission hides it when
    /// the import finishes.
    /// </summary>
    public GameObject loading_obj;
    public tk2dTextMesh loading_text;
    /// <summary>
    /// Label template for path points. update_intermedio_punto clones it once per spawn and names
    /// the clone "puntointermedio" plus the spawn index.
    /// </summary>
    public GameObject ui_puntosintermedio_template;

    //Superzoombie blocked list
    private List<int> superzombies_permitted;
    /// <summary>
    /// Lock icon shown by check_if_zombie_blocked when the selected special body is not permitted.
    /// </summary>
    public GameObject ui_candado_superzombie;

	/// <summary>
	/// Save-character button. It is dimmed to alpha 60 of 255 and loses its collider when the body
	/// is locked.
	/// </summary>
	public tk2dBaseSprite btn_savezombie;
	public GameObject btn_addzombie;
	public GameObject btn_addhuman;
	public GameObject btn_savecharacter;
	public GameObject btn_cancelsavecharacter;
	public GameObject ui_infopanel;
	public GameObject btn_back;
	public GameObject btn_savemission;

	/// <summary>
	/// Copies the text field into nombremision. create_mission_file reads the field again itself
	/// before saving.
	/// </summary>
	private void update_levelname()
	{
		Debug.Log ("textinput:"+textinput.Text);
		nombremision = textinput.Text;
	}

    

    /// <summary>
    /// Keeps the sprite and label RGB and drops only their alpha to 0.25, and disables the collider
    /// so taps pass through.
    /// </summary>
    private void deactivate_bnt_savemission()
    {
        ui_btn_savemission_collider.collider.enabled = false;
        ui_btn_savemission_sprite.color = new Color(ui_btn_savemission_sprite.color.r,ui_btn_savemission_sprite.color.g,ui_btn_savemission_sprite.color.b,0.25f);
        ui_btn_savemission_text_sprite.color = new Color(ui_btn_savemission_text_sprite.color.r,ui_btn_savemission_text_sprite.color.g,ui_btn_savemission_text_sprite.color.b,0.25f);
    }

    /// <summary>
    /// Reverses deactivate_bnt_savemission with full alpha. It is called after saving or cancelling
    /// a character and when the player panel is toggled.
    /// </summary>
    private void activate_bnt_savemission()
    {
        ui_btn_savemission_collider.collider.enabled = true;
        ui_btn_savemission_sprite.color = new Color(ui_btn_savemission_sprite.color.r, ui_btn_savemission_sprite.color.g, ui_btn_savemission_sprite.color.b, 1);
        ui_btn_savemission_text_sprite.color = new Color(ui_btn_savemission_text_sprite.color.r, ui_btn_savemission_text_sprite.color.g, ui_btn_savemission_text_sprite.color.b, 1);
    }

    //Calcula Los tiempos de llegada a objetivo de cada zombie
    private void create_zombies_times()
    {
        // Reads straight from LoadMission rather than the editor lists, so the estimates describe
        // the mission as loaded. open_mission calls it once, after the import.
        zombies_tiempo_objetivo = new List<float>();
        zombies_distances_objetivo = new List<float>();
        for (int i = 0; i < LoadMission.person_initial_position.Count; i++)
        {
            // Humans (type 0) get no estimate, so both lists hold zombies only.
            if (LoadMission.person_type_human[i] != 0)
            {
                // The route is the start point, then every non-zero waypoint and the objective, in
                // the same order update_line_rendere_create draws them.
                List<Vector3> recorrido = new List<Vector3>();
                recorrido.Add(spawns[LoadMission.person_initial_position[i]].position);
                if (LoadMission.waypoint_intermedio_1[i] != 0)
                {
                    recorrido.Add(spawns[LoadMission.waypoint_intermedio_1[i]].position);
                }
                if (LoadMission.waypoint_intermedio_2[i] != 0)
                {
                    recorrido.Add(spawns[LoadMission.waypoint_intermedio_2[i]].position);
                }
                if (LoadMission.waypoint_intermedio_3[i] != 0)
                {
                    recorrido.Add(spawns[LoadMission.waypoint_intermedio_3[i]].position);
                }
                if (LoadMission.person_objetive_position[i] != 0)
                {
                    recorrido.Add(spawns[LoadMission.person_objetive_position[i]].position);
                }

                float dist = 0;
                // Sums the leg lengths. With only a start point there are no legs and the distance
                // stays 0.
                for (int a = 0; a < recorrido.Count - 1; a++)
                {
                    dist += Vector3.Distance(recorrido[a], recorrido[a + 1]);
                }
                zombies_distances_objetivo.Add(dist);
                float timed = 0;
                if (LoadMission.initial_speed[i] != 0)
                {
                    // Walking time is distance divided by 1.1 times the speed. Example: 22 units
                    // at speed 2 gives 22 / 2.2 = 10 s.
                    timed += dist / (LoadMission.initial_speed[i] * 1.1f);
                    // Adds the three waits, the rise time and the start delay. Example: 10 s
                    // walking plus waits 1, 0, 0, rise 0 and start 0.5 gives 11.5 s, or 14 s for a
                    // type 1 zombie.
                    timed += LoadMission.waittimes0[i] + LoadMission.waittimes1[i] + LoadMission.waittimes2[i] + LoadMission.start_to_up[i] + LoadMission.start_to_walk[i];
                    if (LoadMission.person_type_human[i] == 1)
                    {
                        //Tiempo al crear
                        timed += 2.5f;
                    }
                }
                else
                {
                    // A zombie with speed zero never walks, so it gets a large sentinel time
                    // instead of a division by zero.
                    timed += 1000;
                }
                zombies_tiempo_objetivo.Add(timed);
                Debug.Log("zombie" + i + " distancia: " + dist + " tiempo: " + timed);
            }
        }
    }

    void Awake()
    {
        // Static flag set before the rest of the scene starts, marking that the local editor mode
        // is active.
        DeadHunter.MODE_LEVEL_LOCAL_EDITOR = true;
        mycreatemutantes = FindObjectOfType<createmutantes>();
        mytouchactions = FindObjectOfType<CameraTouchActions>();
        // The overlay stays up through the staggered Start calls until open_mission finishes.
        loading_obj.SetActive(true);
        loading_text.text = LoadMission.mission_description + string.Empty;
        loading_text.Commit();

        // The scene may lack createmutantes, so animations are frozen only when it was found.
        // open_mission and change_weather call it without a check.
        if (mycreatemutantes)
        {
            mycreatemutantes.freezeSceneAnimations();
        }
    }

    void Starting1()
    {
        Debug.Log("Mode Editor LOCAL");
        // Detaching lets update_posPlayer and the rotation methods write world position and euler
        // angles directly.
        boxPlayerEditor.parent = null;
        GameObject spawnplayers = GameObject.Find("SpawnsPlayer");

        if (spawnplayers)
        {
            // The array is sized to the child count and filled in child order, so PlayerPosId is a
            // child index.
            spawnplayervalues = new SpawnPlayerValues[spawnplayers.transform.childCount];
            int c = 0;
            foreach (Transform child in spawnplayers.transform)
            {
                spawnplayervalues[c] = child.GetComponent<SpawnPlayerValues>();
                c++;
            }
        }

        CamEditorTBPan = FindObjectOfType<CameraTouchActions>();
        GameObject camlimits = GameObject.Find("CameraEditorLimits");
        if (camlimits)
        {
            // Limits camera panning to the bounds of the "CameraEditorLimits" box, when that
            // object exists.
            CamEditorTBPan.moveArea = camlimits.GetComponent<BoxCollider>();
        }

        status = type_status.cero;
        mypanelinfo.update_instructions(status, false);
        hide_ui_character_parameters();
        hide_ui_player_parameters();
        ui_menu_character_replegado = true;
        show_hide_characters_list();
        ui_middleleft_menu_container.gameObject.SetActive(false);

        // The save button stays disabled until a character is saved or cancelled, or the player
        // panel is toggled.
        deactivate_bnt_savemission();
        //Ocultar zombies bloqueados para usuario gratuito
        check_zombies_blocked();
    }

    void create_spawns()
    {

        spawn_container.gameObject.SetActive(false);
        // Scene spawn points are read from the children of the object named "spawns". Without it,
        // spawns stays unset and later indexing fails.
        GameObject spawnres = GameObject.Find("spawns");
        if (spawnres)
        {
            spawns = new Transform[spawnres.transform.childCount];
            int i = 0;
            foreach (Transform child in spawnres.transform)
            {

                // Each clone keeps the source's position, rotation and name. The name is what
                // OnFingerUp parses as the point index.
                GameObject go = Instantiate(boxspawn, child.position, child.rotation) as GameObject;
                go.name = child.name;
                go.transform.parent = spawn_container;
                spawns[i] = go.transform;
                i++;
            }
        }
        boxspawn.SetActive(false);
        boxspawn_character.SetActive(false);
    }

    void Start()
    {
        // The staggered delays set the order. Starting1 fills spawnplayervalues, which ResetAll
        // needs through update_posPlayer. create_spawns fills spawns, which open_mission indexes.
        // ResetAll must clear the lists before open_mission appends to them.
        Invoke("Starting1", 0.2f);
        Invoke("create_spawns", 0.4f);
        Invoke("ResetAll", 0.6f);
        Invoke("open_mission", 0.8f);
    }

    private void ResetAll()
    {
        // Restarting the counter means imported characters get IDs 1..N in file order.
        counter = 0;
        disable_cam_character();
        ui_character_created_template.SetActive(false);
      

        initialpositionsID = new List<int>();
        objetiveposition = new List<int>();
        intermedio_points_1 = new List<int>();
        intermedio_points_2 = new List<int>();
        intermedio_points_3 = new List<int>();

        // Objects from a previous run are destroyed before their lists are replaced, so a reset
        // leaves no stray lines, models, rows or markers.
        if (lineRenderersFinal.Count > 0)
        {
            foreach (GameObject line in lineRenderersFinal)
            {
                Destroy(line);
            }
        }
        lineRenderersFinal = new List<GameObject>();

        typehuman_final = new List<int>();
        body_final = new List<int>();
        isobjetive_final = new List<int>();
        initial_rotation_final = new List<float>();
		
        if (character_saved.Count > 0)
        {
            foreach (GameObject character_saved_temp in character_saved)
            {
                Destroy(character_saved_temp);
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
		
        if(ui_characters_created != null)
        {

			foreach (GameObject go in ui_characters_created)
            {
                Destroy(go);
            }
        }
        ui_characters_created = new List<GameObject>();
        uniqueIDs = new List<int>();

        if(initialboxspawn != null)
        {
			foreach (GameObject go in initialboxspawn)
            {
                Destroy(go);
            }



        }

		
		
        initialboxspawn = new List<GameObject>();
        //Establecer mapa
        switch (Application.loadedLevelName)
        {
            case "room": mapa_id = 1; scenename = "room"; break;
            case "room2": mapa_id = 2; scenename = "room2"; break;
            case "room3": mapa_id = 3; scenename = "room3"; break;
            case "room4": mapa_id = 4; scenename = "room4"; break;
        }

        hide_ui_character_parameters();
        hide_ui_player_parameters();
        ui_character_parameters.SetActive(false);

		
        ui_menu_character_replegado = true;
        show_hide_characters_list();

        ui_middleleft_menu_container.gameObject.SetActive(false);

        // Puts the player box at the current spawn with the offset applied, then centres its yaw
        // in that spawn's allowed gap.
        update_posPlayer();
        ResetRotation();

        update_ui_player_parameters();
    }

    public void open_mission()
    {
        // For a new empty mission, nothing is loaded and LoadMission keeps its current data. The
        // flag is cleared so the next open loads from the selected file.
        if (!ServerMaps.newemptymission)
        {
            Debug.Log("open file:" + ServerMaps.local_map_selected.path);
            ServerMaps.carga_local_mision_inLoadMission(ServerMaps.local_map_selected.path,ServerMaps.local_map_selected.region);
        }
        ServerMaps.newemptymission = false;
        
        mapa_id = LoadMission.mission_map ;
        string mapa_seleccionado = "Prefabs/Fog_map" + mapa_id;
        // The map prefab path is "Prefabs/Fog_map" plus the map ID. A missing prefab is only
        // logged.
        GameObject Mapprefab = Resources.Load(mapa_seleccionado) as GameObject;
        if (Mapprefab)
        {
            GameObject _map = Instantiate(Resources.Load(mapa_seleccionado), Vector3.zero, Quaternion.identity) as GameObject;
        }
        else
        {
            Debug.Log("no existe el prefab:" + mapa_seleccionado);
        }

        rec_power = (int)LoadMission.mission_recomended_power;
        zombies_objetive = LoadMission.mission_zombies_objetive;
        // The totals start equal to the targets. update_zombies_objetive_and_humans recounts them
        // on the first character change.
        total_zombies = zombies_objetive;
        humans_permitted = LoadMission.human_died_permitted;
        total_humans = humans_permitted;
        weather = LoadMission.weather;

        helicopter = LoadMission.helicopter;
        helicopterTime = LoadMission.helicopterTime;

        // Restores the player start. update_posPlayer and updateRotationPlayer later clamp these
        // to the spawn's limits.
        posOffset = LoadMission.initialposXoffset;
        PlayerRotation = LoadMission.initialrotation;
        PlayerPosId = LoadMission.SpawnPlayerID;

        Debug.Log("description:" + LoadMission.mission_description);
		// The description fills the label, the field text and nombremision, so saving without
		// typing keeps the loaded name.
		textinput.inputLabel.text = LoadMission.mission_description;
		textinput.Text = LoadMission.mission_description;
		nombremision = LoadMission.mission_description;
        //Importar Datos
        for (int i = 0; i < LoadMission.person_initial_position.Count; i++)
        {
            // counter is incremented before use, so the first imported character is ID 1 and its
            // slot is 0.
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

            // update_line_rendere_create(i) reads slot i of every list, which matches here because
            // ResetAll emptied them before the import.
            GameObject go = Instantiate(lineRendererTemplate.gameObject) as GameObject;
            go.transform.parent = lineRenderer_container;
            lineRenderersFinal.Add(go);
            update_line_rendere_create(i);

            // The marker box sits 0.5 above the start spawn and shows the character's ID.
            Vector3 sub_position = spawns[LoadMission.person_initial_position[i]].transform.position;
            GameObject sub_boxspawn_character = Instantiate(boxspawn_character, sub_position + new Vector3(0, 0.5f, 0), Quaternion.identity) as GameObject;
            // Type 0 is coloured as a human and any other type as a zombie.
            sub_boxspawn_character.renderer.material.color = (LoadMission.person_type_human[i] == 0) ? BoxColorHuman : BoxColorZombie;
            sub_boxspawn_character.SetActive(true);
            sub_boxspawn_character.transform.parent = box_initials_spawn_container;
            tk2dTextMesh sub_boxspawn_character_idlist = sub_boxspawn_character.GetComponentInChildren<tk2dTextMesh>();
            sub_boxspawn_character_idlist.text = counter + string.Empty;
            sub_boxspawn_character_idlist.Commit();
            sub_boxspawn_character_idlist.color = (LoadMission.person_type_human[i] == 0) ? BoxColorHuman : BoxColorZombie;
            initialboxspawn.Add(sub_boxspawn_character);

            // Bodies 7–9 share character07, bodies 0–6 share character01v2, and bodies 21–38 load
            // "Prefabs/characterSp" plus the body number.
            GameObject zombie_sub_character_sano = new GameObject();
            Quaternion tempcharacter_rotation = Quaternion.Euler(new Vector3(0, LoadMission.person_initial_rotation[i], 0));
            switch (LoadMission.person_cuerpo[i])
            {
                case 7:
                case 8:
                case 9:
                    zombie_sub_character_sano = Instantiate(Resources.Load("Prefabs/character07"), sub_position, tempcharacter_rotation) as GameObject;
                    break;
                case 0:
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                    zombie_sub_character_sano = Instantiate(Resources.Load("Prefabs/character01v2"), sub_position, tempcharacter_rotation) as GameObject;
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
				
                    string character_object = "Prefabs/characterSp" + LoadMission.person_cuerpo[i];
                    zombie_sub_character_sano = Instantiate(Resources.Load(character_object), sub_position, tempcharacter_rotation) as GameObject;
                    break;
            }
            zombie_sub_character_sano.SetActive(true);
            PersonControl2 script_zombie_sub_character_sano = zombie_sub_character_sano.GetComponent<PersonControl2>();
            script_zombie_sub_character_sano.person_actual_type = LoadMission.person_type_human[i];
            // Imported zombies are marked as objectives and humans are not, matching what
            // create_zombie_character does while editing.
            if (LoadMission.person_type_human[i] != 0)
            {
                script_zombie_sub_character_sano.isobjetive = 1;
            }
            else
            {
                script_zombie_sub_character_sano.isobjetive = 0;
            }
            // Same body-to-cuerpo_id mapping as create_zombie_character: bodies 2..8 map to 0..6.
            if (LoadMission.person_cuerpo[i] < 20)
            {
                script_zombie_sub_character_sano.cuerpo_id = LoadMission.person_cuerpo[i] - 2;
            }
            else
            {
                script_zombie_sub_character_sano.cuerpo_id = 0;
            }
            character_saved.Add(zombie_sub_character_sano);

            //Crear pre-list
            GameObject go_b = Instantiate(ui_character_created_template) as GameObject;
            // The row stores the ID both as idfromlist and uniqueID, and the kind from the type.
            // Rows are positioned later by update_list_ui_character.
            EditorCharacter script_go_b = go_b.GetComponent<EditorCharacter>();
            script_go_b.idfromlist = counter;
            script_go_b.iszombie = (LoadMission.person_type_human[i] == 0) ? false : true;
            script_go_b.uniqueID = counter;
            script_go_b.update_text();
            go_b.transform.parent = ui_character_created_container;
            ui_characters_created.Add(go_b);
        }
        // A helicopter mission hides the ground player box and fixes the view pitch at 30.
        if(helicopter>0)
        {
           
            boxPlayerEditor.gameObject.SetActive(false);
            // HelicopterMaster is activated before the lookup because FindObjectOfType only finds
            // active objects.
            mycreatemutantes.HelicopterMaster.SetActive(true);
            myhelicoptero = FindObjectOfType<HelicopterController>();
            draw_helicopter_line();
            PlayerRotation = new Vector3(30,0,0);
        }
        else
        {
            lineRendererHelicoptero.gameObject.SetActive(false);
        }

        // A positive counter means at least one character was imported, so the mission is already
        // in progress.
        if (counter > 0)
        {
            status = type_status.inicio;
        }
        else
        {
            status = type_status.nuevamision;
            //Abrir tutorial
            int tuteditorshow= PlayerPrefs.GetInt("hidetutEditor",0);
            if(tuteditorshow==0 && mapa_id==1)
            {   
                GameObject badge = Instantiate(Resources.Load("Prefabs/TUTORIAL_EDITOR")) as GameObject;
            }
            
        }
        mypanelinfo.update_instructions(status, false);

        // Re-applies the imported offset and angles now that spawnplayervalues and the mission
        // values are both set.
        update_posPlayer();
        updateRotationPlayer();

        update_ui_player_parameters();
        update_list_ui_character();
		

        // Applies the lighting for the loaded weather.
        mycreatemutantes.change_lightmap();

        ui_player_parameters.SetActive(true);
        create_zombies_times();
		

        loading_obj.SetActive(false);

        // At this point id_body_selected is still 0, which is below 21, so the save-character
        // button starts unlocked.
        check_if_zombie_blocked();
    }

    private void draw_helicopter_line()
    {
       
        Debug.Log("HELICOPTERO:" + helicopter);
        // Keeps the route index within 1..number of paths, so plus and minus cannot leave the
        // range.
        helicopter = Mathf.Max(1, Mathf.Min(helicopter, myhelicoptero.helicopter_path.Length));
        if (myhelicoptero)
        {
            // The path array is zero-based while helicopter is 1-based.
            CameraPathBezier path = myhelicoptero.helicopter_path[helicopter - 1].GetComponent<CameraPathBezier>();
            // 50 samples at a step of 0.02 stop at t = 0.98, so the line ends just short of the
            // path end.
            lineRendererHelicoptero.SetVertexCount(50);
            // Samples the bezier at t = 0, 0.02 … 0.98 for the preview line.
            for (int i = 0; i < 50; i++)
            {
                lineRendererHelicoptero.SetPosition(i, path.GetPathPosition(0.02f * i));
            }

            // A zero time takes the route's own duration as the default.
            if (helicopterTime == 0)
            {
                CameraPathBezierAnimator temptime = myhelicoptero.helicopter_path[helicopter - 1].GetComponent<CameraPathBezierAnimator>();
                if(temptime)
                {
                    // pathTime is truncated to whole seconds, e.g. 62.7 becomes 62.
                    helicopterTime = (int)temptime.pathTime;
                    update_ui_player_parameters();
                }
            }
        }
    }

    /// <summary>
    /// A mission is only saveable with at least one zombie and at least one human; each missing
    /// kind shows its own alert.
    /// </summary>
    private bool is_mission_check()
    {
        // Only the zombie and human counts decide the result.
        bool missionOK = true;
        int total_zombies_temp = 0;
        int total_humans_temp = 0;
        int puntos_intermedios_repetidos = 0;

        Debug.Log("uniqueIDs" + uniqueIDs.Count+"   person_type:"+typehuman_final.Count);
        // Counts characters by type: zero is a human and anything else a zombie.
        for (int i = 0; i < typehuman_final.Count; i++)
        {
             if (typehuman_final[i] != 0)
                {
                    total_zombies_temp++;
                }else
                {
                    total_humans_temp++;
                }
          

               
            List<int> result = objetiveposition.FindAll(delegate(int s)
            {
                return s.Equals(objetiveposition[i]);
            });
            if (result.Count > 1)
            {
                puntos_intermedios_repetidos++;
            }
            else
            {
                List<int> spawn_result = initialpositionsID.FindAll(delegate(int s)
                {
                    return s.Equals(objetiveposition[i]);
                });
                if (spawn_result.Count > 0)
                {
                    puntos_intermedios_repetidos++;
                }
            }
        }

        if (total_zombies_temp == 0)
        {
            string[] buttons = { "OK" };
            // The alert title, message and button text go through LoadLanguage.gettext.
            EtceteraAndroid.showAlert(LoadLanguage.gettext("REVISA TU ESCENA"), LoadLanguage.gettext("CREA AL MENOS UN ZOMBIE"), LoadLanguage.gettext("OK"));
        }
        if (total_humans_temp == 0)
        {
            string[] buttons = { "OK" };
            EtceteraAndroid.showAlert(LoadLanguage.gettext("REVISA TU ESCENA"), LoadLanguage.gettext("CREA AL MENOS UN HUMANO"), LoadLanguage.gettext("OK"));
        }
        // When both kinds are missing, both alerts are shown before false is returned.
        if (total_zombies_temp == 0 || total_humans_temp == 0)
        {
            missionOK = false;
        }

        return missionOK;
    }

    private void create_mission_file()
    {

        // Nothing is written and the scene stays open when the check fails.
        bool missionOKtoSave = is_mission_check();
        Debug.Log("Es la mission correcta:" + missionOKtoSave);
        if (!missionOKtoSave)
        {
            return;
        }
        status = type_status.guardando_mision;
        // ServerMaps.reset_local_lines runs before any local_add_line call. The lines are then
        // saved under LoadMission.localfilename.
        ServerMaps.reset_local_lines();
        //Obtener datos unicos
        string userid = "0";
        // The user ID defaults to "0" when FBParameters.userId is empty.
        if (FBParameters.userId != string.Empty)
        {
            userid = FBParameters.userId;
        }

		// An empty field keeps the previous name instead of saving a blank one.
		if(textinput.Text!=string.Empty)
		{
			nombremision=textinput.Text;
		}

        Debug.Log("GUARDA MISION:"+textinput.Text);

        // Header line: file name, local user, name, map, power, targets, weather, user ID and a
        // literal 1.
        ServerMaps.local_add_line_1(LoadMission.localfilename, LoadMission.localuserid, nombremision, mapa_id, rec_power, zombies_objetive, humans_permitted,weather,userid,1);
        // Player line: offset, rotation, spawn index, helicopter route and time.
        ServerMaps.local_add_line_2(posOffset, PlayerRotation, PlayerPosId,helicopter,helicopterTime);

        // One line per character in slot order, all read at the same index i, which only works
        // while the parallel lists have equal lengths.
        for (int i = 0; i < uniqueIDs.Count; i++)
        {
            ServerMaps.local_add_line_zombie(initialpositionsID[i], objetiveposition[i], intermedio_points_1[i], intermedio_points_2[i],intermedio_points_3[i], initial_rotation_final[i], typehuman_final[i], isobjetive_final[i],0, body_final[i], initial_speed_final[i], timetoup_final[i], initial_starttowalk_final[i], initial_waittime1_final[i], initial_waittime2_final[i], initial_waittime3_final[i]);
        }
        ServerMaps.save_local_mission(LoadMission.localfilename);

        //Borramos la previuas scores
        string key_getTryMission = LoadMission.localfilename + "_tested";
        if (PlayerPrefs.HasKey(key_getTryMission))
        {
            PlayerPrefs.DeleteKey(key_getTryMission);
        }
        if (PlayerPrefs.HasKey(LoadMission.localfilename))
        {
            PlayerPrefs.DeleteKey(LoadMission.localfilename);
        }
        Debug.Log("FILE MODIFICADO:" + key_getTryMission);
        // Saving returns to the ServerMaps scene.
        back();
    }





    private void back()
    {
        Application.LoadLevel("ServerMaps");
    }

    void Update()
    {
    }

    /// <summary>
    /// Angle from a to b, positive or negative by the Y of their cross product, so it is signed
    /// around the vertical axis.
    /// </summary>
    float SignedAngle(Vector3 a, Vector3 b)
    {
        var angle = Vector3.Angle(a, b);
        return angle * Mathf.Sign(Vector3.Cross(a, b).y);
    }


    void OnFingerDown(FingerDownEvent e)
    {

        // A press on empty space leaves panning on.
        if (e.Selection == null)
        {
            return;
        }
        Debug.Log("e.selection:" + e.Selection.layer);
        // Pressing something on layer 10 stops camera panning until the finger lifts.
        if (e.Selection.layer == 10)
        {
            // Layer 10 objects are pressed without the camera panning underneath.
            CamEditorTBPan.enabled = false;
        }
    }

    void OnFingerUp(FingerUpEvent e)
    {

        // Panning is re-enabled on every release, before the null check. Otherwise a press on
        // layer 10 that ends over nothing would leave the camera stuck.
        CamEditorTBPan.enabled = true;

        if (e.Selection == null)
        {
            return;
        }
        Debug.Log("e.selection:" + e.Selection.layer);
     
        // A release that ends a drag or pinch is camera movement, not a tap on a box.
        if (mytouchactions.isDragging || mytouchactions.isPinching)
        {
          
            return;
        }
        
        Debug.Log("touch:" + e.Selection);
        // Stored on every release that is not a drag or pinch.
        selected = e.Selection;

        //Pulsar en un punto de crear
        if (creating_new_zombie_state && e.Selection.layer == 16)
        {
            // Spawn boxes are named after the scene's spawn children, so those names must parse as
            // integers, or this throws.
            int idpoint = int.Parse(e.Selection.name);

            // A box not yet on the path is added. Tapping a box already on it removes it.
            if (!box_points_selected.Contains(e.Selection))
            {
                Debug.Log("check01");
                // A path holds at most 5 points: start, three intermediates and the objective.
                // Taps past that are ignored, but the status still updates below.
                if (points_selected.Count < 5)
                {
                    Debug.Log("check01a");
                    box_points_selected.Add(e.Selection);
                    // The box takes the selected colour of the current kind, and its render-behind
                    // colour takes the same RGB at alphacolor.
                    e.Selection.renderer.material.color = (iszombie == false) ? BoxColorHumanSelected : BoxColorZombieSelected;
                    Color oldcolor = e.Selection.renderer.material.color;
                    e.Selection.renderer.material.SetColor("_RenderBehindColor", new Color(oldcolor.r, oldcolor.g, oldcolor.b, alphacolor));
                    points_selected.Add(idpoint);
                    update_line_renderer_selected();
                    // The label position is the new point count. Example: the third tapped point
                    // of path 5 gets altura 3, shown as "5C".
                    update_intermedio_punto(idpoint, uniqueID_selected, box_points_selected.Count, true, iszombie);
                }

                //Estados que cambian a partir del uno
                Debug.Log("check02");
                ui_character_initialspeed.SetActive(true);
                // The first point starts a new character: status puntoinicial, the parameter panel
                // opens, and a random body is chosen for the preview.
                if (points_selected.Count == 1)
                {

                    Debug.Log("check02a");
                    status = type_status.puntoinicial;
                    mypanelinfo.update_instructions(status, iszombie);
                    show_ui_character_parameters();
                    Debug.Log("check02b");
                    new_zombie_character_selected();

                }

                //Estados que cambian a partir del dos
                Debug.Log("check03");
                if (points_selected.Count > 1)
                {
                    // The fifth point reaches the limit, so status becomes maximopuntos.
                    if (points_selected.Count > 4)
                    {
                        status = type_status.maximopuntos;
                    }
                    else
                    {
                        status = type_status.otrospuntos;
                    }
                    mypanelinfo.update_instructions(status, iszombie);
                    ui_character_initialwaittime.SetActive(true);
                    //Calcular ángulo primer punto y diréccion en línea recta del segundo.
                    Vector3 targetdistance = box_points_selected[1].transform.position - box_points_selected[0].transform.position;
                    // Facing is taken from the first leg only, so later taps recompute the same
                    // angle until the first two points change.
                    Quaternion newRotation = Quaternion.LookRotation(targetdistance);
                    // Rounded up to whole degrees, e.g. a yaw of 89.2 becomes 90.
                    initial_rotation_selected = Mathf.CeilToInt(newRotation.eulerAngles.y);
                    zombie_character_selected.transform.eulerAngles = new Vector3(0, initial_rotation_selected, 0);
                }

            }
            else
            {

                //Lie de remover punto

                int removeitem_index = box_points_selected.IndexOf(e.Selection);
                // The start point cannot be removed while the path exists, because the character
                // stands on it.
                if (removeitem_index == 0 && box_points_selected.Count > 0)
                {
                    // Because a found box always leaves Count above 0, a tap on the start point is
                    // ignored here.
                    return;
                }
                // The label is removed using the point's current position, index + 1.
                update_intermedio_punto(idpoint, uniqueID_selected, removeitem_index + 1, false, iszombie);

                box_points_selected.Remove(e.Selection);
                e.Selection.renderer.material.color = BoxColorDefault;
                e.Selection.renderer.material.SetColor("_RenderBehindColor", new Color(BoxColorDefault.r, BoxColorDefault.g, BoxColorDefault.b, alphacolor));
                // The parsed index is removed from points_selected. List.Remove takes out its
                // first occurrence.
                points_selected.Remove(int.Parse(e.Selection.name));
               
                update_line_renderer_selected();
                
                status = type_status.otrospuntos;
                //Borrar todo
                if (points_selected.Count == 0)
                {
                    status = type_status.nuevozombie;
                    // Removing the last point also destroys the preview model and parks the
                    // preview camera.
                    delete_zombie_character_selected();

                }
                else if (points_selected.Count == 1)
                {
                    status = type_status.puntoinicial;
                }
                // Points after the removed one move up one position. Each label is removed at its
                // old letter (i + 2) and re-added at its new one (i + 1).
                if (box_points_selected.Count > 0 && removeitem_index < box_points_selected.Count)
                {
                    for (int i = removeitem_index; i < box_points_selected.Count; i++)
                    {
                        int creaidpoint = int.Parse(box_points_selected[i].name);
                        update_intermedio_punto(creaidpoint, uniqueID_selected, i + 2, false, iszombie);
                        update_intermedio_punto(creaidpoint, uniqueID_selected, i + 1, true, iszombie);
                    }
                }
            }
        }

        //Pulsar en un Zombie guardado
        if (!creating_new_zombie_state && e.Selection.layer == 17)
        {
            // Only marker boxes in initialboxspawn select a character. Other objects on layer 17
            // are ignored.
            bool esboxdezombie = initialboxspawn.Contains(e.Selection.gameObject);
            Debug.Log("esboxdezombie:" + esboxdezombie);
            if (esboxdezombie)
            {

                int idselect = initialboxspawn.IndexOf(e.Selection.gameObject);
                // initialboxspawn and ui_characters_created share indexes, so a box's index finds
                // its list entry.
                if (idselect < ui_characters_created.Count)
                {
                    // The row's stored uniqueID and kind are passed on, and select_character finds
                    // the slot from that ID.
                    EditorCharacter ecc = ui_characters_created[idselect].GetComponent<EditorCharacter>();
                    if (ecc)
                    {

                        select_character(ecc.uniqueID, ecc.iszombie);
                    }
                }
            }
        }
        // Runs after every handled tap so the panel rows and preview camera match the new point
        // count.
        check_ui_character();
    }

    private void activate_collider_boxplayers()
    {
        // Restores every marker collider. clean_temp calls it when an edit ends.
        foreach (GameObject boxsp in initialboxspawn)
        {
            boxsp.collider.enabled = true;
        }
    }

    private void Deactivate_collider_boxplayers()
    {
        // new_character_line and select_character switch every marker off while a path is being
        // edited.
        foreach (GameObject boxsp in initialboxspawn)
        {
            boxsp.collider.enabled = false;
        }
    }

    /// <summary>
    /// Rebuilds the saved line of slot idsel from its stored points, skipping zero waypoints the
    /// same way create_zombies_times does.
    /// </summary>
    private void update_line_rendere_create(int idsel)
    {
        LineRenderer rendertemp = lineRenderersFinal[idsel].GetComponent<LineRenderer>();
        List<int> temppoints = new List<int>();
        temppoints.Add(initialpositionsID[idsel]);
        if (intermedio_points_1[idsel] != 0)
        {
            temppoints.Add(intermedio_points_1[idsel]);
        }
        if (intermedio_points_2[idsel] != 0)
        {
            temppoints.Add(intermedio_points_2[idsel]);
        }
        if (intermedio_points_3[idsel] != 0)
        {
            temppoints.Add(intermedio_points_3[idsel]);
        }

        if (objetiveposition[idsel] != 0)
        {
            temppoints.Add(objetiveposition[idsel]);
        }
        rendertemp.SetVertexCount(temppoints.Count);
        for (int i = 0; i < temppoints.Count; i++)
        {
            if (typehuman_final[idsel] != 0)
            {
                // Zombie lines sit 0.5 above the spawns. Human lines are also shifted 0.2 on X and
                // Z, so a human and a zombie path over the same spawns do not draw on top of each
                // other.
                rendertemp.SetPosition(i, spawns[temppoints[i]].gameObject.transform.position + new Vector3(0, 0.5f, 0));
            }
            else
            {
                rendertemp.SetPosition(i, spawns[temppoints[i]].gameObject.transform.position + new Vector3(0.2f, 0.5f, 0.2f));
            }
            bool zombie_or_human = (typehuman_final[idsel] != 0) ? true : false;
            // Labels use idsel + 1 as the path ID, which matches uniqueIDs only while IDs run 1..N
            // in slot order, as they do right after open_mission.
            update_intermedio_punto(temppoints[i], idsel + 1, i + 1, true, zombie_or_human);
        }
        // The saved line is coloured with the selected colour of its kind.
        rendertemp.renderer.material.color = (typehuman_final[idsel] == 0) ? BoxColorHumanSelected : BoxColorZombieSelected;
        Color pre_color = rendertemp.renderer.material.color;
        rendertemp.renderer.material.SetColor("_RenderBehindColor", new Color(pre_color.r, pre_color.g, pre_color.b, alphacolor));

    }

    /// <summary>
    /// Adds or removes the label on a path point. The label is the path id plus a letter for the
    /// point's position: path 3, second point gives "3B"; path 3, third point gives "3C". altura 1
    /// is the start point and gets no label. altura is limited to 0–9 by the length of alfa; altura
    /// 0 yields the digit "0".
    /// </summary>
    private void update_intermedio_punto(int indicedelspawn, int camino, int altura, bool iscreate, bool iszombie)
    {
        if (altura == 1)
        {
            return;
        }
        string alfa = "0ABCDEFGHI";
        // Building the text fails when altura is outside 0..9, the length of alfa.
        string temp = camino + string.Empty + alfa.Substring(altura, 1);
        string intercPuntoName = "puntointermedio" + indicedelspawn;
        if (iscreate)
        {
            Debug.Log("añadir:" + intercPuntoName + "   " + temp);
        }
        else
        {
            Debug.Log("quitar:" + intercPuntoName + "   " + temp);
        }
        // There is one label object per spawn, found by name. Several paths that share a spawn add
        // their texts to the same object.
        GameObject go = GameObject.Find(intercPuntoName);
        if (!go)
        {
            // Spawn indexes beyond the array are skipped.
            if (indicedelspawn < spawns.Length)
            {
                if (iscreate)
                {
                    // A label object is only created when adding. A removal on a spawn with no
                    // label does nothing.
                    GameObject go_prefab = Instantiate(ui_puntosintermedio_template, spawns[indicedelspawn].position + new Vector3(0, 0.5f, 0), ui_puntosintermedio_template.transform.rotation) as GameObject;
                    go_prefab.name = "puntointermedio" + indicedelspawn;
                    go_prefab.SetActive(true);
                    puntointermedio go_code = go_prefab.GetComponent<puntointermedio>();
                    if (go_code)
                    {
                        go_code.addtexto(temp, iszombie);
                    }
                }
            }
        }
        else
        {
            puntointermedio go_code = go.GetComponent<puntointermedio>();
            if (go_code)
            {
                if (iscreate)
                {
                    go_code.addtexto(temp, iszombie);
                }else
                {
                    go_code.deletetexto(temp, iszombie);
                }
            }
        }


    }

    private void update_line_renderer_selected()
    {

        // The line has exactly one vertex per selected box, so no boxes gives an empty line.
        lineRendererSelected.SetVertexCount(box_points_selected.Count);

        for (int i = 0; i < box_points_selected.Count; i++)
        {
            // Uses the same vertical and human offsets as update_line_rendere_create, so the line
            // does not jump when it is saved.
            if (iszombie == true)
            {
                lineRendererSelected.SetPosition(i, box_points_selected[i].transform.position + new Vector3(0, 0.5f, 0));
            }
            else
            {
                lineRendererSelected.SetPosition(i, box_points_selected[i].transform.position + new Vector3(0.2f, 0.5f, 0.2f));
            }

        }
        lineRendererSelected.renderer.material.color = (iszombie == false) ? BoxColorHumanSelected : BoxColorZombieSelected;
        Color oldcolor = lineRendererSelected.renderer.material.color;
        lineRendererSelected.renderer.material.SetColor("_RenderBehindColor", new Color(oldcolor.r, oldcolor.g, oldcolor.b, alphacolor));
    }

    private void new_zombie_line()
    {
        // Sets the kind and then runs the shared setup.
        iszombie = true;
        new_character_line();
    }

    private void new_human_line()
    {
        // Same as new_zombie_line, but for a human.
        iszombie = false;
        new_character_line();
    }

    private void new_character_line()
    {
        // Spawn boxes appear for tapping, and marker colliders go off until clean_temp.
        spawn_container.gameObject.SetActive(true);
        Deactivate_collider_boxplayers();
        status = type_status.nuevozombie;
        mypanelinfo.update_instructions(status, iszombie);

        // counter + 1 is not yet in uniqueIDs, so save_character_line takes the append branch.
        // counter itself only moves on save.
        uniqueID_selected = counter + 1;
        creating_new_zombie_state = true;

        // New lists replace the previous ones, so points from an earlier path cannot carry over.
        points_selected = new List<int>();
        box_points_selected = new List<GameObject>();

        //Borrar anterior si lo hay
        if (lineRendererSelected != null)
        {
            // Any earlier unsaved line is destroyed before a new one is cloned.
            Destroy(lineRendererSelected.gameObject);
        }
        lineRendererSelected = null;

        //Crear nuevo
        GameObject go = Instantiate(lineRendererTemplate.gameObject) as GameObject;
        go.transform.parent = lineRenderer_container;
        // The new line belongs to the edit state until save_character_line moves it into
        // lineRenderersFinal.
        lineRendererSelected = go.GetComponent<LineRenderer>();

        check_ui_character();
    }

    /// <summary>
    /// Commits the path being edited. If the ID already exists, its slot is overwritten. Otherwise
    /// new entries are appended to every parallel list.
    /// </summary>
    private void save_character_line()
    {

        creating_new_zombie_state = false;

        status = type_status.guardando_zombie;
        // The info panel reads the new guardando_zombie state.
        mypanelinfo.update_instructions(status, iszombie);

        activate_bnt_savemission();

        if (uniqueIDs.Contains(uniqueID_selected))
        {
            //Aqui remplazar un zombie existente
            Debug.Log("reemplaza zombie existente");
            // Every list is overwritten at this index, so the slot and its ID keep their
            // positions.
            int replaceID = uniqueIDs.IndexOf(uniqueID_selected);
            //Ubicaciones

            initialpositionsID[replaceID] = points_selected[0];
            // Mapping from tapped points to fields: the first is the start, the last is the
            // objective, and the ones between fill intermedio 1–3 in order. Example: with 5
            // points, 1, 2 and 3 are intermediates and 4 is the objective. With 2 points, both
            // intermediates are 0.
            if (points_selected.Count > 2)
            {
                // Example: points [4, 7, 9] give intermedio 1 = 7 and objective 9, and leave 2 and
                // 3 at 0.
                intermedio_points_1[replaceID] = points_selected[1];
            }
            else
            {
                intermedio_points_1[replaceID] = 0;
            }
            if (points_selected.Count > 3)
            {
                intermedio_points_2[replaceID] = points_selected[2];
            }
            else
            {
                intermedio_points_2[replaceID] = 0;
            }

            if (points_selected.Count > 4)
            {
                intermedio_points_3[replaceID] = points_selected[3];
            }
            else
            {
                intermedio_points_3[replaceID] = 0;
            }

            if (points_selected.Count > 1)
            {
                objetiveposition[replaceID] = points_selected[points_selected.Count - 1];
            }
            else
            {
                objetiveposition[replaceID] = 0; ;
            }

            // The slot takes ownership of the edited line and character. The selected refs are
            // nulled so clean_temp does not destroy them.
            lineRenderersFinal[replaceID] = lineRendererSelected.gameObject;
            lineRendererSelected = null;
            //Tipo
            typehuman_final[replaceID] = type_body_selected;
            body_final[replaceID] = id_body_selected;
            isobjetive_final[replaceID] = is_objetive_selected;
            initial_rotation_final[replaceID] = initial_rotation_selected;
            character_saved[replaceID] = zombie_character_selected;
            zombie_character_selected = null;

            initial_speed_final[replaceID] = initial_speed_selected;
            initial_starttowalk_final[replaceID] = initial_starttowalk_selected;
            initial_waittime1_final[replaceID] = initial_waittime1_selected;
            initial_waittime2_final[replaceID] = initial_waittime2_selected;
            initial_waittime3_final[replaceID] = initial_waittime3_selected;
            timetoup_final[replaceID] = timetoup_selected;
            // A moved start point carries the marker with it, placed 1 above the box. New markers
            // are placed 0.5 above.
            initialboxspawn[replaceID].transform.position = box_points_selected[0].transform.position + new Vector3(0, 1, 0);

            //refresh ui list
            update_list_ui_character();
            // When editing a zombie, iszombie is still true here, so the objective resets to the
            // full zombie count.
            update_zombies_objetive_and_humans(iszombie);
            ui_character_parameters.SetActive(false);
            clean_temp();

        }
        else
        {
            // The ID is added before counter is incremented, so counter ends equal to the new ID.
            uniqueIDs.Add(uniqueID_selected);
            counter++;
            if (points_selected.Count > 0)
            {
                initialpositionsID.Add(points_selected[0]);
                if (points_selected.Count > 1)
                {

                    // With two or more points the last one is the objective. A single-point
                    // character has objective 0.
                    objetiveposition.Add(points_selected[points_selected.Count - 1]);
                }
                else
                {
                    objetiveposition.Add(0);
                }
                if (points_selected.Count > 2)
                {
                    intermedio_points_1.Add(points_selected[1]);
                }
                else
                {
                    intermedio_points_1.Add(0);
                }
                if (points_selected.Count > 3)
                {
                    intermedio_points_2.Add(points_selected[2]);
                }
                else
                {
                    intermedio_points_2.Add(0);
                }
                if (points_selected.Count > 4)
                {
                    intermedio_points_3.Add(points_selected[3]);
                }
                else
                {
                    intermedio_points_3.Add(0);
                }
                // The edited line moves into the saved list and is recoloured. The ref is nulled
                // so clean_temp does not destroy it.
                lineRenderersFinal.Add(lineRendererSelected.gameObject);
                lineRendererSelected.renderer.material.color = (iszombie == false) ? BoxColorHuman : BoxColorZombie;
                Color oldcolor = lineRendererSelected.renderer.material.color;
                lineRendererSelected.renderer.material.SetColor("_RenderBehindColor", new Color(oldcolor.r, oldcolor.g, oldcolor.b, alphacolor));
                lineRendererSelected = null;

                //Crear boxplayer
                GameObject sub_boxspawn_character = Instantiate(boxspawn_character, box_points_selected[0].transform.position + new Vector3(0, 0.5f, 0), Quaternion.identity) as GameObject;
                sub_boxspawn_character.renderer.material.color = (iszombie == false) ? BoxColorHuman : BoxColorZombie;
                Color oldcouloru = sub_boxspawn_character.renderer.material.color;
                sub_boxspawn_character.renderer.material.SetColor("_RenderBehindColor", new Color(oldcouloru.r, oldcouloru.g, oldcouloru.b, alphacolor));
                sub_boxspawn_character.SetActive(true);
                sub_boxspawn_character.transform.parent = box_initials_spawn_container;
                tk2dTextMesh sub_boxspawn_character_idlist = sub_boxspawn_character.GetComponentInChildren<tk2dTextMesh>();
                sub_boxspawn_character_idlist.text = uniqueID_selected + string.Empty;
                sub_boxspawn_character_idlist.Commit();
                sub_boxspawn_character_idlist.color = (iszombie == false) ? BoxColorHuman : BoxColorZombie;
                initialboxspawn.Add(sub_boxspawn_character);

                //Stats storer
                typehuman_final.Add(type_body_selected);
                // Body, objective flag, rotation and model are stored at the same new index as the
                // path.
                body_final.Add(id_body_selected);
                isobjetive_final.Add(is_objetive_selected);
                initial_rotation_final.Add(initial_rotation_selected);
                character_saved.Add(zombie_character_selected);
                zombie_character_selected = null;

                // A moving character saved with no speed or start delay gets 0.5 and 0.1 as
                // minimal defaults.
                if (points_selected.Count > 1)
                {
                    // Example: a moving zombie saved with speed 0 is stored with 0.5.
                    if (initial_speed_selected == 0)
                    {
                        initial_speed_selected = 0.5f;
                    }
                }
                initial_speed_final.Add(initial_speed_selected);

                if (points_selected.Count > 1)
                {
                    if (initial_starttowalk_selected == 0)
                    {
                        initial_starttowalk_selected = 0.1f;
                    }
                }
                initial_starttowalk_final.Add(initial_starttowalk_selected);
                initial_waittime1_final.Add(initial_waittime1_selected);
                initial_waittime2_final.Add(initial_waittime2_selected);
                initial_waittime3_final.Add(initial_waittime3_selected);

                // Body types 3 and 4 need a rise time; 0.1 is the fallback when none was set.
                if (type_body_selected == 3 || type_body_selected == 4)
                {
                    if (timetoup_selected == 0)
                    {
                        timetoup_selected = 0.1f;
                    }
                }
                timetoup_final.Add(timetoup_selected);


                //Crear pre-list
                GameObject go_b = Instantiate(ui_character_created_template) as GameObject;
                // The new row is placed after the existing ones and shows the new ID.
                EditorCharacter script_go_b = go_b.GetComponent<EditorCharacter>();
                // idfromlist is the slot index here. In open_mission it is the counter, which
                // starts at 1.
                script_go_b.idfromlist = initialpositionsID.Count - 1;
                script_go_b.iszombie = iszombie;
                script_go_b.uniqueID = uniqueID_selected;
                script_go_b.update_text();
                go_b.transform.parent = ui_character_created_container;
                ui_characters_created.Add(go_b);

                //Refresh zombies list parameters
                update_list_ui_character();

                update_zombies_objetive_and_humans(iszombie);
                ui_character_parameters.SetActive(false);
                //Reactivar boton
                if (uniqueIDs.Count > 1)
                {
                    // The save-mission object is only shown again once there are at least two
                    // characters.
                    ui_btn_savemission.SetActive(true);
                }

                clean_temp();
            }

        }





    }

    /// <summary>
    /// Recounts zombies and humans. newzombie resets the objective to all zombies. Otherwise the
    /// objective is kept within 1..total zombies; it becomes 0 only when there are none.
    /// humans_permitted is raised to at least 1 and then capped at the human count, so with no
    /// humans it ends at 0.
    /// </summary>
    private void update_zombies_objetive_and_humans(bool newzombie)
    {


        // Both totals are rebuilt from typehuman_final, so the counts stay correct after deletes
        // and type changes.
        total_zombies = 0;
        total_humans = 0;
        for (int i = 0; i < typehuman_final.Count; i++)
        {
            if (typehuman_final[i] == 0)
            {
                total_humans++;
            }
            else
            {
                total_zombies++;
            }
        }
        if (newzombie)
        {
            // Example: with 3 zombies, saving a zombie sets the objective to 3 even if it was 1.
            zombies_objetive = total_zombies;
        }
        if (zombies_objetive > total_zombies)
        {
            zombies_objetive = total_zombies;
        }
        if (zombies_objetive <= 0)
        {
            zombies_objetive = total_zombies;
        }

        // Example: 2 humans and 5 permitted gives 2; 2 humans and 0 permitted gives 1.
        if (total_humans > 0 && humans_permitted == 0)
        {
            humans_permitted = 1;
        }
        if (humans_permitted < 1)
        {
            humans_permitted = 1;
        }
        humans_permitted = Mathf.Min(total_humans, humans_permitted);
        update_ui_player_parameters();
    }

    /// <summary>
    /// Drops the in-progress edit: destroys the unsaved preview and line, and restores spawn box
    /// colours. Callers that keep these objects must null the refs first.
    /// </summary>
    private void clean_temp()
    {
        // Hides the spawn boxes and re-enables marker colliders, ending the edit mode on the map.
        spawn_container.gameObject.SetActive(false);
        activate_collider_boxplayers();
        if (zombie_character_selected != null)
        {
            Destroy(zombie_character_selected);
        }

        if (lineRendererSelected != null)
        {
            Destroy(lineRendererSelected.gameObject);
        }
        // Every box on the edited path goes back to white with the translucent render-behind
        // colour.
        if (box_points_selected.Count > 0)
        {
            foreach (GameObject tempobj in box_points_selected)
            {
                tempobj.renderer.material.color = BoxColorDefault;
                tempobj.renderer.material.SetColor("_RenderBehindColor", new Color(BoxColorDefault.r, BoxColorDefault.g, BoxColorDefault.b, alphacolor));
            }
        }



        // The lists are cleared in place, so anything holding them sees the empty lists.
        points_selected.Clear();
        box_points_selected.Clear();

        //Estado del Zombie seleccionado
        type_body_selected = 0;
        id_body_selected = 0;
        is_objetive_selected = 0;
        // iszombie goes back to false, so a later update_zombies_objetive_and_humans(iszombie)
        // does not reset the objective.
        iszombie = false;
        // The selected values go back to their start values: rotation 180, all timing 0.
        initial_rotation_selected = 180; ;
        lineRendererSelected = null;
        zombie_character_selected = null;

        initial_speed_selected = 0;
        initial_starttowalk_selected = 0;
        initial_waittime1_selected = 0;
        initial_waittime2_selected = 0;
        initial_waittime3_selected = 0;
        timetoup_selected = 0;

        hide_ui_character_parameters();
        // Hides the parameter panel, shows the list and player panels, and parks the preview
        // camera.
        disable_cam_character();

        // Tap handling goes back to selecting saved characters on layer 17.
        creating_new_zombie_state = false;

    }

    private void update_list_ui_character()
    {
		// Shows the list container and lays out every row from the top.
		ui_middleleft_menu_container.gameObject.SetActive(true);
        for (int i = 0; i < ui_characters_created.Count; i++)
        {

            // Rows are 10 units apart; the scroll length adds 2% per row as margin.
            ui_characters_created[i].transform.localPosition = new Vector3(0, -10 * i, 0);
            ui_characters_created[i].SetActive(true);
        }
        // Example: 3 rows sit at 0, -10 and -20, and the content length is 30.6.
        ui_contentzombies_scrollArea.ContentLength = ui_characters_created.Count * 10 * 1.02f;

        ui_character_created_template.SetActive(false);
    }

    /// <summary>
    /// "Z" unlocks all special bodies. Otherwise each group of four unlocks by the saved day value:
    /// 2 unlocks the first, 3 the first two, 4 the first three, 99 all four. Other values unlock
    /// none of the group.
    /// </summary>
    private void check_zombies_blocked()
    {
        // The PlayerPrefs key editorplus defaults to "A". Only "Z" takes the unlock-all branch.
        string isEditorPlus = PlayerPrefs.GetString("editorplus", "A");
        if (isEditorPlus == "Z")
        {
            superzombies_permitted = new List<int>() { 21, 25, 22, 24, 26, 29, 28, 30, 23, 32, 33, 36, 35, 31, 37, 38, 27, 34 };
            return;
        }
        else
        {
            int[] day1 = { 21, 25, 22, 24 };
            int[] day2 = { 26, 29, 28, 30 };
            int[] day3 = { 23, 32, 33, 36 };
            int[] day4 = { 35, 31, 37, 38 };
            // The fifth group only has two distinct bodies, so its later slots repeat 34. Contains
            // checks are unaffected by the repeats.
            int[] day5 = { 27, 34, 34, 34 };

            superzombies_permitted = new List<int>();

            for (int a = 1; a < 6; a++)
            {
                // Each group reads its own saved value, defaulting to 0, which unlocks nothing.
                // Example: group 2 with value 3 permits 26 and 29.
                int lastdayunblocked = SaveLoadData.loadInt("last_zombie_day_unblocked_" + a, 0);
                int[] day_check = new int[4];
                switch (a)
                {
                    case 1: day_check = day1; break;
                    case 2: day_check = day2; break;
                    case 3: day_check = day3; break;
                    case 4: day_check = day4; break;
                    case 5: day_check = day5; break;
                }

                switch (lastdayunblocked)
                {
                    case 2: superzombies_permitted.Add(day_check[0]); break;
                    case 3: superzombies_permitted.Add(day_check[0]);
                        superzombies_permitted.Add(day_check[1]);
                        break;
                    case 4: 
                        superzombies_permitted.Add(day_check[0]);
                        superzombies_permitted.Add(day_check[1]);
                        superzombies_permitted.Add(day_check[2]);
                        break;

                    case 99: superzombies_permitted.Add(day_check[0]);
                        superzombies_permitted.Add(day_check[1]);
                        superzombies_permitted.Add(day_check[2]);
                        superzombies_permitted.Add(day_check[3]);
                        break;

                }
            }
        }
        // The second log lists the permitted bodies separated by " // ".
        Debug.Log("superzombies permitted:" + superzombies_permitted);
        string cadenatemp=string.Empty;
        foreach (int cadtemp in superzombies_permitted)
        {
            cadenatemp += cadtemp + " // ";
        }
        Debug.Log("superzombies permitted:" + cadenatemp);

    }

    /// <summary>
    /// Bodies below 21 are always allowed. Special bodies can only be saved when they are on the
    /// permitted list; otherwise the save button is dimmed and made untappable.
    /// </summary>
    private void check_if_zombie_blocked()
    {
        bool go_zombie = false;
        // Ordinary bodies are always allowed, including 0 before any body is chosen.
        if (id_body_selected < 21)
        {
            go_zombie = true;
        }
        else
        {
            // With an empty permitted list every special body is locked.
            if (superzombies_permitted.Count > 0)
            {
                if (superzombies_permitted.Contains(id_body_selected))
                {
                    go_zombie = true;
                }
            }
        }
        if (go_zombie)
        {
            ui_candado_superzombie.SetActive(false);
            // The orange colour is kept in both states and only the alpha changes, 255 or 60.
            btn_savezombie.color = (Color)new Color32(238,101,0,255);
            btn_savezombie.gameObject.collider.enabled = true;
        }
        else
        {
            ui_candado_superzombie.SetActive(true);
            btn_savezombie.color = (Color)new Color32(238, 101, 0, 60);
            btn_savezombie.gameObject.collider.enabled = false;
        }
    }

    /// <summary>
    /// Cycles bodies forward. Humans loop 2..8. Zombies go 2..8, then 21..ultimo_id_superzombie,
    /// then back to 2.
    /// </summary>
    private void change_body_up()
    {
        // Example: a zombie at 8 moves to 21 and a human at 8 wraps to 2. A body at the last
        // special ID goes back to 2.
        if (id_body_selected < 8)
        {
            id_body_selected++;
        }
        else if (id_body_selected == 8)
        {
            if (iszombie)
            {
                id_body_selected = 21;
            }
            else
            {
                id_body_selected = 2;
            }
        }
        else if (id_body_selected > 20 && id_body_selected < DeadHunter.ultimo_id_superzombie)
        {
            id_body_selected++;
        }
        else if (id_body_selected >= DeadHunter.ultimo_id_superzombie)
        {
            id_body_selected = 2;
        }
        // The lock check runs before the preview is rebuilt, so the save button matches the new
        // body.
        check_if_zombie_blocked();
        create_zombie_character();
    }

    private void change_body_down()
    {
        // Mirrors change_body_up: ordinary bodies step down to 2, then zombies wrap to
        // DeadHunter.ultimo_id_superzombie and humans to 8; special bodies step down to 21, then
        // go to 8.
        if (id_body_selected > 2 && id_body_selected < 20)
        {
            id_body_selected--;
        }
        else if (id_body_selected == 2)
        {
            if (iszombie)
            {
                id_body_selected = DeadHunter.ultimo_id_superzombie;
            }
            else
            {
				id_body_selected = 8;
			}
        }
        else if (id_body_selected > 21 && id_body_selected <= DeadHunter.ultimo_id_superzombie)
        {
            id_body_selected--;
        }
        else if (id_body_selected == 21)
        {
            id_body_selected = 8;
        }
        check_if_zombie_blocked();
        create_zombie_character();
    }

    private void change_rotation_up()
    {

        // Steps by 45°, wrapping 315 + 45 to 0.
        initial_rotation_selected += 45;
        if (initial_rotation_selected >= 360)
        {
            initial_rotation_selected = 0;
        }

        // The preview model turns at once. The stored value is applied on save.
        zombie_character_selected.transform.eulerAngles = new Vector3(0, initial_rotation_selected, 0);
        check_ui_character();
    }

    private void change_rotation_down()
    {

        // Steps back by 45°.
        initial_rotation_selected -= 45;
        // Counting down wraps at the bottom, so 45 - 45 shows as 360, not 0.
        if (initial_rotation_selected <= 0)
        {
            initial_rotation_selected = 360;
        }

        // Same update as change_rotation_up, with the decreased angle.
        zombie_character_selected.transform.eulerAngles = new Vector3(0, initial_rotation_selected, 0);
        check_ui_character();
    }

    private void delete_zombie_character_selected()
    {
        if (zombie_character_selected != null)
        {

            // Only the preview model is destroyed; the points and line are left to the caller.
            Destroy(zombie_character_selected);
        }
        disable_cam_character();
    }

    private void new_zombie_character_selected()
    {
        // Humans get type 0 and zombies start at type 2.
        type_body_selected = (iszombie == false) ? 0 : 2;
        // int Random.Range excludes the upper bound, so this picks 2..8.
        id_body_selected = Random.Range(2, 9);
        // Delayed, presumably so the preview is built after this tap's other handlers run.
        Invoke("create_zombie_character", 0.1f);
    }

    private void change_zombie_status_up()
    {
        // Zombie types cycle 1→2→3→4→1. A human at 0 steps to 1.
        if (type_body_selected < 4)
        {
            type_body_selected++;
        }
        else
        {
            type_body_selected = 1;
        }
        create_zombie_character();
    }

    private void change_zombie_status_down()
    {
        // Cycles downward, 4→3→2→1→4. From 0 it goes to 4.
        if (type_body_selected > 1)
        {
            type_body_selected--;
        }
        else
        {
            type_body_selected = 4;
        }
        create_zombie_character();
    }

    private void disable_cam_character()
    {
        // Parking the character camera far away hides the preview without disabling the camera.
        CamCharacter.transform.position = new Vector3(1000, 1000, 1000);
    }

    private void check_ui_character()
    {
        // The zombie-type row only shows when editing a zombie.
        if (iszombie == false)
        {
            ui_character_zombiestatus.SetActive(false);
        }
        else
        {
            ui_character_zombiestatus.SetActive(true);
        }
        Debug.Log("puntos count:" + points_selected.Count);
        
        // The visible wait fields follow the point count. Two points show the first wait, three
        // show two waits, four or five show all three.
        switch (points_selected.Count)
        {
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
                // At exactly two points a zero speed becomes 0.5 before the 0.1 floor below
                // applies.
                if (initial_speed_selected == 0)
                {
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
            case 5:
                ui_character_initialwaittime.SetActive(true);
                ui_character_initialspeed.SetActive(true);
                ui_character_waittime1.SetActive(true);
                ui_character_waittime2.SetActive(true);
                ui_character_waittime3.SetActive(true);
                break;
        }

        if (zombie_character_selected != null)
        {
            // Places the preview camera 6 up and 5 back from the model, in world space.
            CamCharacter.transform.position = zombie_character_selected.transform.position + new Vector3(0, 6, -5);
            CamCharacter.enabled = true;
        }
        else
        {
            disable_cam_character();
        }

        // Types 3 and 4 show the rise-time row with a default of 3 s. Any other type hides it and
        // clears the value.
        if (type_body_selected == 3 || type_body_selected == 4)
        {
            ui_character_starttoup.SetActive(true);
            if (timetoup_selected == 0)
            {
                timetoup_selected = 3;
            }
        }
        else
        {
            ui_character_starttoup.SetActive(false);
            timetoup_selected = 0;
        }

        // Moving paths keep speed and start delay at 0.1 or more; a single-point character stands
        // still, so both are zeroed.
        if (points_selected.Count > 1)
        {
            initial_speed_selected = Mathf.Max(0.1f, initial_speed_selected);
            initial_starttowalk_selected = Mathf.Max(0.1f, initial_starttowalk_selected);
        }
        else
        {
            initial_speed_selected = 0;
            initial_starttowalk_selected = 0;
        }

        //Correccion decimales
        initial_speed_selected = 0.1f * Mathf.RoundToInt(initial_speed_selected * 10);
        // Example: a speed of 0.34 becomes RoundToInt(3.4) = 3, so 0.3 is shown and later saved.
        initialspeed_text.text = string.Empty + initial_speed_selected;
        initialspeed_text.Commit();
        string temptext = string.Empty + initial_starttowalk_selected;
        // The 0.1 floor from above is shown as "0".
        if (initial_starttowalk_selected <= 0.1f)
        {
            temptext = "0";
        }
        initialstarttowalk_text.text = temptext;
        initialstarttowalk_text.Commit();

        waittime1_text.text = string.Empty + initial_waittime1_selected;
        waittime1_text.Commit();
        waittime2_text.text = string.Empty + initial_waittime2_selected;
        waittime2_text.Commit();
        waittime3_text.text = string.Empty + initial_waittime3_selected;
        waittime3_text.Commit();
        timetoup_text.text = string.Empty + timetoup_selected;
        timetoup_text.Commit();


    }

    private void create_zombie_character()
    {
        // No preview exists until a start point is chosen, since the model is placed on the first
        // box.
        if (box_points_selected.Count == 0)
        {
            return;
        }
        if (zombie_character_selected != null)
        {
            // The old preview model is destroyed so that only one exists at a time.
            Destroy(zombie_character_selected);
        }
        // The model is built at the first box, facing the current initial_rotation_selected.
        Quaternion tempcharacter_rotation = Quaternion.Euler(new Vector3(0, initial_rotation_selected, 0));
        Debug.Log("creat_charcter_body:" + id_body_selected);
        switch (id_body_selected)
        {
            case 7:
            case 8:
            case 9:
                zombie_character_selected = Instantiate(Resources.Load("Prefabs/character07"), box_points_selected[0].transform.position, tempcharacter_rotation) as GameObject;
                break;
            case 0:
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
                zombie_character_selected = Instantiate(Resources.Load("Prefabs/character01v2"), box_points_selected[0].transform.position, tempcharacter_rotation) as GameObject;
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
			
                string character_object = "Prefabs/characterSp" + id_body_selected;
                zombie_character_selected = Instantiate(Resources.Load(character_object), box_points_selected[0].transform.position, tempcharacter_rotation) as GameObject;
                break;
        }


        zombie_character_selected.SetActive(true);
        PersonControl2 script_zombie_character = zombie_character_selected.GetComponent<PersonControl2>();
        script_zombie_character.person_actual_type = type_body_selected;
        // Also copies the objective flag into is_objetive_selected, so saving stores what the
        // preview shows.
        if (type_body_selected != 0)
        {
            script_zombie_character.isobjetive = 1;
            is_objetive_selected = 1;
        }
        else
        {
            script_zombie_character.isobjetive = 0;
            is_objetive_selected = 0;
        }

        // Ordinary bodies 2..8 map to cuerpo_id 0..6. Special bodies use cuerpo_id 0.
        if (id_body_selected < 20)
        {
            // Example: body 5 gives cuerpo_id 3.
            script_zombie_character.cuerpo_id = id_body_selected - 2;
        }
        else
        {
            script_zombie_character.cuerpo_id = 0;
        }

        check_ui_character(); //ya actualiza position de camara
    }



    private void change_initial_speed_up()
    {
        // Raises the speed by 0.1, capped at 3.
        initial_speed_selected += 0.1f;
        if (initial_speed_selected > 3)
        {
            initial_speed_selected = 3;
        }
        check_ui_character();
        // The info panel switches to the changespeed instructions after a speed increase.
        status = type_status.changespeed;
        mypanelinfo.update_instructions(status, false);
    }

    private void change_initial_speed_down()
    {
        // The speed cannot go below 0. check_ui_character then raises it to 0.1 on a moving path.
        initial_speed_selected -= 0.1f;
        if (initial_speed_selected < 0)
        {
            initial_speed_selected = 0;
        }
        check_ui_character();
    }

    private void change_initial_waittime_up()
    {
        // The start delay grows by 0.5 with no upper limit.
        initial_starttowalk_selected += 0.5f;
        check_ui_character();
    }

    private void change_initial_waittime_down()
    {

        // The start delay cannot go below 0. On a moving path check_ui_character raises it to 0.1,
        // which is shown as "0".
        initial_starttowalk_selected -= 0.5f;
        if (initial_starttowalk_selected < 0)
        {
            initial_starttowalk_selected = 0;
        }
        check_ui_character();
    }

    private void change_waittime1_up()
    {
        // The first wait grows by 0.5 s with no upper limit.
        initial_waittime1_selected += 0.5f;
        check_ui_character();
    }

    private void change_waittime1_down()
    {
        initial_waittime1_selected -= 0.5f;
        // Decreases are clamped at 0.
        initial_waittime1_selected = Mathf.Max(0, initial_waittime1_selected);
        check_ui_character();
    }

    private void change_waittime2_up()
    {
        // The second wait grows by 0.5 s with no upper limit.
        initial_waittime2_selected += 0.5f;
        check_ui_character();
    }

    private void change_waittime2_down()
    {
        initial_waittime2_selected -= 0.5f;
        // Decreases are clamped at 0.
        initial_waittime2_selected = Mathf.Max(0, initial_waittime2_selected);
        check_ui_character();
    }

    private void change_waittime3_up()
    {
        // The third wait grows by 0.5 s with no upper limit.
        initial_waittime3_selected += 0.5f;
        check_ui_character();
    }

    private void change_waittime3_down()
    {
        initial_waittime3_selected -= 0.5f;
        // Decreases are clamped at 0.
        initial_waittime3_selected = Mathf.Max(0, initial_waittime3_selected);
        check_ui_character();
    }

    private void change_timeup_up()
    {
        // The rise time grows by 0.5 s. check_ui_character zeroes it again unless the type is 3 or
        // 4.
        timetoup_selected += 0.5f;
        check_ui_character();
    }

    private void change_timeup_down()
    {
        timetoup_selected -= 0.5f;
        // Decreases are clamped at 0.
        timetoup_selected = Mathf.Max(0, timetoup_selected);
        check_ui_character();
    }

    /// <summary>
    /// Loads a saved character into the edit state. The path is rebuilt in stored order and reuses
    /// the saved line and character objects. Saving afterwards overwrites the same slot.
    /// </summary>
    public void select_character(int unique_idlist, bool iszombielist)
    {
        // clean_temp must run first so a previous unsaved edit is discarded before the refs are
        // replaced.
        clean_temp();
        // The save-mission button stays disabled while a character is being edited.
        deactivate_bnt_savemission();
        spawn_container.gameObject.SetActive(true);
        Deactivate_collider_boxplayers();
        Debug.Log("select character:" + unique_idlist);
        // The ID must be in uniqueIDs; otherwise IndexOf returns -1 and the list reads fail.
        int idfromlocalist = uniqueIDs.IndexOf(unique_idlist);

        uniqueID_selected = unique_idlist;
        // Rebuilds the path in stored order: start, non-zero waypoints, then objective, with one
        // box per point.
        points_selected.Add(initialpositionsID[idfromlocalist]);
        box_points_selected.Add(spawns[points_selected[0]].gameObject);
        if (intermedio_points_1[idfromlocalist] != 0)
        {
            points_selected.Add(intermedio_points_1[idfromlocalist]);
            box_points_selected.Add(spawns[points_selected[1]].gameObject);
        }
        if (intermedio_points_2[idfromlocalist] != 0)
        {
            points_selected.Add(intermedio_points_2[idfromlocalist]);
            box_points_selected.Add(spawns[points_selected[2]].gameObject);
        }
        if (intermedio_points_3[idfromlocalist] != 0)
        {
            points_selected.Add(intermedio_points_3[idfromlocalist]);
            box_points_selected.Add(spawns[points_selected[3]].gameObject);
        }
        if (objetiveposition[idfromlocalist] != 0)
        {
            points_selected.Add(objetiveposition[idfromlocalist]);
            box_points_selected.Add(spawns[points_selected[points_selected.Count - 1]].gameObject);
        }
        // The saved line becomes the edited line, so edits redraw it in place.
        lineRendererSelected = lineRenderersFinal[idfromlocalist].GetComponent<LineRenderer>();

        type_body_selected = typehuman_final[idfromlocalist];
        id_body_selected = body_final[idfromlocalist];
        is_objetive_selected = isobjetive_final[idfromlocalist];
        initial_rotation_selected = initial_rotation_final[idfromlocalist];
        // The saved model becomes the preview, so body and type changes destroy and replace it,
        // and save stores the new one back.
        zombie_character_selected = character_saved[idfromlocalist];
        initial_speed_selected = initial_speed_final[idfromlocalist];
        initial_starttowalk_selected = initial_starttowalk_final[idfromlocalist];
        initial_waittime1_selected = initial_waittime1_final[idfromlocalist];
        initial_waittime2_selected = initial_waittime2_final[idfromlocalist];
        initial_waittime3_selected = initial_waittime3_final[idfromlocalist];
        timetoup_selected = timetoup_final[idfromlocalist];
        iszombie = iszombielist;

        foreach (GameObject obj in box_points_selected)
        {
            obj.renderer.material.color = (iszombie == false) ? BoxColorHumanSelected : BoxColorZombieSelected;
            Color oldcolor = obj.renderer.material.color;
            obj.renderer.material.SetColor("_RenderBehindColor", new Color(oldcolor.r, oldcolor.g, oldcolor.b, alphacolor));
        }
        // Moves the camera to the character being edited.
        CamEditorTBPan.FlyTo(zombie_character_selected.transform.position);
        // From here taps on spawn boxes edit this path.
        creating_new_zombie_state = true;
        show_ui_character_parameters();
        check_ui_character();
        status = type_status.zombie_seleccionado;
        mypanelinfo.update_instructions(status, iszombie);

        //Esconder menu
        ui_menu_character_replegado = true;
        show_hide_characters_list();
    }

    private void cancelar_change_character_line()
    {

        creating_new_zombie_state = false;
        activate_bnt_savemission();
        // Cancelling while editing a saved character removes that character entirely. For an
        // unsaved one, only its labels and temp objects are cleared.
        if (uniqueIDs.Contains(uniqueID_selected))
        {
            // Removes the character and its labels from every list, then runs clean_temp.
            delete_character(uniqueID_selected);

        }
        else
        {
            foreach (int p_temp in points_selected)
            {
                // Tries label positions 0 through 5 for every point, since the exact position of
                // each label is not tracked.
                for (int u = 0; u < 6; u++)
                {
                    update_intermedio_punto(p_temp, uniqueID_selected, u, false, iszombie);
                }
            }

            clean_temp();
        }
        // The info panel shows the waiting-for-new-character instructions.
        status = type_status.esperandonuevozombie;
        mypanelinfo.update_instructions(status, false);
        ui_character_parameters.SetActive(false);
        update_list_ui_character();
        update_zombies_objetive_and_humans(iszombie);

    }

    public void delete_character(int unique_idlist)
    {
        status = type_status.zombie_eliminado;
        // The ID must exist, since every list below is indexed with its slot.
        int deleteID = uniqueIDs.IndexOf(unique_idlist);

        bool zombie_or_human = (typehuman_final[deleteID] != 0) ? true : false;

        //Limpiar cada punto intermedio de este zombie
        for (int u = 0; u < 6; u++)
        {
            // Removes every label position 0..5 at each of the five points. Zero waypoints target
            // spawn 0, where no label of this path exists.
            update_intermedio_punto(initialpositionsID[deleteID], unique_idlist, u, false, zombie_or_human);
            update_intermedio_punto(intermedio_points_1[deleteID], unique_idlist, u, false, zombie_or_human);
            update_intermedio_punto(intermedio_points_2[deleteID], unique_idlist, u, false, zombie_or_human);
            update_intermedio_punto(intermedio_points_3[deleteID], unique_idlist, u, false, zombie_or_human);
            update_intermedio_punto(objetiveposition[deleteID], unique_idlist, u, false, zombie_or_human);
        }

        // The same index is removed from every parallel list, so the remaining slots stay aligned.
        uniqueIDs.RemoveAt(deleteID);

        initialpositionsID.RemoveAt(deleteID);
        intermedio_points_1.RemoveAt(deleteID);
        intermedio_points_2.RemoveAt(deleteID);
        intermedio_points_3.RemoveAt(deleteID);
        objetiveposition.RemoveAt(deleteID);

        // The line object is destroyed before its list entry is removed.
        Destroy(lineRenderersFinal[deleteID]);
        lineRenderersFinal.RemoveAt(deleteID);

        typehuman_final.RemoveAt(deleteID);
        body_final.RemoveAt(deleteID);
        isobjetive_final.RemoveAt(deleteID);
        initial_rotation_final.RemoveAt(deleteID);
        // The character model is destroyed before its list entry is removed.
        Destroy(character_saved[deleteID]);
        character_saved.RemoveAt(deleteID);


        initial_speed_final.RemoveAt(deleteID);
        initial_starttowalk_final.RemoveAt(deleteID);
        initial_waittime1_final.RemoveAt(deleteID);
        initial_waittime2_final.RemoveAt(deleteID);
        initial_waittime3_final.RemoveAt(deleteID);
        timetoup_final.RemoveAt(deleteID);

        // Resets all spawn boxes, because the deleted path's boxes are not tracked separately.
        foreach (Transform spbox in spawns)
        {
            spbox.renderer.material.color = BoxColorDefault;
            spbox.renderer.material.SetColor("_RenderBehindColor", new Color(BoxColorDefault.r, BoxColorDefault.g, BoxColorDefault.b, alphacolor));
        }

        // The marker box and list row are removed last, keeping the index-based mapping between
        // markers and rows in OnFingerUp intact.
        Destroy(initialboxspawn[deleteID]);
        initialboxspawn.RemoveAt(deleteID);

        Destroy(ui_characters_created[deleteID]);
        ui_characters_created.RemoveAt(deleteID);

        // Ends any edit and lays the remaining rows out again without gaps.
        clean_temp();
        update_list_ui_character();
    }

    private void show_hide_characters_list()
    {
        // Toggles between the collapsed and expanded positions and flips the flag. The setup code
        // sets it true before calling, which ends expanded.
        if (!ui_menu_character_replegado)
        {
            // The container is placed 86 units above the anchor when collapsed and 1 unit below it
            // when expanded.
            ui_middleleft_menu_container.transform.position = ui_downright_ref.position + new Vector3(-147, 86, 0);
            ui_menu_character_replegado = true;
        }
        else
        {
            ui_middleleft_menu_container.transform.position = ui_downright_ref.position + new Vector3(-147, -1, 0);
            ui_menu_character_replegado = false;
        }
    }

    private void show_hide_ui_character_parameters()
    {
        // Toggles the character parameter panel using the stored visibility flag.
        if (ui_character_parameters_visible)
        {
            hide_ui_character_parameters();
        }
        else
        {
            show_ui_character_parameters();
        }
    }

    private void show_ui_character_parameters()
    {
        // Showing character parameters hides the character list and the player panel.
        ui_character_parameters_visible = true;
        ui_character_parameters.SetActive(true);
        ui_zombielist_parameters.SetActive(false);
        ui_player_parameters.SetActive(false);
    }

    private void hide_ui_character_parameters()
    {
        // Hiding character parameters brings the list and player panel back.
        ui_character_parameters_visible = false;
        ui_character_parameters.SetActive(false);
        ui_zombielist_parameters.SetActive(true);
        ui_player_parameters.SetActive(true);
    }

    //PLAYER PARAMETERS//
    private void show_hide_ui_player_parameters()
    {
        // Any toggle of the player panel enables the save-mission button.
        activate_bnt_savemission();
        if (ui_player_parameters_visible)
        {
            hide_ui_player_parameters();
        }
        else
        {
            show_ui_player_parameters();
        }
    }

    private void show_ui_player_parameters()
    {
        ui_player_parameters_visible = true;
        // Visible and hidden are two positions of the same active panel: 1.3 above the anchor when
        // shown, 123 below when hidden.
        ui_player_parameters.transform.position = ui_downright_ref.position + new Vector3(-78, 1.3f, 0);
        ui_character_parameters.SetActive(false);
        ui_player_parameters.SetActive(true);
        // Flies the camera to the player box and refreshes the labels.
        moveCamToPlayer();
        update_ui_player_parameters();
    }

    private void hide_ui_player_parameters()
    {
        ui_player_parameters_visible = false;
        ui_player_parameters.transform.position = ui_downright_ref.position + new Vector3(-78, -123, 0);
        // The panel stays active and is only moved out of view.
        ui_player_parameters.SetActive(true);
    }

    private void update_ui_player_parameters()
    {
        // The humans-permitted and weather labels are refreshed from the current fields.
        humans_permitted_text.text = humans_permitted + string.Empty;
        humans_permitted_text.Commit();
        weather_text.text = LoadLanguage.gettext(weather);
        weather_text.Commit();
        // Rounds the offset up to hundredths for display and saving.
        posOffset = 0.01f * Mathf.CeilToInt(posOffset * 100);

        // A helicopter mission shows the helicopter subpanel instead of the player one.
        if (helicopter > 0)
        {
            ui_player_player_subpanel.SetActive(false);
            ui_player_helicopter_subpanel.SetActive(true);

        }
        else
        {
            ui_player_player_subpanel.SetActive(true);
            ui_player_helicopter_subpanel.SetActive(false);
        }
        // The helicopter time is shown with an "s" suffix.
        helicopterTime_text.text = helicopterTime + "s";
        helicopterTime_text.Commit();
    }

    private void change_posID_up()
    {
        // Wraps to the first spawn after the last.
        PlayerPosId++;
        if (PlayerPosId >= spawnplayervalues.Length)
        {
            PlayerPosId = 0;
        }
        // The offset belongs to the previous spawn's axis and limits, so it is cleared. The yaw is
        // then re-centred for the new spawn.
        posOffset = 0;
        update_posPlayer();
        moveCamToPlayer();
        ResetRotation();
        update_ui_player_parameters();
    }

    private void change_posID_down()
    {
        // Wraps to the last spawn before the first.
        PlayerPosId--;
        if (PlayerPosId < 0)
        {
            PlayerPosId = spawnplayervalues.Length - 1;
        }
        // The offset is cleared and the yaw re-centred, as in change_posID_up.
        posOffset = 0;
        update_posPlayer();
        moveCamToPlayer();
        ResetRotation();
        update_ui_player_parameters();
    }

    private void change_Offset_up()
    {
        // Steps the offset by 1. update_posPlayer then clamps it and recomputes it from the box
        // position.
        posOffset += 1;
        update_posPlayer();
        update_ui_player_parameters();
    }

    private void change_Offset_down()
    {
        // Steps the offset down by 1. update_posPlayer clamps it at the spawn's minimum.
        posOffset -= 1;
        update_posPlayer();
        update_ui_player_parameters();
    }

    private void change_rotation_x_up()
    {
        // Pitch steps by 5°. updateRotationPlayer wraps and limits it.
        PlayerRotation += new Vector3(5, 0, 0);
        updateRotationPlayer();
    }

    private void change_rotation_x_down()
    {
        // Pitch steps down by 5°.
        PlayerRotation -= new Vector3(5, 0, 0);
        updateRotationPlayer();
    }

    private void change_rotation_y_up()
    {
        // Yaw steps by 5°.
        PlayerRotation += new Vector3(0, 5, 0);
        updateRotationPlayer();
    }

    private void change_rotation_y_down()
    {
        // Yaw steps down by 5°.
        PlayerRotation -= new Vector3(0, 5, 0);
        updateRotationPlayer();
    }

    /// <summary>
    /// Yaw and pitch are rounded up to 0.1° and wrapped into 0..360. Without ladooPuesto, angles
    /// below 180 are held at or under the min and the rest at or over the max. Example: min 60, max
    /// 300 turns 90 into 60 and 200 into 300. With ladooPuesto, yaw is a plain clamp to min..max.
    /// </summary>
    private void updateRotationPlayer()
    {
        //Yaw en Y
        float roundRY = 0.1f * Mathf.CeilToInt(PlayerRotation.y * 10);
        // The yaw limits come from the current spawn's SpawnPlayerValues.
        if (spawnplayervalues[PlayerPosId].ladooPuesto == false)
        {
            if (roundRY > 360)
            {
                roundRY -= 360;
            }
            if (roundRY < 0)
            {
                roundRY = 360 + roundRY;
            }
            if (roundRY >= 0 && roundRY < 180)
            {
                roundRY = Mathf.Min(roundRY, spawnplayervalues[PlayerPosId].yaw_min);
            }
            else
            {
                roundRY = Mathf.Max(roundRY, spawnplayervalues[PlayerPosId].yaw_max);
            }
        }
        else
        {
            roundRY = Mathf.Clamp(roundRY, spawnplayervalues[PlayerPosId].yaw_min, spawnplayervalues[PlayerPosId].yaw_max);
        }

        //Pitch en X
        float roundRX = 0.1f * Mathf.CeilToInt(PlayerRotation.x * 10);

        // Pitch always uses the split min and max rule and has no ladooPuesto branch.
        if (roundRX > 360)
        {
            roundRX -= 360;
        }
        if (roundRX < 0)
        {
            roundRX = 360 + roundRX;
        }
        if (roundRX >= 0 && roundRX < 180)
        {
            roundRX = Mathf.Min(roundRX, spawnplayervalues[PlayerPosId].pitch_min);
        }
        else
        {
            roundRX = Mathf.Max(roundRX, spawnplayervalues[PlayerPosId].pitch_max);
        }




        // Roll is always 0. The result is applied to the box and shown again.
        PlayerRotation = new Vector3(roundRX, roundRY, 0);
        boxPlayerEditor.eulerAngles = PlayerRotation;
        update_ui_player_parameters();
    }

    /// <summary>
    /// Aims the player at the middle of the gap that wraps through 0°. Example: yaw_min 30 and
    /// yaw_max 270 give gap 30 + 90 = 120 and centre 30 - 60 = -30, stored as 330.
    /// </summary>
    private void ResetRotation()
    {
        float difangleRotation = spawnplayervalues[PlayerPosId].yaw_min + (360 - spawnplayervalues[PlayerPosId].yaw_max);
        float average = spawnplayervalues[PlayerPosId].yaw_min - difangleRotation * 0.5f;
        if (average < 0)
        {
            average = 360 + average;
        }
        average = 0.1f * Mathf.CeilToInt(average * 10);
        boxPlayerEditor.eulerAngles = new Vector3(0, average, 0);
        // The angles are read back from the transform, so PlayerRotation holds the values Unity
        // stores.
        PlayerRotation = boxPlayerEditor.eulerAngles;
    }

    private void moveCamToPlayer()
    {
        // For spawn 0 the camera flies to a point 40 units behind the box on Z rather than the box
        // itself.
        if (PlayerPosId == 0)
        {
            CamEditorTBPan.FlyTo(boxPlayerEditor.position + new Vector3(0, 0, -40));
        }
        else
        {
            CamEditorTBPan.FlyTo(boxPlayerEditor.position);
        }
    }

    /// <summary>
    /// The offset runs along X when the spawn has an X max, otherwise along Z. posOffset is
    /// rederived after clamping, so the saved value matches where the box sits.
    /// </summary>
    private void update_posPlayer()
    {
        // Starts from the spawn each time, so the offset is applied once rather than piled up.
        boxPlayerEditor.position = spawnplayervalues[PlayerPosId].transform.position;
        // Rounds the offset up to tenths, e.g. 2.31 becomes 2.4.
        posOffset = 0.1f * Mathf.CeilToInt(posOffset * 10);
        //Offset X
        float newp = 0;
        // A zero X maximum means the spawn moves along Z.
        if (spawnplayervalues[PlayerPosId].offsetX_max != 0)
        {
            //AddX
            float newfincalpos = boxPlayerEditor.position.x + posOffset;
            // Example: spawn x 10, offset 7 and X max 15 clamp to 15, so posOffset becomes 5.
            newp = Mathf.Max(spawnplayervalues[PlayerPosId].offsetX_min, newfincalpos);
            newp = Mathf.Min(spawnplayervalues[PlayerPosId].offsetX_max, newp);
            posOffset = newp - boxPlayerEditor.position.x;
            boxPlayerEditor.position = boxPlayerEditor.position + new Vector3(posOffset, 0, 0);
        }
        else
        {
            //AddZ
            float newfincalpos = boxPlayerEditor.position.z + posOffset;
            // Same clamp on Z using offsetZ_min and offsetZ_max.
            newp = Mathf.Max(spawnplayervalues[PlayerPosId].offsetZ_min, newfincalpos);
            newp = Mathf.Min(spawnplayervalues[PlayerPosId].offsetZ_max, newp);
            posOffset = newp - boxPlayerEditor.position.z;
            boxPlayerEditor.position = boxPlayerEditor.position + new Vector3(0, 0, posOffset);
        }
    }

    private void change_helicopter_plus()
    {
        // draw_helicopter_line clamps the route number into range and redraws the route.
        helicopter++;
        draw_helicopter_line();
    }

    private void change_helicopter_minus()
    {
        // draw_helicopter_line keeps the route at 1 or more.
        helicopter--;
        draw_helicopter_line();
    }

    private void change_helicopter_time_add()
    {
        // Steps by 10 s below 40, then by 5 s, capped at 140 s.
        if (helicopterTime < 40)
        {
            // Example: 30 goes to 40, then 40 goes to 45.
            helicopterTime += 10;
        }
        else
        {
            helicopterTime += 5;
        }
        helicopterTime = Mathf.Min(helicopterTime, 140);
        update_ui_player_parameters();
    }

    private void change_helicopter_time_no()
    {
        // Each decrease takes 5 s off.
        helicopterTime -= 5;
        // The helicopter time never goes below 10 s.
        if (helicopterTime < 10)
        {
            helicopterTime = 10;
        }
        update_ui_player_parameters();
    }

    private void change_weather()
    {
        // Cycles sunny → night → rain → sunny; any other value, such as "default", goes to sunny.
        if (weather == "sunny")
        {
            // sunny changes to night.
            weather = "night";
        }
        else if (weather == "night")
        {
            weather = "rain";
        }
        else if (weather == "rain")
        {
            weather = "sunny";
        }
        else
        {
            weather = "sunny";
        }
        // Written back to LoadMission so change_lightmap sees the new weather.
        LoadMission.weather = weather;
        // Reapplies the scene lighting for the new weather.
        mycreatemutantes.change_lightmap();
        update_ui_player_parameters();
    }

    private void change_zombiesobjetive_up()
    {
        // Clamped by update_zombies_objetive_and_humans. Example: 3 zombies with objective 3 stays
        // at 3.
        zombies_objetive++;
        update_zombies_objetive_and_humans(false);
    }

    private void change_zombiesobjetive_down()
    {
        // Dropping to 0 makes update_zombies_objetive_and_humans reset it to the full zombie
        // count, so going below 1 jumps to the maximum.
        zombies_objetive--;
        update_zombies_objetive_and_humans(false);
    }

    private void change_human_permitted_up()
    {
        // Capped at the number of humans.
        humans_permitted++;
        update_zombies_objetive_and_humans(false);
    }

    private void change_human_permitted_down()
    {
        // Going below 1 is raised back to 1 when any humans exist.
        humans_permitted--;
        update_zombies_objetive_and_humans(false);
    }

}
