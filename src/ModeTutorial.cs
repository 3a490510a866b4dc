/*
 * Runs scripted tutorials in the gameplay scene and in the main, improve-weapon and missions menu
 * scenes. The public ActivarTutorial* entry points first check mode flags and the loaded scene
 * name. They then look up UI objects by hierarchy path with GameObject.Find and dispatch on a step
 * number into a chain of private step methods. Each step hides or shows controls and overlay
 * objects, then arms the next step through a tk2dUIItem button event, an Invoke timer, or a
 * repeating poll. The field button_item always holds the button whose event is currently hooked.
 * Handlers on AutoFireCS.OnEndGame undo whatever the current stage still has pending.
 */
using UnityEngine;

public class ModeTutorial : MonoBehaviour
{
	/// <summary>
	/// Gameplay GUI references are overwritten by GetComponentes with Find results from the
	/// PlayerAndCamerasPrefab/CameraGUI hierarchy, so any Inspector value is replaced. A path that
	/// is not found leaves the field null.
	/// </summary>
	public GameObject btn_extras;
	public GameObject btn_extras_spankys;
	public GameObject btn_extras_hollowbullets;
	public GameObject btn_extras_dogs;
	public GameObject btn_extras_radar;
	public GameObject btn_fire;
	public GameObject btn_left;
	public GameObject btn_right;
	public GameObject btn_pause;
	public GameObject btn_slider;
	public GameObject btn_swap;
	public GameObject btn_zoom;
	public GameObject ui_panelbalas;
	public GameObject ui_zombies;
	public GameObject ui_mirilla;

	/// <summary>
	/// Main-menu references filled by GetComponentesMainScreen. The menu steps null-check each of
	/// these except main_screen_btn_siguiente and main_screen_btn_mejorar, which must be found for
	/// steps 1 and 3 to run.
	/// </summary>
	public GameObject main_screen_ui_powerups_dogs;
	public GameObject main_screen_ui_powerups_spankys;
	public GameObject main_screen_ui_powerups_hollowbulltes;
	public GameObject main_screen_ui_powerups_missiles;
	public GameObject main_screen_ui_powerups_radar;
	public GameObject main_screen_ui_loginfb;
	public GameObject main_screen_ui_starterpack;
	public GameObject main_screen_btn_siguiente;
	public GameObject main_screen_btn_mejorar;

	public GameObject missions_screen_btn_notas;
	/// <summary>
	/// Private, so it is only set by GetComponentesMissionScreen; Start and HandleButtonDownEvent
	/// both read it.
	/// </summary>
	GameObject missions_screen_btn_siguiente;
	MissionControl missionsScreen;

	public GameObject improve_screen_btn_potencia, improve_screen_btn_estabilidad, improve_screen_btn_zoom, improve_screen_btn_capacidad;

	/// <summary>
	/// Gameplay controllers found by GetComponentes. Most game steps dereference them without
	/// checks, which is why ActivarTutorialGame calls GetComponentes before dispatching.
	/// </summary>
	AutoFireCS myautofire;
	createmutantes mycreatemutantes;

	/// <summary>
	/// Shared out buffer for both cast routines; every poll overwrites it, so it only holds the
	/// latest cast.
	/// </summary>
	RaycastHit hitInfo;

	public LayerMask HitLayers;

	/// <summary>
	/// Step overlays are addressed by fixed index. The game steps use 0–3 and 5–9, the main menu
	/// 0–2, the improve screen 0–3 and the missions screen 0–1. Each array must be at least that
	/// long.
	/// </summary>
	public GameObject[]	steps_games;
	public GameObject[]	steps_menu_main;
	public GameObject[]	steps_menu_improve;
	public GameObject[]	steps_menu_missions;

	public GameObject cam_tut_spankys;

	/// <summary>
	/// Indicator shown while the aim rests on a human character and hidden otherwise, driven by
	/// both raycast routines.
	/// </summary>
	public GameObject ishuman;
	/// <summary>
	/// Reminder shown when the player fires without the zoom crosshair in tutorials 2 and 6.
	/// </summary>
	public GameObject remember_zoom;

	/// <summary>
	/// The button whose event the current step is hooked to. Steps reassign it, so an unsubscribe
	/// acts on whichever button it holds at that moment. For example, tutorial_game_1_4 unhooks the
	/// zoom button and only then switches the field to the fire button.
	/// </summary>
	public tk2dUIItem button_item;

	float value_to_check;
	string actual_delegate_action;

	public GameObject leftmovemark;
	public GameObject rightmovemark;

	/// <summary>
	/// Makes freeze_zombie freeze animations at most once per component instance.
	/// </summary>
	bool tuto1freeze;
	bool raycasting;

	/// <summary>
	/// Only in the missions scene, and only when the saved unlock code is "112", the next button is
	/// hooked so that releasing it starts the mission.
	/// </summary>
	void Start ()
	{

		// The three saved ints are joined with no separator. With all defaults of 1 the result is
		// "111"; map 1, type 1, mission 2 gives "112".
		string levelid = SaveLoadData.loadInt ("last_map_unblocked", 1).ToString () + "" + SaveLoadData.loadInt ("last_type_mission_unblocked", 1).ToString () + "" + SaveLoadData.loadInt ("last_mission_number_unblocked", 1).ToString ();

		if ((Application.loadedLevelName == "missions") && (levelid == "112")) { 
			GetComponentesMissionScreen ();
			if (missions_screen_btn_siguiente) {				
				tk2dUIItem btnitem = missions_screen_btn_siguiente.GetComponent<tk2dUIItem> ();
				if (btnitem) {
					// Hooked to OnUp; HandleButtonDownEvent removes itself on the first release,
					// so it fires once.
					btnitem.OnUp += HandleButtonDownEvent;
				}
			}
		}

	}

	void OnDisable ()
	{
		// Stops the human-indicator poll that game tutorials 1, 2, 3, 4, 5, 7 and 8 start. The
		// other repeating polls are stopped by the steps that end them.
		CancelInvoke ("raycastzombies_tutorial");
	}

