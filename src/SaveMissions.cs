using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

// Mission files in the documents folder (filepath): the bundled missions copied there once, the
// files that the editor lists and writes (in the columns that LoadMission.carga_mision reads), and the
// statistics export.
public static class SaveMissions {

	public static string filepath = string.Empty;
	public static List<string> filesFromPath = new List<string>();
	static List<string> lines = new List<string>();

	public static void checkpath(){
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
			filepath = Application.persistentDataPath+"/";
		} else {
			filepath = Application.dataPath+"/../DataPlayer/";
		}
		Directory.CreateDirectory(filepath);
	}

	// Every bundled mission scenes/<r>/<t>/mission_<r>_<t>_<n> (the ids LoadMission scans) as a .txt file.
	public static void copyResourcesToDocuments(){
		checkpath();
		for (int r=0;r<10;r++) {
			foreach (int t in new int[] {1,2,3,4,99}) {
				for (int n=0;n<100;n++) {
					string name = "scenes/"+r+"/"+t+"/mission_"+r+"_"+t+"_"+n;
					TextAsset mission = Resources.Load(name, typeof(TextAsset)) as TextAsset;
					if (!mission) continue;
					Directory.CreateDirectory(filepath+"scenes/"+r+"/"+t);
					File.WriteAllText(filepath+name+".txt", mission.text);
				}
			}
		}
	}

	// The mission files of a map and type, by name (with or without the extension).
	// ModeEditor opens each listed name as it is (LoadMission.carga_mision), so the names keep their ".txt";
	// the flag that it passes is not read.
	public static void getFilesfromFolder(int map, int type, bool flag){
		filesFromPath = new List<string>();
		string folder = filepath+"scenes/"+map+"/"+type;
		if (!Directory.Exists(folder)) return;
		foreach (string f in Directory.GetFiles(folder, "*.txt")) {
			filesFromPath.Add(Path.GetFileName(f));
		}
		filesFromPath.Sort();
	}

	public static void reset_Values(){
		lines = new List<string>();
	}

	static string f(float v){
		return v.ToString(CultureInfo.InvariantCulture);
	}

	public static void add_line_1(int map, int type, int number, int reward, float power, float stability, float zoom, int capacity, float infrared, float rank, int obligatorio){
		lines.Add("mission;"+map+";type;"+type+";"+number+";;reward;"+reward+";power;"+f(power)+";stability;"+f(stability)+";zoom;"+f(zoom)
			+";capacity;"+capacity+";infrared;"+f(infrared)+";rank;"+f(rank)+";obligatorio;"+obligatorio);
	}

	public static void add_line_2(int zombies, int humans, int nexttype, int nextmap, string scene, string weather, int helicopter, int helicopterTime, int carpath = 0){
		string line = "zombies;"+zombies+";humans;"+humans+";nexttype;"+nexttype+";nextmap;"+nextmap+";scene;"+scene+";weather;"+weather
			+";helicopter;"+helicopter+";helicoptertime;"+helicopterTime;
		if (carpath != 0) line += ";carpath;"+carpath;
		lines.Add(line);
	}

	public static void add_line_3(float offset, Vector3 rotation, int spawn){
		lines.Add("offset;"+f(offset)+";rotation;"+f(rotation.x)+";"+f(rotation.y)+";"+f(rotation.z)+";spawn;"+spawn);
	}

	public static void add_line_3_arma(float offset, Vector3 rotation, int spawn, int arma, int power, int capacity, int stability, int zoom){
		add_line_3(offset, rotation, spawn);
		lines[lines.Count-1] += ";arma;"+arma+";power;"+power+";capacity;"+capacity+";stability;"+stability+";zoom;"+zoom;
	}

	public static void add_line_zombie(int start, int goal, int wp1, int wp2, int wp3, float rotation, int typehuman, int isobjetive, int anim, int body, float speed, float timetoup, float starttowalk, float wait0, float wait1, float wait2){
		lines.Add("person;"+start+";goal;"+goal+";waypoints;"+wp1+";"+wp2+";"+wp3+";rotation;"+f(rotation)+";type;"+typehuman+";objetive;"+isobjetive
			+";anim;"+anim+";body;"+body+";speed;"+f(speed)+";up;"+f(timetoup)+";walk;"+f(starttowalk)+";wait;"+f(wait0)+";"+f(wait1)+";"+f(wait2));
	}

	// Writes the lines added since reset_Values to filepath+filename.
	public static void save_mission(string filename){
		checkpath();
		Directory.CreateDirectory(Path.GetDirectoryName(filepath+filename));
		File.WriteAllLines(filepath+filename, lines);
		Debug.Log("mision guardada: "+filepath+filename);
	}

	// The statistics (Metricas) as a sheet, one "key;value" row each, in filepath/estadisticas.csv.
	public static void export_estadisticas(){
		checkpath();
		if(!Metricas.estadisticas_fileloaded) Metricas.estadisticas_load_from_file();
		List<string> rows = new List<string>();
		rows.Add("key;value");
		foreach (KeyValuePair<string,string> dato in Metricas.Datos) rows.Add(dato.Key+";"+dato.Value);
		File.WriteAllLines(filepath+"estadisticas.csv", rows);
		Debug.Log("estadisticas exportadas: "+filepath+"estadisticas.csv");
	}
}
