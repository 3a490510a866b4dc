/*
 * Loads and keeps the current mission's data in static fields, and saves unlock progress for each
 * region. check_available_regions and load_regions_names list the regions.
 * busca_misiones_existentes fills the mission-number lists and saved progress for one region, from
 * an asset bundle, Resources or local .txt files depending on DeadHunter flags. carga_mision
 * parses one semicolon-separated mission file into header fields and parallel per-person lists.
 * unlock_next_mission then reads mission_type, mission_map and unblock_next_type from that load to
 * save the next unlocked mission. Every caller shares one loaded mission, and each load overwrites
 * it in place.
 */
using System;
using System.Globalization;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Start and Update do nothing; callers use the static members directly without needing an
/// instance.
/// </summary>
public class LoadMission : MonoBehaviour {

	/// <summary>
	/// One entry per line of the scenes/region_names resource, in file order; null until
	/// load_regions_names finds that resource.
	/// </summary>
	public static List<string>	maps_titles;
	/// <summary>
	/// Region numbers from 0 to 9 whose type-1 mission 1 exists, rebuilt from scratch by
	/// check_available_regions.
	/// </summary>
	public static List<int>		available_regions;
	public static string		actual_map_title = string.Empty;
	
	/// <summary>
	/// Mission numbers from 0 to 60 found for mission_map, one list per mission type 1 to 4. They
	/// are in ascending order because the scan counts upward, and unlock_next_mission steps through
	/// them by position.
	/// </summary>
	public static List<int>	ids_type_mission_1;
	public static List<int>	ids_type_mission_2;
	public static List<int>	ids_type_mission_3;
	public static List<int>	ids_type_mission_4;

	public static int		last_map_played;
	public static int		last_type_mission_played;
	public static int		last_number_mission_played;
	public static int		last_mission_completado_played;
	public static int		last_type_mission_selected;
	public static int		last_mission_number_selected;
	/// <summary>
	/// Saved last unlocked mission number per type for the scanned region; type 1 defaults to the
	/// first type-1 id found, the other types to 0.
	/// </summary>
	public static int		last_mission_1_unblocked;
	public static int		last_mission_2_unblocked;
	public static int		last_mission_3_unblocked;
	public static int		last_mission_4_unblocked;

	
	public static string	localfilename = string.Empty;
	
	public static string 	internalfilename;
	public static string	localuserid;
	/// <summary>
	/// Header values filled from rows 0 and 1 of the mission file by carga_mision, which resets
	/// them to 0 or empty before each parse.
	/// </summary>
	public static int		mission_map;
	public static int		mission_id;
	public static int		mission_type;
	public static int		number_mission;
	public static string	mission_daytext;
	public static string	mission_description;
	public static int		mission_reward;
	public static float		mission_recomended_power;
	public static float		mission_recomended_stability;
	public static float		mission_recomended_zoom;
	public static int		mission_recomended_capacity;
	public static int		mission_recomended_obligatorio;
	public static int		mission_recomended_weapon;
	public static int		human_died_permitted;
	/// <summary>
	/// From row 1, column 5. A value of 0 opens no new type, 2 to 4 open that type at mission 1,
	/// and 99 or 999 switch on an extreme mode inside unlock_next_mission.
	/// </summary>
	public static int		unblock_next_type;
	public static int		unblock_next_map;
	public static string	scenename;
	public static string	weather;
	/// <summary>
	/// Holds at most one id per type-2 mission file: the first person row whose column 17 is 20 or
	/// more.
	/// </summary>
	public static List<int>  	special_zombies_ID;
	
	/// <summary>
	/// Player spawn, helicopter and car values from rows 1 and 2; they stay 0 when their optional
	/// columns are absent.
	/// </summary>
	public static float initialposXoffset = 0f;
	public static Vector3 initialrotation = new Vector3(0f,0f,0f);
	public static int SpawnPlayerID = 0;
	public static int helicopter = 0;
	public static int helicopterTime = 0;
	public static int CarPathId = 0;

	
	public static List<int>	person_initial_position;
	public static List<int>	person_objetive_position;
	public static List<int>	waypoint_intermedio_1;
	public static List<int>	waypoint_intermedio_2;
	public static List<int>	waypoint_intermedio_3;
	public static List<float>	person_initial_rotation;
	public static List<int>	person_type_human;
	public static List<int>	person_initial_animation_id;
	public static List<int>	person_cuerpo;
	public static List<int>	is_objetive;
	public static List<float> initial_speed;
	public static List<float> start_to_up;
	public static List<float> start_to_walk;
	
	public static List<float> waittimes0;
	public static List<float> waittimes1;
	public static List<float> waittimes2;
	
	public static int 		mission_zombies_objetive;
	public static float		mission_recomended_infrared;
	/// <summary>
	/// Row 0, column 19 multiplied by DeadHunter.multiplicador_rank.
	/// </summary>
	public static float		aumento_rank = 0f;
	
