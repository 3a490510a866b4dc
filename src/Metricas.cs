/*
 * Keeps per-mission gameplay counters in static fields and turns them into named parameter maps
 * keyed by a mission id. When DeadHunter.REGISTRY_METRICAS_LOCALLY is set, it also appends
 * semicolon-separated rows to a local log file. A second store, the Datos dictionary, holds
 * running integer statistics as strings and rewrites its own file after every change. Both files
 * live in the folder chosen by checkpath; the statistics methods call it themselves, but the
 * log-appending methods rely on filepath already being set. The send methods read the played_
 * fields as they are at call time, and resetall zeroes them, so counters keep growing until
 * resetall runs.
 */
using UnityEngine;
using System.Collections.Generic;

using System.IO;
using System;

/// <summary>
/// Every member except the empty Start is static, so all counters and the Datos store are shared by
/// the whole process, however many instances of this component exist.
/// </summary>
public class Metricas : MonoBehaviour 
{
	public static bool flurry_session_initiated;
	
	//mision id
	public static int played_region,played_type_mission, played_mission_number,played_mission_completada;
	
	//time about mission
	public static float played_tiempo_inicial, played_tiempo_final, played_tiempousado;
	
	//armas utilizadas
	public static int played_arma_primaria_usada, played_arma_secundaria_usada;
	
	//balas gastadas
	public static int played_balas_primarias_gastadas, played_balas_secundarias_gastadas;
	
	//disparosalcanzados 
	public static int played_disparos_alcanzados_primaria, played_disparos_alcanzados_secundaria;
	
	//zombiesmatados
	public static int played_zombies_matados_primaria, played_zombies_matados_secundaria;
	
	//monedas comseguidas
	public static int played_monedas_ganadas;
	
	//headshots
	public static int played_headshots_primaria, played_headshots_secundaria;
	
	//potencias de las armas
	public static float played_potencia_arma_primaria,played_potencia_recomendada;
	/// <summary>
	/// Each stat pairs the primary weapon's value with a recommended value. The local log row
	/// writes all four pairs, but the event maps use only the potencia pair, as a difference.
	/// </summary>
	public static float played_estabilidad_arma_primaria,played_estabilidad_recomendada;
	public static float played_zoom_arma_primaria,played_zoom_recomendada;
	public static float played_capacidad_arma_primaria,played_capacidad_recomendada;
	
	//consumibles utilizados;
	public static int played_spankys_consumidos;
	public static int played_bulletshollows_consumidos;
	/// <summary>
	/// The dogs and radar counters go into sendMissionToFlurry's parameters but are not columns of
	/// the row written by add_datos_to_file.
	/// </summary>
	public static int played_dogs_consumidos;
	public static int played_radar_consumidos;
	
	//secretbox
	public static int played_secretbox_encontrados, played_secretbox_abierto, played_secretbox_contenido, played_secretbox_tipo;
	
	//datos locales
	public static Dictionary<string,string> Datos = new Dictionary<string, string>();
	
	/// <summary>
	/// Set to true only when estadisticas_load_from_file finds and parses the statistics file.
	/// </summary>
	public static bool estadisticas_fileloaded = false;
	/// <summary>
	/// Stays empty until checkpath runs. Paths are built by plain concatenation, so checkpath
	/// always leaves a trailing slash.
	/// </summary>
	public static string filepath = string.Empty;
	/// <summary>
	/// Target of the add_*_to_file methods; rows of several different shapes end up in this one
	/// file.
	/// </summary>
	public static string myfilename = "metricas.txt";
	/// <summary>
	/// Holds the serialized Datos store, written by estadisticas_save_to_file and read by
	/// estadisticas_load_from_file.
	/// </summary>
	public static string estadisticas_filename = "estadisticas.txt";
	
	
	
	/// <summary>
	/// Picks the folder for both files from the running platform and stores it in filepath.
	/// </summary>
	public static void checkpath(){
		
		if (Application.platform== RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
			filepath = Application.persistentDataPath+"/";
		} else if (Application.platform == RuntimePlatform.WindowsPlayer){
			// The Windows branch and the fallback branch produce the same path: a DataPlayer
			// folder beside the data folder. StreamWriter does not create missing folders, so that
			// folder must already exist for writes to succeed.
			filepath = Application.dataPath+"/../DataPlayer/";
		
		} else {
			filepath = Application.dataPath+"/../DataPlayer/";
		}
	
	}
	
	/// <summary>
	/// Zeroes the mission counters. played_tiempo_inicial, played_tiempo_final and the Datos store
	/// are left untouched.
	/// </summary>
	public static void resetall(){
		played_region = 0;
		played_type_mission = 0; 
		played_mission_number = 0;
		played_mission_completada = 0;
		played_tiempousado = 0;
		
		//armas utilizadas
		played_arma_primaria_usada = 0; played_arma_secundaria_usada = 0;
		
		//balas gastadas
		played_balas_primarias_gastadas = 0; played_balas_secundarias_gastadas = 0;
		
		//zombiesmatados
		played_zombies_matados_primaria= 0; played_zombies_matados_secundaria = 0;
		
		//disparosalcanzados 
		played_disparos_alcanzados_primaria= 0; played_disparos_alcanzados_secundaria = 0;
		
		//monedas conseguidas
		played_monedas_ganadas = 0; 
		
		//headshots
		played_headshots_primaria = 0; played_headshots_secundaria = 0;
		
		//potencias de las armas
		played_potencia_arma_primaria = 0; played_potencia_recomendada = 0;
		played_estabilidad_arma_primaria = 0; played_estabilidad_recomendada = 0;
		played_zoom_arma_primaria = 0; played_zoom_recomendada = 0;
		played_capacidad_arma_primaria = 0; played_capacidad_recomendada = 0;
		
		//consumibles utilizados;
		played_spankys_consumidos = 0;
		played_bulletshollows_consumidos = 0;
		played_secretbox_encontrados = 0; played_secretbox_abierto = 0;  played_secretbox_contenido = 0; played_secretbox_tipo = 0;
		played_dogs_consumidos = 0;
		played_radar_consumidos = 0;
	
	}
	
