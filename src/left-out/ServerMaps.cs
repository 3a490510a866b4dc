using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// Holds only static state and static methods; the shown code uses no MonoBehaviour callbacks.
/// </summary>
public class ServerMaps : MonoBehaviour
{
	public static List<ServerMaps.mapainfo> server_maps;

	/// <summary>
	/// File names without ".txt", kept index-aligned with local_maps by getFilesfromLocalFolder.
	/// </summary>
	public static List<string> filesFromPath;

	/// <summary>
	/// One summary per file, in the same order as filesFromPath; an entry is null when that file
	/// could not be parsed.
	/// </summary>
	public static List<ServerMaps.mapainfo> local_maps;

	public static ServerMaps.mapainfo local_map_selected;

	/// <summary>
	/// Header buffer that save_local_mission writes as the first line; set by local_add_line_1 or
	/// directly by the template code.
	/// </summary>
	public static string local_line1;

	/// <summary>
	/// Second-line buffer holding player offset, rotation, spawn id and helicopter values.
	/// </summary>
	public static string local_line2;

	/// <summary>
	/// One entry per person line, written after the two header lines; it is null until
	/// reset_local_lines runs, so local_add_line_zombie needs that call first.
	/// </summary>
	public static List<string> local_lines_zombies;

	/// <summary>
	/// Set to true only by create_empty_local_mision; nothing in this class sets it back.
	/// </summary>
	public static bool newemptymission;

	/// <summary>
	/// Body ids above 20 that the player may use; list_zombies_permitted rebuilds it on every
	/// get_local_mission_info call.
	/// </summary>
	public static List<int> superzombies_permitted;

	/// <summary>
	/// Root folder ending in "/"; it is null until checkLocalPath runs, which is why every file
	/// method calls that first.
	/// </summary>
	public static string filepath;

	static ServerMaps()
	{
		ServerMaps.filepath = null;
	}

