/*
 * Runs a weapon-upgrade screen for two equipped weapons. Start loads the weapon data, spawns a
 * menu model for the primary and the secondary weapon at their hide positions, and slides the
 * selected one to the centre with iTween; swipes, or calls to show_firstweapon and
 * show_secondweapon, swap them and refresh the screen. updateWeaponTexts fills labels and bars
 * from the static WeaponsManager state for WeaponsManager.id_arma_selected.
 * update_show_hide_buttons reads the pending-upgrade lists of CheckUpgradeWeapons to show waiting
 * panels. Money upgrades save a timestamp and a target level for later completion; gold upgrades
 * finish the pending one at once, priced by time left.
 */
using System;
using UnityEngine;

/// <summary>
/// Holds no weapon state of its own besides the two spawned models; selection and stats live in
/// static WeaponsManager and DeadHunter fields, so changing them here affects other screens too.
/// </summary>
public class MejoraArmaMenuControl : MonoBehaviour {
	// references to stuff
	public const float ANIM_TIME_SECONDS = 0.5f;
	/// <summary>
	/// Parking spots for the two models; only their x coordinate is animated when switching, so y
	/// and z stay at the spawn positions.
	/// </summary>
	public Transform PrimaryWeaponHidePos;
	public Transform SecondWeaponHidePos;
	/// <summary>
	/// Toggled by update_show_hide_buttons: both hidden with no secondary weapon, otherwise only
	/// the arrow toward the other weapon is shown.
	/// </summary>
	public GameObject LeftArrow;
	public GameObject RightArrow;


	// Reference to the weapons
	public GameObject arma_selected;
	/// <summary>
	/// Its x position is where the selected model slides to.
	/// </summary>
	public Transform arma_pos_ref;
	public Transform arma_pos_ref_canon;
	public Transform arma_pos_ref_mira;
	
	/// <summary>
	/// Easing used by every MoveTo on this screen.
	/// </summary>
	public iTween.EaseType default_ease;

	/// <summary>
	/// Current-value labels, rewritten by updateWeaponTexts from the WeaponsManager selected_*
	/// values.
	/// </summary>
	public tk2dTextMesh ui_weapon_name;
	public tk2dTextMesh ui_power_value;
	public tk2dTextMesh ui_maxzoom_value;
	public tk2dTextMesh ui_stability_value;
	public tk2dTextMesh ui_capacity_value;
	public tk2dTextMesh ui_infrared_value;


	/// <summary>
	/// Maximum-value labels, read from per-weapon WeaponsManager tables indexed by
	/// id_arma_selected.
	/// </summary>
	public tk2dTextMesh ui_max_power_value;
	public tk2dTextMesh ui_max_capacity_value;
	public tk2dTextMesh ui_max_stability_value;
	public tk2dTextMesh ui_max_zoom_value;

	public tk2dTextMesh ui_upgrade_power_text;
	public tk2dTextMesh ui_upgrade_capacity_text;
	public tk2dTextMesh ui_upgrade_stability_text;
	public tk2dTextMesh ui_upgrade_zoom_text;
	
	
	/// <summary>
	/// updateBar takes the current upgrade level; updateBarYellow takes the level the mission asks
	/// for, or 0.
	/// </summary>
	public ProgressBar ui_bar_power;
	public ProgressBar ui_bar_capacity;
	public ProgressBar ui_bar_stability;
	public ProgressBar ui_bar_zoom;

	/// <summary>
	/// Each shows the money cost of the next level; its parent object is hidden once that stat
	/// reaches DeadHunter.num_max_status.
	/// </summary>
	public tk2dTextMesh bt_upgrade_power;
	public tk2dTextMesh bt_upgrade_stability;
	public tk2dTextMesh bt_upgrade_zoom;
	public tk2dTextMesh bt_upgrade_capacity;


	/// <summary>
	/// Normal upgrade panels; update_show_hide_buttons swaps each for its ui_wait_* counterpart
	/// while an upgrade of that stat is pending.
	/// </summary>
	public GameObject ui_power;
	public GameObject ui_capacity;
	public GameObject ui_stability;
	public GameObject ui_zoom;


	/// <summary>
	/// Panels shown while an upgrade is pending, each with a gold counter for finishing it at once.
	/// </summary>
	public GameObject ui_wait_power;
	public GameObject ui_wait_capacity;
	public GameObject ui_wait_stability;
	public GameObject ui_wait_zoom;

	int status_upgrade_power;
	int status_upgrade_stability;
	int status_upgrade_zoom;
	int status_upgrade_capacity;

	/// <summary>
	/// Found in Start when not set in the inspector; money upgrades charge through its restacoins.
	/// </summary>
	public moneycontrol moneycontroller;
	/// <summary>
	/// Spawned in Start only when no object named "UIUpperMenu" exists.
	/// </summary>
	public GameObject uiuppermenu_prefab;

	/// <summary>
	/// Located in Start; its parallel lists weapon_id, weapon_mejora and weapon_future_status
	/// describe every pending upgrade, and update_show_hide_buttons walks them, so it must be set
	/// before that method runs.
	/// </summary>
	private CheckUpgradeWeapons checkupgradeweapons;
	
	// ui_wait shows when upgrade is not completed
	public GameObject ui_wait;
	public tk2dTextMesh waittimetext;
	public tk2dTextMesh upgradegoldnowtext;
	public tk2dTextMesh txttime_power;
	public tk2dTextMesh txttime_capacity;
	public tk2dTextMesh txttime_stability;
	public tk2dTextMesh txttime_zoom;

