using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Global game state: modes, flags, settings and tuning values, read and written directly by the
/// other scripts. As the component of scene "intro" it stores the install date on the first run,
/// counts days and sessions, loads the saved settings and then loads "main".
/// </summary>
public class DeadHunter : MonoBehaviour {

	public enum calidad { baja, alta }

	// MODOS (el juego publicado los tiene todos apagados)
	public static bool MODE_DEVELOPER = false;
	public static bool MODE_EXTREME = false;
	public static bool MODE_EXTREMEv2 = false;
	public static bool MODE_LEVEL_EDITOR = false;
	public static bool MODE_LEVEL_LOCAL_EDITOR = false;
	public static bool MODE_LEVEL_TEST = false;
	public static bool MODE_LEVEL_LOADFROMRESOURCES = false;
	public static bool MODE_TEST_LOCALMISSION = false;
	public static bool MODE_MULTIPLAYER = false;
	public static bool MODE_MULTIPLAYER_ISZOMBIE = false;
	public static bool MODE_SCENEPREVIEW = false;
	public static bool MODE_CUTSCENE = false;
	public static bool MODE_TRAILER = false;
	public static bool MODE_BONUS = false;
	public static bool FirstLoadFromAssetBundle = false;
	public static int ZHunterAssetBundleVersion = 1;
	public static int SCENEPREVIEW = 0;
	public static int region_multiplayer = 0;
	public static bool show_MODE_EXTREME = false;

	// TELEMETRIA / DEPURACION
	public static bool ALLOW_LOGGER = false;
	public static bool sendGA = true;
	public static bool REGISTRY_METRICAS_LOCALLY = true;
	public static bool doBackup = true;
	public static string ultima_pantalla_visitada = string.Empty;

	// OPCIONES (las que guardan options y button_onoff)
	public static float music_volumen = 0.15f;
	public static float effects_volumen = 1f;
	public static bool ALLOW_NOTIFICATIONS = true;
	public static bool allow_temp_notifications = true;
	public static bool show_shadows = false;
	public static bool show_HIGH_EFFECTS = false;
	public static bool show_GLOW_EFFECTS = true;
	public static bool show_SpecialEffectsFX = true;
	public static bool show_bloodfx = true;
	public static bool show_everyplay = false;
	public static int ejes = 1;
	public static int maxFramesPerSecond = 30;
	public static float multiplier_cam_size_aditional = 0f;
	public static float move_sensibilidad_default = 1f;
	public static float move_sensibilidad_min = 0.5f;
	public static float move_sensibilidad_scalon = 0.1f;
	public static calidad resolucion = calidad.alta;

	// ESTADO DE LA INTERFAZ
	public static bool is_ui_window_opened = false;
	public static bool open_ui_options = false;
	public static bool press_android_button = false;
	public static bool nopausestatus = false;
	public static bool hasupdateeweapon = false;
	public static bool show_daily_reward = true;
	public static int show_note_unlocked = 0;
	public static int[] notes_check = new int[16];
	public static int[] notes_values_check = new int[16];
	public static int shop_show_id_weapon = 0;
	public static bool shop_show_best_weapon = false;
	public static int shop_pack_consumibles_count = 10;
	public static int zombie_permitted_inRoom = 0;
	public static int tutorial_status = INITIAL_CONTENT.TUTORIAL_STATUS;
	public static int lastTipNumber = 10;

	// PARTIDA
	public static int status_game = 0;
	public static int zombies_died = 0;
	public static int zombies_objetivo = 0;
	public static int headshots = 0;
	public static int disparos = 0;
	public static int humanos_alcanzados = 0;
	public static bool iscompleted = false;
	public static bool has_disparado_humano = false;
	public static string ultimo_zombie = string.Empty;
	public static bool iszoom = false;
	public static bool CriticalHit = false;
	public static int partidasjugadas = 0;
	public static int counter_playbeZombie = 0;
	public static int not_recomended_requeriments_weapon = 0;
	public static int secretbox_dinero_conseguido = 0;
	public static float SpeedSlowMotions = 0.4f;
	public static float action_dog_time = 5f;
	public static float tiempo_para_consumibles = 10f;
	public static float time_to_destroy_zombies_fired = 5f;
	public static float factor_damage_objetive = 1f;
	public static float multiplicador_potencia_misionessecundarias = 1f;
	public static float multiplicador_rank = 1f;