	/// <summary>
	/// Set when row 2 has more than 9 fields; the id and four levels come from columns 9 to 17 of
	/// that row.
	/// </summary>
	public static bool		armamento_especifico = false;
	public static int	temporal_arma_cedida_id;
	public static int	temporal_level_power_arma_cedida;
	public static int	temporal_level_capacity_arma_cedida;
	public static int	temporal_level_stability_arma_cedida;
	public static int	temporal_level_zoom_arma_cedida;
	
	/// <summary>
	/// Last person body value above 20 in the file, else 0. It is read before the extreme-mode
	/// remap, so remapped bodies never set it.
	/// </summary>
	public static int mission_id_superzombie;
	// Use this for initialization
	void Start () {
	
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Uses mission_type to choose the id list, then finds the saved last unlocked id for that type
	/// and saves the id one position later. After that it applies whatever unblock_next_type asks
	/// for. mission_map keys every per-region save, so a mission must be loaded first.
	/// </summary>
	static public void unlock_next_mission ()
	{
		int positionlast_mission_selected;
		int new_position_unblocked;
		int new_mission_unblocked;
		int i;

		switch (mission_type)
		{
			case 1:
				// IndexOf returns -1 when the saved id is not in the list, which makes the next
				// position 0, the first id. Example: ids [1,2,5] with last 2 gives position 1,
				// then 2, so id 5 is saved.
				positionlast_mission_selected = ids_type_mission_1.IndexOf(LoadMission.last_mission_1_unblocked);
				new_position_unblocked = positionlast_mission_selected+1;
				// Past the end, for example ids [1,2,5] with last 5 gives position 3, which is at
				// least Count 3. Type 1 then saves DeadHunter.nivel_id_completado, or restarts at
				// the first id in either extreme mode.
				if (new_position_unblocked >= ids_type_mission_1.Count) {
					new_mission_unblocked = DeadHunter.nivel_id_completado;
					if ( DeadHunter.MODE_EXTREME || DeadHunter.MODE_EXTREMEv2) new_mission_unblocked = ids_type_mission_1[0];
				}
				else {
					new_mission_unblocked = ids_type_mission_1[new_position_unblocked];
				}
				SaveLoadData.saveInt ("last_diary_day_unblocked_"+LoadMission.mission_map,new_mission_unblocked);
				SaveLoadData.saveInt ("last_type_mission_selected"+LoadMission.mission_map,1);
					SaveLoadData.saveInt ("last_mission_number_unblocked",new_mission_unblocked);
				break;
			case 2:
				positionlast_mission_selected = ids_type_mission_2.IndexOf(LoadMission.last_mission_2_unblocked);
				new_position_unblocked = positionlast_mission_selected+1;
				if (new_position_unblocked >= ids_type_mission_2.Count) {
					new_mission_unblocked = DeadHunter.nivel_id_completado;
				}
				else {
					new_mission_unblocked = ids_type_mission_2[new_position_unblocked];
				}
				SaveLoadData.saveInt ("last_zombie_day_unblocked_"+LoadMission.mission_map,new_mission_unblocked);
				SaveLoadData.saveInt ("last_type_mission_selected"+LoadMission.mission_map,2);
				SaveLoadData.saveInt ("last_mission_number_unblocked",new_mission_unblocked);
				break;
			case 3:
				positionlast_mission_selected = ids_type_mission_3.IndexOf(LoadMission.last_mission_3_unblocked);
				new_position_unblocked = positionlast_mission_selected+1;
				// Type 3 wraps to its first id and adds one to this region's vueltas counter,
				// which carga_mision turns into +30 recommended power per loop.
				if (new_position_unblocked >= ids_type_mission_3.Count) {
					new_mission_unblocked = ids_type_mission_3[0];
					i = PlayerPrefs.GetInt("vueltas"+LoadMission.mission_map,0);
					PlayerPrefs.SetInt("vueltas"+LoadMission.mission_map,i+1);
				}
				else {
					new_mission_unblocked = ids_type_mission_3[new_position_unblocked];
				}
				SaveLoadData.saveInt ("last_special_day_unblocked_"+LoadMission.mission_map,new_mission_unblocked);
				SaveLoadData.saveInt ("last_type_mission_selected"+LoadMission.mission_map,3);
				SaveLoadData.saveInt ("last_mission_number_unblocked",new_mission_unblocked);
				break;

			case 4:
				positionlast_mission_selected = ids_type_mission_4.IndexOf(LoadMission.last_mission_4_unblocked);
				new_position_unblocked = positionlast_mission_selected+1;
				// Type 4 wraps to its first id without counting loops.
				if (new_position_unblocked >= ids_type_mission_4.Count) {
					new_mission_unblocked = ids_type_mission_4[0];
				}
				else {
					new_mission_unblocked = ids_type_mission_4[new_position_unblocked];
				}
				SaveLoadData.saveInt ("last_daily_day_unblocked_"+LoadMission.mission_map,new_mission_unblocked);
				SaveLoadData.saveInt ("last_type_mission_selected"+LoadMission.mission_map,4);
				SaveLoadData.saveInt ("last_mission_number_unblocked",new_mission_unblocked);
				break;

		}

		// Opening a new type resets that type's progress to mission 1. When the type equals
		// mission_type, this overwrites the value saved above.
		if (unblock_next_type == 2)
			SaveLoadData.saveInt ("last_zombie_day_unblocked_"+LoadMission.mission_map,1);
		
		if (unblock_next_type == 3)
			SaveLoadData.saveInt ("last_special_day_unblocked_"+LoadMission.mission_map,1);
		
		if (unblock_next_type == 4) {
			SaveLoadData.saveInt ("last_daily_day_unblocked_"+LoadMission.mission_map,1);
			SaveLoadData.saveInt ("couldplay_daily_"+LoadMission.mission_map,1);
			// Records the current time in seconds through ConvertTime, stored as an int, alongside
			// marking the daily mission playable.
			SaveLoadData.saveInt ("last_daily_"+LoadMission.mission_map,(int) ConvertTime.convert_seconds(DateTime.Now));
		}

		// activar_mode_extreme overwrites mission_map, mission_type and unblock_next_type while it
		// loops over regions. Resetting unblock_next_type to 0 afterwards makes the code below
		// save mission_type and skip the new_type_unblocked write.
		if (unblock_next_type == 99) {
			activar_mode_extreme(false);
			unblock_next_type = 0;
			DeadHunter.show_MODE_EXTREME = true;
		}
		if (unblock_next_type == 999) {
			activar_mode_extreme(true);
			unblock_next_type = 0;
			DeadHunter.show_MODE_EXTREME = true;
		}

		int type;
		// Saves the newly opened type if there is one, otherwise the type just played.
		type = (unblock_next_type == 0 ? mission_type : unblock_next_type);
		
		SaveLoadData.saveInt ("last_type_mission_unblocked",type);
		// When a type was opened, the value just saved is replaced by 1. Example:
		// unblock_next_type 3 saves 3 and then 1, and new_type_unblocked becomes 3.
		if (unblock_next_type != 0) SaveLoadData.saveInt ("last_type_mission_unblocked",1);
		
		
		if (unblock_next_type != 0) SaveLoadData.saveInt ("new_type_unblocked",unblock_next_type);
		
	}
	//	load regions names
	static public void load_regions_names()
	{
		// Reads the whole resource line by line; when it is missing, maps_titles keeps whatever it
		// held before.
		string filename = "scenes/"+"region_names";
		TextAsset wordsData = (TextAsset)Resources.Load(filename, typeof(TextAsset));
		
		if (wordsData)
		{
			maps_titles = new List<string>();
			
			Stream stream = new MemoryStream(wordsData.bytes);
			StreamReader sr = new StreamReader (stream);
			using (StreamReader file = new StreamReader(stream))
			{
				string line = null;
				while ((line = file.ReadLine()) != null)
				{
					maps_titles.Add(line);
				}
			}
			sr.Close();
		}
	}

	//	capturo las regiones disponibles
	public static bool existeregion(int selectedmap){
		bool b=false;
		string filename_to_search = "scenes/"+selectedmap+"/"+1+"/"+"mission_"+selectedmap+"_"+1+"_"+"1";
		if (DeadHunter.MODE_LEVEL_LOADFROMRESOURCES) 
		{
			TextAsset wordsData = (TextAsset)Resources.Load(filename_to_search, typeof(TextAsset));
			if (wordsData) b= true;
		}
		else
		{
			string filename_file = SaveMissions.filepath+filename_to_search + ".txt";
			b=File.Exists(filename_file);
		}
		return b;
	}
	public static void check_available_regions() {
		available_regions = new  List<int>();
		// Only regions 0 through 9 are probed.
		for (int i=0;i<10;i++) {
			if (existeregion(i)) { available_regions.Add(i);}
		}
	}
	
	// capturo las misiones disponibles por cada region
	public static void busca_misiones_existentes(int selectedmap){
		if (selectedmap==0) return;
		if (!existeregion(selectedmap)) return;
		mission_map = selectedmap;
		ids_type_mission_1 = new List<int>();
		ids_type_mission_2 = new List<int>();
		ids_type_mission_3 = new List<int>();
		ids_type_mission_4 = new List<int>();
		special_zombies_ID = new List<int>();

		AssetBundle _assetbundle = AssetBundleManager.getAssetBundle();

		// Mission numbers 0 to 60 are tried, so higher numbers are never listed.
		for (int i=0;i<61;i++) {
			//	miro si existe tipo 1
			string filename_to_search = "scenes/"+selectedmap+"/"+1+"/"+"mission_"+selectedmap+"_"+1+"_"+i;
			if (DeadHunter.MODE_LEVEL_LOADFROMRESOURCES) 
			{
				bool find = true;
				if (_assetbundle && DeadHunter.FirstLoadFromAssetBundle)
				{
					string search = "mission_"+selectedmap+"_"+1+"_"+i;
					TextAsset wordsData = _assetbundle.Load(search, typeof(TextAsset)) as TextAsset;
					if (wordsData)
					{
						Debug.Log ("encontrado Asset Bundle Mision:"+search);
						ids_type_mission_1.Add(i);
						find=false;
					}
				}
				// A bundle hit clears find, so the same number is not added a second time from
				// Resources.
				if (find) { 
					TextAsset wordsData = (TextAsset)Resources.Load(filename_to_search, typeof(TextAsset));
					if (wordsData) { ids_type_mission_1.Add(i); }
				}
			}
			else
			{
				string filename_file = SaveMissions.filepath+filename_to_search + ".txt"; 
				if (File.Exists(filename_file)) { ids_type_mission_1.Add(i); }
			}
			//	miro si existe tipo 2
			filename_to_search = "scenes/"+selectedmap+"/2/"+"mission_"+selectedmap+"_2_"+i; 
			if (DeadHunter.MODE_LEVEL_LOADFROMRESOURCES) 
			{
				bool find = true;
				// Type-2 files are opened and parsed, not just detected, to collect special zombie
				// ids.
				TextAsset wordsData = new TextAsset();
				if (_assetbundle && DeadHunter.FirstLoadFromAssetBundle)
				{
					string search = "mission_"+selectedmap+"_"+2+"_"+i;
					wordsData = _assetbundle.Load(search, typeof(TextAsset)) as TextAsset;
					if (wordsData)
					{
						Debug.Log ("encontrado Asset Bundle Mision:"+search);
						ids_type_mission_2.Add(i);
						find=false;
					}
				}
				if (find) { 
					wordsData = (TextAsset)Resources.Load(filename_to_search, typeof(TextAsset));
					if (wordsData) { ids_type_mission_2.Add(i); }
				}
				if (wordsData)
				{
					Stream stream = new MemoryStream(wordsData.bytes);
					StreamReader sr = new StreamReader (stream);
					using (StreamReader file = sr)
					{
						int i2 =0;
						string line = null;
						string[] sep;
						bool showingSpecial = false;
						while ((line = file.ReadLine()) != null)
						{
							// Rows 0 to 2 are header rows and are skipped. A person row with fewer
							// than 18 fields makes sep[17] throw, and this method does not catch
							// it.
							if (i2>=3) {
								sep = line.Split(";"[0]);
								int supermutante = int.Parse(sep[17]);
								if (supermutante>=20 && !showingSpecial) {
									special_zombies_ID.Add(supermutante);
									showingSpecial = true;
									Debug.Log ("special_zombie: "+supermutante);
								}
							}
							i2 ++;
						}
					}
					sr.Close();
				}
			}
			else
			{
				string filename_file = SaveMissions.filepath+filename_to_search + ".txt"; 
				if (File.Exists(filename_file)) {
					ids_type_mission_2.Add(i); 
					StreamReader sr = new StreamReader (filename_file);
					using (StreamReader file = sr)
					{
						int i2 =0;
						string line = null;
						string[] sep;
						bool showingSpecial = false;
						while ((line = file.ReadLine()) != null)
						{
							if (i2>=3) {
							sep = line.Split(";"[0]);
							int supermutante = int.Parse(sep[17]);
								if (supermutante>=20 && !showingSpecial) {
									special_zombies_ID.Add(supermutante);
									Debug.Log ("special_zombie: "+supermutante);
									showingSpecial = true;
								}
							}
							i2 ++;
						}
					}
					sr.Close();
				}
			}
	
			//	miro si existe tipo 3
			filename_to_search = "scenes/"+selectedmap+"/3/"+"mission_"+selectedmap+"_3_"+i; // aqui sólo valido que haya misiones
		
			if (DeadHunter.MODE_LEVEL_LOADFROMRESOURCES) 
			{
				TextAsset wordsData = (TextAsset)Resources.Load(filename_to_search, typeof(TextAsset));
				if (wordsData) { ids_type_mission_3.Add(i); }
			}
			else
			{
				string filename_file = SaveMissions.filepath+filename_to_search + ".txt"; 
				if (File.Exists(filename_file)) { ids_type_mission_3.Add(i); }
			}
		
		
			//	miro si existe tipo 4
		
			filename_to_search = "scenes/"+selectedmap+"/4/"+"mission_"+selectedmap+"_4_"+i; // aqui sólo valido que haya misiones
			
			if (DeadHunter.MODE_LEVEL_LOADFROMRESOURCES) 
			{
				TextAsset wordsData = (TextAsset)Resources.Load(filename_to_search, typeof(TextAsset));
				if (wordsData) { ids_type_mission_4.Add(i); }
			}
			else
			{
				string filename_file = SaveMissions.filepath+filename_to_search + ".txt"; 
				if (File.Exists(filename_file)) { ids_type_mission_4.Add(i); }
			}		
		
		
		}	
		
		//	load ultima posicion storymode jugada
		
		last_mission_1_unblocked = SaveLoadData.loadInt ("last_diary_day_unblocked_"+selectedmap,ids_type_mission_1[0]);
		last_mission_2_unblocked = SaveLoadData.loadInt ("last_zombie_day_unblocked_"+selectedmap,0);
		last_mission_3_unblocked = SaveLoadData.loadInt ("last_special_day_unblocked_"+selectedmap,0);
		last_mission_4_unblocked = SaveLoadData.loadInt ("last_daily_day_unblocked_"+selectedmap,0);
		last_type_mission_selected = SaveLoadData.loadInt ("last_type_mission_selected"+selectedmap,1);
		Debug.Log ("LOADMISSION new type unbloqueck"+last_type_mission_selected);
	}
	
	/// <summary>
	/// Classifies one mission from row 1 alone. It returns 1 when column 13 is above 0, 2 when the
	/// zombie count exceeds 2, 3 when it equals 1, and 0 otherwise or when no file is found.
	/// Example: 2 zombies and no helicopter returns 0.
	/// </summary>
	public static int tipo3_mision_secundaria(int region, int typemission, int numberofmision) {
		int tipo_mision_3 = 0;
		
		string filename = "scenes/"+region+"/"+typemission+"/"+"mission_"+region+"_"+typemission+"_"+numberofmision;
		Debug.Log ("tipo3:"+filename);
		AssetBundle _assetbundle = AssetBundleManager.getAssetBundle();
		TextAsset wordsData = new TextAsset();
		// Starting from null means that when neither the bundle nor Resources has the file,
		// wordsData stays null and the method returns 0.
		wordsData = null;
		bool find = true;
		if (_assetbundle && DeadHunter.FirstLoadFromAssetBundle)
		{
			string search = "mission_"+region+"_"+typemission+"_"+numberofmision;
			TextAsset wordsData2 = _assetbundle.Load(search, typeof(TextAsset)) as TextAsset;
			if (wordsData2)
			{
				Debug.Log ("tipo3_mision_secundaria, CACHE ASSET BUNDLE:"+search);
				wordsData = wordsData2;   
				find=false;
			}
		}
		if (find) { wordsData = (TextAsset)Resources.Load(filename, typeof(TextAsset)); }
		
		if (wordsData) {
			
			Stream stream = new MemoryStream(wordsData.bytes);
			StreamReader sr = new StreamReader (stream);
			using (StreamReader file = sr)
			{
				int i=0;
				string line = null;
				string[] sep;
				while ((line = file.ReadLine()) != null)
				{
					sep = line.Split(";"[0]);
					switch (i) {
					case 1:
						int zombies = int.Parse (sep[1]);
						Debug.Log ("tipo3:zombies:"+zombies);
						int showhelicopter = 0;
						// Column 13 is read only when the row has more than 13 fields; shorter
						// rows count as no helicopter.
						if (sep.Length >13) showhelicopter = int.Parse (sep[13]);
						Debug.Log ("tipo3:showhelicopter:"+showhelicopter);
						if (showhelicopter>0) {
							tipo_mision_3 = 1;
						}
						else {
							if (zombies>2) {
								tipo_mision_3 = 2;
							} else if (zombies == 1) {
								tipo_mision_3 = 3;
							}
						}
						break;

					}
					i++;
				}
			}
			sr.Close();
		}
		
		return tipo_mision_3;
	
	}

	//Just to control text integrity on AssetBundle
	public static bool checkmission (string texto) {
		try {
			if (texto.Length>0) {
				string[] sep = texto.Split(";"[0]);
				if (sep.Length >30) {
					if (sep[30]=="room" || sep[30]=="room2" || sep[30]=="room3" || sep[30]=="room4" || sep[30]=="room5") {
						return true;
					}
					else return false;
				}
				else return false;
			}
			else return false;
		}
		catch (Exception) {
			return false;
		}
		
	}
	//	carga la mision
	public static void carga_mision(string manualfilename, int region, int typemission, int numberofmision){
		try {
			
			
			
			Debug.Log ("cargando mission:"+manualfilename+" : "+region+typemission+numberofmision);
			if (region == 0) region =1;
			if (typemission == 0) typemission =1;
			if (numberofmision == 0) numberofmision =1;

			StreamReader sr;	
			if (manualfilename != string.Empty)
			{
				SaveMissions.checkpath();
				string localfile = SaveMissions.filepath+"scenes/"+region+"/"+typemission+"/"+manualfilename;
				sr = new StreamReader (localfile); 
			}
			else
			{
				string filename = "scenes/"+region+"/"+typemission+"/"+"mission_"+region+"_"+typemission+"_"+numberofmision;

				if (DeadHunter.MODE_LEVEL_LOADFROMRESOURCES) 
				{
					AssetBundle _assetbundle = AssetBundleManager.getAssetBundle();
					TextAsset wordsData = new TextAsset();
					bool find = true;
					if (_assetbundle && DeadHunter.FirstLoadFromAssetBundle)
					{
						string search = "mission_"+region+"_"+typemission+"_"+numberofmision;
						TextAsset wordsData2 = _assetbundle.Load(search, typeof(TextAsset)) as TextAsset;
						if (wordsData2)
						{
							bool checkword = checkmission(wordsData2.text);
							Debug.LogWarning("carga_mision FROM CACHE, CHECKED:"+checkword);
							if (checkword) 
							{
								Debug.Log ("carga_mision, CACHE ASSET BUNDLE:"+search);
								wordsData = wordsData2;   
								find=false;
							}
						}
					}
					if (find) {
						wordsData = (TextAsset)Resources.Load(filename, typeof(TextAsset));
						// Multiplayer zombie mode replaces the Resources path with
						// scenes/beZombie/{region}/mission_{n}, which has no type folder.
						if (DeadHunter.MODE_MULTIPLAYER && DeadHunter.MODE_MULTIPLAYER_ISZOMBIE) {
							filename = "scenes/beZombie/"+region+"/"+"mission_"+ numberofmision;
							wordsData = (TextAsset)Resources.Load(filename, typeof(TextAsset));
							Debug.LogWarning("cargandomultiplayer mission:"+filename );
						}
					    // When neither Resources path exists, wordsData is null and reading .text
					    // throws; the outer catch logs it and nothing is parsed.
					    checkmission (wordsData.text);
					}
					Stream stream = new MemoryStream(wordsData.bytes);
					sr = new StreamReader (stream);
				}
				else
				{
					sr = new StreamReader (SaveMissions.filepath+filename + ".txt");
				}
			}

			number_mission = numberofmision;

			// Everything is reset and the lists are recreated before parsing, so rows or columns
			// missing from the file leave defaults and no persons remain from an earlier mission.
			int count =0;
			mission_map = region;
			mission_id =0;
			mission_type =0;
			mission_daytext = string.Empty;
			mission_description = string.Empty;
			mission_reward =0;
			mission_recomended_power =0f;
			mission_recomended_stability = 0f;
			mission_recomended_zoom =0f;
			mission_recomended_capacity = 0;
			mission_zombies_objetive =0;
			mission_recomended_infrared = 0f;
			human_died_permitted =0;
			unblock_next_type =0;
			unblock_next_map =0;

			initialposXoffset = 0f;
			initialrotation = new Vector3(0f,0f,0f);
			SpawnPlayerID = 0;
			helicopter = 0;
			helicopterTime = 0;
			CarPathId = 0;
			aumento_rank = 0f;
			mission_recomended_obligatorio = 0;
			
			mission_id_superzombie = 0;
			
			person_initial_position = new List<int>();
			person_objetive_position = new List<int>();
			waypoint_intermedio_1 = new List<int>();
			waypoint_intermedio_2 = new List<int>();
			waypoint_intermedio_3 = new List<int>();
			person_initial_rotation = new List<float>();
			person_type_human = new List<int>();
			person_initial_animation_id = new List<int>();
			person_cuerpo = new List<int> ();
			is_objetive = new List<int>();
			initial_speed = new List<float>();
			start_to_up = new List<float>();
			start_to_walk = new List<float>();
			waittimes0 = new List<float>();
			waittimes1 = new List<float>();
			waittimes2 = new List<float>();

			armamento_especifico = false;
			temporal_arma_cedida_id = 0;
			temporal_level_power_arma_cedida = 0;
			temporal_level_capacity_arma_cedida = 0;
			temporal_level_stability_arma_cedida = 0;
			temporal_level_zoom_arma_cedida = 0;

			bool extremeMode = false;

			using (StreamReader file = sr)
			{
			
				string line  = null;
				string[] sep;

				while ((line = file.ReadLine()) != null)
				{
					sep = line.Split(";"[0]);
					switch (count) {
					case 0:
						// mission_map is replaced here by the file's own column 1, not the region
						// argument.
						mission_map = int.Parse (sep[1]);
						mission_id = int.Parse (sep[1]);
						mission_type = int.Parse (sep[3]);
						mission_daytext = sep[4];
						mission_description = sep[5];
						mission_reward = int.Parse (sep[7]);
						// Region 5 uses MODE_EXTREMEv2 and other regions use MODE_EXTREME; the
						// halving applies to type-1 missions only, outside test and editor modes.
						// Example: reward 75 becomes CeilToInt(37.5), which is 38.
						if (mission_map !=5) {
							if (DeadHunter.MODE_EXTREME && mission_type==1 && !DeadHunter.MODE_TEST_LOCALMISSION && !DeadHunter.MODE_LEVEL_LOCAL_EDITOR) {
								mission_reward = Mathf.CeilToInt(mission_reward*0.5f);
							}
						}
						else {
							if (DeadHunter.MODE_EXTREMEv2 && mission_type==1 && !DeadHunter.MODE_TEST_LOCALMISSION && !DeadHunter.MODE_LEVEL_LOCAL_EDITOR) {
								mission_reward = Mathf.CeilToInt(mission_reward*0.5f);
							}
						}
						mission_recomended_power = float.Parse (sep[9], CultureInfo.InvariantCulture);
						mission_recomended_stability = float.Parse (sep[11], CultureInfo.InvariantCulture);
						mission_recomended_zoom = float.Parse (sep[13], CultureInfo.InvariantCulture);
						mission_recomended_capacity = int.Parse (sep[15]);
						mission_recomended_infrared = float.Parse(sep[17], CultureInfo.InvariantCulture);
						aumento_rank = float.Parse (sep[19], CultureInfo.InvariantCulture) * DeadHunter.multiplicador_rank;
						mission_recomended_obligatorio = int.Parse (sep[21]);
						break;
					case 1:
						mission_zombies_objetive = int.Parse (sep[1]);
						human_died_permitted =  int.Parse (sep[3]);
						unblock_next_type = int.Parse (sep[5]);
						unblock_next_map = int.Parse (sep[7]);
						scenename = sep[9];
						weather = sep[11];
						// Optional trailing columns: helicopter needs more than 13 fields, and
						// helicopterTime needs more than 15. TryParse leaves helicopterTime at 0
						// on bad text. CarPathId needs more than 17 fields.
						if (sep.Length >13 ) {
							helicopter = int.Parse (sep[13]);
							Debug.Log ("loadmision helicopter");
							if (sep.Length >15 ) {
								int.TryParse (sep[15],out helicopterTime);
							}
						}
						if (sep.Length >17 ) {
							CarPathId = int.Parse (sep[17]);
							if (CarPathId!=0) Debug.Log ("loadmision car in the scene");
						}
						break;
					case 2:
						initialposXoffset =  float.Parse (sep[1], CultureInfo.InvariantCulture);
						initialrotation = new Vector3(float.Parse (sep[3], CultureInfo.InvariantCulture),float.Parse (sep[4], CultureInfo.InvariantCulture),float.Parse (sep[5], CultureInfo.InvariantCulture));
						SpawnPlayerID =  int.Parse (sep[7]);
						// More than 9 fields in row 2 means the mission supplies a weapon, so
						// columns 9 to 17 must then all be present.
						if (sep.Length >9 ) {
							armamento_especifico = true;
							temporal_arma_cedida_id =  int.Parse (sep[9]);
							temporal_level_power_arma_cedida =  int.Parse (sep[11]);
							temporal_level_capacity_arma_cedida =  int.Parse (sep[13]);
							temporal_level_stability_arma_cedida =  int.Parse (sep[15]);
							temporal_level_zoom_arma_cedida =  int.Parse (sep[17]);
						}
						break;
						
					// Every row from index 3 on is a person. Columns 5, 6, 7 and 25, 26, 27 are
					// consecutive, while the others use odd indexes.
					default:
						person_initial_position.Add(int.Parse (sep[1]));
						person_objetive_position.Add(int.Parse (sep[3]));
						waypoint_intermedio_1.Add(int.Parse (sep[5]));
						waypoint_intermedio_2.Add(int.Parse (sep[6]));
						waypoint_intermedio_3.Add(int.Parse (sep[7]));
						person_initial_rotation.Add(float.Parse (sep[9], CultureInfo.InvariantCulture));
						person_type_human.Add(int.Parse (sep[11]));
						is_objetive.Add(int.Parse (sep[13]));
						person_initial_animation_id.Add(int.Parse (sep[15]));
						int _cuerpo = int.Parse (sep[17]);
						person_cuerpo.Add(_cuerpo);
						if (_cuerpo >20) {
							mission_id_superzombie = _cuerpo;
							Debug.Log ("superzombie:"+mission_id_superzombie);
						}
						initial_speed.Add(float.Parse (sep[19], CultureInfo.InvariantCulture));
						start_to_up.Add(float.Parse (sep[21], CultureInfo.InvariantCulture));
						start_to_walk.Add(float.Parse (sep[23], CultureInfo.InvariantCulture));
						waittimes0.Add(float.Parse (sep[25], CultureInfo.InvariantCulture));
						waittimes1.Add(float.Parse (sep[26], CultureInfo.InvariantCulture));
						waittimes2.Add(float.Parse (sep[27], CultureInfo.InvariantCulture));
						break;
					}
					// Runs after every row. Rows 0 to 2 come before any person, so each newly
					// added person is adjusted exactly once.
					if (person_type_human.Count > 0) {
						int addlast = person_type_human.Count-1;
						if (mission_map !=5) {
							if (DeadHunter.MODE_EXTREME) {
								extremeMode = true;
							}
						}
						else {
							if (DeadHunter.MODE_EXTREMEv2) {
								extremeMode = true;
							}
						}

						// A positive speed gains 0.25 but never ends below 0.7. Example: 0.3
						// becomes 0.7 and 1.0 becomes 1.25; speeds of 0 or below stay unchanged.
						if (extremeMode && !DeadHunter.MODE_TEST_LOCALMISSION && !DeadHunter.MODE_LEVEL_LOCAL_EDITOR && initial_speed[addlast]>0f) initial_speed[addlast] = Mathf.Max(0.7f,initial_speed[addlast]+0.25f);
						// Remaps bodies 9 or below for persons whose type is non-zero. Body 4, and
						// any negative body, falls to the default case: 30 when weather is sunny,
						// 36 otherwise.
						if (extremeMode && person_type_human[addlast]!=0 && !DeadHunter.MODE_TEST_LOCALMISSION && !DeadHunter.MODE_LEVEL_LOCAL_EDITOR && person_cuerpo[addlast]<=9 ) { 
							switch (person_cuerpo[addlast]) {
							case 0: person_cuerpo[addlast]=21; break;
							case 1: person_cuerpo[addlast]=22; break;
							case 2: person_cuerpo[addlast]=35; break;
							case 3: person_cuerpo[addlast]=34; break;
							default: person_cuerpo[addlast]=30; if (weather!="sunny") person_cuerpo[addlast]=36; break;
							case 5: person_cuerpo[addlast]=26; break;
							case 6: person_cuerpo[addlast]=29; break;
							case 7: person_cuerpo[addlast]=28; break;
							case 8: person_cuerpo[addlast]=32; break;
							case 9: person_cuerpo[addlast]=30; break;
							}
						}
					}
					count ++;
				}
				// extremeMode stays true once set, so a single person row under an extreme mode
				// adds 100 to recommended power for the whole mission.
				if (extremeMode && !DeadHunter.MODE_TEST_LOCALMISSION && !DeadHunter.MODE_LEVEL_LOCAL_EDITOR) {
					mission_recomended_power = 100f + mission_recomended_power;
				}
				// Special missions also add 0.5 per day number and 30 per loop. For example, day
				// text "4" on the second loop (vuelta 2) adds 2 + 60. If the day text is not a
				// number, TryParse leaves it at 0. The developer editor keeps the file's value, which it saves.
				if (mission_type==3 && !DeadHunter.MODE_LEVEL_EDITOR)
				{
					int vuelta = PlayerPrefs.GetInt("vueltas"+mission_map,0);
					int daytextnumber = 1;
					int.TryParse(mission_daytext,out daytextnumber);
					
					mission_recomended_power = mission_recomended_power + 0.5f * daytextnumber + vuelta * 30;
				}
			}
			sr.Close();
			
	   } catch (Exception) {
			Debug.Log  ("error al cargar la mission");
	   }
	}

	//	test mode extreme
	public static void activar_mode_extreme(bool ismodeextremev2) {
		SaveMissions.checkpath();
		check_available_regions();
		load_regions_names();
		busca_misiones_existentes(1);
		// Setting 0 makes IndexOf start from 0's position when 0 is a listed id, or from -1 (the
		// first id) when it is not.
		last_mission_1_unblocked = 0;
		for (int i=1;i<=DeadHunter.numero_regiones;i++) {
			mission_map = i;
			mission_type = 1;
			unblock_next_type = 1;
			unlock_next_mission();
			SaveLoadData.saveInt("last_daily_day_unblocked_"+i,1);
		}
		SaveLoadData.saveInt ("new_type_unblocked",0);
		SaveLoadData.saveInt ("new_region_unblocked",0);
		// Marks the tutorial as status 99 in memory and removes its saved value.
		DeadHunter.tutorial_status = 99;
		SaveLoadData.deleteKey("tutorial_status");
		DeadHunter.MODE_EXTREME = true;
		SaveLoadData.saveInt("mode_extreme",1, true);
		// mode_extreme is saved as 1, then overwritten with 2 for the v2 variant.
		if (ismodeextremev2) {
			DeadHunter.MODE_EXTREMEv2 = true;
			SaveLoadData.saveInt("mode_extreme",2, true);
		}

	}

	//	se activa desde un dia al actualizar, no si es una mision nueva
	public static void activar_mapa4_updates() {
		// Acts only in extreme mode; it sets region 4's unlock flag to 1 when it is 0 and leaves
		// any other saved value as it is.
		if (!DeadHunter.MODE_EXTREME) return;
		int existemapa4 = SaveLoadData.loadInt("region_unlocked_4",0);
		if (existemapa4 == 0) SaveLoadData.saveInt("region_unlocked_4",1);
	}
	
	

}