	/// <summary>
	/// Gold needed to finish each pending upgrade now, written from golds_now in
	/// update_show_hide_buttons.
	/// </summary>
	public tk2dTextMesh txtcountergold_power;
	public tk2dTextMesh txtcountergold_capacity;
	public tk2dTextMesh txtcountergold_stability;
	public tk2dTextMesh txtcountergold_zoom;


	/// <summary>
	/// Its UpdateText is called on every refresh in updateWeaponTexts.
	/// </summary>
	public changeTextconditional texto_change;

	/// <summary>
	/// Store window prefab spawned by open_IAP when money or gold is short.
	/// </summary>
	public GameObject ui_iap_prefab;
	private float xDeg;
    private float yDeg;

    // Store the weapons
	private GameObject primaryWeapon;
	/// <summary>
	/// Both models are created once in Start and kept; arma_selected points to whichever one sits
	/// at the centre.
	/// </summary>
	private GameObject secondaryWeapon;

    /// <summary>
    /// The metrics file is loaded at most once per session thanks to the static loaded flag;
    /// clearing is_ui_window_opened lets OnSwipe accept gestures from the start.
    /// </summary>
    void Awake() {
	if(!Metricas.estadisticas_fileloaded)
	{
		Metricas.estadisticas_load_from_file(); // loading metricas file
	}
	LoadLanguage.check_language();

	DeadHunter.is_ui_window_opened = false;
    }	
	// Use this for initialization
	void Start () {

		// Must be found before update_show_hide_buttons runs further down, since that method
		// indexes its lists.
		checkupgradeweapons = FindObjectOfType<CheckUpgradeWeapons>();

DeadHunter.ultima_pantalla_visitada="ImproveWeapon Screen";
DeadHunter.hasupdateeweapon=true;

		// Looked up by exact name, so the upper menu is spawned only when no object with that name
		// is in the scene.
		GameObject uiupper = GameObject.Find("UIUpperMenu");
        if(!uiupper)
        {
        	GameObject.Instantiate(uiuppermenu_prefab);
        }
        // Locate money controller
		if(!moneycontroller)
		{
			moneycontroller = FindObjectOfType<moneycontrol>(); 
		}

		// See if any weapon is loaded
		if(WeaponsManager.weapons_loaded==false || WeaponsManager.id_arma_selected == -1)
		{
			// Runs when the weapon tables are not loaded yet or nothing is selected (-1); the
			// saved selection defaults to 1 when no key is stored.
			WeaponsManager.Load_armas();
			WeaponsManager.id_arma_selected = SaveLoadData.loadInt("id_arma_selected", 1);
		}

		// Check if the weapon selected is unlocked
		int todoweapon = SaveLoadData.loadInt("weapon_"+WeaponsManager.id_arma_selected+"_unlocked",0); 
		// A missing unlock key reads as 0, so for example a saved id 5 with no "weapon_5_unlocked"
		// key falls back to the primary weapon.
		if(todoweapon == 0)
		{
			WeaponsManager.id_arma_selected = WeaponsManager.id_arma_primaria;
		}

		Debug.Log("arma cargada:"+WeaponsManager.id_arma_selected+"  -  "+WeaponsManager.arma_name[WeaponsManager.id_arma_selected]);
		
		// Configure the weapon
		string temp_path = "Prefabs/" + WeaponsManager.arma_prefab_name[WeaponsManager.id_arma_primaria]+"_menu";
		// Each model prefab is loaded from Resources at "Prefabs/<prefab name>_menu"; both are
		// spawned whatever the selection, each at its own hide position.
		primaryWeapon = Instantiate(Resources.Load(temp_path), PrimaryWeaponHidePos.position, Quaternion.Euler(9,223,16)) as GameObject;

		temp_path = "Prefabs/" + WeaponsManager.arma_prefab_name[WeaponsManager.id_arma_secundaria]+"_menu";
		secondaryWeapon = Instantiate(Resources.Load(temp_path), SecondWeaponHidePos.position, Quaternion.Euler(9,223,16)) as GameObject;				

		// Guardar referencias a las armas
		if(WeaponsManager.id_arma_selected == WeaponsManager.id_arma_primaria)
		{
			arma_selected = primaryWeapon;
		} else {
			arma_selected = secondaryWeapon;
		}

		// Any selection other than the primary id picks the secondary model; only the model chosen
		// here slides in, the other stays parked.
		iTween.MoveTo(arma_selected, iTween.Hash("x", arma_pos_ref.position.x, "time", ANIM_TIME_SECONDS,
			"delay", 0.1f, "easetype", default_ease));     

		// Waiting panels are set up before the texts; both read id_arma_selected, which is settled
		// by now.
		update_show_hide_buttons();      		

		// Actualizar los datos de texto
		updateWeaponTexts();

check_tutorial();


		if(DeadHunter.ALLOW_LOGGER)
		{
			ScreenCapture.logger_add_line("MENU MEJORAR ARMA");
		}

	}

	// Handle swipe event
	private void OnSwipe(SwipeGesture gesture)
	{
        // Gestures are ignored while a UI window is open.
        if(DeadHunter.is_ui_window_opened)
        {
            return;
        }

        // Right swipe acts only while the secondary is shown and left only while the primary is,
        // so repeating a swipe in the same direction does nothing.
        if(gesture.Direction==FingerGestures.SwipeDirection.Right)
        {
            if(WeaponsManager.id_arma_selected==WeaponsManager.id_arma_secundaria)
            {
                show_firstweapon();
            }            

        } else if(gesture.Direction==FingerGestures.SwipeDirection.Left)
        {
            if(WeaponsManager.id_arma_selected==WeaponsManager.id_arma_primaria)
            {
                show_secondweapon();
            }       
        }
	}


