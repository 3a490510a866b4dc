using UnityEngine;
using System.Globalization;

/// <summary>
/// The game's save store, on PlayerPrefs with the keys as given (Backup.Recovering_data writes them
/// back there directly). Every write is mirrored into Backup's table. The bool of the save methods
/// is "guardar": true writes the store to disk at once, as callers do at the end of a batch.
/// </summary>
public static class SaveLoadData {

	public static int loadInt(string key, int defaultvalue){
		return PlayerPrefs.GetInt(key, defaultvalue);
	}

	public static void saveInt(string key, int value, bool guardar = false){
		PlayerPrefs.SetInt(key, value);
		Backup.backup_saveInt(key, value);
		if(guardar) PlayerPrefs.Save();
	}

	public static void saveIntIncremental(string key, int incremento){
		saveInt(key, loadInt(key, 0) + incremento);
	}

	public static float loadFloat(string key, float defaultvalue){
		return PlayerPrefs.GetFloat(key, defaultvalue);
	}

	public static void saveFloat(string key, float value, bool guardar = false){
		PlayerPrefs.SetFloat(key, value);
		Backup.backup_saveFloat(key, value);
		if(guardar) PlayerPrefs.Save();
	}

	public static string loadString(string key, string defaultvalue){
		return PlayerPrefs.GetString(key, defaultvalue);
	}

	public static void saveString(string key, string value, bool guardar = false){
		PlayerPrefs.SetString(key, value);
		Backup.backup_saveString(key, value);
		if(guardar) PlayerPrefs.Save();
	}

	// Longs (timestamps) are kept as text.
	public static long LoadLong(string key, long defaultvalue){
		long value;
		if(long.TryParse(PlayerPrefs.GetString(key, string.Empty), NumberStyles.Integer, CultureInfo.InvariantCulture, out value)){
			return value;
		}
		return defaultvalue;
	}

	public static void SaveLong(string key, long value){
		saveString(key, value.ToString(CultureInfo.InvariantCulture));
	}

	public static bool exist(string key){
		return PlayerPrefs.HasKey(key);
	}

	public static void deleteKey(string key, bool guardar = false){
		PlayerPrefs.DeleteKey(key);
		Backup.backup_deleteString(key);
		if(guardar) PlayerPrefs.Save();
	}

	public static void resetall(){
		PlayerPrefs.DeleteAll();
		Backup.DatosBackup.Clear();
		PlayerPrefs.Save();
	}
}