	// Use this for initialization
	void Start () 
	{
	}
	
	/// <summary>
	/// Takes the text itself, not a file path, and counts the lines StringReader yields. For
	/// example, "a\nb\n" gives 2 and an empty string gives 0.
	/// </summary>
	static int CountLinesInFile (string f)
	{
		int count =  0;  
		using (StringReader r = new StringReader (f))
		{
			 string line;  
			while ((line = r.ReadLine ()) != null)
			{   
				count++;
			}
		}
		return count;
	}
	
	/// <summary>
	/// Builds the mission id and passes the end-of-mission values. flurry_logJugada reads the
	/// spanky, hollow-bullet and secret-box counters straight from the static fields.
	/// </summary>
	public static void sendMissionToFlurry()
	{
		string missionid = formatMission (played_region, played_type_mission, played_mission_number);
		
		flurry_logJugada (missionid, played_mission_completada, played_tiempousado, played_arma_primaria_usada, played_arma_secundaria_usada,played_potencia_arma_primaria, played_potencia_recomendada, played_dogs_consumidos, played_radar_consumidos);
		
	}
	
	/// <summary>
	/// The start-of-mission variant passes only the mission id, both weapon ids and the potencia
	/// pair; consumable counts are read later from saved data.
	/// </summary>
	public static void sendInitialMissionToFlurry()
	{
		string missionid = formatMission (played_region, played_type_mission, played_mission_number);
		flurry_logInicioJugada(missionid, played_arma_primaria_usada, played_arma_secundaria_usada, played_potencia_arma_primaria, played_potencia_recomendada);
		
	}
	
	/// <summary>
	/// Builds a dotted id from region, remapped type and a two-digit mission number. For example,
	/// formatMission(2, 2, 7) gives "mission.2.4.07".
	/// </summary>
	public static string formatMission(int Nregion, int Ntype, int Nmission)
	{
		string sNMission = Nmission+string.Empty;
		// Pads single-digit numbers only; 12 stays "12" and 7 becomes "07".
		if (Nmission < 10) {
			sNMission = "0"+Nmission;
		}
		
		string stype = string.Empty;
		string strformat;
		// Swaps types 2 and 4 and keeps 1, 3 and 5. Any other type leaves stype empty, so
		// formatMission(1, 9, 12) gives "mission.1..12".
		switch (Ntype)
		{
			case 1:
				stype = "1"; 
				break;
			case 2:
				stype ="4"; 
				break;
			case 3:
				stype ="3"; 
				break;
			case 4:
				stype ="2";
				break;
			case 5:
				stype ="5";
				// Type 5 replaces the number part, so formatMission(3, 5, 4) gives
				// "mission.3.5.local".
				sNMission="local";
				break;		

		}
		strformat = "mission."+Nregion+"."+stype+"."+sNMission;		
		
		return strformat;
	}
	
	/// <summary>
	/// Appends one row of all mission counters to myfilename by reading the whole file and writing
	/// it back with the new row added.
	/// </summary>
	public static void add_datos_to_file()
	{
		if (!DeadHunter.REGISTRY_METRICAS_LOCALLY) {
			return;
		}
		
		// guardamos con el formato del log de flurry
		string missionid = "mission."+played_region+"."+played_type_mission+"."+played_mission_number;
		
		string actual_content = null;
		// Existence is checked before the file is read and rewritten, so the header decision
		// reflects the state before this call.
		bool existeColeccionario = System.IO.File.Exists(filepath+myfilename);
		System.IO.StreamReader reader;
		// If reading fails, actual_content stays null. Writing null through StreamWriter.Write
		// outputs nothing, so the file is then started fresh.
		try
		{
			reader = new System.IO.StreamReader(filepath+myfilename);
			actual_content = reader.ReadToEnd();
			
			reader.Close();
		}
		catch (System.Exception)
		{
			Debug.Log ("Archivo inicial no existe");
		}
		
		// This StreamWriter constructor truncates the file, which is why the old content is
		// written back before the new row.
		System.IO.StreamWriter writer = new System.IO.StreamWriter(filepath+myfilename);
		
		
		// Thirty fields, in the same order as the header below. A new counter must be added to
		// both strings at the same position, or the columns shift.
		string newline=played_region+";"+played_type_mission+";"+played_mission_number+";"+played_mission_completada+";"+played_tiempousado+";"
						+played_arma_primaria_usada+";"+played_arma_secundaria_usada+";"+played_balas_primarias_gastadas+";"+played_balas_secundarias_gastadas+";"
						+played_disparos_alcanzados_primaria+";"+played_disparos_alcanzados_secundaria+";"+played_zombies_matados_primaria+";"+played_zombies_matados_secundaria+";"
						+played_monedas_ganadas+";"+played_headshots_primaria+";"+played_headshots_secundaria+";"
						+played_potencia_arma_primaria+";"+played_potencia_recomendada+";"+played_estabilidad_arma_primaria+";"+played_estabilidad_recomendada+";"
						+played_zoom_arma_primaria+";"+played_zoom_recomendada+";"+played_capacidad_arma_primaria+";"+played_capacidad_recomendada+";"
						+played_spankys_consumidos+";"+played_bulletshollows_consumidos+";"+played_secretbox_encontrados+";"+played_secretbox_abierto+";"+played_secretbox_contenido+";"+played_secretbox_tipo;

		writer.Write(actual_content);
		// The header is written only when the file did not exist. In that case actual_content is
		// null, so the header ends up as the first line.
		if (existeColeccionario==false)
		{
			string nombresdatos = "region;type_mission;mission_number;mission_completada;tiempousado;arma_primaria_usada;arma_secundaria_usada;balas_primarias_gastadas;balas_secundarias_gastadas;disparos_alcanzados_primaria;disparos_alcanzados_secundaria;zombies_matados_primaria;zombies_matados_secundaria;monedas_ganadas;headshots_primaria;headshots_secundaria;potencia_arma_primaria;potencia_recomendada;estabilidad_arma_primaria;estabilidad_recomendada;zoom_arma_primaria;zoom_recomendada;capacidad_arma_primaria;capacidad_recomendada;spankys_consumidos;bulletshollows_consumidos;secretboxs_encontrados;secretbox_abierto;secretbox_contenido;secretbox_tipo";
			writer.WriteLine(nombresdatos);
		}
	
		writer.WriteLine(newline);
		writer.Close();
		Debug.Log("linea añadida a: "+myfilename);
		
	}
	