	// Check tutorial improve
	void check_tutorial()
	{
		// The tutorial runs only while the "show_improve_tutorial" key exists.
		if(!SaveLoadData.exist("show_improve_tutorial"))
		{
			return; // already shown
		}

		GameObject td_prefab = Instantiate(Resources.Load("Prefabs/MODE_TUTORIAL")) as GameObject;
		// Replaces the "(Clone)" suffix Unity adds, so the object carries the plain name.
		td_prefab.name = "MODE_TUTORIAL";

		// The key is deleted only when the prefab has a ModeTutorial component; without one the
		// key stays and the tutorial object is spawned again on the next visit.
		ModeTutorial mt = td_prefab.GetComponent<ModeTutorial>();
		if(mt)
		{		
			SaveLoadData.deleteKey("show_improve_tutorial",false);
			mt.ActivarTutorialImprove();
		}		

	}

	// Update is called once per frame
	void Update () {
    }

	/// <summary>
	/// Sets the selection first because updateWeaponTexts and update_show_hide_buttons read it; the
	/// outgoing model goes to SecondWeaponHidePos x while the primary slides to centre, both tweens
	/// starting together. OnSwipe calls it only while the secondary is shown.
	/// </summary>
	public void show_firstweapon()
	{
		WeaponsManager.id_arma_selected = WeaponsManager.id_arma_primaria;
		iTween.MoveTo(arma_selected, iTween.Hash("x", SecondWeaponHidePos.position.x, "time", ANIM_TIME_SECONDS,
			"delay", 0.1f, "easetype", default_ease));     
		arma_selected = primaryWeapon;
		iTween.MoveTo(arma_selected, iTween.Hash("x", arma_pos_ref.position.x, "time", ANIM_TIME_SECONDS,
			"delay", 0.1f, "easetype", default_ease));     

		updateWeaponTexts();
		update_show_hide_buttons();

	}

	/// <summary>
	/// Mirror of show_firstweapon: the outgoing model goes to PrimaryWeaponHidePos x and the
	/// secondary slides to centre.
	/// </summary>
	public void show_secondweapon()
	{
		WeaponsManager.id_arma_selected = WeaponsManager.id_arma_secundaria;
		iTween.MoveTo(arma_selected, iTween.Hash("x", PrimaryWeaponHidePos.position.x, "time", ANIM_TIME_SECONDS,
			"delay", 0.1f, "easetype", default_ease));     
		arma_selected = secondaryWeapon;
		iTween.MoveTo(arma_selected, iTween.Hash("x", arma_pos_ref.position.x, "time", ANIM_TIME_SECONDS,
			"delay", 0.1f, "easetype", default_ease));  

		updateWeaponTexts();
		update_show_hide_buttons();

	}

