/*
 * Keeps a static map of player data mirrored in a text file so it can be put back into
 * PlayerPrefs. Callers record values with the backup_save methods, each stored as "value/type".
 * Backup_save_to_file writes the map as "key=value/type;" entries, but skips the write when the
 * saved rank is higher than the current one. Backup_load_from_file rebuilds the map from the file.
 * sample_data turns it into a short summary, and Recovering_data writes each typed entry back to
 * PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using System.IO;


using UnityEngine;

public class Backup : MonoBehaviour {

	/// <summary>
	/// Values are held as "value/type" where type is int, float or string; readers split on '/' and
	/// skip any value that does not give exactly two parts.
	/// </summary>
	public static Dictionary<string,string> DatosBackup = new Dictionary<string,string>();
	public static System.DateTime fechaultimacopia;
	public static string backup_filename = "backup.txt";
	public static bool backup_loaded = false;
	public static string filepath = string.Empty;
	public static string sampledata = string.Empty;
	public static float rango_data = 0;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Mobile builds use the writable persistent data folder; every other platform, Windows
	/// included, uses a DataPlayer folder beside the game's data folder.
	/// </summary>
	public static void checkpath(){
		if ((Application.platform == RuntimePlatform.Android) || (Application.platform == RuntimePlatform.IPhonePlayer)) {
			filepath = Application.persistentDataPath + "/";
		}else if(Application.platform == RuntimePlatform.WindowsPlayer){
			filepath = Application.dataPath + "/../DataPlayer/";
		}else{
			filepath = Application.dataPath + "/../DataPlayer/";
		}
	}

	public static void sample_data(){
		string tempsample = " ";
		// Needs more than two entries, otherwise sampledata stays a single space; money and gold
		// lines show only the part before '/'.
		if(DatosBackup != null && DatosBackup.Count > 2){
			tempsample+="\n "+LoadLanguage.gettext("date")+": "+fechaultimacopia.ToString()+"   ";
			if(DatosBackup.ContainsKey("money")){
				string[] pieces1 = DatosBackup["money"].Split("/"[0]);
				if(pieces1.Length == 2){
					tempsample+="\n "+LoadLanguage.gettext("money")+": "+pieces1[0]+"  ";
				}
			}
			if(DatosBackup.ContainsKey("gold")){
				string[] pieces1 = DatosBackup["gold"].Split("/"[0]);
				if(pieces1.Length == 2){
					tempsample+="\n "+LoadLanguage.gettext("gold")+": "+pieces1[0]+"  ";
				}
			}
		}
		sampledata = tempsample;
	}

	public static void Backup_load_from_file(){

		try{
			checkpath();
			string path = filepath + backup_filename;
			if(!File.Exists(path))
				return;
			fechaultimacopia = File.GetLastWriteTime(path);
			StreamReader datos = new StreamReader(path);
			int vueltas = 0;
			// The map is replaced before parsing, so a read that fails partway leaves it partly
			// filled and backup_loaded unchanged.
			DatosBackup = new Dictionary<string, string>();

			string s = datos.ReadToEnd();

			if(s.Length>0){
				string[] pieces = s.Split(";"[0]);
				foreach (var item in pieces) {
					string[] pieces1 = item.Split("="[0]);
					if(pieces1.Length == 2){
						// A repeated key makes Add throw, ending the load in the catch below;
						// entries without exactly one '=' are dropped, e.g. "money=50/int" gives
						// key money, value 50/int.
						DatosBackup.Add(pieces1[0],pieces1[1]);
					}
				}
			}


			datos.Close();
			backup_loaded = true;
			Debug.Log("BACKUP Load from file");

		}catch(Exception){
			Debug.Log("Archivo backup.txt no se puede LEER!"); 
		} 
	}


	public static void Backup_save_to_file(){
		try{
			float rankplayer = SaveLoadData.loadFloat("rank",0);
			if(DatosBackup.ContainsKey("rank")){
				float back_rank = 0;
				// rango_data caches the stored rank after the first parse; zero counts as not read
				// yet. Example: stored "12/float" with current rank 10 logs and returns without
				// writing, while a current rank of 12 or more overwrites the file.
				if(rango_data == 0){
					string[] pieces1 = DatosBackup["rank"].Split("/"[0]);
					if(pieces1.Length == 2){
						float.TryParse(pieces1[0],out back_rank);
						rango_data = back_rank;
					}
				}else{
					back_rank = rango_data;
				}

				if(rankplayer<back_rank){
					Debug.Log("Archivo backup.txt no se guardara porque el rango del juego es menor que el guardado!"+rankplayer+"<"+back_rank);
					return;
				}else{
					Debug.Log("Archivo backup.txt se guardara!"+rankplayer+"<"+back_rank);
				}
			}



			checkpath();
			string path = filepath + backup_filename;
			StreamWriter datos = new StreamWriter(path);
			string linewrite = string.Empty;
			foreach (var item in DatosBackup.Keys) {
				string currentline = item+"="+DatosBackup[item]+";";
				linewrite += currentline;
			}
			datos.Write(linewrite);
			datos.Close();

		}catch(Exception){
			Debug.Log("Archivo backup.txt no se puede guardar"); 
		} 
	}



	public static void Recovering_data(){
		// Restores only when both money and gold are present; an entry with an unknown type tag is
		// logged but not written.
		if(DatosBackup.Count>0
		   	&& DatosBackup.ContainsKey("money")
		   	&& DatosBackup.ContainsKey("gold")){
			Debug.Log("DatosBackup count:"+DatosBackup.Count);
			foreach (var key in DatosBackup.Keys) {
				Debug.Log("key:"+key);
				string[] pieces = DatosBackup[key].Split("/"[0]);
				if(pieces.Length == 2){
					int valueint = 0;
					float valuefloat = 0;

					switch(pieces[1]){
					case "int":
						int.TryParse(pieces[0],out valueint);
						PlayerPrefs.SetInt(key,valueint);
						break;
					case "float":
						float.TryParse(pieces[0],out valuefloat);
						PlayerPrefs.SetFloat(key,valuefloat);
						break;
					case "string":
						PlayerPrefs.SetString(key,pieces[0]);
						break;
					}
					Debug.Log("recovering data:"+key+" value("+pieces[1]+"): "+pieces[0]);
				}
			}
		}
	}

	public static void backup_saveInt(string key, int value){
		if(DatosBackup.ContainsKey(key)){
			DatosBackup[key] = value+"/int";
		}else{
			string valor = value+"/int";
			DatosBackup.Add(key,valor);
		}
	}

	public static void backup_saveFloat(string key, float value){
		if(DatosBackup.ContainsKey(key)){
			DatosBackup[key] = value+"/float";
		}else{
			string valor = value+"/float";
			DatosBackup.Add(key,valor);
		}
	}

	public static void backup_saveString(string key, string value){
		if(DatosBackup.ContainsKey(key)){
			DatosBackup[key] = value+"/string";
		}else{
			string valor = value+"/string";
			DatosBackup.Add(key,valor);
		}
	}

	public static void backup_deleteString(string key){
		if(DatosBackup.ContainsKey(key)){
			DatosBackup.Remove(key);
		}
	}

	public static void backup_deletefile(){
		// Does nothing unless DeadHunter.MODE_DEVELOPER is true.
		if(!DeadHunter.MODE_DEVELOPER)
			return;
		checkpath();
		string path = filepath + backup_filename;
		if(File.Exists(path)){
			File.Delete(path);
		}
	}
}