	/// <summary>
	/// Hides every game overlay on game end, skipping null array entries.
	/// </summary>
	void final_tut_game ()
	{
		foreach (GameObject mystep in steps_games) {
			if (mystep) {
				mystep.SetActive (false);
			}
		}
		
		myautofire.OnEndGame += final_tut_game;
	}

	/// <summary>
	/// Looks up the gameplay controllers and GUI objects, then registers final_tut_game on
	/// OnEndGame. AutoFireCS must exist in the scene, because it is dereferenced at the end.
	/// </summary>
	public void GetComponentes ()
	{
		myautofire = (AutoFireCS)FindObjectOfType (typeof(AutoFireCS));
		mycreatemutantes = (createmutantes)FindObjectOfType (typeof(createmutantes));
		btn_extras = (GameObject)GameObject.Find ("PlayerAndCamerasPrefab/CameraGUI/btn_extras");
		btn_extras_spankys = (GameObject)GameObject.Find ("PlayerAndCamerasPrefab/CameraGUI/btn_extras/btn_slowmotion");
		btn_extras_hollowbullets = (GameObject)GameObject.Find ("PlayerAndCamerasPrefab/CameraGUI/btn_extras/btn_bullethollow");
		btn_extras_dogs = (GameObject)GameObject.Find ("PlayerAndCamerasPrefab/CameraGUI/btn_extras/btn_dogs");
		btn_extras_radar = (GameObject)GameObject.Find ("PlayerAndCamerasPrefab/CameraGUI/btn_extras/btn_radar");
		btn_fire = (GameObject)GameObject.Find ("PlayerAndCamerasPrefab/CameraGUI/btn_fire");
		btn_left = (GameObject)GameObject.Find ("PlayerAndCamerasPrefab/CameraGUI/btn_left");
		btn_right = (GameObject)GameObject.Find ("PlayerAndCamerasPrefab/CameraGUI/btn_right");
		btn_pause = (GameObject)GameObject.Find ("PlayerAndCamerasPrefab/CameraGUI/btn_pause");
		btn_slider = (GameObject)GameObject.Find ("PlayerAndCamerasPrefab/CameraGUI/btn_slider");
		btn_swap = (GameObject)GameObject.Find ("PlayerAndCamerasPrefab/CameraGUI/btn_swap");
		btn_zoom = (GameObject)GameObject.Find ("PlayerAndCamerasPrefab/CameraGUI/btn_zoom");
		ui_panelbalas = (GameObject)GameObject.Find ("PlayerAndCamerasPrefab/CameraGUI/ui_panelbalas");
		// ui_zombies is bound to the ui_rightup object, not to an object of that name.
		ui_zombies = (GameObject)GameObject.Find ("PlayerAndCamerasPrefab/CameraGUI/ui_rightup");
		ui_mirilla = (GameObject)GameObject.Find ("PlayerAndCamerasPrefab/CameraGUI/gui_mirilla");

		myautofire.OnEndGame += final_tut_game;
	}

	public void GetComponentesMainScreen ()
	{
		main_screen_ui_powerups_dogs = GameObject.Find ("UI/ui_downcenter/ui_dogs");
		main_screen_ui_powerups_spankys = GameObject.Find ("UI/ui_downcenter/ui_spanky");
		main_screen_ui_powerups_hollowbulltes = GameObject.Find ("UI/ui_downcenter/ui_bullethollow");
		main_screen_ui_powerups_missiles = GameObject.Find ("UI/ui_downcenter/ui_missiles");
		main_screen_ui_powerups_radar = GameObject.Find ("UI/ui_downcenter/ui_radar");
		main_screen_ui_loginfb = GameObject.Find ("UI/ui_FACEBOOK");
		main_screen_ui_starterpack = GameObject.Find ("UI/ui_starterpack");
		// The main menu's next button lives at ui_downcenter/button_fire, the same path the
		// missions screen uses for its own next button.
		main_screen_btn_siguiente = GameObject.Find ("UI/ui_downcenter/button_fire");
		main_screen_btn_mejorar = GameObject.Find ("UI/ui_weaponna/button_mejorarweapon");

	}

	public void GetComponentesImproveScreen ()
	{
		improve_screen_btn_potencia = GameObject.Find ("UI/ui_BarPotencia/button_upgrade");
		improve_screen_btn_estabilidad = GameObject.Find ("UI/ui_BarEstabilidad/button_upgrade");
		improve_screen_btn_zoom = GameObject.Find ("UI/ui_BarZoom/button_upgrade");
		improve_screen_btn_capacidad = GameObject.Find ("UI/ui_BarCapacidad/button_upgrade");

	}

	public void GetComponentesMissionScreen ()
	{
		missions_screen_btn_notas = GameObject.Find ("UI/button_NOTES");
		missions_screen_btn_siguiente = GameObject.Find ("UI/ui_downcenter/button_fire");
		// MissionControl is needed later so HandleButtonDownEvent can call play on it.
		missionsScreen = (MissionControl)FindObjectOfType (typeof(MissionControl));
	}

	/// <summary>
	/// Does nothing in level-test or extreme mode. Otherwise it stores the step in
	/// DeadHunter.tutorial_status and persists it under "tutorial_status" before the switch, so a
	/// value with no case, such as 9, is still saved but runs no step. Value 22 is a variant of 2
	/// that moves the secret boxes first.
	/// </summary>
	public void ActivarTutorialGame (int showtut)
	{
		if (DeadHunter.MODE_LEVEL_TEST) {
			return;
		}
		
		if (DeadHunter.MODE_EXTREME) {
			return;
		}

		GetComponentes ();

		DeadHunter.tutorial_status = showtut;
		SaveLoadData.saveInt ("tutorial_status", DeadHunter.tutorial_status);

		switch (showtut) {
		case 1:
			
			tutorial_game_1_1 ();

			break;
		case 2:

			tutorial_game_2_1 ();

			break;

		case 22:
			
			tutorial_game_2_1B ();
			
			break;

		case 3:
			
			tutorial_game_3_1 ();
			
			break;

		case 4:
			
			tutorial_game_4_1 ();
			
			break;

		case 5:
			
			tutorial_game_5_1 ();
			
			break;

		case 6:
			
			tutorial_game_6_1 ();
			
			break;

		case 7:
			
			tutorial_game_7_1 ();
			
			break;

		case 8:
			
			tutorial_game_8_1 ();
			
			break;

		}
		
	}
	