	/// <summary>
	/// Picks the root: persistentDataPath on iOS and Android, dataPath on the Windows player, and
	/// dataPath plus "Resources/" on any other platform, the editor included.
	/// </summary>
	public static void checkLocalPath()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
		{
			ServerMaps.filepath = Application.persistentDataPath + "/";
		}
		else if (Application.platform == RuntimePlatform.WindowsPlayer)
		{
			ServerMaps.filepath = Application.dataPath + "/";
		}
		else
		{
			ServerMaps.filepath = Application.dataPath + "/Resources/";
		}
	}

	/// <summary>
	/// Rebuilds both lists from scratch on each call, creating the folder when it is missing.
	/// </summary>
	public static void getFilesfromLocalFolder()
	{
		ServerMaps.checkLocalPath();
		ServerMaps.filesFromPath = new List<string>();
		ServerMaps.filesFromPath.Clear();
		ServerMaps.local_maps = new List<ServerMaps.mapainfo>();
		string text = ServerMaps.filepath;
		text += "myLocalScenes/";
		DirectoryInfo directoryInfo = new DirectoryInfo(text);
		if (!Directory.Exists(text))
		{
			UnityEngine.Debug.Log("creado directorio:" + text);
			Directory.CreateDirectory(text);
		}
		// Runs before GetFiles, so templates written on a first call already appear in that same
		// listing.
		ServerMaps.addtemplateLocalMissions();
		if (Directory.Exists(text))
		{
			FileInfo[] files = directoryInfo.GetFiles("*.txt");
			if (files.Length == 0)
			{
				UnityEngine.Debug.Log("no hay ficheros!!");
			}
			else
			{
				FileInfo[] array = files;
				for (int i = 0; i < array.Length; i++)
				{
					FileInfo fileInfo = array[i];
					// Stored without extension because get_local_mission_info and the other file
					// methods append ".txt" themselves.
					string text2 = Path.GetFileNameWithoutExtension(fileInfo.Name);
					ServerMaps.filesFromPath.Add(text2);
					// A null result is still added, which keeps the two lists the same length and
					// aligned.
					ServerMaps.local_maps.Add(ServerMaps.get_local_mission_info(text2));
				}
				// Both lists are reversed together, so index i still names the same file in each;
				// the order is the reverse of what GetFiles returned.
				ServerMaps.filesFromPath.Reverse();
				ServerMaps.local_maps.Reverse();
			}
		}
		else
		{
			UnityEngine.Debug.Log("no hay directorio!!");
		}
	}

	/// <summary>
	/// Reads one mission file into a mapainfo without touching LoadMission. Any exception, such as
	/// a missing file, a short line or a bad number, is caught and null is returned.
	/// </summary>
	public static ServerMaps.mapainfo get_local_mission_info(string manualfilename)
	{
		ServerMaps.mapainfo result;
		try
		{
			ServerMaps.checkLocalPath();
			ServerMaps.mapainfo mapainfo = new ServerMaps.mapainfo();
			// Overwrites the shared superzombies_permitted list as a side effect of reading a
			// summary.
			ServerMaps.superzombies_permitted = new List<int>();
			ServerMaps.superzombies_permitted = ServerMaps.list_zombies_permitted();
			// Only the first five characters of the device id are compared;
			// addtemplateLocalMissions writes the same prefix into template headers, so the
			// templates count as created by the user.
			string text = SystemInfo.deviceUniqueIdentifier;
			if (text.Length > 5)
			{
				text = text.Substring(0, 5);
			}
			// Comes from a PlayerPrefs key named after the file plus "_tested", not from the file
			// contents.
			mapainfo.istestedOK = PlayerPrefs.HasKey(manualfilename + "_tested");
			string path = ServerMaps.filepath + "myLocalScenes/" + manualfilename + ".txt";
			using (StreamReader streamReader = new StreamReader(path))
			{
				string text2;
				int num = 0;
				while ((text2 = streamReader.ReadLine()) != null)
				{
					string[] array = text2.Split(new char[]
					{
						";"[0]
					});
					switch (num)
					{
					case 0:
						mapainfo.id = string.Empty;
						mapainfo.id_user = array[3];
						if (mapainfo.id_user == text)
						{
							mapainfo.iscreatedbyuser = true;
						}
						else
						{
							mapainfo.iscreatedbyuser = false;
						}
						mapainfo.description = array[5];
						mapainfo.path = manualfilename;
						// A header whose internal name at index 1 differs from the on-disk name is
						// treated as downloaded. For example, "file;abc;..." saved as abc.txt is
						// not downloaded, while the same header saved as xyz.txt is.
						if (array[1] == manualfilename)
						{
							mapainfo.isdownloaded = false;
						}
						else
						{
							mapainfo.isdownloaded = true;
						}
						mapainfo.region = int.Parse(array[7]);
						mapainfo.difficult = int.Parse(array[9]);
						mapainfo.zombies = int.Parse(array[11]);
						mapainfo.humans = int.Parse(array[13]);
						// Takes the fbid value at index 17 when the header is long enough;
						// otherwise it stores "0", which the friend lookup below skips.
						if (array.Length > 16)
						{
							mapainfo.id_fb = array[17];
						}
						else
						{
							mapainfo.id_fb = "0";
						}
						// Sets tagtype to 0 for the user's own map, 2 for a downloaded one, and 1
						// for a downloaded map whose fbid is in the friend list. The downloaded
						// check runs second, so it overrides 0, and a map that is neither keeps
						// the default 0.
						if (mapainfo.iscreatedbyuser)
						{
							mapainfo.tagtype = 0;
						}
						if (mapainfo.isdownloaded)
						{
							mapainfo.tagtype = 2;
							mapainfo.fb_friendname = string.Empty;
							if (mapainfo.id_fb != "0" && FBParameters.userListIDs != null && FBParameters.userListIDs.Contains(mapainfo.id_fb))
							{
								mapainfo.tagtype = 1;
								// The friend name is read at the same index in userListNames,
								// which runs in parallel with userListIDs.
								int index = FBParameters.userListIDs.IndexOf(mapainfo.id_fb);
								if (index <= FBParameters.userListNames.Count)
								{
									mapainfo.fb_friendname = FBParameters.userListNames[index];
								}
							}
						}
						break;
					case 1:
						mapainfo.helicopter = int.Parse(array[9]);
						break;
					// On person lines index 17 is the body. A body above 20 counts as a
					// superzombie, and if the player has not unlocked that id the map is flagged
					// as blocked. For example, body 21 with group 1 progress below 2 sets
					// hasZombiesBlocked, while body 8 is ignored.
					default:
					{
						int item = int.Parse(array[17]);
						if (item > 20)
						{
							mapainfo.superzombies++;
							if (!ServerMaps.superzombies_permitted.Contains(item))
							{
								mapainfo.hasZombiesBlocked = true;
							}
						}
						break;
					}
					}
					num++;
				}
			}
			result = mapainfo;
		}
		catch (Exception)
		{
			UnityEngine.Debug.Log("error al cargar la mission");
			result = null;
		}
		return result;
	}

	/// <summary>
	/// Loads a mission into LoadMission. It first resets every field it later sets, so nothing from
	/// the previous mission stays behind, then parses each line by position. There is no try/catch:
	/// a parse error reaches the caller after the using block disposes the reader.
	/// </summary>
	public static void carga_local_mision_inLoadMission(string manualfilename, int numregion)
	{
		ServerMaps.checkLocalPath();
		string path = ServerMaps.filepath + "myLocalScenes/" + manualfilename + ".txt";
		UnityEngine.Debug.Log("carga local:" + path);
		StreamReader streamReader = new StreamReader(path);
		LoadMission.number_mission = 1;
		int num = 0;
		LoadMission.localuserid = string.Empty;
		LoadMission.localfilename = string.Empty;
		LoadMission.mission_map = 0;
		LoadMission.mission_id = 0;
		LoadMission.mission_type = 0;
		LoadMission.mission_daytext = string.Empty;
		LoadMission.mission_description = string.Empty;
		LoadMission.mission_reward = 0;
		LoadMission.mission_recomended_power = 0f;
		LoadMission.mission_recomended_stability = 0f;
		LoadMission.mission_recomended_zoom = 0f;
		LoadMission.mission_recomended_capacity = 0;
		LoadMission.mission_zombies_objetive = 0;
		LoadMission.mission_recomended_infrared = 0f;
		LoadMission.human_died_permitted = 0;
		LoadMission.unblock_next_type = 0;
		LoadMission.unblock_next_map = 0;
		LoadMission.initialposXoffset = 0f;
		LoadMission.initialrotation = default(Vector3);
		LoadMission.SpawnPlayerID = 0;
		LoadMission.aumento_rank = 0f;
		LoadMission.mission_recomended_obligatorio = 0;
		LoadMission.helicopter = 0;
		LoadMission.helicopterTime = 0;
		LoadMission.CarPathId = 0;
		LoadMission.person_initial_position = new List<int>();
		LoadMission.person_objetive_position = new List<int>();
		LoadMission.waypoint_intermedio_1 = new List<int>();
		LoadMission.waypoint_intermedio_2 = new List<int>();
		LoadMission.waypoint_intermedio_3 = new List<int>();
		LoadMission.person_initial_rotation = new List<float>();
		LoadMission.person_type_human = new List<int>();
		LoadMission.person_initial_animation_id = new List<int>();
		LoadMission.person_cuerpo = new List<int>();
		LoadMission.is_objetive = new List<int>();
		LoadMission.initial_speed = new List<float>();
		LoadMission.start_to_up = new List<float>();
		LoadMission.start_to_walk = new List<float>();
		LoadMission.waittimes0 = new List<float>();
		LoadMission.waittimes1 = new List<float>();
		LoadMission.waittimes2 = new List<float>();
		LoadMission.armamento_especifico = false;
		LoadMission.temporal_arma_cedida_id = 0;
		LoadMission.temporal_level_power_arma_cedida = 0;
		LoadMission.temporal_level_capacity_arma_cedida = 0;
		LoadMission.temporal_level_stability_arma_cedida = 0;
		LoadMission.temporal_level_zoom_arma_cedida = 0;
		using (streamReader)
		{
			string text;
			while ((text = streamReader.ReadLine()) != null)
			{
				string[] array = text.Split(new char[]
				{
					";"[0]
				});
				switch (num)
				{
				case 0:
					// internalfilename keeps the name written inside the file and localfilename
					// the on-disk name; for downloaded maps they differ.
					LoadMission.internalfilename = array[1];
					LoadMission.localfilename = manualfilename;
					LoadMission.localuserid = array[3];
					LoadMission.mission_map = int.Parse(array[7]);
					LoadMission.mission_id = 1;
					// Local missions always load as type 5, id 1, day "1", with no reward.
					LoadMission.mission_type = 5;
					LoadMission.mission_daytext = "1";
					LoadMission.mission_description = array[5];
					LoadMission.mission_reward = 0;
					// The header difficulty becomes the recommended power, the same 50 to 200
					// values that modefrommission labels.
					LoadMission.mission_recomended_power = float.Parse(array[9]);
					LoadMission.mission_recomended_stability = 0f;
					LoadMission.mission_recomended_zoom = 0f;
					LoadMission.mission_recomended_capacity = 0;
					LoadMission.mission_recomended_infrared = 0f;
					LoadMission.aumento_rank = 0f;
					LoadMission.mission_recomended_obligatorio = 0;
					LoadMission.mission_zombies_objetive = int.Parse(array[11]);
					LoadMission.human_died_permitted = int.Parse(array[13]);
					LoadMission.unblock_next_type = 0;
					LoadMission.unblock_next_map = 0;
					// Only regions 1 to 5 have a scene; any other value leaves scenename as it was
					// before.
					switch (LoadMission.mission_map)
					{
					case 1:
						LoadMission.scenename = "room";
						break;
					case 2:
						LoadMission.scenename = "room2";
						break;
					case 3:
						LoadMission.scenename = "room3";
						break;
					case 4:
						LoadMission.scenename = "room4";
						break;
					case 5:
						LoadMission.scenename = "room5";
						break;
					}
					LoadMission.weather = array[15];
					break;
				case 1:
					// Uses parseFloat because the writers format floats with the current culture.
					LoadMission.initialposXoffset = ServerMaps.parseFloat(array[1]);
					LoadMission.initialrotation = new Vector3(ServerMaps.parseFloat(array[3]), ServerMaps.parseFloat(array[4]), ServerMaps.parseFloat(array[5]));
					LoadMission.SpawnPlayerID = int.Parse(array[7]);
					LoadMission.helicopter = int.Parse(array[9]);
					LoadMission.helicopterTime = int.Parse(array[11]);
					break;
				// Each person line appends one element to every parallel list, so index i in all
				// of them describes the same person; the three wait values sit at 25 to 27 with no
				// labels between them.
				default:
					LoadMission.person_initial_position.Add(int.Parse(array[1]));
					LoadMission.person_objetive_position.Add(int.Parse(array[3]));
					LoadMission.waypoint_intermedio_1.Add(int.Parse(array[5]));
					LoadMission.waypoint_intermedio_2.Add(int.Parse(array[6]));
					LoadMission.waypoint_intermedio_3.Add(int.Parse(array[7]));
					LoadMission.person_initial_rotation.Add(ServerMaps.parseFloat(array[9]));
					LoadMission.person_type_human.Add(int.Parse(array[11]));
					LoadMission.is_objetive.Add(int.Parse(array[13]));
					LoadMission.person_initial_animation_id.Add(int.Parse(array[15]));
					LoadMission.person_cuerpo.Add(int.Parse(array[17]));
					LoadMission.initial_speed.Add(ServerMaps.parseFloat(array[19]));
					LoadMission.start_to_up.Add(ServerMaps.parseFloat(array[21]));
					LoadMission.start_to_walk.Add(ServerMaps.parseFloat(array[23]));
					LoadMission.waittimes0.Add(ServerMaps.parseFloat(array[25]));
					LoadMission.waittimes1.Add(ServerMaps.parseFloat(array[26]));
					LoadMission.waittimes2.Add(ServerMaps.parseFloat(array[27]));
					break;
				}
				num++;
			}
		}
		streamReader.Close();
	}

	/// <summary>
	/// Turns commas into dots, then parses with the invariant culture, so "0,6" and "0.6" both give
	/// 0.6. This reads floats that string.Concat wrote under a culture using comma decimals.
	/// </summary>
	private static float parseFloat(string value)
	{
		return float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Prepares LoadMission for a new mission without reading or writing any file. It applies the
	/// same reset as loading, then the arguments: difficultad becomes the recommended power, the
	/// start rotation is (25,0,0) and the weather "sunny". helicopterTime, CarPathId and
	/// internalfilename are not assigned here, so they keep earlier values.
	/// </summary>
	public static void create_empty_local_mision(string filename, string userID, string missiondescription, int numregion, int difficultad, int boolhelicoptero)
	{
		ServerMaps.newemptymission = true;
		LoadMission.number_mission = 1;
		LoadMission.mission_map = 0;
		LoadMission.mission_id = 0;
		LoadMission.mission_type = 0;
		LoadMission.mission_daytext = string.Empty;
		LoadMission.mission_description = string.Empty;
		LoadMission.mission_reward = 0;
		LoadMission.mission_recomended_power = 0f;
		LoadMission.mission_recomended_stability = 0f;
		LoadMission.mission_recomended_zoom = 0f;
		LoadMission.mission_recomended_capacity = 0;
		LoadMission.mission_zombies_objetive = 0;
		LoadMission.mission_recomended_infrared = 0f;
		LoadMission.human_died_permitted = 0;
		LoadMission.unblock_next_type = 0;
		LoadMission.unblock_next_map = 0;
		LoadMission.initialposXoffset = 0f;
		LoadMission.initialrotation = new Vector3(25f, 0f, 0f);
		LoadMission.SpawnPlayerID = 0;
		LoadMission.aumento_rank = 0f;
		LoadMission.mission_recomended_obligatorio = 0;
		LoadMission.helicopter = boolhelicoptero;
		LoadMission.person_initial_position = new List<int>();
		LoadMission.person_objetive_position = new List<int>();
		LoadMission.waypoint_intermedio_1 = new List<int>();
		LoadMission.waypoint_intermedio_2 = new List<int>();
		LoadMission.waypoint_intermedio_3 = new List<int>();
		LoadMission.person_initial_rotation = new List<float>();
		LoadMission.person_type_human = new List<int>();
		LoadMission.person_initial_animation_id = new List<int>();
		LoadMission.person_cuerpo = new List<int>();
		LoadMission.is_objetive = new List<int>();
		LoadMission.initial_speed = new List<float>();
		LoadMission.start_to_up = new List<float>();
		LoadMission.start_to_walk = new List<float>();
		LoadMission.waittimes0 = new List<float>();
		LoadMission.waittimes1 = new List<float>();
		LoadMission.waittimes2 = new List<float>();
		LoadMission.armamento_especifico = false;
		LoadMission.temporal_arma_cedida_id = 0;
		LoadMission.temporal_level_power_arma_cedida = 0;
		LoadMission.temporal_level_capacity_arma_cedida = 0;
		LoadMission.temporal_level_stability_arma_cedida = 0;
		LoadMission.temporal_level_zoom_arma_cedida = 0;
		LoadMission.localfilename = filename;
		LoadMission.localuserid = userID;
		LoadMission.mission_map = numregion;
		LoadMission.mission_type = 5;
		LoadMission.mission_daytext = "1";
		LoadMission.mission_description = missiondescription;
		LoadMission.mission_reward = 0;
		LoadMission.mission_recomended_power = (float)difficultad;
		LoadMission.mission_recomended_stability = 0f;
		LoadMission.mission_recomended_zoom = 0f;
		LoadMission.mission_recomended_capacity = 0;
		LoadMission.mission_recomended_infrared = 0f;
		LoadMission.aumento_rank = 0f;
		LoadMission.mission_recomended_obligatorio = 0;
		LoadMission.unblock_next_type = 0;
		LoadMission.unblock_next_map = 0;
		switch (LoadMission.mission_map)
		{
		case 1:
			LoadMission.scenename = "room";
			break;
		case 2:
			LoadMission.scenename = "room2";
			break;
		case 3:
			LoadMission.scenename = "room3";
			break;
		case 4:
			LoadMission.scenename = "room4";
			break;
		case 5:
			LoadMission.scenename = "room5";
			break;
		}
		LoadMission.weather = "sunny";
	}

	/// <summary>
	/// Call before building a new mission. A fresh list is created each time, so a reference to the
	/// old list held elsewhere keeps its old lines.
	/// </summary>
	public static void reset_local_lines()
	{
		ServerMaps.local_lines_zombies = new List<string>();
		ServerMaps.local_lines_zombies.Clear();
		ServerMaps.local_line1 = string.Empty;
		ServerMaps.local_line2 = string.Empty;
	}

	/// <summary>
	/// Writes three example missions, guarded by the PlayerPrefs key "addedLocalTemplates". While
	/// that key exists, deleted template files are not written again.
	/// </summary>
	public static void addtemplateLocalMissions()
	{
		if (!PlayerPrefs.HasKey("addedLocalTemplates"))
		{
			string text = SystemInfo.deviceUniqueIdentifier;
			if (text.Length > 5)
			{
				text = text.Substring(0, 5);
			}
			// Cleared before each template so person lines from the previous template do not carry
			// over.
			ServerMaps.reset_local_lines();
			ServerMaps.local_line1 = string.Concat(new object[]
			{
				"filename;ztemplate3;id_user;",
				text,
				";description;",
				LoadLanguage.gettext("Example 1"),
				";region;1;difficult;50;zombies;3;humans_permitted;1;weather;rain;fbid;0;controlversion;",
				1
			});
			ServerMaps.local_line2 = "posOffset;6;rotation;20;15;0;posplayerid;0;helicopter;0;helicoptime;0";
			ServerMaps.local_lines_zombies.Add("initialpositionid;178;objetiveposition;95;intermedio_points;186;0;0;initial_rotation;194;typehuman;2;isobjetive;1;initial_animation;0;body;8;initial_speed;0.6;startUp;0;starttowalk;0.1;waittimes;0;0;0");
			ServerMaps.local_lines_zombies.Add("initialpositionid;95;objetiveposition;0;intermedio_points;0;0;0;initial_rotation;135;typehuman;0;isobjetive;0;initial_animation;0;body;3;initial_speed;0;startUp;0;starttowalk;0;waittimes;0;0;0");
			ServerMaps.local_lines_zombies.Add("initialpositionid;25;objetiveposition;95;intermedio_points;40;96;0;initial_rotation;173;typehuman;3;isobjetive;1;initial_animation;0;body;4;initial_speed;0.7;startUp;3;starttowalk;0.6;waittimes;0;0;0");
			ServerMaps.local_lines_zombies.Add("initialpositionid;41;objetiveposition;95;intermedio_points;42;0;0;initial_rotation;265;typehuman;4;isobjetive;1;initial_animation;0;body;5;initial_speed;0.5;startUp;3.5;starttowalk;3.6;waittimes;0;0;0");
			// Saves the buffers filled just above under the template's internal name, so the
			// template is not treated as downloaded.
			ServerMaps.save_local_mission("ztemplate3");
			ServerMaps.reset_local_lines();
			ServerMaps.local_line1 = string.Concat(new object[]
			{
				"filename;ztemplate2;id_user;",
				text,
				";description;",
				LoadLanguage.gettext("Example 2"),
				";region;1;difficult;50;zombies;5;humans_permitted;1;weather;rain;fbid;0;controlversion;",
				1
			});
			ServerMaps.local_line2 = "posOffset;0;rotation;30;0;0;posplayerid;0;helicopter;3;helicoptime;30";
			ServerMaps.local_lines_zombies.Add("initialpositionid;84;objetiveposition;85;intermedio_points;245;83;246;initial_rotation;103;typehuman;3;isobjetive;1;initial_animation;0;body;5;initial_speed;0.5;startUp;5.5;starttowalk;4.1;waittimes;0;0;0");
			ServerMaps.local_lines_zombies.Add("initialpositionid;85;objetiveposition;0;intermedio_points;0;0;0;initial_rotation;180;typehuman;0;isobjetive;0;initial_animation;0;body;6;initial_speed;0;startUp;0;starttowalk;0;waittimes;0;0;0");
			ServerMaps.local_lines_zombies.Add("initialpositionid;193;objetiveposition;240;intermedio_points;19;40;261;initial_rotation;151;typehuman;2;isobjetive;1;initial_animation;0;body;7;initial_speed;0.9;startUp;0;starttowalk;0.1;waittimes;0;0;0");
			ServerMaps.local_lines_zombies.Add("initialpositionid;228;objetiveposition;240;intermedio_points;140;40;261;initial_rotation;101;typehuman;0;isobjetive;0;initial_animation;0;body;6;initial_speed;2;startUp;0;starttowalk;4.1;waittimes;0;0;0");
			ServerMaps.local_lines_zombies.Add("initialpositionid;68;objetiveposition;0;intermedio_points;0;0;0;initial_rotation;180;typehuman;2;isobjetive;1;initial_animation;0;body;3;initial_speed;0;startUp;0;starttowalk;0;waittimes;0;0;0");
			ServerMaps.local_lines_zombies.Add("initialpositionid;237;objetiveposition;29;intermedio_points;30;238;0;initial_rotation;126;typehuman;2;isobjetive;1;initial_animation;0;body;4;initial_speed;0.5;startUp;0;starttowalk;0.1;waittimes;0;0;0");
			ServerMaps.local_lines_zombies.Add("initialpositionid;225;objetiveposition;240;intermedio_points;26;40;261;initial_rotation;96;typehuman;4;isobjetive;1;initial_animation;0;body;8;initial_speed;1;startUp;20;starttowalk;3.6;waittimes;0;0;0");
			ServerMaps.save_local_mission("ztemplate2");
			ServerMaps.reset_local_lines();
			ServerMaps.local_line1 = string.Concat(new object[]
			{
				"filename;ztemplate1;id_user;",
				text,
				";description;",
				LoadLanguage.gettext("Example 3"),
				";region;1;difficult;50;zombies;1;humans_permitted;4;weather;rain;fbid;0;controlversion;",
				1
			});
			ServerMaps.local_line2 = "posOffset;4.4;rotation;0;115.1;0;posplayerid;4;helicopter;0;helicoptime;0";
			ServerMaps.local_lines_zombies.Add("initialpositionid;40;objetiveposition;111;intermedio_points;0;0;0;initial_rotation;343;typehuman;0;isobjetive;0;initial_animation;0;body;4;initial_speed;1.2;startUp;0;starttowalk;18.1;waittimes;0;0;0");
			ServerMaps.local_lines_zombies.Add("initialpositionid;21;objetiveposition;25;intermedio_points;40;108;111;initial_rotation;270;typehuman;2;isobjetive;1;initial_animation;0;body;21;initial_speed;2.0;startUp;0;starttowalk;0.1;waittimes;0;0;0");
			ServerMaps.local_lines_zombies.Add("initialpositionid;260;objetiveposition;108;intermedio_points;109;0;0;initial_rotation;257;typehuman;0;isobjetive;0;initial_animation;0;body;7;initial_speed;2;startUp;0;starttowalk;0.1;waittimes;0;0;0");
			ServerMaps.local_lines_zombies.Add("initialpositionid;25;objetiveposition;0;intermedio_points;0;0;0;initial_rotation;0;typehuman;0;isobjetive;0;initial_animation;0;body;2;initial_speed;0;startUp;0;starttowalk;0;waittimes;0;0;0");
			ServerMaps.local_lines_zombies.Add("initialpositionid;111;objetiveposition;25;intermedio_points;0;0;0;initial_rotation;359;typehuman;0;isobjetive;0;initial_animation;0;body;3;initial_speed;0.5;startUp;0;starttowalk;31.1;waittimes;0;0;0");
			ServerMaps.save_local_mission("ztemplate1");
			// The key is set only after all three saves; an exception before this point leaves it
			// unset, and the templates are written again on the next call.
			PlayerPrefs.SetInt("addedLocalTemplates", 1);
		}
	}

	/// <summary>
	/// Labels differ from the template headers, but the reader uses only positions: filename 1,
	/// id_user 3, description 5, region 7, difficult 9, zombies 11, humans 13, weather 15, fbid 17,
	/// controlversion 19.
	/// </summary>
	public static void local_add_line_1(string filename, string id_user, string description, int region, int difficult, int zombies, int humans_permitted, string weather, string fbid, int controlversion)
	{
		ServerMaps.local_line1 = string.Concat(new object[]
		{
			"file;",
			filename,
			";id_user;",
			id_user,
			";desc;",
			description,
			";region;",
			region,
			";diff;",
			difficult,
			";zomb;",
			zombies,
			";hum;",
			humans_permitted,
			";wea;",
			weather,
			";fbid;",
			fbid,
			";cv;",
			controlversion
		});
	}

	/// <summary>
	/// Values sit at positions 1 (offset), 3 to 5 (rotation x, y, z), 7 (player id), 9 (helicopter)
	/// and 11 (time); floats use the current culture, which parseFloat accepts.
	/// </summary>
	public static void local_add_line_2(float posOffset, Vector3 rotation, int posplayerid, int helicopter, int helicoptertime)
	{
		ServerMaps.local_line2 = string.Concat(new object[]
		{
			"Offset;",
			posOffset,
			";rot;",
			rotation.x,
			";",
			rotation.y,
			";",
			rotation.z,
			";pid;",
			posplayerid,
			";hel;",
			helicopter,
			";heltime;",
			helicoptertime
		});
	}

	/// <summary>
	/// Appends one person line with values at positions 1 (from), 3 (to), 5 to 7 (intermediate
	/// points), 9 (rotation), 11 (type), 13 (isobj), 15 (animation), 17 (body), 19 (speed), 21
	/// (up), 23 (walk) and 25 to 27 (waits), matching the reader.
	/// </summary>
	public static void local_add_line_zombie(int initialpositionid, int objetive, int i1, int i2, int i3, float irotation, int typehuman, int isobj, int ianimation, int body, float initial_speed, float startup, float starttowalk, float wait1, float wait2, float wait3)
	{
		string item = string.Concat(new object[]
		{
			"from;",
			initialpositionid,
			";to;",
			objetive,
			";ips;",
			i1,
			";",
			i2,
			";",
			i3,
			";rot;",
			irotation,
			";type;",
			typehuman,
			";isobj;",
			isobj,
			";ani;",
			ianimation,
			";body;",
			body,
			";speed;",
			initial_speed,
			";Up;",
			startup,
			";walk;",
			starttowalk,
			";wait;",
			wait1,
			";",
			wait2,
			";",
			wait3
		});
		ServerMaps.local_lines_zombies.Add(item);
	}

	/// <summary>
	/// Overwrites any existing file; the log only notes it. Both header lines end with a newline,
	/// the last person line does not, and with no person lines the file ends after the second line.
	/// </summary>
	public static void save_local_mission(string filename)
	{
		ServerMaps.checkLocalPath();
		string path = ServerMaps.filepath + "myLocalScenes/" + filename + ".txt";
		UnityEngine.Debug.Log("GUARDANDO ARCHIVO LOCAL:" + path);
		if (File.Exists(path))
		{
			UnityEngine.Debug.Log("el archivo ya existe!, se sobreescribirá");
		}
		StreamWriter streamWriter = new StreamWriter(path);
		streamWriter.WriteLine(ServerMaps.local_line1);
		streamWriter.WriteLine(ServerMaps.local_line2);
		for (int i = 0; i < ServerMaps.local_lines_zombies.Count; i++)
		{
			if (i < ServerMaps.local_lines_zombies.Count - 1)
			{
				streamWriter.WriteLine(ServerMaps.local_lines_zombies[i]);
			}
			else
			{
				streamWriter.Write(ServerMaps.local_lines_zombies[i]);
			}
		}
		streamWriter.Close();
	}

	/// <summary>
	/// Maps difficulty 50, 100, 150 and 200 to a localized label; any other value returns an empty
	/// string.
	/// </summary>
	public static string modefrommission(int power)
	{
		string result = string.Empty;
		switch (power)
		{
		case 50:
			result = LoadLanguage.gettext("EASY");
			break;
		case 100:
			result = LoadLanguage.gettext("MEDIUM");
			break;
		case 150:
			result = LoadLanguage.gettext("HARD");
			break;
		case 200:
			result = LoadLanguage.gettext("EXTREME");
			break;
		}
		return result;
	}

	/// <summary>
	/// Does nothing when the file is missing; the PlayerPrefs "_tested" key for that name is left
	/// in place.
	/// </summary>
	public static void delete_local_mission(string filename)
	{
		ServerMaps.checkLocalPath();
		string path = ServerMaps.filepath + "myLocalScenes/" + filename + ".txt";
		if (File.Exists(path))
		{
			File.Delete(path);
		}
	}

	/// <summary>
	/// If the "editorplus" preference is "Z", all 16 ids are allowed; otherwise the ids are built
	/// from saved progress in four groups of four.
	/// </summary>
	public static List<int> list_zombies_permitted()
	{
		string @string = PlayerPrefs.GetString("editorplus", "A");
		List<int> result;
		if (@string == "Z")
		{
			result = new List<int>
			{
				21,
				25,
				22,
				24,
				26,
				29,
				28,
				30,
				23,
				32,
				33,
				36,
				35,
				31,
				27,
				34
			};
		}
		else
		{
			int[] array = new int[]
			{
				21,
				25,
				22,
				24
			};
			int[] array2 = new int[]
			{
				26,
				29,
				28,
				30
			};
			int[] array3 = new int[]
			{
				23,
				32,
				33,
				36
			};
			int[] array4 = new int[]
			{
				35,
				31,
				27,
				34
			};
			List<int> list = new List<int>();
			for (int i = 1; i < 5; i++)
			{
				// Progress 2 unlocks the first id of the group, 3 the first two, 4 the first three
				// and 99 all four; 0, 1 and any other value unlock none. For example, group 1 at 3
				// and group 2 at 99 give 21, 25, 26, 29, 28, 30.
				int @int = SaveLoadData.loadInt("last_zombie_day_unblocked_" + i, 0);
				int[] array5 = new int[4];
				switch (i)
				{
				case 1:
					array5 = array;
					break;
				case 2:
					array5 = array2;
					break;
				case 3:
					array5 = array3;
					break;
				case 4:
					array5 = array4;
					break;
				}
				switch (@int)
				{
				case 2:
					list.Add(array5[0]);
					break;
				case 3:
					list.Add(array5[0]);
					list.Add(array5[1]);
					break;
				case 4:
					list.Add(array5[0]);
					list.Add(array5[1]);
					list.Add(array5[2]);
					break;
				case 99:
					list.Add(array5[0]);
					list.Add(array5[1]);
					list.Add(array5[2]);
					list.Add(array5[3]);
					break;
				}
			}
			UnityEngine.Debug.Log("superzombies permitted:" + list);
			string text = string.Empty;
			foreach (int current in list)
			{
				// Builds readable text for the second log line, since the first one prints only
				// the list's type name.
				text = text + current + " // ";
			}
			UnityEngine.Debug.Log("superzombies permitted:" + text);
			result = list;
		}
		return result;
	}

	/// <summary>
	/// Summary of one local mission built by get_local_mission_info for listing.
	/// </summary>
	public class mapainfo
	{
		/// <summary>
		/// Always set to an empty string in this class.
		/// </summary>
		public string id;

		public string id_user;

		public string id_fb;

		public string fb_friendname;

		/// <summary>
		/// True when the internal file name differs from the on-disk name.
		/// </summary>
		public bool isdownloaded;

		public bool iscreatedbyuser;

		public string description;

		public string path;

		public int region;

		public int difficult;

		public int zombies;

		public int humans;

		public int helicopter;

		/// <summary>
		/// Count of person lines whose body id is above 20.
		/// </summary>
		public int superzombies;

		/// <summary>
		/// True when at least one of those body ids is not in superzombies_permitted.
		/// </summary>
		public bool hasZombiesBlocked;

		public bool istestedOK;

		/// <summary>
		/// 0 own, 1 downloaded from a listed friend, 2 other downloaded.
		/// </summary>
		public int tagtype;
	}
}
