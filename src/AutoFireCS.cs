using UnityEngine;
using System.Collections;

/// <summary>
/// The player's weapon and HUD controller on PlayerAndCamerasPrefab: starts the round, fires the selected weapon at
/// what the aim ray meets, counts kills and headshots in DeadHunter and ends the round with final.
/// </summary>
public class AutoFireCS : MonoBehaviour {

	public event System.Action OnEndGame;

	public Transform player,mytransform;
	public Camera camaraplayer,camaraUI;
	public GameObject gui_mirilla;
	public Renderer gui_zoom_mirilla;
	public tk2dUIProgressBar scrollzoombar;
	public SpawnPlayerValues[] spawnplayervalues;
	public int spawnID;
	public Vector3 look_position,lastzombiemordiendo_pos,playerPOS;

	public GameObject btn_pausa,btn_cambiarweapon,btn_fire,btn_zoom,btn_recargarmanual;
	public GameObject zombies_uipanel_obj,weapon_models,ui_aceptar_powerup,ui_comprar_mas;
	public GameObject dog_prefab,fx_consumibles;
	public tk2dTextMesh balas_text,zombies_text,humanos_text;

	public bool isfiring,endgame,freezeMovingOnPlay,open_question_powerups,login_to_fb_opened;
	public bool allow_swap_weapon=true,allow_spankys=true,allow_hollows=true,allow_dogs=true,allow_radar=true;

	public int balas,spankys,hollows,radars,dogs;
	bool empezado,finalizado,recargando;
	string powerup_pendiente;
	createmutantes mycreatemutantes;

	void Awake () {
		// The aim, along which ModeTutorial looks for a zombie in sight.
		mytransform = player;
	}

	void Start () {
		mycreatemutantes = FindObjectOfType<createmutantes>();
		// The weapon chosen on the missions screen; a room opened straight away uses the saved one, as MissionControl does.
		if(!WeaponsManager.weapons_loaded || WeaponsManager.id_arma_selected == -1) {
			WeaponsManager.Load_armas();
			WeaponsManager.id_arma_selected = SaveLoadData.loadInt("id_arma_selected",0);
			WeaponsManager.update_parameters_selected();
		}
		balas = WeaponsManager.selected_actual_capacity;

		GameObject spawnsplayer = GameObject.Find("SpawnsPlayer");
		if(spawnsplayer) {
			spawnplayervalues = spawnsplayer.GetComponentsInChildren<SpawnPlayerValues>();
			spawnID = LoadMission.SpawnPlayerID;
			transform.position = spawnplayervalues[spawnID].transform.position + new Vector3(LoadMission.initialposXoffset,0,0);
			player.eulerAngles = LoadMission.initialrotation;
		}
		ui_aceptar_powerup.SetActive(false);
		ui_comprar_mas.SetActive(false);
		update_powers_from_secretbox();
		update_hud();
	}

	void Update () {
		// where the player's camera (the aim) has been moved to
		playerPOS = player.position;
		look_position = player.position;
	}

	/// <summary>
	/// The start button of the ready screen (or the bonus and intro modes) begins the round.
	/// </summary>
	public void startgame () {
		empezado = true;
		endgame = false;
		isfiring = false;
		// Region 1's diary days 1-8 each teach with their in-game tutorial, the first time that day is reached; the
		// first one starts the zombies itself, once the player has found one and pressed fire.
		int tut = LoadMission.number_mission;
		bool primero = false;
		if(LoadMission.mission_map == 1 && LoadMission.mission_type == 1 && tut <= 8 && tut > DeadHunter.tutorial_status
			&& !DeadHunter.MODE_TEST_LOCALMISSION) {
			GameObject obj = Instantiate(Resources.Load("Prefabs/MODE_TUTORIAL")) as GameObject;
			obj.name = "MODE_TUTORIAL";
			obj.GetComponent<ModeTutorial>().ActivarTutorialGame(tut);
			primero = tut == 1 && DeadHunter.tutorial_status == 1;
		}
		if(mycreatemutantes && DeadHunter.status_game != 2 && !primero) {
			mycreatemutantes.activarZombies();
		}
		Metricas.played_tiempo_inicial = Time.time;
		Metricas.played_arma_primaria_usada = WeaponsManager.id_arma_primaria;
		Metricas.played_arma_secundaria_usada = WeaponsManager.id_arma_secundaria;
		Metricas.played_potencia_arma_primaria = WeaponsManager.selected_actual_power;
		Metricas.played_potencia_recomendada = LoadMission.mission_recomended_power;
	}