	/// <summary>
	/// Runs only in the "main" scene and outside extreme mode; values 1–4 select a chain, and
	/// anything else only looks up the objects.
	/// </summary>
	public void ActivarTutorialMenu (int showtut)
	{
		if (DeadHunter.MODE_EXTREME) {
			return;
		}

		if (Application.loadedLevelName != "main") {
			return;
		}
		
		GetComponentesMainScreen ();
		
		switch (showtut) {
		case 1:
			tutorial_main_screen_1_1 ();
			break;			
		case 2:
			tutorial_main_screen_2_1 ();
			break;			
		case 3:
			tutorial_main_screen_3_1 ();
			break;
		case 4:
			tutorial_main_screen_4_1 ();
			break;
		}

	}


	/// <summary>
	/// Runs only in the "improveweapon" scene and has a single chain.
	/// </summary>
	public void ActivarTutorialImprove ()
	{
		if (DeadHunter.MODE_EXTREME) {
			return;
		}
		if (Application.loadedLevelName != "improveweapon") {
			return;
		}
		
		GetComponentesImproveScreen ();

		tutorial_improve_screen_1_1 ();

	}


	/// <summary>
	/// Runs only in the "missions" scene; values 1 and 2 select a chain.
	/// </summary>
	public void ActivarTutorialMissions (int showtut)
	{
		if (DeadHunter.MODE_EXTREME) {
			return;
		}

		if (Application.loadedLevelName != "missions") {
			return;
		}
		
		GetComponentesMissionScreen ();
		
		switch (showtut) {
		case 1:
			tutorial_missions_screen_1_1 ();
			break;	
		case 2:
			tutorial_missions_screen_2_1 ();
			break;	
		}
		
	}


	void tutorial_missions_screen_1_1 ()
	{
		// Raises the global window flag, which HandleButtonDownEvent lowers again just before
		// starting the mission.
		DeadHunter.is_ui_window_opened = true;
		if (missions_screen_btn_notas) {
			missions_screen_btn_notas.SetActive (false);
		}

		tutorial_missions_screen_1_2 ();

	}

	void press_tutorial_missions_screen_1_1 ()
	{
		tutorial_missions_screen_1_2 ();
	}

	/// <summary>
	/// Hides missions overlay 0 and shows overlay 1.
	/// </summary>
	void tutorial_missions_screen_1_2 ()
	{
		steps_menu_missions [0].SetActive (false);
		steps_menu_missions [1].SetActive (true);

	}

	void tutorial_missions_screen_2_1 ()
	{
		if (missions_screen_btn_notas) {
			missions_screen_btn_notas.SetActive (false);
		}		
	}

	/// <summary>
	/// Start of the improve chain. Steps 1_2 to 1_4 each hide overlay n-1 and show overlay n, so
	/// they only look right when run in order. Step 1_5 hides the last overlay and lowers the
	/// window flag.
	/// </summary>
	void tutorial_improve_screen_1_1 ()
	{
		DeadHunter.is_ui_window_opened = true;
		steps_menu_improve [0].SetActive (true);
	}
			
		
	void tutorial_improve_screen_1_2 ()
	{
		steps_menu_improve [0].SetActive (false);
		steps_menu_improve [1].SetActive (true);
		
	}

	void tutorial_improve_screen_1_3 ()
	{
		steps_menu_improve [1].SetActive (false);
		steps_menu_improve [2].SetActive (true);
		
	}
		
	void tutorial_improve_screen_1_4 ()
	{
		steps_menu_improve [2].SetActive (false);
		steps_menu_improve [3].SetActive (true);
		
	}

	void tutorial_improve_screen_1_5 ()
	{
		steps_menu_improve [3].SetActive (false);
		DeadHunter.is_ui_window_opened = false;
	}


	/// <summary>
	/// Raises the window flag, hides the power-up, login and starter-pack panels so only the
	/// tutorial path is visible, then moves straight on to 1_2.
	/// </summary>
	void tutorial_main_screen_1_1 ()
	{
		DeadHunter.is_ui_window_opened = true;

		if (main_screen_ui_powerups_dogs) {
			main_screen_ui_powerups_dogs.SetActive (false);
		}

		if (main_screen_ui_powerups_spankys) {
			main_screen_ui_powerups_spankys.SetActive (false);
		}

		if (main_screen_ui_powerups_hollowbulltes) {
			main_screen_ui_powerups_hollowbulltes.SetActive (false);
		}

		if (main_screen_ui_powerups_missiles) {
			main_screen_ui_powerups_missiles.SetActive (false);
		}

		if (main_screen_ui_powerups_radar) {
			main_screen_ui_powerups_radar.SetActive (false);
		}


		if (main_screen_ui_loginfb) {
			main_screen_ui_loginfb.SetActive (false);
		}


		if (main_screen_ui_starterpack) {
			main_screen_ui_starterpack.SetActive (false);
		}


		tutorial_main_screen_1_2 ();
		
	}

	void press_tutorial_main_screen_1_1 ()
	{
		tutorial_main_screen_1_2 ();
	}

	void tutorial_main_screen_1_2 ()
	{
		// The flag ends up true when the next button has a tk2dUIItem and false otherwise. That
		// button's own dont_work_if_ui_window_opened is cleared at the same time.
		DeadHunter.is_ui_window_opened = false;

		tk2dUIItem btnitem = main_screen_btn_siguiente.GetComponent<tk2dUIItem> ();
		if (btnitem) {
			DeadHunter.is_ui_window_opened = true;
			btnitem.dont_work_if_ui_window_opened = false;
		}

		steps_menu_main [0].SetActive (false);
		steps_menu_main [1].SetActive (true);
		
	}