	/// <summary>
	/// Uses the same read-and-rewrite pattern but writes no header. For example, ("rifle", "zoom",
	/// 2, 500) appends "arma;rifle;mejora;zoom;nivel;2;coste;500".
	/// </summary>
	public static void add_mejora_to_file(string arma_name, string arma_mejora, int mejora_level, int mejora_coste)
	{
		
		if (!DeadHunter.REGISTRY_METRICAS_LOCALLY) {
			return;
		}
		
		string actual_content = null;
		bool existeColeccionario = System.IO.File.Exists(filepath+myfilename);
		System.IO.StreamReader reader;
		try
		{
			reader = new System.IO.StreamReader(filepath+myfilename);
			actual_content = reader.ReadToEnd();
			
			reader.Close();
		}
		catch (System.Exception)
		{
			Debug.Log ("Archivo inicial no existe");
		}
		
		System.IO.StreamWriter writer = new System.IO.StreamWriter(filepath+myfilename);
		
		
		string newline="arma;"+arma_name+";mejora;"+arma_mejora+";nivel;"+mejora_level+";coste;"+mejora_coste;

		writer.Write(actual_content);
		
		writer.WriteLine (newline);
		writer.Close();
		Debug.Log("linea mejora añadida a: "+myfilename);
		
	}
	
	/// <summary>
	/// Appends the fixed marker line "FULL REFILL ENERGY" using the same read-and-rewrite pattern.
	/// </summary>
	public static void add_refill_energy_to_file()
	{
		
		if (!DeadHunter.REGISTRY_METRICAS_LOCALLY) {
			return;
		}
		
		string actual_content = null;
		bool existeColeccionario = System.IO.File.Exists(filepath+myfilename);
		System.IO.StreamReader reader;
		try
		{
			reader = new System.IO.StreamReader(filepath+myfilename);
			actual_content = reader.ReadToEnd();
			
			reader.Close();
		}
		catch (System.Exception)
		{
			Debug.Log ("Archivo inicial no existe");
		}
		
		System.IO.StreamWriter writer = new System.IO.StreamWriter(filepath+myfilename);
		
		
		string newline="FULL REFILL ENERGY";

		writer.Write(actual_content);
		
		writer.WriteLine (newline);
		writer.Close();
		Debug.Log("linea refill energy añadida a: "+myfilename);
		
	}
	
	/// <summary>
	/// For example, ("rifle", 800) appends "arma_comprada;rifle;coste;800".
	/// </summary>
	public static void add_compra_arma_to_file(string arma_name, int arma_coste)
	{
		
		if (!DeadHunter.REGISTRY_METRICAS_LOCALLY) {
			return;
		}
		
		string actual_content = null;
		bool existeColeccionario = System.IO.File.Exists(filepath+myfilename);
		System.IO.StreamReader reader;
		try
		{
			reader = new System.IO.StreamReader(filepath+myfilename);
			actual_content = reader.ReadToEnd();
			
			reader.Close();
		}
		catch (System.Exception)
		{
			Debug.Log ("Archivo inicial no existe");
		}
		
		System.IO.StreamWriter writer = new System.IO.StreamWriter(filepath+myfilename);
		
		
		string newline="arma_comprada;"+arma_name+";coste;"+arma_coste;

		writer.Write(actual_content);
		
		writer.WriteLine (newline);
		writer.Close();
		Debug.Log("linea arma comprada añadida a: "+myfilename);
		
	}
	
	public static void flurry_start_session()
	{
	}
	
	public static void flurry_logEvent(string evento, bool isTimed)
	{
	}
	