	/// <summary>
	/// Rebuilds every stat label, cost button and bar for the selected weapon; it is called after
	/// any change of selection or upgrade level.
	/// </summary>
	public void updateWeaponTexts()
	{
		ui_weapon_name.text = WeaponsManager.arma_name[WeaponsManager.id_arma_selected]+string.Empty;
		ui_weapon_name.Commit();

		// Must run before the selected_* values below are read, since they are refreshed from the
		// current id_arma_selected.
		WeaponsManager.update_parameters_selected();

		texto_change.UpdateText();

		// Cost shown is for the level after the current one, taken from the current status.
		bt_upgrade_power.text = WeaponsManager.mejora_power_selected(WeaponsManager.selected_status_upgrade_power)+string.Empty;
		bt_upgrade_power.Commit();

		bt_upgrade_stability.text = WeaponsManager.mejora_stability_selected(WeaponsManager.selected_status_upgrade_stability)+string.Empty;
		bt_upgrade_stability.Commit();

		bt_upgrade_zoom.text = WeaponsManager.mejora_zoom_selected(WeaponsManager.selected_status_upgrade_zoom)+string.Empty;
		bt_upgrade_zoom.Commit();

		bt_upgrade_capacity.text = WeaponsManager.mejora_capacity_selected(WeaponsManager.selected_status_upgrade_capacity)+string.Empty;
		bt_upgrade_capacity.Commit();

		// At or above num_max_status the button's parent is hidden, so no further money upgrade
		// can be started for that stat.
		if(WeaponsManager.selected_status_upgrade_power>=DeadHunter.num_max_status)
		{
			bt_upgrade_power.transform.parent.gameObject.SetActive(false);
		} else {
			bt_upgrade_power.transform.parent.gameObject.SetActive(true);
		}
		if(WeaponsManager.selected_status_upgrade_stability>=DeadHunter.num_max_status)
		{
			bt_upgrade_stability.transform.parent.gameObject.SetActive(false);
		} else {
			bt_upgrade_stability.transform.parent.gameObject.SetActive(true);
		}
		if(WeaponsManager.selected_status_upgrade_zoom>=DeadHunter.num_max_status)
		{
			bt_upgrade_zoom.transform.parent.gameObject.SetActive(false);
		} else {
			bt_upgrade_zoom.transform.parent.gameObject.SetActive(true);
		}
		if(WeaponsManager.selected_status_upgrade_capacity>=DeadHunter.num_max_status)
		{
			bt_upgrade_capacity.transform.parent.gameObject.SetActive(false);
		} else {
			bt_upgrade_capacity.transform.parent.gameObject.SetActive(true);
		}
	

		// Models
		ui_power_value.text = WeaponsManager.selected_actual_power+string.Empty;
		ui_power_value.Commit();
		
		// The current level fills the bar; the yellow mark set next shows the level wanted.
		ui_bar_power.updateBar(WeaponsManager.selected_status_upgrade_power);

		
		// The yellow mark is 0 for the secondary weapon unless LoadMission.mission_type is 3;
		// otherwise it is the level from status_power_needed. Stability and capacity use the same
		// rule.
		if(WeaponsManager.id_arma_selected == WeaponsManager.id_arma_secundaria && LoadMission.mission_type!=3)
		{
			ui_bar_power.updateBarYellow(0);
		} else {
			ui_bar_power.updateBarYellow(WeaponsManager.status_power_needed());
		}

		ui_max_power_value.text = string.Empty + WeaponsManager.damageShoot_max[WeaponsManager.id_arma_selected]+string.Empty;
		ui_max_power_value.Commit();

		// Zoom is shown as half the gap to DeadHunter.zoom_max_value, formatted with one decimal:
		// with zoom_max_value 60 and an actual zoom of 40, (60-40)*0.5 gives "10.0x". A lower zoom
		// value therefore shows as a larger magnification.
		float diffzoom = (DeadHunter.zoom_max_value - WeaponsManager.selected_actual_zoom)*0.5f;

		ui_maxzoom_value.text = diffzoom.ToString("n1")+"x";
		ui_maxzoom_value.Commit();

		ui_bar_zoom.updateBar(WeaponsManager.selected_status_upgrade_zoom);

		
		// When the mission's recommended zoom is 0 the yellow zoom mark is not touched and keeps
		// whatever it last showed.
		if(LoadMission.mission_recomended_zoom!=0f)
		{
			if(WeaponsManager.id_arma_selected == WeaponsManager.id_arma_secundaria && LoadMission.mission_type!=3)
			{
				ui_bar_zoom.updateBarYellow(0);
			} else {
				ui_bar_zoom.updateBarYellow(WeaponsManager.status_zoom_needed());
			}
		}

		// Same half-gap formula as above, applied to the weapon's maximum zoom.
		float diffzoommax = (DeadHunter.zoom_max_value-WeaponsManager.zoom_max[WeaponsManager.id_arma_selected])*0.5f;

		ui_max_zoom_value.text = string.Empty + diffzoommax.ToString("n1")+"x";
		ui_max_zoom_value.Commit();

		// Asignar valores
		ui_stability_value.text = (100-Mathf.CeilToInt(100*(WeaponsManager.selected_actual_stability / DeadHunter.stability_max_value)))+"%";
		ui_stability_value.Commit();

		ui_bar_stability.updateBar(WeaponsManager.selected_status_upgrade_stability);

		if(WeaponsManager.id_arma_selected == WeaponsManager.id_arma_secundaria && LoadMission.mission_type!=3)
		{
			ui_bar_stability.updateBarYellow(0);
		} else {

			ui_bar_stability.updateBarYellow(WeaponsManager.status_stability_needed());
		}

		// Stability is shown as 100 minus the amplitude's share of stability_max_value, rounded
		// up: an amplitude x of 0.3 against a max of 1.2 gives 25, so "75%". A smaller amplitude
		// shows a higher percentage; the current-value label above uses the same formula.
		ui_max_stability_value.text = string.Empty + (100-Mathf.CeilToInt(100*(WeaponsManager.stability_amplitude_max[WeaponsManager.id_arma_selected].x / DeadHunter.stability_max_value)))+"%";
		ui_max_stability_value.Commit();


		// Current magazine capacity; its bar and yellow mark follow the same rule as power.
		ui_capacity_value.text = WeaponsManager.selected_actual_capacity+string.Empty;
		ui_capacity_value.Commit();

		// barras capacidad
		ui_bar_capacity.updateBar(WeaponsManager.selected_status_upgrade_capacity);

		if(WeaponsManager.id_arma_selected == WeaponsManager.id_arma_secundaria && LoadMission.mission_type!=3)
		{
			ui_bar_capacity.updateBarYellow(0);
		} else {
			ui_bar_capacity.updateBarYellow(WeaponsManager.status_capacidad_needed());
		}

		ui_max_capacity_value.text = string.Empty + WeaponsManager.bullets_max_max[WeaponsManager.id_arma_selected]+string.Empty;
		ui_max_capacity_value.Commit();
	}
	