	/// <summary>
	/// Same hiding as step 1, except the starter pack is shown and no overlay or flag changes.
	/// </summary>
	void tutorial_main_screen_2_1 ()
	{
		if (main_screen_ui_powerups_dogs) {
			main_screen_ui_powerups_dogs.SetActive (false);
		}

		if (main_screen_ui_powerups_spankys) {
			main_screen_ui_powerups_spankys.SetActive (false);
		}
		
		if (main_screen_ui_powerups_hollowbulltes) {
			main_screen_ui_powerups_hollowbulltes.SetActive (false);
		}
		
		if (main_screen_ui_powerups_missiles) {
			main_screen_ui_powerups_missiles.SetActive (false);
		}
		
		if (main_screen_ui_powerups_radar) {
			main_screen_ui_powerups_radar.SetActive (false);
		}
		
		
		if (main_screen_ui_loginfb) {
			main_screen_ui_loginfb.SetActive (false);
		}

		if (main_screen_ui_starterpack) {
			main_screen_ui_starterpack.SetActive (true);
		}
	}


	/// <summary>
	/// Shows main overlay 2 and the starter pack, then treats the upgrade button as step 1_2 treats
	/// the next button. main_screen_btn_mejorar must have been found.
	/// </summary>
	void tutorial_main_screen_3_1 ()
	{


		steps_menu_main [2].SetActive (true);
		
		if (main_screen_ui_powerups_dogs) {
			main_screen_ui_powerups_dogs.SetActive (false);
		}
		
		if (main_screen_ui_powerups_spankys) {
			main_screen_ui_powerups_spankys.SetActive (false);
		}
		
		if (main_screen_ui_powerups_hollowbulltes) {
			main_screen_ui_powerups_hollowbulltes.SetActive (false);
		}
		
		if (main_screen_ui_powerups_missiles) {
			main_screen_ui_powerups_missiles.SetActive (false);
		}
		
		if (main_screen_ui_powerups_radar) {
			main_screen_ui_powerups_radar.SetActive (false);
		}		
		
		if (main_screen_ui_loginfb) {
			main_screen_ui_loginfb.SetActive (false);
		}

		if (main_screen_ui_starterpack) {
			main_screen_ui_starterpack.SetActive (true);
		}

		tk2dUIItem btnitem = main_screen_btn_mejorar.GetComponent<tk2dUIItem> ();
		if (btnitem) {
			DeadHunter.is_ui_window_opened = true;
			btnitem.dont_work_if_ui_window_opened = false;
		}
		
	}

	/// <summary>
	/// Hides only the dogs power-up and the login panel.
	/// </summary>
	void tutorial_main_screen_4_1 ()
	{
		if (main_screen_ui_powerups_dogs) {
			main_screen_ui_powerups_dogs.SetActive (false);
		}
		
		if (main_screen_ui_loginfb) {
			main_screen_ui_loginfb.SetActive (false);
		}
		
	}
		
	/// <summary>
	/// Runs only in the "room" scene. It hides every control and panel except the zoom crosshair,
	/// blocks weapon swapping, shows overlay 0 and polls raycastzombies every 0.1 s until a zombie
	/// is aimed at.
	/// </summary>
	void tutorial_game_1_1 ()
	{

		if (Application.loadedLevelName != "room") {
			return;
		}

		btn_extras.SetActive (false);
		btn_fire.SetActive (false);
		btn_left.SetActive (false);
		btn_right.SetActive (false);
		btn_pause.SetActive (false);
		btn_slider.SetActive (false);
		btn_swap.SetActive (false);
		btn_zoom.SetActive (false);
		ui_panelbalas.SetActive (false);
		ui_zombies.SetActive (false);

		steps_games [0].SetActive (true);

		myautofire.allow_swap_weapon = false;

		InvokeRepeating ("raycastzombies", 0.1f, 0.1f);
	}

	/// <summary>
	/// Casts a sphere of radius 1.5 forward from the AutoFireCS transform, up to 10000 units,
	/// against HitLayers. The out value's transform is tested rather than the bool return. A hit on
	/// layer 8 whose root has a PersonControl2 counts as a character: a non-human hides the
	/// indicator and advances to 1_2, while a human shows it.
	/// </summary>
	void raycastzombies ()
	{
		
		Physics.SphereCast (myautofire.mytransform.position, 1.5f, myautofire.mytransform.forward, out hitInfo, 10000, HitLayers.value);
		if (hitInfo.transform) {
			if (hitInfo.transform.gameObject.layer == 8) {//este es el layer de los enemigos
				PersonControl2 personC = (PersonControl2)hitInfo.transform.root.GetComponent (typeof(PersonControl2));//obtengo si el padre del collider esta la logica de personajes
				if (personC) {//si confirmo que esta es un personaje
					if (!personC.ishuman) {//si este no es humano
						//is zombi
						
						if (ishuman.activeSelf) {
							ishuman.SetActive (false);//debo cambiarlo de aspecto
						}

						Debug.Log ("has detectado al zombie");

						// tutorial_game_1_2 cancels this poll, so the advance happens once.
						tutorial_game_1_2 ();
						
					} else {//es un humano 
						if (!ishuman.activeSelf) {
							ishuman.SetActive (true);//debo cambiarlo de aspecto
						}

					}
				}
			}
		} else {
			//nada

			if (ishuman.activeSelf) {
				ishuman.SetActive (false);//debo cambiarlo de aspecto
			}
		}
		
	}

	void freeze_zombie ()
	{
		if (!tuto1freeze) {
			tuto1freeze = true;
			mycreatemutantes.freezeAllanimations ();
		}

	}

	/// <summary>
	/// Stops the zombie poll, reveals the zoom button, moves from overlay 0 to overlay 1, and hooks
	/// releasing the zoom button straight to tutorial_game_1_4.
	/// </summary>
	void tutorial_game_1_2 ()
	{

		CancelInvoke ("raycastzombies");
		
		btn_zoom.SetActive (true);
		steps_games [0].SetActive (false);
		steps_games [1].SetActive (true);

		button_item = btn_zoom.GetComponentInChildren<tk2dUIItem>();
		button_item.OnUp += tutorial_game_1_4;
	}