	/// <summary>
	/// Collects start-of-mission parameters. Both weapon ids index WeaponsManager.arma_name, so an
	/// id outside that array throws before any later entry is added. The consumable counts come
	/// from saved data, so they reflect stock at the time of the call.
	/// </summary>
	public static void flurry_logInicioJugada(string mission_id, int id_armaprimaria, int id_arma_secundaria, float potencia_arma_primaria, float potencia_recomendada)
	{
		Dictionary <string, string> myparams = new Dictionary <string, string>();
		myparams.Add("mision", mission_id);
		myparams.Add("arma_primaria",WeaponsManager.arma_name[id_armaprimaria]);
		// Positive when the player's weapon exceeds the recommendation. For example, 120 against
		// 100 is stored as "20".
		float diferencia_potencia = potencia_arma_primaria-potencia_recomendada;
		myparams.Add("diferencia_potencia_jugador",diferencia_potencia+string.Empty);
		myparams.Add("arma_secundaria",WeaponsManager.arma_name[id_arma_secundaria]);
		myparams.Add("spankys_iniciales", SaveLoadData.loadInt("spankys",0)+string.Empty);
		myparams.Add("hollowbullets_iniciales", SaveLoadData.loadInt("bullets_hollow",0)+string.Empty);
		myparams.Add("dogs_iniciales", SaveLoadData.loadInt("dogs_received",0)+string.Empty);
		myparams.Add("radarcells_iniciales", SaveLoadData.loadInt("radarcells",0)+string.Empty);
		
		int compras_IAP = PlayerPrefs.GetInt ("comprasIAP",0);
		myparams.Add ("comprasIAPs", compras_IAP+string.Empty);

		
		Debug.Log("mision.start: "+mission_id);
		
		string missionidflurry = "mision.start";
		
		// In extreme mode the event name becomes "extreme.mision.start".
		if (DeadHunter.MODE_EXTREME) {
			missionidflurry = "extreme."+missionidflurry;
		}
	}
	
	/// <summary>
	/// Collects end-of-mission parameters, combining the arguments with counters read directly from
	/// the static fields.
	/// </summary>
	public static void flurry_logJugada(string mission_id, int nivel_completado, float tiempo_usado, int id_armaprimaria, int id_arma_secundaria, float potencia_arma_primaria, float potencia_recomendada, int dogsusados, int radarusados)
	{
		// 0 means no secret box was found, 1 means found and opened, and 2 means found but not
		// opened. For example, encontrados 1 with abierto 0 gives 2.
		int secretbox_encontrado = 0;
		
		if (played_secretbox_encontrados > 0) {
			if (played_secretbox_abierto> 0) {
				secretbox_encontrado = 1;
			} else {
				secretbox_encontrado = 2;
			}
		}

		
		Dictionary <string, string> myparams = new Dictionary <string, string>();
		myparams.Add("mision", mission_id);
		// Maps the numeric outcome through nivel_completado_to_string; a code outside 0–4 gives an
		// empty string.
		myparams.Add("resultado", nivel_completado_to_string(nivel_completado));
		// GetInt without a default returns 0 when "sesiones" has never been stored.
		myparams.Add("sesion_de_juego", PlayerPrefs.GetInt ("sesiones")+string.Empty);
		
		myparams.Add("arma_primaria",WeaponsManager.arma_name[id_armaprimaria]);
		
		// diferencia de potencia del jugador
		float diferencia_potencia = potencia_arma_primaria-potencia_recomendada;
		myparams.Add("diferencia_potencia_jugador",diferencia_potencia+string.Empty);
		
		myparams.Add("spankys_usados", played_spankys_consumidos+string.Empty);
		myparams.Add("hollowbullets_usados", played_bulletshollows_consumidos+string.Empty);
		myparams.Add("dogs_usados", dogsusados+string.Empty);
		myparams.Add("radar_usados", radarusados+string.Empty);
		
		int compras_IAP = PlayerPrefs.GetInt ("comprasIAP",0);
		myparams.Add ("comprasIAPs", compras_IAP+string.Empty);
		
		string missionidflurry = "mision.start";
		
		if (DeadHunter.MODE_EXTREME) {
			missionidflurry = "extreme."+missionidflurry;
		}
	}
	
	#region gestioncuentasflurry

	/// <summary>
	/// Collects parameters for the last mission played. The id here joins map, type and number with
	/// no separators, so map 1, type 2, number 3 gives "123", unlike formatMission's
	/// "mission.1.4.03".
	/// </summary>
	public static void flurry_logScene(string scenename)
	{
		string mission_id = LoadMission.last_map_played+string.Empty+LoadMission.last_type_mission_played+string.Empty+LoadMission.last_number_mission_played;
		
		Dictionary <string, string> myparams = new Dictionary <string, string>();
		myparams.Add("mision", mission_id);
		myparams.Add("completado", nivel_completado_to_string(LoadMission.last_mission_completado_played));
		myparams.Add("arma_primaria",WeaponsManager.arma_name[WeaponsManager.id_arma_primaria]);
		myparams.Add("sesion_de_juego", PlayerPrefs.GetInt ("sesiones")+string.Empty);
		myparams.Add("spankys", SaveLoadData.loadInt("spankys",0)+string.Empty);
		myparams.Add("hollowbullets", SaveLoadData.loadInt("bullets_hollow",0)+string.Empty);
		myparams.Add("dogs", SaveLoadData.loadInt("dogs_received",0)+string.Empty);
		myparams.Add("radar", SaveLoadData.loadInt("radarcells",0)+string.Empty);
		// Energy comes from EncryptedPlayerPrefs, while the consumables come from SaveLoadData.
		int actual_hearts = EncryptedPlayerPrefs.GetInt("actual_hearts");
		myparams.Add("energia",actual_hearts+string.Empty);
		
		int usuariopago = SaveLoadData.loadInt("usuarioPago",0);
		// Only a stored value of exactly 1 counts as a paying user; a missing key defaults to 0
		// and gives "No".
		if (usuariopago == 1) {
			myparams.Add("usuarioPago", "Yes");
		} else {
			myparams.Add("usuarioPago", "No");
		}
	}
	