	// VALORES DEL JUEGO
	public static int num_max_status = 4;
	public static float zoom_max_value = 60f;
	public static float stability_max_value = 50f;
	public static int numero_regiones = 5;
	public static int nivel_id_completado = 99;
	public static int ultimo_id_superzombie = 38;
	public static int gold_unlock_map2 = 100;
	public static int gold_unlock_map3 = 200;
	public static int gold_unlock_map4 = 300;
	public static int gold_unlock_map5 = 400;
	public static int money_for_each_extra = 2;
	public static int money_for_headshot = 4;
	public static int multiplier_coins = 1;
	public static int multiplier_secretbox = 1;
	public static int heart_every_minutes = 10;
	public static int partidas_multiplo_daily_weapons = 5;
	public static int secondsNextDaily = 86400;
	public static int[] secretbox_master_types_series = new int[] {0, 1, 2, 3, 4, 5, 0}; // 0 = dinero; 1 = oro; 2 = spankys; 3 = holowas; 4 = radar; 5 = perro
	public static int[] secretbox_money_values = new int[] {-50, 50, 100, 150, 200, 50};
	public static int[] secretbox_max_other = new int[] {1, 1, 2, 3};

	// DIAS Y SESIONES
	public static int actualday = 0;
	public static int dayslogged = 0;
	public static int contadorsegundosjugados = 0;

	// TIENDA / OFERTAS
	public static string iabbillingid = string.Empty;
	public static string lastIAPPurchased = string.Empty;
	public static bool openIAPforOffer = false;
	public static bool starterlastopportunidad = false;
	public static int starterpackSecondsAvailable = 3600;
	public static string missiontoshowstarterpack = string.Empty;

	// PUBLICIDAD
	public static string LibreriaPubliAndroid = string.Empty;
	public static bool admob_session_initiated = false;
	public static bool show_admob = false;
	public static bool cached_admob = false;
	public static int counter_show_admob = 0;
	public static int frecuencia_show_admob = 3;
	public static int mission_map_to_show_admob = 3;

	// FACEBOOK / GOOGLE PLAY
	public static bool googleplay_try_connection = false;
	public static int gold_for_login_facebook = 10;
	public static int dogs_for_login_facebook = 3;
	public static int money_for_each_fb_friend = 100;
	public static int max_friends_rewards = 3;
	public static int max_dogs_received_facebook_each_time = 1;
	public static int OneDogEverySeconds = 3600;
	public static int GetOneDogEverySeconds = 3600;
	public static int RequestOneDogEverySeconds = 3600;
	public static int max_zombies_killed = 1000000;

	// NOTIFICACIONES
	public static List<string> notif_id = new List<string>();
	public static List<int> notif_upgrade_weapon = new List<int>();
	public static List<string> notif_upgrade_mejoraname = new List<string>();
	public static List<string> notif_upgrade_mejoraarmaname = new List<string>();
	public static bool PUSH_active = false;
	public static string PUSH_GIFT = string.Empty;
	public static string push_message_id = string.Empty;
	public static string push_message_description = string.Empty;
	public static bool push_message_opened = false;

	// EDITOR DE MAPAS
	public static bool downloadFromURL = false;
	public static string URLLevel = string.Empty;
	public static string TestScene = string.Empty;

	float inicio_contador;
	static DeadHunter contador;

	IEnumerator Start () {
		// Stays through every scene to count the played time; a new start (intro again) takes over.
		if(contador) Destroy(contador.gameObject);
		contador = this;
		DontDestroyOnLoad(gameObject);
		inicio_contador = Time.realtimeSinceStartup;
		contar_dias(DateTime.Now);
		// The reward system in use is on (its flag is read by the events that belong to it, e.g. generatorCoins).
		PlayerPrefs.SetInt(INITIAL_CONTENT.REWARD_SYSTEMS[INITIAL_CONTENT.REWARD_SYSTEM], 1);
		// The saved backup is read back after a new save's balances: its rank keeps a lower game from overwriting it.
		if(doBackup) Backup.Backup_load_from_file();
		// The bundled missions are copied once, as the mission screen does, before any scene reads them (the bonus room too).
		SaveMissions.checkpath();
		if(SaveLoadData.loadInt("isCopyScenes",0) != 1 && !MODE_LEVEL_LOADFROMRESOURCES){
			SaveMissions.copyResourcesToDocuments();
			SaveLoadData.saveInt("isCopyScenes",1);
		}
		// The built-in or saved config, then the server's if it is newer (ServerData).
		ServerData.checkLocalPath();
		ServerData.getLocalData();
		yield return StartCoroutine(ServerData.GetServerData());
		cargar_opciones();
		Application.LoadLevel("main");
	}

	// This session's played seconds (contadorsegundosjugados), added to the saved "timeplayed" once a
	// minute: the starter pack's window is measured in both.
	void Update () {
		contadorsegundosjugados = (int)(Time.realtimeSinceStartup - inicio_contador);
		if(contadorsegundosjugados >= 60){
			PlayerPrefs.SetInt("timeplayed", PlayerPrefs.GetInt("timeplayed", 0) + contadorsegundosjugados);
			inicio_contador += contadorsegundosjugados;
			contadorsegundosjugados = 0;
		}
	}

	/// <summary>
	/// Per-mission counters, cleared before each mission is played or simulated. The modes stay.
	/// </summary>
	public static void resetgamevalues(){
		zombies_died = 0;
		zombies_objetivo = 0;
		headshots = 0;
		disparos = 0;
		humanos_alcanzados = 0;
		iscompleted = false;
		has_disparado_humano = false;
		ultimo_zombie = string.Empty;
	}