	/// <summary>
	/// Schedules tutorial_game_1_3 one second later while the zoom slider is above 0.5. Every call
	/// that sees such a value schedules its own Invoke.
	/// </summary>
	void check_scrollbar ()
	{
		if (myautofire.scrollzoombar.Value > 0.5f) {
			Invoke ("tutorial_game_1_3", 1f);
		}
	}

	void check_change_weapon_off ()
	{
		btn_swap.SetActive (false);
	}

	/// <summary>
	/// Reveals the slider, moves from overlay 1 to overlay 2, and polls the slider every 0.02 s.
	/// </summary>
	void tutorial_game_1_3 ()
	{

		btn_slider.SetActive (true);
		steps_games [1].SetActive (false);
		steps_games [2].SetActive (true);

		button_item.OnUp -= tutorial_game_1_3;
		InvokeRepeating ("check_changezoom", 0.1f, 0.02f);
	}

	/// <summary>
	/// Fires once the slider drops below 0.25, for example going from 0.6 down to 0.2. It cancels
	/// its own poll first so tutorial_game_1_4 is scheduled only once, then runs it after one
	/// second.
	/// </summary>
	void check_changezoom ()
	{
		if (myautofire.scrollzoombar.Value < 0.25f) {
			CancelInvoke ("check_changezoom");
			Invoke ("tutorial_game_1_4", 1f);
		}
	}

	/// <summary>
	/// Can be reached from the zoom button or from the slider poll, so it cancels the poll and
	/// hides both overlays 1 and 2, whichever is showing. It then switches button_item to the fire
	/// button and resumes the frozen animations.
	/// </summary>
	void tutorial_game_1_4 ()
	{
		CancelInvoke ("check_changezoom");

		btn_zoom.SetActive (true);
		btn_fire.SetActive (true);
		steps_games [1].SetActive (false);
		btn_slider.SetActive (true);
		steps_games [2].SetActive (false);
		steps_games [3].SetActive (true);

		button_item.OnUp -= tutorial_game_1_4;

		button_item = btn_fire.GetComponentInChildren<tk2dUIItem>();
		button_item.OnDown += tutorial_game_1_5;

		mycreatemutantes.UnfreezeAllanimations ();
	}

	/// <summary>
	/// The first fire press activates the zombies, removes this hook so it runs once, and starts
	/// the 0.025 s human-indicator poll.
	/// </summary>
	void tutorial_game_1_5 ()
	{
		mycreatemutantes.activarZombies ();

		btn_zoom.SetActive (true);
		steps_games [3].SetActive (false);
		button_item.OnDown -= tutorial_game_1_5;

		InvokeRepeating ("raycastzombies_tutorial", 0.1f, 0.025f);
	}

	/// <summary>
	/// Moves the outside and inside secret boxes to fixed positions, then runs the normal tutorial
	/// 2 setup.
	/// </summary>
	void tutorial_game_2_1B ()
	{
		GameObject secretboxez = GameObject.Find ("secretbox");//fuera de la habitacion
		GameObject secretboxez2 = GameObject.Find ("secretbox2");//dentro de la habitacion

		if (secretboxez) {
			secretboxez.transform.position = new Vector3 (-22f, 0, 11f);
		}

		if (secretboxez2) {
			secretboxez2.transform.position = new Vector3 (10f, -4f, 14.4f);
		}

		tutorial_game_2_1();
	}

	/// <summary>
	/// Hooks fire presses, hides movement, extras and swap when they exist, and turns off every
	/// power and weapon swapping.
	/// </summary>
	void tutorial_game_2_1 ()
	{
		button_item = btn_fire.GetComponentInChildren<tk2dUIItem>();
		button_item.OnDown += check_tutorial_game_2_1;

		if (btn_right) {
			btn_right.SetActive (false);
		}
		if (btn_left) {
			btn_left.SetActive (false);
		}
		if (btn_extras) {
			btn_extras.SetActive (false);
		}
		if (btn_swap) {
			btn_swap.SetActive (false);
		}

		myautofire.allow_dogs = false;
		myautofire.allow_hollows = false;
		myautofire.allow_spankys = false;
		myautofire.allow_swap_weapon = false;
		myautofire.allow_radar = false;

		InvokeRepeating ("raycastzombies_tutorial", 0.1f, 0.025f);
	}

	/// <summary>
	/// The hook is removed on the first press whether or not zoom is on. Only a first shot without
	/// the crosshair freezes the scene, shows the reminder and waits for the zoom button.
	/// </summary>
	void check_tutorial_game_2_1 ()
	{
		button_item.OnDown -= check_tutorial_game_2_1;
		if (!myautofire.gui_zoom_mirilla.enabled) {


			myautofire.isfiring = true;
			mycreatemutantes.freezeAllanimations ();

			remember_zoom.SetActive (true);
			button_item = btn_zoom.GetComponentInChildren<tk2dUIItem>();
			button_item.OnDown += check_tutorial_game_2_1_B;
		}
	}

	/// <summary>
	/// Undoes the freeze from the previous step once zoom is pressed, and removes its own hook.
	/// </summary>
	void check_tutorial_game_2_1_B ()
	{
		myautofire.isfiring = false;
		mycreatemutantes.UnfreezeAllanimations ();
		remember_zoom.SetActive (false);
		button_item.OnDown -= check_tutorial_game_2_1_B;
	}

	/// <summary>
	/// Hides most controls and allows only weapon swapping. After one second, tutorial_game_3_2
	/// pauses the action to point at the swap button.
	/// </summary>
	void tutorial_game_3_1 ()
	{
		btn_fire.SetActive (false);
		btn_extras.SetActive (false);
		btn_pause.SetActive (false);
		btn_zoom.SetActive (false);
		btn_swap.SetActive (false);
		btn_right.SetActive (false);
		btn_left.SetActive (false);

		myautofire.allow_dogs = false;
		myautofire.allow_hollows = false;
		myautofire.allow_spankys = false;
		myautofire.allow_swap_weapon = true;
		myautofire.allow_radar = false;

		Invoke ("tutorial_game_3_2", 1f);

		InvokeRepeating ("raycastzombies_tutorial", 0.1f, 0.025f);
	}