	/// <summary>
	/// Reads the three progress keys for the given region, each formed by appending the region
	/// text. For example, region "2" reads "last_diary_day_unblocked_2"; a missing key gives 0.
	/// </summary>
	public static void flurry_logRegionCompletada(string region)
	{
		int campania = SaveLoadData.loadInt("last_diary_day_unblocked_"+region,0);
		int secundaria = SaveLoadData.loadInt("last_special_day_unblocked_"+region,0);
		int dailymission = SaveLoadData.loadInt("last_daily_day_unblocked_"+region,0);
		
		Dictionary <string, string> myparams = new Dictionary <string, string>();
		myparams.Add("mapa_completado", region);
		myparams.Add("last_campaign_mission", campania+string.Empty);
		myparams.Add("last_secundary_mission", secundaria+string.Empty);
		myparams.Add("last_weapondaily_mission", dailymission+string.Empty);
		myparams.Add("arma_primaria",WeaponsManager.arma_name[WeaponsManager.id_arma_primaria]);
		myparams.Add("arma_secundaria",WeaponsManager.arma_name[WeaponsManager.id_arma_secundaria]);
		myparams.Add("sesion_de_juego", PlayerPrefs.GetInt ("sesiones")+string.Empty);
		int compras_IAP = PlayerPrefs.GetInt ("comprasIAP",0);
		myparams.Add ("comprasIAPs", compras_IAP+string.Empty);
		
		string flurrytitle = "mundo_completado";
		
	}

	/// <summary>
	/// Records the reward day together with the session count, both current weapons and the
	/// purchase count.
	/// </summary>
	public static void flurry_logDailyReward(int dia)
	{
		Dictionary <string, string> myparams = new Dictionary <string, string>();
		myparams.Add("dia", dia+string.Empty);
		myparams.Add("sesion_de_juego", PlayerPrefs.GetInt ("sesiones")+string.Empty);
		myparams.Add("arma_primaria",WeaponsManager.arma_name[WeaponsManager.id_arma_primaria]);
		myparams.Add("arma_secundaria",WeaponsManager.arma_name[WeaponsManager.id_arma_secundaria]);
		int compras_IAP = PlayerPrefs.GetInt ("comprasIAP",0);
		myparams.Add ("comprasIAPs", compras_IAP+string.Empty);
		
	}

	/// <summary>
	/// usehelicopter is passed through as its number text; the created-level count comes from the
	/// "localcountermap" key, defaulting to 0.
	/// </summary>
	public static void flurry_logCreateLevelEditor(int region, int usehelicopter)
	{
		Dictionary <string, string> myparams = new Dictionary <string, string>();
		myparams.Add("region", region+string.Empty);
		myparams.Add("usaHelicoptero", usehelicopter+string.Empty);
		myparams.Add("nivelescreados", PlayerPrefs.GetInt ("localcountermap",0)+string.Empty);
		myparams.Add("arma_primaria",WeaponsManager.arma_name[WeaponsManager.id_arma_primaria]);
		myparams.Add("arma_secundaria",WeaponsManager.arma_name[WeaponsManager.id_arma_secundaria]);
		myparams.Add("sesion_de_juego", PlayerPrefs.GetInt ("sesiones")+string.Empty);
		myparams.Add ("ultima_pantalla", DeadHunter.ultima_pantalla_visitada);
		int compras_IAP = PlayerPrefs.GetInt ("comprasIAP",0);
		myparams.Add ("comprasIAPs", compras_IAP+string.Empty);
		
	}
	
	/// <summary>
	/// The download count comes from "mapdescargados", and the code is stored unchanged under
	/// "code".
	/// </summary>
	public static void flurry_logDownloadLevelEditor(string filedownloaded)
	{
		Dictionary <string, string> myparams = new Dictionary <string, string>();
		myparams.Add("code", filedownloaded);
		myparams.Add("nivelesdescargados", PlayerPrefs.GetInt ("mapdescargados",0)+string.Empty);
		myparams.Add("arma_primaria",WeaponsManager.arma_name[WeaponsManager.id_arma_primaria]);
		myparams.Add("arma_secundaria",WeaponsManager.arma_name[WeaponsManager.id_arma_secundaria]);
		myparams.Add("sesion_de_juego", PlayerPrefs.GetInt ("sesiones")+string.Empty);
		myparams.Add ("ultima_pantalla", DeadHunter.ultima_pantalla_visitada);
		int compras_IAP = PlayerPrefs.GetInt ("comprasIAP",0);
		myparams.Add ("comprasIAPs", compras_IAP+string.Empty);
		
	}
	
	/// <summary>
	/// Same shape as the create event, but keyed by the shared code; it reads the same
	/// "localcountermap" count.
	/// </summary>
	public static void flurry_logShareLevelEditor(string filedownloaded)
	{
		Dictionary <string, string> myparams = new Dictionary <string, string>();
		myparams.Add("code", filedownloaded);
		myparams.Add("nivelescreados", PlayerPrefs.GetInt ("localcountermap",0)+string.Empty);
		myparams.Add("arma_primaria",WeaponsManager.arma_name[WeaponsManager.id_arma_primaria]);
		myparams.Add("arma_secundaria",WeaponsManager.arma_name[WeaponsManager.id_arma_secundaria]);
		myparams.Add("sesion_de_juego", PlayerPrefs.GetInt ("sesiones")+string.Empty);
		myparams.Add ("ultima_pantalla", DeadHunter.ultima_pantalla_visitada);
		int compras_IAP = PlayerPrefs.GetInt ("comprasIAP",0);
		myparams.Add ("comprasIAPs", compras_IAP+string.Empty);
		
	}