    /// <summary>
    /// Resets all four stats to their normal panels, then re-enables a waiting panel for each
    /// pending entry that belongs to the selected weapon. Entries for other weapons are skipped,
    /// and a mejora string other than the four handled cases changes nothing.
    /// </summary>
    public void update_show_hide_buttons() {
    	// Hide waiting status
		ui_wait_power.SetActive(false);
		ui_wait_capacity.SetActive(false);
		ui_wait_stability.SetActive(false);
		ui_wait_zoom.SetActive(false);

		ui_power.SetActive(true);
		ui_stability.SetActive(true);
		ui_zoom.SetActive(true);
		ui_capacity.SetActive(true);

		// The lists are indexed in parallel, so entry i of weapon_id, weapon_mejora and
		// weapon_future_status describe the same pending upgrade.
		for (int i = 0; i < checkupgradeweapons.weapon_id.Count; i++) {

			if(checkupgradeweapons.weapon_id[i] == WeaponsManager.id_arma_selected)
			{
				// da igual el nudmero de la mejora, en esta weapon esta en proceso
				switch(checkupgradeweapons.weapon_mejora[i])
				{
					// The gold counter is priced for the pending target level, so it shrinks as
					// time passes each time this method runs.
					case "power":
						ui_wait_power.SetActive(true);
						ui_power.SetActive(false);	
						// Update gold now
						txtcountergold_power.text = golds_now(checkupgradeweapons.weapon_future_status[i],"power")+string.Empty;
						txtcountergold_power.Commit();							
						break;
					case "stability":
						ui_wait_stability.SetActive(true);
						ui_stability.SetActive(false);								
						// Update gold now
						txtcountergold_stability.text = golds_now(checkupgradeweapons.weapon_future_status[i],"stability")+string.Empty;
						txtcountergold_stability.Commit();							
						break;
					case "zoom":
						ui_wait_zoom.SetActive(true);
						ui_zoom.SetActive(false);		

						// Update gold now
						txtcountergold_zoom.text = golds_now(checkupgradeweapons.weapon_future_status[i],"zoom")+string.Empty;
						txtcountergold_zoom.Commit();							
						break;
					case "capacity":
						ui_wait_capacity.SetActive(true);
						ui_capacity.SetActive(false);	

						// Update gold now
						txtcountergold_capacity.text = golds_now(checkupgradeweapons.weapon_future_status[i],"capacity")+string.Empty;
						txtcountergold_capacity.Commit();							
						break;							
				}
			}
		}

		// An id_arma_secundaria of 0 counts as having no second weapon, so both arrows are hidden;
		// otherwise the primary shows only the right arrow and the secondary only the left.
		if(WeaponsManager.id_arma_secundaria!=0)
		{
		if(WeaponsManager.id_arma_selected == WeaponsManager.id_arma_primaria)
		{
			LeftArrow.SetActive(false);
			RightArrow.SetActive(true);
		} else {
			LeftArrow.SetActive(true);
			RightArrow.SetActive(false);
		}
	} else {
		LeftArrow.SetActive(false);
		RightArrow.SetActive(false);
	}
    }

    // ADD UPDATE
    private void add_future_update(int futurestatus,string mejora) {
    // The completion time is the current time in seconds plus the level's upgrade time: with now
    // at 1000 and upgrade_times_3 of 600 for the weapon, level 3 completes at 1600.
    int timestamp = (int)ConvertTime.convert_seconds(DateTime.Now) + upgrade_time(futurestatus);
    Debug.Log("future_weapon_"+WeaponsManager.id_arma_selected+"_"+mejora+"_timestamp"+timestamp);	    
       	// Keys are "future_weapon_<id>_<stat>_timestamp" and "_futurestatus", so each weapon and
       	// stat holds one pending upgrade; a new one overwrites the keys.
       	SaveLoadData.saveInt("future_weapon_"+WeaponsManager.id_arma_selected+"_"+mejora+"_timestamp",timestamp,false);	        			
       	SaveLoadData.saveInt("future_weapon_"+WeaponsManager.id_arma_selected+"_"+mejora+"_futurestatus",futurestatus,false);	        			

        // Update checkings
        checkupgradeweapons.updateCheckings();                         
        // updateCheckings runs first so the CheckUpgradeWeapons lists already hold the new entry
        // when the waiting panels are rebuilt here.
        update_show_hide_buttons();      
        updateWeaponTexts();


        // add notif only if is not already added
        int tiemporestante = upgrade_time(futurestatus);

        // The notification key is the weapon name joined directly to the stat name, so one entry
        // per weapon and stat.
        string weaponname = WeaponsManager.arma_name[WeaponsManager.id_arma_selected];
        string nombrenotif = weaponname+string.Empty+mejora;

        // A key already listed adds nothing, so later upgrades of the same stat keep the first
        // notification entry.
        if(!DeadHunter.notif_id.Contains(nombrenotif))
        {
        	// Time is measured on realtimeSinceStartup, the app's session clock, not the
        	// wall-clock timestamp saved above.
        	int tiempototal = tiemporestante + (int)UnityEngine.Time.realtimeSinceStartup;

       		// The four notification lists are appended together so their indexes stay aligned.
       		DeadHunter.notif_upgrade_weapon.Add(tiempototal);
       		DeadHunter.notif_upgrade_mejoraname.Add(LoadLanguage.gettext(mejora));
       		DeadHunter.notif_upgrade_mejoraarmaname.Add(weaponname);
       		DeadHunter.notif_id.Add(nombrenotif);
       	}	

        Metricas.flurry_logMejoraArma(WeaponsManager.arma_name[WeaponsManager.id_arma_selected],mejora,futurestatus.ToString());            

        if(DeadHunter.sendGA)
        {
            string temp_weaponstat = WeaponsManager.arma_name[WeaponsManager.id_arma_selected]+"_"+mejora;
            GameAnalyticsSDK.GA_Design.NewEvent("MejoraArma:"+temp_weaponstat);   
        }
    }    