	/// <summary>
	/// Freezes firing and animations, shows the swap button with overlay 6, and waits for its
	/// release.
	/// </summary>
	void tutorial_game_3_2 ()
	{
		myautofire.isfiring = true;
		mycreatemutantes.freezeAllanimations ();
		btn_swap.SetActive (true);
		steps_games [6].SetActive (true);
		button_item = btn_swap.GetComponentInChildren<tk2dUIItem>();
		button_item.OnUp += tutorial_game_3_3;
	}

	/// <summary>
	/// The swap release resumes play, restores fire, pause and zoom, and removes the hook.
	/// </summary>
	void tutorial_game_3_3 ()
	{
		myautofire.isfiring = false;
		mycreatemutantes.UnfreezeAllanimations ();
		btn_fire.SetActive (true);
		btn_pause.SetActive (true);
		btn_zoom.SetActive (true);
		steps_games [6].SetActive (false);
		button_item.OnUp -= tutorial_game_3_3;
	}

	/// <summary>
	/// Hides extras and movement and disables all four powers; firing and zoom stay available.
	/// </summary>
	void tutorial_game_4_1 ()
	{
		btn_extras.SetActive (false);
		btn_right.SetActive (false);
		btn_left.SetActive (false);
		
		myautofire.allow_dogs = false;
		myautofire.allow_hollows = false;
		myautofire.allow_spankys = false;
		myautofire.allow_radar = false;

		InvokeRepeating ("raycastzombies_tutorial", 0.1f, 0.025f);
	}

	/// <summary>
	/// Casts a straight ray from the player transform. The indicator is on only while the hit is a
	/// human character on layer 8; any other hit or a miss turns it off. Unlike raycastzombies, it
	/// never advances a step.
	/// </summary>
	void raycastzombies_tutorial ()
	{
		
		Physics.Raycast (myautofire.player.position, myautofire.player.forward, out hitInfo, 10000, HitLayers.value);
		if (hitInfo.transform) {
			bool sawhuman = false;
			if (hitInfo.transform.gameObject.layer == 8) {//este es el layer de los enemigos
				PersonControl2 personC = (PersonControl2)hitInfo.transform.root.GetComponent (typeof(PersonControl2));//obtengo si el padre del collider esta la logica de personajes
				if (personC) {//si confirmo que esta es un personaje
					if (personC.ishuman) {//si este es humano
						sawhuman = true;
						if (!ishuman.activeSelf) {
							ishuman.SetActive (true);//debo cambiarlo de aspecto
						}
						
					} 
				}
			}
			if (!sawhuman && ishuman.activeSelf) {
				ishuman.SetActive (false);//debo cambiarlo de aspecto
			}
		} else {
			//nada
			if (ishuman.activeSelf) {
				ishuman.SetActive (false);//debo cambiarlo de aspecto
			}
		}		
	}

	void tutorial_game_8_1 ()
	{
		// Radar lesson: the pause prompt appears one second after setup.
		Invoke ("tutorial_game_8_2", 1f);

		btn_right.SetActive (false);
		btn_left.SetActive (false);
		btn_extras.SetActive (false);
		btn_pause.SetActive (false);
		btn_zoom.SetActive (false);
		btn_swap.SetActive (false);
		
		myautofire.allow_dogs = false;
		myautofire.allow_hollows = false;
		myautofire.allow_spankys = false;
		myautofire.allow_radar = true;


		// Guarantees at least one radar cell before the powers are refreshed: a stored 0 becomes
		// 1, while 3 stays 3.
		int const_radar = SaveLoadData.loadInt ("radarcells", 0);
		if (const_radar <= 0) {
			SaveLoadData.saveInt ("radarcells", 1);
		}


		myautofire.update_powers_from_secretbox ();
		// If the game ends first, this handler cancels any pending tutorial_game_8_2 and unhooks
		// itself.
		myautofire.OnEndGame += OnDisable_tut_8_1;
		//this way close the secretbox activated
		myautofire.open_question_powerups = false;

		// The outside box goes to a different spot than in tutorial 2B; the inside box position is
		// the same.
		GameObject secretboxez = GameObject.Find ("secretbox");//fuera de la habitacion
		GameObject secretboxez2 = GameObject.Find ("secretbox2");//dentro de la habitacion
		
		if (secretboxez) {
			secretboxez.transform.position = new Vector3 (-17f, -3f, 19f);
		}
		
		if (secretboxez2) {
			secretboxez2.transform.position = new Vector3 (10f, -4f, 14.4f);
		}
		
		
		InvokeRepeating ("raycastzombies_tutorial", 0.1f, 0.1f);
	}

	/// <summary>
	/// Sets timeScale to 0, which also halts Invoke-based polls until tutorial_game_8_3 restores
	/// it. The radar button's release ends the pause.
	/// </summary>
	void tutorial_game_8_2 ()
	{
		btn_extras.SetActive (true);
		btn_extras_radar.SetActive (true);
		myautofire.allow_radar = true;

		
		myautofire.isfiring = true;
		Time.timeScale = 0f;
		steps_games [9].SetActive (true);
		button_item = btn_extras_radar.GetComponentInChildren<tk2dUIItem>();
		button_item.OnUp += tutorial_game_8_3;

	}

	/// <summary>
	/// Cancels the scheduled prompt if the game ends first, and removes itself.
	/// </summary>
	void OnDisable_tut_8_1 ()
	{
		myautofire.OnEndGame -= OnDisable_tut_8_1;
		CancelInvoke ("tutorial_game_8_2");
	}