	/// <summary>
	/// Takes every value as a ready string and does no weapon lookups, so it does not depend on
	/// WeaponsManager indices.
	/// </summary>
	public static void flurry_logErrorEncrypted(string variable, string valor, string nomenclatura, string versionapp)
	{
		Dictionary <string, string> myparams = new Dictionary <string, string>();
		myparams.Add("variable", variable);
		myparams.Add("valor", valor);
		myparams.Add("version", versionapp);
		myparams.Add("nomenclatura", nomenclatura);
		
		int usuariopago = SaveLoadData.loadInt("usuarioPago",0);
		if (usuariopago == 1) {
			myparams.Add("usuarioPago", "Yes");
		} else {
			myparams.Add("usuarioPago", "No");
		}
		
	}
	
	/// <summary>
	/// All offer details are passed through as strings, with no conversion.
	/// </summary>
	public static void flurry_logOfertaOneTime(string armaofertada, string descuento, string resultadooferta, string iapcomprado)
	{
		Dictionary <string, string> myparams = new Dictionary <string, string>();
		myparams.Add("armaofertada", armaofertada);
		myparams.Add("resultadooferta", resultadooferta);
		myparams.Add("descuentoaplicado", descuento);
		myparams.Add("iapcomprado", iapcomprado);
		myparams.Add("sesion_de_juego", PlayerPrefs.GetInt ("sesiones")+string.Empty);
		myparams.Add ("ultima_pantalla", DeadHunter.ultima_pantalla_visitada);
		int compras_IAP = PlayerPrefs.GetInt ("comprasIAP",0);
		myparams.Add ("comprasIAPs", compras_IAP+string.Empty);
	}

	public static void flurry_logCompraOferta(string identificador)
	{
	}
	
	/// <summary>
	/// Uses the caller's ultimapantalla instead of DeadHunter.ultima_pantalla_visitada, and formats
	/// the last mission through formatMission.
	/// </summary>
	public static void flurry_logCompraIAP(string identificador, string ultimapantalla)
	{
		string mission_id = formatMission(LoadMission.last_map_played,LoadMission.last_type_mission_played,LoadMission.last_number_mission_played);
		
		Dictionary <string, string> myparams = new Dictionary <string, string>();
		myparams.Add("identificador", identificador);
		myparams.Add("mision", mission_id);
		myparams.Add("ultima_pantalla", ultimapantalla);
		myparams.Add("sesion_de_juego", PlayerPrefs.GetInt ("sesiones")+string.Empty);
		int compras_IAP = PlayerPrefs.GetInt ("comprasIAP",0);
		myparams.Add ("comprasIAPs", compras_IAP+string.Empty);
		
		myparams.Add("arma_primaria",WeaponsManager.arma_name[WeaponsManager.id_arma_primaria]);
		
		
		// "gold" and "billetes" read the saved keys "gold" and "money", both defaulting to 0.
		myparams.Add("gold",SaveLoadData.loadInt("gold",0)+string.Empty);
		myparams.Add("billetes", SaveLoadData.loadInt("money",0)+string.Empty);
		int actual_hearts = EncryptedPlayerPrefs.GetInt("actual_hearts");
		myparams.Add("energia",actual_hearts+string.Empty);
		
	}
	
	/// <summary>
	/// Records the unlocked map number with the last mission's id, the currencies, energy and
	/// session data.
	/// </summary>
	public static void flurry_logUnlockMapGold(int mapadesbloqueado)
	{
		
		string mission_id = formatMission(LoadMission.last_map_played,LoadMission.last_type_mission_played,LoadMission.last_number_mission_played);
		
		Dictionary <string, string> myparams = new Dictionary <string, string>();
		myparams.Add("mapa_unlocked", mapadesbloqueado+string.Empty);
		myparams.Add("ultimamisionjugada",mission_id);
		
		myparams.Add("arma_primaria",WeaponsManager.arma_name[WeaponsManager.id_arma_primaria]);
		
		myparams.Add("gold",SaveLoadData.loadInt("gold",0)+string.Empty);
		myparams.Add("billetes", SaveLoadData.loadInt("money",0)+string.Empty);
		int actual_hearts = EncryptedPlayerPrefs.GetInt("actual_hearts");
		myparams.Add("energia",actual_hearts+string.Empty);
		
		myparams.Add("sesion_de_juego", PlayerPrefs.GetInt ("sesiones")+string.Empty);
		myparams.Add ("ultima_pantalla", DeadHunter.ultima_pantalla_visitada);
		int compras_IAP = PlayerPrefs.GetInt ("comprasIAP",0);
		myparams.Add ("comprasIAPs", compras_IAP+string.Empty);
	}