    // UPGRADE POWER
	private void upgrade_power() {
		// moneda actual
		string weaponstat = "status_weapon_"+WeaponsManager.id_arma_selected+"_power";
		// Cost and eligibility come from the current level; the new level is current plus one,
		// capped at num_max_status.
		int costemejora = WeaponsManager.mejora_power_selected(WeaponsManager.selected_status_upgrade_power);
		int mymoney = SaveLoadData.loadInt("money",0);
		int miestado = WeaponsManager.selected_status_upgrade_power;
		// mira si tenemos dinero
		Debug.Log("actual_status:"+miestado);

		// The else branch runs both when money is short and when the stat is already at
		// num_max_status.
		if(mymoney>=costemejora && miestado<DeadHunter.num_max_status)
		{
			mymoney -= costemejora;
			miestado = Mathf.Min(DeadHunter.num_max_status,miestado+1);

			// Schedules the timed upgrade before the charge, and add_future_update also refreshes
			// the texts and panels.
			add_future_update(miestado,"power");

			// Actualizar informacion de money al cliente			
			moneycontroller.restacoins(costemejora);

			if(DeadHunter.REGISTRY_METRICAS_LOCALLY)
			{
				Metricas.add_mejora_to_file(WeaponsManager.arma_name[WeaponsManager.id_arma_selected],"power",miestado,costemejora);	
			}				
			if(DeadHunter.ALLOW_LOGGER)
			{
				ScreenCapture.logger_add_line("MEJORAS POTENCIA DEL ARMA "+WeaponsManager.arma_name[WeaponsManager.id_arma_selected]+" A NIVEL "+miestado);
			}			

		} else {
			// mira cantidad de dinero
            open_IAP(1);
			// open_IAP(1) opens the store for money; the gold paths pass 2.
			Debug.Log("no tienes dinero para comprar este articulo");
		}
	}	


    // UPGRADE POWER NOW !!!
	private void upgrade_power_now() {
		// Finishes the pending power upgrade at once for gold; the price is computed for current
		// level plus one, the level the pending upgrade is taken to target.
		int mygold = SaveLoadData.loadInt("gold",0);

		// Increment status
		int newfuturestatus= Mathf.Min(DeadHunter.num_max_status,WeaponsManager.selected_status_upgrade_power+1);
      	// golds_now scales the full gold price by the time still remaining on the pending upgrade.
      	int gold_needed = golds_now(newfuturestatus, "power");
		
		// Locate gold needed
		if(mygold>=gold_needed)
		{
			// Completion itself is done by CheckUpgradeWeapons; gold is charged only after it.
			checkupgradeweapons.upgrade_now(WeaponsManager.id_arma_selected, "power"); 

			// The gold controller is looked up on every purchase rather than cached.
			goldcontrol gc = FindObjectOfType<goldcontrol>();
			gc.restacoins(gold_needed);

			Metricas.flurry_logMejoraArmaNow(WeaponsManager.arma_name[WeaponsManager.id_arma_selected],"power",newfuturestatus.ToString(),gold_needed.ToString());         	

			if(DeadHunter.sendGA)
			{
                string temp_weaponstat = WeaponsManager.arma_name[WeaponsManager.id_arma_selected]+"_power";
				GameAnalyticsSDK.GA_Design.NewEvent("MejoraArmaConOro:"+temp_weaponstat);   
			}

			if(DeadHunter.ALLOW_LOGGER)
			{
				ScreenCapture.logger_add_line("CONSUMES ORO PARA POTENCIA DEL ARMA "+WeaponsManager.arma_name[WeaponsManager.id_arma_selected]+" A NIVEL "+newfuturestatus);
			}
		} else {
			// mira cantidad de dinero
            open_IAP(2);
            Debug.Log("no tienes gold");
		}
	}	

	// Upgrade stability now
	private void upgrade_stability_now() {
		// Same steps as upgrade_power_now, for stability.
		int mygold = SaveLoadData.loadInt("gold",0);
		int newfuturestatus= Mathf.Min(DeadHunter.num_max_status,WeaponsManager.selected_status_upgrade_stability+1);
      	int gold_needed = golds_now(newfuturestatus, "stability");

		
		// Locate gold needed
		if(mygold>=gold_needed)
		{
			// Adelantar
			checkupgradeweapons.upgrade_now(WeaponsManager.id_arma_selected, "stability"); 

			goldcontrol gc = FindObjectOfType<goldcontrol>();
			gc.restacoins(gold_needed);

			Metricas.flurry_logMejoraArmaNow(WeaponsManager.arma_name[WeaponsManager.id_arma_selected],"stability",newfuturestatus.ToString(),gold_needed.ToString());         	

			if(DeadHunter.sendGA)
			{
                string temp_weaponstat = WeaponsManager.arma_name[WeaponsManager.id_arma_selected]+"_stability";
				GameAnalyticsSDK.GA_Design.NewEvent("MejoraArmaConOro:"+temp_weaponstat);   
			}
			if(DeadHunter.ALLOW_LOGGER)
			{
				ScreenCapture.logger_add_line("CONSUMES ORO PARA ESTABILIDAD DEL ARMA "+WeaponsManager.arma_name[WeaponsManager.id_arma_selected]+" A NIVEL "+newfuturestatus);
			}


		} else {
			// mira cantidad de dinero
            open_IAP(2);
			Debug.Log("no tienes gold");
		}
	}	

	// UPGRADE STABILITY
	private void upgrade_stability() {
		// moneda actual
		string weaponstat = "status_weapon_"+WeaponsManager.id_arma_selected+"_stability";
		// Same flow as upgrade_power, for stability: cost from current level, level plus one
		// capped, timed upgrade scheduled, then charged.
		int costemejora = WeaponsManager.mejora_stability_selected(WeaponsManager.selected_status_upgrade_stability);
		int mymoney = SaveLoadData.loadInt("money",0);
		int miestado = WeaponsManager.selected_status_upgrade_stability;
		// mira si tenemos dinero
		if(mymoney>=costemejora && miestado<DeadHunter.num_max_status)
		{
			mymoney -= costemejora;
			miestado = Mathf.Min(DeadHunter.num_max_status,miestado+1);

			add_future_update(miestado,"stability");
			
			// Actualizar informacion de money al cliente
			
			moneycontroller.restacoins(costemejora);

			updateWeaponTexts();
			if(DeadHunter.REGISTRY_METRICAS_LOCALLY)
			{
				Metricas.add_mejora_to_file(WeaponsManager.arma_name[WeaponsManager.id_arma_selected],"stability",miestado,costemejora);	
			}						
			if(DeadHunter.ALLOW_LOGGER)
			{
				ScreenCapture.logger_add_line("MEJORAS ESTABILIDAD DEL ARMA "+WeaponsManager.arma_name[WeaponsManager.id_arma_selected]+" A NIVEL "+miestado);
			}			

		} else {
			// mira cantidad de dinero
            open_IAP(1);
			Debug.Log("no tienes dinero para comprar este articulo");
		}
	}		