	void tutorial_game_8_3 ()
	{
		myautofire.isfiring = false;
		Time.timeScale = 1f;
		steps_games [9].SetActive (false);
		button_item.OnUp -= tutorial_game_8_3;
	}
		
		
	/// <summary>
	/// Schedules the spanky prompt after 5 s and shows the spanky camera for 4 s. It hides all
	/// controls, allows only hollow bullets and spankys, and raises each stored count to at least 1
	/// before refreshing the powers.
	/// </summary>
	void tutorial_game_5_1 ()
	{
		Invoke ("tutorial_game_5_2", 5f);

		if (cam_tut_spankys) {
			cam_tut_spankys.SetActive (true);

			Invoke ("tutorial_game_5_hidecam", 4f);
		}


		btn_fire.SetActive (false);
		btn_right.SetActive (false);
		btn_left.SetActive (false);
		btn_extras.SetActive (false);
		btn_pause.SetActive (false);
		btn_zoom.SetActive (false);
		btn_swap.SetActive (false);
		
		myautofire.allow_dogs = false;
		myautofire.allow_hollows = true;
		myautofire.allow_spankys = true;
		myautofire.allow_radar = false;

		int const_hollows = SaveLoadData.loadInt ("bullets_hollow", 0);
		int const_spanky = SaveLoadData.loadInt ("spankys", 0);
		if (const_spanky <= 0) {
			SaveLoadData.saveInt ("spankys", 1);
		}

		if (const_hollows <= 0) {
			SaveLoadData.saveInt ("bullets_hollow", 1);
		}

	
		myautofire.update_powers_from_secretbox ();
		// Starts an OnEndGame handler chain. Each later stage swaps the handler for its own, so at
		// game end only the current stage's pending Invoke or button hook is undone.
		myautofire.OnEndGame += OnDisable_tut_5_1;
		//this way close the secretbox activated
		myautofire.open_question_powerups = false;

		InvokeRepeating ("raycastzombies_tutorial", 0.1f, 0.025f);
	}

	void tutorial_game_5_hidecam ()
	{

		if (cam_tut_spankys) {
			cam_tut_spankys.SetActive (false);
		}
	}
	void OnDisable_tut_5_1 ()
	{
		myautofire.OnEndGame -= OnDisable_tut_5_1;
		CancelInvoke ("tutorial_game_5_2");

	}

	/// <summary>
	/// Pauses time and shows only the spanky button with overlay 7. Releasing it continues the
	/// lesson.
	/// </summary>
	void tutorial_game_5_2 ()
	{
		btn_fire.SetActive (true);
		myautofire.isfiring = true;
		Time.timeScale = 0f;
		steps_games [7].SetActive (true);
		btn_extras.SetActive (true);
		btn_extras_spankys.SetActive (true);
		btn_extras_dogs.SetActive (false);
		btn_extras_hollowbullets.SetActive (false);
		btn_extras_radar.SetActive (false);
		btn_pause.SetActive (false);
		button_item = btn_extras_spankys.GetComponentInChildren<tk2dUIItem>();
		button_item.OnUp += tutorial_game_5_3;
		myautofire.OnEndGame -= OnDisable_tut_5_1;
		myautofire.OnEndGame += OnDisable_tut_5_2; 
	}

	void OnDisable_tut_5_2 ()
	{
		myautofire.OnEndGame -= OnDisable_tut_5_2;
		button_item.OnUp -= tutorial_game_5_3;

	}

	/// <summary>
	/// Unpauses and schedules the hollow-bullet prompt 30 s of scaled time later.
	/// </summary>
	void tutorial_game_5_3 ()
	{
		btn_pause.SetActive (true);
		btn_zoom.SetActive (true);
		btn_swap.SetActive (true);
		myautofire.isfiring = false;
		Time.timeScale = 1f;
		steps_games [7].SetActive (false);
		button_item.OnUp -= tutorial_game_5_3;

		Invoke ("tutorial_game_5_4", 30f);
		
		myautofire.OnEndGame -= OnDisable_tut_5_2;
		myautofire.OnEndGame += OnDisable_tut_5_3; 
	}

	void OnDisable_tut_5_3 ()
	{
		myautofire.OnEndGame -= OnDisable_tut_5_3;

		CancelInvoke ("tutorial_game_5_4");

	}

	/// <summary>
	/// Freezes firing and animations instead of time, and swaps the visible power button from
	/// spankys to hollow bullets.
	/// </summary>
	void tutorial_game_5_4 ()
	{
		btn_pause.SetActive (false);
		myautofire.isfiring = true;
		mycreatemutantes.freezeAllanimations ();
		steps_games [8].SetActive (true);
		btn_extras_spankys.SetActive (false);
		btn_extras_hollowbullets.SetActive (true);
		button_item = btn_extras_hollowbullets.GetComponentInChildren<tk2dUIItem>();
		button_item.OnUp += tutorial_game_5_5;

		myautofire.OnEndGame -= OnDisable_tut_5_3;
		myautofire.OnEndGame += OnDisable_tut_5_4; 
	}

	void OnDisable_tut_5_4 ()
	{
		myautofire.OnEndGame -= OnDisable_tut_5_4;
		button_item.OnUp -= tutorial_game_5_5;
	}

	/// <summary>
	/// Last stage of tutorial 5: resumes play and shows the spanky button again beside hollow
	/// bullets.
	/// </summary>
	void tutorial_game_5_5 ()
	{
		btn_pause.SetActive (true);
		myautofire.isfiring = false;
		mycreatemutantes.UnfreezeAllanimations ();
		btn_extras_spankys.SetActive (true);
		steps_games [8].SetActive (false);
		button_item.OnUp -= tutorial_game_5_5;
	}

	/// <summary>
	/// Replaces the dogs power with radar and watches fire presses.
	/// </summary>
	void tutorial_game_6_1 ()
	{
		btn_extras_dogs.SetActive (false);
		myautofire.allow_dogs = false;
		
		btn_extras_radar.SetActive (true);
		myautofire.allow_radar = true;

		button_item = btn_fire.GetComponentInChildren<tk2dUIItem>();
		button_item.OnDown += check_tutorial_game_6_2;
	}

