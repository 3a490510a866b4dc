using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The game's play log (not Unity's screen capture): one text file, logger.txt, under filepath,
/// kept to the newest maxLines lines. Lines are only added while DeadHunter.ALLOW_LOGGER is on.
/// </summary>
public class ScreenCapture : MonoBehaviour {
	public static int maxLines = 80;
	public static string loggerfile = "logger";
	public static string filepath = string.Empty;

	static string path(){
		if (filepath == string.Empty) {
			// Same folder as ExploradorLogger.
			ExploradorLogger.checkpath ();
			filepath = ExploradorLogger.filepath;
			Directory.CreateDirectory(filepath);
		}
		return filepath + loggerfile + ".txt";
	}

	public static void logger_add_line(string someString){
		if (!DeadHunter.ALLOW_LOGGER) {
			return;
		}
		List<string> allLines = new List<string>();
		if (File.Exists (path())) {
			allLines.AddRange(File.ReadAllLines(path()));
		}
		// The newest maxLines - 1 lines stay, so with the new one the file holds maxLines.
		if (allLines.Count >= maxLines) {
			allLines.RemoveRange(0, allLines.Count - maxLines + 1);
		}
		allLines.Add(someString);
		File.WriteAllLines(path(), allLines.ToArray());
	}

	public static string loggertxt(){
		// A missing log returns an empty string rather than throwing.
		if (!File.Exists(path())) {return string.Empty;}
		return File.ReadAllText(path());
	}

	public static void show_logger(){
		Debug.Log (loggertxt());
	}

	/// <summary>
	/// Hands the log on for sending, tagged with the product or bundle id. There is no log server,
	/// so it goes to the console.
	/// </summary>
	public static void activaEnvioLogger(string tag){
		Debug.Log ("LOGGER (" + tag + "):\n" + loggertxt());
	}
}