	// UPGRADE ZOOM
	private void upgrade_zoom() {
		// moneda actual
		string weaponstat = "status_weapon_"+WeaponsManager.id_arma_selected+"_zoom";
		// Same flow as upgrade_power, for zoom.
		int costemejora = WeaponsManager.mejora_zoom_selected(WeaponsManager.selected_status_upgrade_zoom);
		int mymoney = SaveLoadData.loadInt("money",0);
		int miestado = WeaponsManager.selected_status_upgrade_zoom;
		// mira si tenemos dinero
		if(mymoney>=costemejora && miestado<DeadHunter.num_max_status)
		{
			mymoney -= costemejora;
			miestado = Mathf.Min(DeadHunter.num_max_status,miestado+1);

			add_future_update(miestado,"zoom");
			
			// Actualizar informacion de money al cliente
			
			moneycontroller.restacoins(costemejora);

			updateWeaponTexts();
			if(DeadHunter.REGISTRY_METRICAS_LOCALLY)
			{
				Metricas.add_mejora_to_file(WeaponsManager.arma_name[WeaponsManager.id_arma_selected],"zoom",miestado,costemejora);	
			}						
			if(DeadHunter.ALLOW_LOGGER)
			{
				ScreenCapture.logger_add_line("MEJORAS ZOOM DEL ARMA "+WeaponsManager.arma_name[WeaponsManager.id_arma_selected]+" A NIVEL "+miestado);
			}			

		} else {
			// mira cantidad de dinero
            open_IAP(1);
			Debug.Log("no tienes dinero para comprar este articulo");
		}
	}	

	// Upgrade zoom now
	private void upgrade_zoom_now() {
		// Same steps as upgrade_power_now, for zoom.
		int mygold = SaveLoadData.loadInt("gold",0);

		// Increment status
		int newfuturestatus = Mathf.Min(DeadHunter.num_max_status, WeaponsManager.selected_status_upgrade_zoom+1);
		int gold_needed = golds_now(newfuturestatus, "zoom");
		
		// Locate gold needed
		if(mygold>=gold_needed)
			{
				checkupgradeweapons.upgrade_now(WeaponsManager.id_arma_selected, "zoom"); 

				goldcontrol gc = FindObjectOfType<goldcontrol>();
				gc.restacoins(gold_needed);

				Metricas.flurry_logMejoraArmaNow(WeaponsManager.arma_name[WeaponsManager.id_arma_selected],"zoom",newfuturestatus.ToString(),gold_needed.ToString());         	

				if(DeadHunter.sendGA)
				{
                    string temp_weaponstat = WeaponsManager.arma_name[WeaponsManager.id_arma_selected]+"_zoom";
					GameAnalyticsSDK.GA_Design.NewEvent("MejoraArmaConOro:"+temp_weaponstat);   
				}
				if(DeadHunter.ALLOW_LOGGER)
				{
					ScreenCapture.logger_add_line("CONSUMES ORO PARA ZOOM DEL ARMA "+WeaponsManager.arma_name[WeaponsManager.id_arma_selected]+" A NIVEL "+newfuturestatus);
				}


		} else {
			// mira cantidad de dinero
            open_IAP(2);
			Debug.Log("no tienes gold");
		}
	}	

	// UPGRADE CAPACITY
	private void upgrade_capacity() {
		// moneda actual
		string weaponstat = "status_weapon_"+WeaponsManager.id_arma_selected+"_capacity";
		// Same flow as upgrade_power, for capacity.
		int costemejora = WeaponsManager.mejora_capacity_selected(WeaponsManager.selected_status_upgrade_capacity);
		int mymoney = SaveLoadData.loadInt("money",0);
		int miestado = WeaponsManager.selected_status_upgrade_capacity;
		// mira si tenemos dinero
		if(mymoney>=costemejora && miestado<DeadHunter.num_max_status)
		{
			mymoney -= costemejora;
			miestado = Mathf.Min(DeadHunter.num_max_status,miestado+1);
			add_future_update(miestado,"capacity");
			
			// Actualizar informacion de money al cliente
			
			moneycontroller.restacoins(costemejora);

			updateWeaponTexts();
			if(DeadHunter.REGISTRY_METRICAS_LOCALLY)
			{
				Metricas.add_mejora_to_file(WeaponsManager.arma_name[WeaponsManager.id_arma_selected],"capacity",miestado,costemejora);	
			}						
			if(DeadHunter.ALLOW_LOGGER)
			{
				ScreenCapture.logger_add_line("MEJORAS CAPACIDAD DEL ARMA "+WeaponsManager.arma_name[WeaponsManager.id_arma_selected]+" A NIVEL "+miestado);
			}			

		} else {
			// mira cantidad de dinero
            open_IAP(1);
			Debug.Log("no tienes dinero para comprar este articulo");
		}
	}	