	/// <summary>
	/// The fire button: the shot leaves a moment later and the next one waits for the weapon's cadence.
	/// </summary>
	void press_fire () {
		if(!empezado || endgame || isfiring || recargando || DeadHunter.status_game != 2) {
			return;
		}
		isfiring = true;
		Invoke("disparar",0.05f);
	}

	void disparar () {
		if(endgame) {
			return;
		}
		int id = WeaponsManager.id_arma_selected;
		balas--;
		DeadHunter.disparos++;
		Metricas.played_balas_primarias_gastadas++;
		RaycastHit hit;
		if(Physics.Raycast(player.position,player.forward,out hit,10000)) {
			impacto(hit,player.forward * WeaponsManager.forceShoot[id]);
		}
		update_hud();
		if(balas <= 0) {
			action_recarga();
		} else {
			Invoke("listo",WeaponsManager.time_next_fire[id]);
		}
	}

	void listo () {
		isfiring = false;
	}

	void impacto (RaycastHit hit, Vector3 fuerza) {
		bonusbox caja = hit.collider.GetComponentInParent<bonusbox>();
		if(caja) {
			caja.activarCaja(fuerza,hit.point);
			return;
		}
		boxhelp secretbox = hit.collider.GetComponentInParent<boxhelp>();
		if(secretbox) {
			secretbox.oldstatus = DeadHunter.status_game;
			secretbox.desactivarCaja(fuerza,hit.point,balas <= 0);
			return;
		}
		PersonControl2 pc = hit.transform.root.GetComponent<PersonControl2>();
		if(!pc || pc.isdead) {
			return;
		}
		// Head 1 (double damage), chest and body 3, limbs 2 (half damage).
		int zona = 2;
		float multiplier = 0.5f;
		if(hit.transform == pc.cuello) {
			zona = 1;
			multiplier = 2f;
		} else if(hit.transform == pc.pecho || hit.transform == pc.centro || hit.transform == pc.transform) {
			zona = 3;
			multiplier = 1f;
		}
		bool humano = pc.ishuman;
		pc.activaBody(WeaponsManager.selected_actual_power,multiplier,fuerza,hit.transform,hit.point,zona);
		Metricas.played_disparos_alcanzados_primaria++;
		if(humano) {
			DeadHunter.has_disparado_humano = true;
			final(false);
		} else if(pc.isdead) {
			DeadHunter.zombies_died++;
			DeadHunter.zombies_objetivo = Mathf.Min(DeadHunter.zombies_objetivo+1,LoadMission.mission_zombies_objetive);
			DeadHunter.ultimo_zombie = pc.name;
			Metricas.played_zombies_matados_primaria++;
			Metricas.estadisticas_saveIntIncremental("zombies_killed",1);
			SaveLoadData.saveIntIncremental("zombies_killed",1);
			DailyAchievementsManager.AddProgress(DailyAchievementType.KILL_ZOMBIES,1,null);
			if(zona == 1) {
				DeadHunter.headshots++;
				Metricas.played_headshots_primaria++;
				Metricas.estadisticas_saveIntIncremental("zombies_headshots",1);
			}
			alerta_panel_zombies();
			if(DeadHunter.zombies_objetivo >= LoadMission.mission_zombies_objetive && !endgame) {
				final(true);
			}
		}
	}

	/// <summary>
	/// Reloads the magazine; a reload of type 1 puts the rounds in one at a time.
	/// </summary>
	public void action_recarga () {
		if(recargando || endgame) {
			return;
		}
		int id = WeaponsManager.id_arma_selected;
		float tiempo = WeaponsManager.time_next_recarga[id];
		if(WeaponsManager.tipo_recarga[id] == 1) {
			tiempo *= WeaponsManager.selected_actual_capacity - Mathf.Max(0,balas);
		}
		recargando = true;
		isfiring = true;
		Invoke("fin_recarga",tiempo);
	}

	void fin_recarga () {
		balas = WeaponsManager.selected_actual_capacity;
		recargando = false;
		isfiring = false;
		update_hud();
	}

	/// <summary>
	/// The round is over: the win or loss is kept for the result screen, which opens two seconds later.
	/// </summary>
	public void final (bool win) {
		if(finalizado) {
			return;
		}
		finalizado = true;
		endgame = true;
		isfiring = true;
		CancelInvoke("disparar");
		DeadHunter.iscompleted = win;
		LoadMission.last_mission_completado_played = win ? 1 : (DeadHunter.has_disparado_humano ? 2 : 3);
		Metricas.played_mission_completada = LoadMission.last_mission_completado_played;
		Metricas.played_tiempo_final = Time.time;
		Metricas.played_tiempousado = Time.time - Metricas.played_tiempo_inicial;
		Debug.Log(win ? "MISSION COMPLETED" : "MISSION FAILED");
		if(mycreatemutantes) {
			mycreatemutantes.findejuego();
		}
		if(OnEndGame != null) {
			OnEndGame();
		}
		if(!DeadHunter.MODE_BONUS) {
			Invoke("abrir_resultado",2f);
		}
	}

