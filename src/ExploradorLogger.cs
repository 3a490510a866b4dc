/*
 * Keeps a rolling text log on disk for each explorer ID, in a file named loggerfile plus the ID
 * plus ".txt". checkpath picks the directory by platform and stores it in the shared static
 * filepath. The writer and deleter call checkpath only while filepath is empty, but the readers
 * call it every time. Each append rewrites the whole file, then the readers log or return its
 * contents.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class ExploradorLogger : MonoBehaviour {
	/// <summary>
	/// Cap on old lines kept before appending, so a file can hold maxLines + 1 lines.
	/// </summary>
	public static int maxLines = 80;
	public static int maxLinesToSendAfter = 30;
	public static string loggerfile = "explorerlog";
	public static string filepath = string.Empty;

	public static void checkpath(){
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			filepath = Application.persistentDataPath + "/";
		} else if (Application.platform == RuntimePlatform.WindowsPlayer) {
			filepath = Application.dataPath + "/";
		} else {
			filepath = Application.dataPath + "/Resources/";
		}
	}

	public static void explorator_add_line(string someString, int ExplorerID){
		explorator_add_line(someString, false, ExplorerID);
	}

	public static void delete_file_explorer(int ExplorerID){
		if (filepath == string.Empty) {
			checkpath ();
		}  
		string path = filepath + loggerfile + ExplorerID + ".txt";  
		if (System.IO.File.Exists (path)) {
			System.IO.File.Delete(path);
		}
	}

	public static void explorator_add_line(string someString, bool firsttime, int ExplorerID){
		if (filepath == string.Empty) {
			checkpath ();
		} 	
		string path = filepath + loggerfile + ExplorerID + ".txt";
		List<string> allLines = new List<string>();

		// With firsttime true the old contents are skipped, so the file ends up holding only the
		// new line.
		if (File.Exists (path) && !firsttime) {
			using (StreamReader file = new StreamReader(path)) {
				string line = null;
				while ((line = file.ReadLine()) != null)
				{
					allLines.Add(line);
				}
				file.Close();
			}
		}
		// Drops the oldest lines: 85 lines read gives extra_lines 5, leaving 80 plus the new line.
		if (allLines.Count > maxLines) {
			int extra_lines = allLines.Count - maxLines;
			allLines.RemoveRange(0, extra_lines);
		}
		// This constructor creates or truncates the file, so the kept lines are written back
		// before the new one.
		StreamWriter file2 = new System.IO.StreamWriter (path);
		foreach (string line in allLines) {
			file2.WriteLine(line);
		}
		file2.WriteLine (someString);
		file2.Close ();
		}
	public static void show_logger(int ExplorerID){
		checkpath ();  
		string path = filepath + loggerfile + ExplorerID + ".txt";  
		if (!File.Exists(path)) {return;}

		StreamReader sr = new StreamReader(path);
		String line = sr.ReadToEnd();
		sr.Close ();
		Debug.Log (line);
	}

	public static string loggertxt(int ExplorerID){
		checkpath ();  
		string path = filepath + loggerfile + ExplorerID + ".txt";  
		// A missing file yields an empty string, not an exception.
		if (!File.Exists(path)) {return string.Empty;}
		StreamReader sr = new StreamReader(path);
		String line = sr.ReadToEnd();
		sr.Close ();
		return line;
	}
}