	// Upgrade capacity now
	private void upgrade_capacity_now() {
		// Same steps as upgrade_power_now, for capacity.
		int mygold = SaveLoadData.loadInt("gold",0);

		int newfuturestatus = Mathf.Min(DeadHunter.num_max_status, WeaponsManager.selected_status_upgrade_capacity+1);
		int gold_needed = golds_now(newfuturestatus, "capacity");
		
		// Locate gold needed
		if(mygold>=gold_needed)
			{
				checkupgradeweapons.upgrade_now(WeaponsManager.id_arma_selected, "capacity"); 

				goldcontrol gc = FindObjectOfType<goldcontrol>();
				gc.restacoins(gold_needed);

				Metricas.flurry_logMejoraArmaNow(WeaponsManager.arma_name[WeaponsManager.id_arma_selected],"capacity",newfuturestatus.ToString(),gold_needed.ToString());         	

				if(DeadHunter.sendGA)
				{
                    string temp_weaponstat = WeaponsManager.arma_name[WeaponsManager.id_arma_selected]+"_capacity";
					GameAnalyticsSDK.GA_Design.NewEvent("MejoraArmaConOro:"+temp_weaponstat);   
				}
				if(DeadHunter.ALLOW_LOGGER)
				{
					ScreenCapture.logger_add_line("CONSUMES ORO PARA CAPACIDAD DEL ARMA "+WeaponsManager.arma_name[WeaponsManager.id_arma_selected]+" A NIVEL "+newfuturestatus);
				}


		} else {
			// mira cantidad de dinero
            open_IAP(2);
			Debug.Log("no tienes gold");
		}
	}	

	/// <summary>
	/// Maps a target level of 1 to 4 to the selected weapon's upgrade time; any other level returns
	/// 0, which makes add_future_update timestamp the upgrade for right now.
	/// </summary>
	private int upgrade_time(int thisstatus)
	{
		switch(thisstatus)
		{
			case 1:
				return WeaponsManager.upgrade_times_1[WeaponsManager.id_arma_selected];
			case 2:
				return WeaponsManager.upgrade_times_2[WeaponsManager.id_arma_selected];
			case 3:
				return WeaponsManager.upgrade_times_3[WeaponsManager.id_arma_selected];
			case 4:
				return WeaponsManager.upgrade_times_4[WeaponsManager.id_arma_selected];
			default:
				return 0;
		}
	
	}


	// Calculst golds needs
	private int golds_now(int thistatus,string mejoraname) {
    	// Seconds left on the pending upgrade for this weapon and stat, as reported by
    	// CheckUpgradeWeapons.
    	long timeremain = checkupgradeweapons.timeRemain(WeaponsManager.id_arma_selected, mejoraname);	    
    	int goldtotal = 0;
    	int timetotal = 0;
    	switch(thistatus)
		{
			case 1:
				goldtotal = WeaponsManager.upgrade_gold_1[WeaponsManager.id_arma_selected];
				timetotal = WeaponsManager.upgrade_times_1[WeaponsManager.id_arma_selected];
				break;
			case 2:
				goldtotal = WeaponsManager.upgrade_gold_2[WeaponsManager.id_arma_selected];
				timetotal = WeaponsManager.upgrade_times_2[WeaponsManager.id_arma_selected];
				break;
			case 3:
				goldtotal = WeaponsManager.upgrade_gold_3[WeaponsManager.id_arma_selected];
				timetotal = WeaponsManager.upgrade_times_3[WeaponsManager.id_arma_selected];
				break;
			case 4:
				goldtotal = WeaponsManager.upgrade_gold_4[WeaponsManager.id_arma_selected];
				timetotal = WeaponsManager.upgrade_times_4[WeaponsManager.id_arma_selected];
				break;
			default:
				goldtotal = 0;
				break;
		}

		Debug.Log(mejoraname+" tiempototal:"+timetotal+"      Time Remain:"+timeremain);
		// A level outside 1 to 4 leaves timetotal at 0; setting it to 1 avoids dividing by zero,
		// and goldtotal 0 then makes the result 0.
		if(timetotal==0) // just in case
		{
			timetotal=1;
		}
		// Price is the time-left share of the full price plus 1, never above the full price; the
		// division is whole-number long division. With goldtotal 20, timetotal 600 and 150 s left:
		// 150*20/600 = 5, so 6 gold; with 0 s left it costs 1.
		int gold_final = Mathf.Min(goldtotal,1+Mathf.CeilToInt((timeremain*goldtotal)/timetotal));

		Debug.Log(mejoraname+" orototal:"+goldtotal+"       Oro Recalculado:"+gold_final);
		return gold_final;
	}



	// update goldnow text
	private void update_goldnow_text(int golds) {
        upgradegoldnowtext.text = golds+string.Empty;
		upgradegoldnowtext.Commit();					
	}

	// Upgrade now
	private void upgrade_now() {			
			int mygold = SaveLoadData.loadInt("gold",0);
			if(mygold>2)
			{
		
			}
	}


	// Cargar escena
	void load_main_scene() {
		// Switches to the scene named "main".
		Application.LoadLevel("main");
	}


    /// <summary>
    /// Spawns a store window for the currency type: 1 from the money upgrade paths, 2 from the gold
    /// paths.
    /// </summary>
    void open_IAP(int tipomoneda) {
        GameObject td_prefab = Instantiate(ui_iap_prefab) as GameObject;              
        DHStorekit dhsk = td_prefab.GetComponent<DHStorekit>();
        if(dhsk)
        {      
            // pre_load_store runs only when the spawned prefab has a DHStorekit component;
            // otherwise the instance stays without it.
            dhsk.pre_load_store(tipomoneda,null);
        }
    }

	void OnDestroy()
	{

	}
}