	void abrir_resultado () {
		GameObject resultado = Instantiate(Resources.Load("Prefabs/ui_resultado")) as GameObject;
		resultado.name = "ui_resultado";
	}

	/// <summary>
	/// A human was bitten: past the mission's limit of humans the round is lost.
	/// </summary>
	public void humano_atacado () {
		DeadHunter.humanos_alcanzados++;
		update_hud();
		if(DeadHunter.humanos_alcanzados >= LoadMission.human_died_permitted && !endgame) {
			final(false);
		}
	}

	/// <summary>
	/// A human is being bitten: the player is told where (the smart camera's view point over the bite).
	/// </summary>
	public void activarCamMordido (Vector3 pos) {
		if(!endgame) {
			Debug.Log("HUMANO MORDIDO: " + pos);
		}
	}

	public void add_zombie_panels_zombies () {
		update_hud();
	}

	public void alerta_panel_zombies () {
		update_hud();
		if(zombies_uipanel_obj.activeSelf) {
			iTween.ScaleTo(zombies_uipanel_obj,iTween.Hash("x",1.2f,"y",1.2f,"time",0.25f,"looptype",iTween.LoopType.none));
		}
	}

	void update_hud () {
		balas_text.text = Mathf.Max(0,balas) + "/" + WeaponsManager.selected_actual_capacity;
		balas_text.Commit();
		zombies_text.text = DeadHunter.zombies_objetivo + "/" + LoadMission.mission_zombies_objetive;
		zombies_text.Commit();
		humanos_text.text = DeadHunter.humanos_alcanzados + "/" + LoadMission.human_died_permitted;
		humanos_text.Commit();
	}

	/// <summary>
	/// The power-ups in store may have changed (a secret box, a gift): read them again.
	/// </summary>
	public void update_powers_from_secretbox () {
		spankys = SaveLoadData.loadInt("spankys",0);
		hollows = SaveLoadData.loadInt("bullets_hollow",0);
		radars = SaveLoadData.loadInt("radarcells",0);
		dogs = SaveLoadData.loadInt("dogs_received",0);
		foreach(ui_consumibles ui in FindObjectsOfType<ui_consumibles>()) {
			ui.update_values();
		}
	}

	public void add_dogs_from_fb () {
		update_powers_from_secretbox();
	}

	public void desactivaButtonsTutorial () {
		botones(false);
	}

	public void ReactivaButtonsTutorial () {
		botones(true);
	}

	void botones (bool activos) {
		btn_fire.SetActive(activos);
		btn_zoom.SetActive(activos);
		btn_pausa.SetActive(activos && !DeadHunter.MODE_BONUS);
		btn_recargarmanual.SetActive(activos);
		btn_cambiarweapon.SetActive(activos && allow_swap_weapon);
	}

	/// <summary>
	/// Back from the intro's cut-scene cameras to the player's.
	/// </summary>
	public void end_cutscene_02 () {
		camaraplayer.enabled = true;
		camaraUI.gameObject.SetActive(true);
	}

	/// <summary>
	/// Zoom in or out with the weapon's zoom, over a few frames.
	/// </summary>
	IEnumerator cambiazoom () {
		DeadHunter.iszoom = !DeadHunter.iszoom;
		float fov = DeadHunter.iszoom ? 60f / Mathf.Max(1f,WeaponsManager.selected_actual_zoom) : 60f;
		gui_zoom_mirilla.enabled = DeadHunter.iszoom;
		gui_mirilla.SetActive(!DeadHunter.iszoom);
		scrollzoombar.Value = DeadHunter.iszoom ? 1f : 0f;
		for(int i = 0; i < 5; i++) {
			camaraplayer.fieldOfView = Mathf.Lerp(camaraplayer.fieldOfView,fov,0.5f);
			yield return null;
		}
		camaraplayer.fieldOfView = fov;
	}

	void press_zoom () {
		if(empezado && !endgame) {
			StartCoroutine("cambiazoom");
		}
	}

	/// <summary>
	/// The pause button and the back key: time stops under the pause window until ControlPause resumes.
	/// </summary>
	void pause () {
		if(endgame || Time.timeScale == 0) {
			return;
		}
		Time.timeScale = 0;
		DeadHunter.is_ui_window_opened = true;
		Instantiate(Resources.Load("Prefabs/UIPause"));
	}