	/// <summary>
	/// Unlike tutorial 2, the hook stays until a shot is fired without the crosshair, so every
	/// zoomed shot keeps it armed.
	/// </summary>
	void check_tutorial_game_6_2 ()
	{
		if (!myautofire.gui_zoom_mirilla.enabled) {

			myautofire.isfiring = true;
			mycreatemutantes.freezeAllanimations ();

			remember_zoom.SetActive (true);
			button_item.OnDown -= check_tutorial_game_6_2;

			button_item = btn_zoom.GetComponentInChildren<tk2dUIItem>();
			button_item.OnDown += check_tutorial_game_6_2_B;
		}
	}
		
	void check_tutorial_game_6_2_B ()
	{
		myautofire.isfiring = false;
		mycreatemutantes.UnfreezeAllanimations ();
		remember_zoom.SetActive (false);
		button_item.OnDown -= check_tutorial_game_6_2_B;
	}

	/// <summary>
	/// Locks player movement and hides the arrows. After 0.5 s it shows them one at a time.
	/// </summary>
	void tutorial_game_7_1 ()
	{
		btn_pause.SetActive (false);
		
		btn_extras_dogs.SetActive (false);
		myautofire.allow_dogs = false;

		btn_right.SetActive (false);
		btn_left.SetActive (false);

		myautofire.freezeMovingOnPlay = true;		

		Invoke ("showarrows", 0.5f);

		InvokeRepeating ("raycastzombies_tutorial", 0.1f, 0.025f);

	}
	
	/// <summary>
	/// Shows overlay 5 and pulses the left button to 1.2 scale, ping-ponging every 0.5 s. It also
	/// shows the left mark, but only when both marks exist, and polls the player's position every
	/// 0.1 s.
	/// </summary>
	void showarrows ()
	{
		steps_games [5].SetActive (true);
		btn_right.SetActive (true);
		btn_left.SetActive (true);

		btn_zoom.SetActive (false);
		
		InvokeRepeating ("tuto7_posmove", 0.1f, 0.1f);
		
		//pulsar los de mover
		iTween.ScaleTo (btn_left, iTween.Hash ("x", 1.2f, "y", 1.2f, "time", 0.5f, "easetype", "linear", "looptype", iTween.LoopType.pingPong));
		
		if (leftmovemark && rightmovemark) {
			leftmovemark.SetActive (true);
			rightmovemark.SetActive (false);
		}
		
	}
	
	/// <summary>
	/// Once the player's x passes below -2, movement is unlocked, the poll stops, and the left
	/// button is tweened back to scale 1.
	/// </summary>
	void tuto7_posmove ()
	{
		if (myautofire.playerPOS.x < -2f) {
			myautofire.freezeMovingOnPlay = false;
			CancelInvoke ("tuto7_posmove");
			tutorial_game_7_2 ();
			
			iTween.ScaleTo (btn_left, iTween.Hash ("x", 1f, "y", 1f, "time", 0.5f, "easetype", "linear"));

			if (leftmovemark && rightmovemark) {
				leftmovemark.SetActive (false);
				rightmovemark.SetActive (false);
			}
		}
	}

	void tutorial_game_7_2 ()
	{
		btn_pause.SetActive (true);
		btn_zoom.SetActive (true);
		
		steps_games [5].SetActive (false);
		
		// Waits for the objective counter to reach exactly 1 before the right-move lesson starts.
		InvokeRepeating ("check_game_7", 0.1f, 0.1f);
		
	}
	
	void check_game_7 ()
	{
		if (DeadHunter.zombies_objetivo == 1) {
			
			showarrows_2 ();
		}
	}
	
	/// <summary>
	/// Stops the counter poll, shows overlay 5 again and starts the "cambiazoom" coroutine on
	/// AutoFireCS by name. It then pulses the right button and shows the right mark while polling
	/// for x above 7.7.
	/// </summary>
	void showarrows_2 ()
	{
		
		CancelInvoke ("check_game_7");
		
		steps_games [5].SetActive (true);
		btn_right.SetActive (true);
		btn_left.SetActive (true);
		
		if (myautofire) {
			myautofire.StartCoroutine ("cambiazoom");
		}
		
		InvokeRepeating ("tuto7_posmove2", 0.1f, 0.1f);
		
		//pulsar los de mover
		iTween.ScaleTo (btn_right, iTween.Hash ("x", 1.2f, "y", 1.2f, "time", 0.5f, "easetype", "linear", "looptype", iTween.LoopType.pingPong));
		
		if (leftmovemark && rightmovemark) {
			
			leftmovemark.SetActive (false);
			rightmovemark.SetActive (true);
		}
		
	}
	
	void tuto7_posmove2 ()
	{
		if (myautofire.playerPOS.x > 7.7f) {
			CancelInvoke ("tuto7_posmove2");
			tutorial_game_7_3 ();
			
			iTween.ScaleTo (btn_right, iTween.Hash ("x", 1f, "y", 1f, "time", 0.5f, "easetype", "linear"));
		}
	}

	/// <summary>
	/// Ends tutorial 7 by restoring pause and zoom, hiding overlay 5 and clearing both marks.
	/// </summary>
	void tutorial_game_7_3 ()
	{
		btn_pause.SetActive (true);
		btn_zoom.SetActive (true);
		
		steps_games [5].SetActive (false);
		
		if (leftmovemark && rightmovemark) {
			leftmovemark.SetActive (false);
			rightmovemark.SetActive (false);
		}
	}
		
		
		
		
	void Update ()
	{	
	}

	/// <summary>
	/// Subscribed to OnUp in Start despite its name. It removes its own hook, lowers the window
	/// flag and starts the mission only when a MissionControl was found.
	/// </summary>
	void HandleButtonDownEvent ()
	{
		tk2dUIItem btnitem = missions_screen_btn_siguiente.GetComponent<tk2dUIItem> ();
		btnitem.OnUp -= HandleButtonDownEvent;
		
		if (missionsScreen) {
			DeadHunter.is_ui_window_opened = false;
			missionsScreen.play ();
		}
	}
	
}