	/// <summary>
	/// Records the last mission and its outcome with the currencies, energy and session data at
	/// refill time.
	/// </summary>
	public static void flurry_logRefillEnergy()
	{
		string mission_id = formatMission(LoadMission.last_map_played,LoadMission.last_type_mission_played,LoadMission.last_number_mission_played);
		
		Dictionary <string, string> myparams = new Dictionary <string, string>();
		myparams.Add("mision", mission_id);
		myparams.Add("completado", nivel_completado_to_string(LoadMission.last_mission_completado_played));
		myparams.Add("arma_primaria",WeaponsManager.arma_name[WeaponsManager.id_arma_primaria]);
		

		
		myparams.Add("gold",SaveLoadData.loadInt("gold",0)+string.Empty);
		myparams.Add("billetes", SaveLoadData.loadInt("money",0)+string.Empty);
		int actual_hearts = EncryptedPlayerPrefs.GetInt("actual_hearts");
		myparams.Add("energia",actual_hearts+string.Empty);
		myparams.Add("sesion_de_juego", PlayerPrefs.GetInt ("sesiones")+string.Empty);
		myparams.Add ("ultima_pantalla", DeadHunter.ultima_pantalla_visitada);
		int compras_IAP = PlayerPrefs.GetInt ("comprasIAP",0);
		myparams.Add ("comprasIAPs", compras_IAP+string.Empty);
	}
	
	/// <summary>
	/// Records a weapon purchase with the last mission played, the currencies and the login flag.
	/// </summary>
	public static void flurry_logCompraArma(string arma_comprada, int tipoarma)
	{
		string str_tipoarma = "primaria";
		// 0 selects "secundaria" and any other value, including negatives, leaves "primaria".
		if (tipoarma == 0) {
			str_tipoarma = "secundaria";
		}
		
		string mission_id = formatMission(LoadMission.last_map_played,LoadMission.last_type_mission_played,LoadMission.last_number_mission_played);
		
		Dictionary <string, string> myparams = new Dictionary <string, string>();
		myparams.Add("arma_comprada", arma_comprada);
		myparams.Add("ultima_mision_jugada", mission_id);
		myparams.Add("sesion_de_juego", PlayerPrefs.GetInt ("sesiones")+string.Empty);
		int compras_IAP = PlayerPrefs.GetInt ("comprasIAP",0);
		myparams.Add ("comprasIAPs", compras_IAP+string.Empty);
		

		myparams.Add("gold",SaveLoadData.loadInt("gold",0)+string.Empty);
		myparams.Add("billetes", SaveLoadData.loadInt("money",0)+string.Empty);
		string FB = ("false");
		// "true" only when fblogged is exactly 1; a missing key gives "false".
		if (PlayerPrefs.GetInt ("fblogged")==1) {
			FB = "true";
		}
		myparams.Add("FB",FB);
	}

	/// <summary>
	/// The level arrives as a string and is stored unchanged, together with the last mission's id
	/// and outcome.
	/// </summary>
	public static void flurry_logMejoraArma(string arma_comprada, string mejora, string nivel)
	{
		
		string mission_id = formatMission(LoadMission.last_map_played,LoadMission.last_type_mission_played,LoadMission.last_number_mission_played);
		
		Dictionary <string, string> myparams = new Dictionary <string, string>();
		myparams.Add("arma_mejorar", arma_comprada);
		myparams.Add("mejora", mejora);
		myparams.Add("nivel", nivel);
		myparams.Add("mision", mission_id);
		myparams.Add("completado", nivel_completado_to_string(LoadMission.last_mission_completado_played));
		

		myparams.Add("gold",SaveLoadData.loadInt("gold",0)+string.Empty);
		myparams.Add("billetes", SaveLoadData.loadInt("money",0)+string.Empty);
		myparams.Add("sesion_de_juego", PlayerPrefs.GetInt ("sesiones")+string.Empty);
		myparams.Add ("ultima_pantalla", DeadHunter.ultima_pantalla_visitada);
		int compras_IAP = PlayerPrefs.GetInt ("comprasIAP",0);
		myparams.Add ("comprasIAPs", compras_IAP+string.Empty);
	}
	
	/// <summary>
	/// Same as flurry_logMejoraArma, plus the gold spent, which also arrives as a string.
	/// </summary>
	public static void flurry_logMejoraArmaNow(string arma_comprada, string mejora, string nivel, string orogastado)
	{
		
		string mission_id = formatMission(LoadMission.last_map_played,LoadMission.last_type_mission_played,LoadMission.last_number_mission_played);
		
		Dictionary <string, string> myparams = new Dictionary <string, string>();
		myparams.Add("arma_mejorar", arma_comprada);
		myparams.Add("mejora", mejora);
		myparams.Add("nivel", nivel);
		myparams.Add("orogastado", orogastado);
		
		myparams.Add("mision", mission_id);
		myparams.Add("completado", nivel_completado_to_string(LoadMission.last_mission_completado_played));
		myparams.Add("gold",SaveLoadData.loadInt("gold",0)+string.Empty);
		myparams.Add("billetes", SaveLoadData.loadInt("money",0)+string.Empty);
		

		
		myparams.Add("sesion_de_juego", PlayerPrefs.GetInt ("sesiones")+string.Empty);
		myparams.Add ("ultima_pantalla", DeadHunter.ultima_pantalla_visitada);
		int compras_IAP = PlayerPrefs.GetInt ("comprasIAP",0);
		myparams.Add ("comprasIAPs", compras_IAP+string.Empty);
	}
	
	public static void flurry_logErrorBackup()
	{
		
	}
	

	public static void flurry_endTimedEvent(string evento)
	{
		
	}
		