	/// <summary>
	/// The extras buttons: one of that power-up is used while the round allows it, after the ui_aceptar_powerup
	/// question (time stopped) when open_question_powerups is set; with none left ui_comprar_mas opens.
	/// </summary>
	void use_spankys () {
		pedir_powerup("spanky",allow_spankys);
	}

	void use_hollows () {
		pedir_powerup("hollow",allow_hollows);
	}

	void use_dogs () {
		pedir_powerup("dog",allow_dogs);
	}

	void use_radar () {
		pedir_powerup("radar",allow_radar);
	}

	void pedir_powerup (string objeto, bool permitido) {
		if(!empezado || endgame || !permitido || DeadHunter.is_ui_window_opened) {
			return;
		}
		powerup_pendiente = objeto;
		GameObject ventana = SaveLoadData.loadInt(clave_powerup(),0) <= 0 ? ui_comprar_mas : (open_question_powerups ? ui_aceptar_powerup : null);
		if(ventana) {
			ventana.SetActive(true);
			Time.timeScale = 0;
			DeadHunter.is_ui_window_opened = true;
		} else {
			usar_powerup();
		}
	}

	// the saved count of each power-up, as ui_consumibles reads it
	string clave_powerup () {
		switch(powerup_pendiente) {
		case "spanky": return "spankys";
		case "hollow": return "bullets_hollow";
		case "dog": return "dogs_received";
		default: return "radarcells";
		}
	}

	void activate_powerup () {
		no_activate_powerup();
		usar_powerup();
	}

	void usar_powerup () {
		SaveLoadData.saveIntIncremental(clave_powerup(),-1);
		switch(powerup_pendiente) {
		case "spanky":
			Metricas.played_spankys_consumidos++;
			Metricas.estadisticas_saveIntIncremental("spankys_usados",1);
			// slow motion for the consumables' time; a second one meanwhile makes it last from now
			if(!IsInvoking("fin_slowmotion")) {
				mycreatemutantes.UpdateSpeedAllanimations(true);
				mycreatemutantes.activarSpankyMatZombies();
				mycreatemutantes.freeze_rain();
				AICar car = FindObjectOfType<AICar>();
				if(car) {
					car.slowmotion_ON();
				}
			}
			CancelInvoke("fin_slowmotion");
			Invoke("fin_slowmotion",DeadHunter.tiempo_para_consumibles);
			fx_consumibles.SetActive(true);
			fx_consumibles.SendMessage("activafreeze");
			break;
		case "hollow":
			Metricas.played_bulletshollows_consumidos++;
			fx_consumibles.SetActive(true);
			fx_consumibles.SendMessage("activared");
			break;
		case "radar":
			Metricas.played_radar_consumidos++;
			// the people are marked, and after the consumables' time their marks fade away
			mycreatemutantes.activarRadarMatPersons();
			mycreatemutantes.Invoke("desactivarRadarMatPersons",DeadHunter.tiempo_para_consumibles);
			break;
		case "dog":
			Metricas.played_dogs_consumidos++;
			// the dog runs from the player to the zombie that threatens a civilian most
			GameObject perro = Instantiate(dog_prefab,transform.position,Quaternion.identity) as GameObject;
			dogControl dc = perro.GetComponent<dogControl>();
			PersonControl2 zombie = mycreatemutantes.zombieMasPeligrosoParaPerro();
			dc.targetOfthePerson = zombie ? zombie.transform : null;
			dc.isActive = true;
			mycreatemutantes.dogstr.Add(perro.transform);
			mycreatemutantes.dogs_controls.Add(dc);
			mycreatemutantes.create_dog_warning();
			break;
		}
		Debug.Log("POWERUP: " + powerup_pendiente);
		DailyAchievementsManager.AddProgress(DailyAchievementType.USE_OBJECT,1,powerup_pendiente);
		update_powers_from_secretbox();
	}

	void fin_slowmotion () {
		mycreatemutantes.UpdateSpeedAllanimations(false);
		mycreatemutantes.desactivarSpankyMatZombies();
		mycreatemutantes.UNfreeze_rain();
		AICar car = FindObjectOfType<AICar>();
		if(car) {
			car.slowmotion_OFF();
		}
	}

	/// <summary>
	/// The cancel of the power-up question or the close of the buy-more window (also the back key): time goes on.
	/// </summary>
	void no_activate_powerup () {
		ui_aceptar_powerup.SetActive(false);
		ui_comprar_mas.SetActive(false);
		Time.timeScale = 1;
		DeadHunter.is_ui_window_opened = false;
	}
}