	/// <summary>
	/// Stores the install date on the first run (seconds of ConvertTime, as its readers expect) and
	/// counts one session. actualday is the day number since the install day. dayslogged counts
	/// consecutive days played: one more on the day after the last day seen, back to 0 after a gap.
	/// </summary>
	public static void contar_dias(DateTime ahora){
		int segundos = (int)ConvertTime.convert_seconds(ahora);
		if(!EncryptedPlayerPrefs.HasKey("install_date")){
			EncryptedPlayerPrefs.SetInt("install_date", segundos);
			// A new save starts with INITIAL_CONTENT's balances.
			SaveLoadData.saveInt("money", INITIAL_CONTENT.MONEY);
			SaveLoadData.saveInt("gold", INITIAL_CONTENT.GOLD);
			SaveLoadData.saveFloat("rank", INITIAL_CONTENT.RANK);
			// The two pistols, owned and equipped; the upgrade screen's tutorial is owed until its first visit.
			SaveLoadData.saveInt("weapon_0_unlocked", INITIAL_CONTENT.WEAPON_0_UNLOCKED);
			SaveLoadData.saveInt("weapon_1_unlocked", INITIAL_CONTENT.WEAPON_1_UNLOCKED);
			SaveLoadData.saveInt("status_weapon_0_zoom", INITIAL_CONTENT.STATUS_WEAPON_0_ZOOM);
			SaveLoadData.saveInt("id_arma_selected", INITIAL_CONTENT.SELECTED_WEAPON_ID);
			SaveLoadData.saveInt("id_arma_primaria", INITIAL_CONTENT.PRIMARY_WEAPON_ID);
			SaveLoadData.saveInt("id_arma_secundaria", INITIAL_CONTENT.SECONDARY_WEAPON_ID);
			SaveLoadData.saveInt("show_improve_tutorial", INITIAL_CONTENT.IMPROVE_TUTORIAL);
		}
		actualday = segundos / 86400 - EncryptedPlayerPrefs.GetInt("install_date", segundos) / 86400;
		dayslogged = SaveLoadData.loadInt("dias_consecutivos", 0);
		int ultimodia = SaveLoadData.loadInt("ultimo_dia_jugado", actualday);
		if(actualday == ultimodia + 1){
			dayslogged++;
		}else if(actualday > ultimodia + 1){
			dayslogged = 0;
		}
		SaveLoadData.saveInt("dias_consecutivos", dayslogged);
		if(actualday > ultimodia || !SaveLoadData.exist("ultimo_dia_jugado")){
			SaveLoadData.saveInt("ultimo_dia_jugado", actualday);
		}
		PlayerPrefs.SetInt("sesiones", PlayerPrefs.GetInt("sesiones", 0) + 1);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Reads back what options, button_onoff, the store and ServerData saved, with the same keys.
	/// </summary>
	public static void cargar_opciones(){
		music_volumen = PlayerPrefs.GetFloat("music", music_volumen);
		effects_volumen = PlayerPrefs.GetFloat("soundfx", effects_volumen);
		ALLOW_NOTIFICATIONS = PlayerPrefs.GetInt("allow_notifications", ALLOW_NOTIFICATIONS ? 1 : 0) > 0;
		show_shadows = PlayerPrefs.GetInt("allow_shadows", show_shadows ? 1 : 0) > 0;
		show_HIGH_EFFECTS = PlayerPrefs.GetInt("fov_effect", show_HIGH_EFFECTS ? 1 : 0) > 0;
		show_bloodfx = PlayerPrefs.GetInt("show_bloodfx", show_bloodfx ? 1 : 0) > 0;
		ejes = PlayerPrefs.GetInt("axis", ejes);
		multiplier_cam_size_aditional = PlayerPrefs.GetFloat("cam_aditional", multiplier_cam_size_aditional);
		FirstLoadFromAssetBundle = PlayerPrefs.GetInt("loadAssetBundle", FirstLoadFromAssetBundle ? 1 : 0) != 0;
		ZHunterAssetBundleVersion = PlayerPrefs.GetInt("AssetBundleVersion", ZHunterAssetBundleVersion);
		tutorial_status = SaveLoadData.loadInt("tutorial_status", tutorial_status);
		int extreme = SaveLoadData.loadInt("mode_extreme", 0);
		MODE_EXTREME = extreme >= 1;
		MODE_EXTREMEv2 = extreme >= 2;
		multiplier_coins = SaveLoadData.loadInt("multiplier_coins", multiplier_coins);
		multiplier_secretbox = SaveLoadData.loadInt("multiplier_secretbox", multiplier_secretbox);
		heart_every_minutes = SaveLoadData.loadInt("heart_every_minutes", heart_every_minutes);
	}
}