	/// <summary>
	/// Turns outcome codes 0–4 into labels; any other code returns an empty string.
	/// </summary>
	public static string nivel_completado_to_string(int idestado)
	{
		string resultado = string.Empty;
		switch(idestado)
		{
			case 0:
				resultado="comienza";
				break;
			case 1:
				resultado="completado_con_exito";
				break;
			case 2:
				resultado="humano_disparado";
				break;
			case 3:
				resultado="humano_mordidos";
				break;
			case 4:
				resultado="sale_sin_completar";
				break;
				
		}
		return resultado;	
		
	}
	#endregion
	
	/// <summary>
	/// Rebuilds Datos from estadisticas_filename, whose format is "key;value" entries each ended by
	/// "=".
	/// </summary>
	public static void estadisticas_load_from_file()
	{
		checkpath();
		
		string actual_content = null;
		string coleccionarioFile = filepath+estadisticas_filename;
		bool existeColeccionario = System.IO.File.Exists(coleccionarioFile);
		// With no file present, Datos and estadisticas_fileloaded keep whatever they held before.
		if (existeColeccionario==false)
		{
			return;
		}
		
		System.IO.StreamReader reader = new System.IO.StreamReader(coleccionarioFile);
			
		int indice = 0;
		
		// The old dictionary is replaced, so in-memory entries not in the file are lost.
		Datos =  new Dictionary<string, string>();
		actual_content = reader.ReadToEnd();
		if (actual_content.Length>0)
		{
		
			// For example, "zombies_killed;12=coins;5=" splits into "zombies_killed;12", "coins;5"
			// and a trailing empty piece.
			string[] splitOperaciones = actual_content.Split (new char[] {'='});
			foreach(string linea_sqlite in splitOperaciones)
			{
				string[] datos_linea = linea_sqlite.Split (new char[] {';'});
				// Only pieces with exactly one ';' are kept. The empty trailing piece, and any key
				// or value containing ';', are skipped.
				if (datos_linea.Length == 2) {
					
					// A key that repeats in the file makes Dictionary.Add throw an
					// ArgumentException.
					Datos.Add(datos_linea[0],datos_linea[1]);
					
				}
			
			}
			
		}
		
		reader.Close();
		
		estadisticas_fileloaded = true;
		
		Debug.Log("Estadisticas Load from file");
	}
	
	/// <summary>
	/// Replaces the whole store with a single zombies_killed entry of "0" and writes it out at
	/// once.
	/// </summary>
	public static void estadisticas_resetall()
	{
		Datos = new Dictionary<string, string>();
		Datos.Add("zombies_killed","0");
		
		estadisticas_save_to_file();
	}

	// guarda
	public static void estadisticas_save_to_file()
	{
		// Any exception, including one from checkpath or the writer, is caught and only logged, so
		// a failed save leaves Datos changed in memory only.
		try
		{
			checkpath();
			
			string newline = string.Empty;
			string actualfilepath = filepath+estadisticas_filename;
			Debug.Log("path estadisticas: "+actualfilepath);
			// Opening the writer truncates the file, so the full store is written each time.
			System.IO.StreamWriter writer = new System.IO.StreamWriter(actualfilepath);
			foreach (string actualkey in Datos.Keys)
			{
				// For example, {zombies_killed: "3"} is written as "zombies_killed;3=", the same
				// format estadisticas_load_from_file parses.
				string newsubline = actualkey+";"+Datos[actualkey]+"=";
				newline = newline+newsubline;	
			}
			
			Debug.Log("saveEstadisticas: "+actualfilepath);
			writer.Write(newline);
			writer.Close();
		}
		catch (Exception)
		{
			Debug.Log ("Archivo estadisticas.txt no se puede guardar");
		}
	}
	
	
	
	/// <summary>
	/// Checks only the in-memory store; a key present in the file but not yet loaded reports false.
	/// </summary>
	public static bool estadisticas_exist(string key)
	{
		if (Datos.ContainsKey(key))
		{
			return true;
			
		}
		return false;
	}
	
	// carga
	public static int estadisticas_loadInt(string key, int defaultvalue)
	{
		// Filepath is resolved lazily, so these accessors work even if nothing has loaded the file
		// yet. The save methods below write the file after each change.
		if (filepath == string.Empty) {
			checkpath();
		}
		if(Datos.ContainsKey(key))
		{
			// int.Parse throws FormatException if the stored text is not an integer. Values
			// written by estadisticas_saveInt always parse.
			int value = int.Parse(Datos[key]);
			return value;
							
		}
		return defaultvalue;
	}
	
	// guarda
	public static void estadisticas_saveInt(string key, int value)
	{
		if (filepath == string.Empty) {
			checkpath();
		}
		
		// Overwrites an existing key or adds a new one, storing the value as decimal text.
		if(Datos.ContainsKey(key))
		{
			 Datos[key] = value+string.Empty;			
		}
		else
		{
			string valueString = string.Empty+value;
			Datos.Add(key, valueString);
		}
		// Every call rewrites the whole file, so a run of saves costs one full write each.
		estadisticas_save_to_file();
	}
	
	public static void estadisticas_saveIntIncremental(string key, int value)
	{
		if (filepath == string.Empty) {
			checkpath();
		}
		
		if(Datos.ContainsKey(key))
		{
			 // Adds to the stored number; for example, a stored "5" plus 3 becomes "8".
			 int anterior = int.Parse(Datos[key]);
			anterior = anterior+value;
			 Datos[key] = anterior+string.Empty;	
		}
		else
		{
			// A missing key starts at the given value, the same as adding it to 0.
			string valueString = string.Empty+value;
			Datos.Add(key, valueString);
		}
		estadisticas_save_to_file();
	}
}
