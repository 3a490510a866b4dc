/*
 * Manages custom missions stored as semicolon-separated text files in a myLocalScenes folder under
 * a platform-dependent root. It lists and summarises these files, loads one into LoadMission's
 * static fields, starts an empty mission, builds and writes new files, and deletes them. All state
 * is static, and checkLocalPath must fill filepath before any path is built; every method that
 * touches a file calls it itself. Writing goes through reset_local_lines, then the
 * local_add_line_* builders, then save_local_mission. Readers take only the odd positions of each
 * line: line one is the header, line two the player setup, and each later line one person.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public class ServerMaps : MonoBehaviour {

    /// <summary>
    /// Root folder chosen by checkLocalPath, always ending in "/". It stays null until that method
    /// runs.
    /// </summary>
    public static string filepath;
    public static List<mapainfo> server_maps;
    /// <summary>
    /// File names without the .txt extension; index k matches index k of local_maps.
    /// </summary>
    public static List<string> filesFromPath;

    /// <summary>
    /// Summaries of the files in myLocalScenes, filled by getFilesfromLocalFolder in the same order
    /// as filesFromPath. An entry is null when its file could not be parsed.
    /// </summary>
    public static List<mapainfo> local_maps;

    /// <summary>
    /// Summary of one mission file as read by get_local_mission_info, used for listing; it does not
    /// hold the per-person data that carga_local_mision_inLoadMission loads.
    /// </summary>
    public class mapainfo {      	
        /// <summary>
        /// Always set to an empty string when read from a file.
        /// </summary>
        public string id;
        /// <summary>
        /// Header position 3. It is matched against the first five characters of the device
        /// identifier, or against the literal "example" that the templates use.
        /// </summary>
        public string id_user;

        /// <summary>
        /// Header position 17, or "0" when the header is too short to have it.
        /// </summary>
        public string id_fb;
        /// <summary>
        /// Filled only for downloaded missions whose id_fb is found in FBParameters.userListIDs. It
        /// is empty for other downloaded missions and left null for the rest.
        /// </summary>
        public string fb_friendname;

        /// <summary>
        /// True when the header's file name (position 1) differs from the name of the file it was
        /// read from.
        /// </summary>
        public bool isdownloaded;
        public bool iscreatedbyuser;

        public string description;   
        /// <summary>
        /// File name without extension, so it can be passed back to
        /// carga_local_mision_inLoadMission, save_local_mission or delete_local_mission.
        /// </summary>
        public string path;
        /// <summary>
        /// Header positions 7, 9, 11 and 13 fill region, difficult, zombies and humans; difficult
        /// is the value modefrommission turns into a label.
        /// </summary>
        public int region;
        public int difficult;  
        public int zombies;
        public int humans;
        /// <summary>
        /// Read from position 9 of the second line.
        /// </summary>
        public int helicopter;        
        /// <summary>
        /// Count of person lines whose body value (position 17) is above 20; repeated ids are
        /// counted each time and also appended to superzombies_included.
        /// </summary>
        public int superzombies;        
        public List<int> superzombies_included = new List<int>();        
        /// <summary>
        /// Set when any counted superzombie id is missing from superzombies_permitted.
        /// </summary>
        public bool hasZombiesBlocked;        
        public bool istestedOK;
        /// <summary>
        /// 0 for this device's own mission, 3 for an "example" template, 2 for a downloaded
        /// mission, and 1 for a downloaded mission from a listed id. The download check runs last
        /// and overrides the first two.
        /// </summary>
        public int tagtype;
    
    }

    public static mapainfo local_map_selected;
    /// <summary>
    /// Header text that save_local_mission writes first; it is set by local_add_line_1 or directly,
    /// as the templates do.
    /// </summary>
    public static string local_line1;
    /// <summary>
    /// Second line written by save_local_mission, set by local_add_line_2 or directly.
    /// </summary>
    public static string local_line2;
    /// <summary>
    /// One entry per person line. The list is created by reset_local_lines, so
    /// local_add_line_zombie needs that call first.
    /// </summary>
    public static List<string> local_lines_zombies;
    /// <summary>
    /// Set to true by create_empty_local_mision.
    /// </summary>
    public static bool newemptymission;

    /// <summary>
    /// Picks the root folder: persistent data on iOS and Android, the data folder in a Windows
    /// player, and its Resources subfolder on every other platform, the editor included.
    /// </summary>
    public static void checkLocalPath() {
        if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
            filepath =  Application.persistentDataPath+ "/";
        } else if(Application.platform == RuntimePlatform.WindowsPlayer) {
            filepath =   Application.dataPath+ "/";
        } else {
            filepath =  Application.dataPath + "/Resources/";

        }
    }
  
    /// <summary>
    /// Rebuilds filesFromPath and local_maps from the .txt files in myLocalScenes, creating the
    /// folder first when it is missing.
    /// </summary>
    public static void getFilesfromLocalFolder() {
        checkLocalPath();

        filesFromPath = new List<string>();
        filesFromPath.Clear();

        // A new list is made on each call, so a list a caller kept from an earlier call is not
        // updated.
        local_maps=new List<mapainfo>();

        string localfilepath = filepath ;
        localfilepath += "myLocalScenes/";          

        DirectoryInfo dir = new DirectoryInfo(localfilepath);
        if (!Directory.Exists(localfilepath))
        {
            Debug.Log("creado directorio:" + localfilepath);
            Directory.CreateDirectory(localfilepath);
        }

        // Runs after the folder exists because it writes into it; its PlayerPrefs flag makes it
        // write only on the first run.
        addtemplateLocalMissions();

        if (Directory.Exists(localfilepath))
        {

            FileInfo[] info = dir.GetFiles("*.txt");
            // With no files, both lists stay empty rather than null.
            if (info.Length == 0)
            {
                Debug.Log("no hay ficheros!!");
                return;
            }
            foreach (FileInfo f in info)
            {               
                string filename=System.IO.Path.GetFileNameWithoutExtension(f.Name);                

                filesFromPath.Add(filename);
                // Each file is parsed here, so a bad file still adds its name next to a null
                // summary, keeping both lists the same length.
                local_maps.Add(get_local_mission_info(filename ));

            }

            // Both lists are reversed together, so index k still pairs a name with its summary;
            // the result is the reverse of the order GetFiles returned.
            filesFromPath.Reverse();
            local_maps.Reverse();           


        }
        else
        {
            Debug.Log("no hay directorio!!");
            return;
        }
        
    }

    /// <summary>
    /// Reads one mission file into a mapainfo without touching LoadMission. Any exception, such as
    /// a missing file, too few fields or a non-integer value, is logged and gives a null result.
    /// </summary>
    public static mapainfo get_local_mission_info(string manualfilename) {

        try {
            checkLocalPath();

            mapainfo temporalmission = new mapainfo();

            // Refreshes the shared unlock list on every call, so a listing of n files rebuilds it
            // n times from the latest saved progress.
            superzombies_permitted = new List<int>();
            superzombies_permitted = list_zombies_permitted();

            // Missions made on this device store this five-character prefix as their user id, and
            // iscreatedbyuser is decided by comparing against it below.
            string deviceID = SystemInfo.deviceUniqueIdentifier;
            if(deviceID.Length > 5)
                deviceID = deviceID.Substring(0, 5);


            temporalmission.istestedOK = PlayerPrefs.HasKey(manualfilename + "_tested");

            string localfilepath = filepath + "myLocalScenes/" + manualfilename + ".txt";
            StreamReader reader = new StreamReader(localfilepath);
            using(StreamReader streamReader = reader)
            {
                int i = 0;
                string line;
                while((line = streamReader.ReadLine()) != null)
                {
                    // Lines are "label;value" pairs, so values sit at odd positions and the labels
                    // at even positions are never read.
                    string[] values = line.Split(";"[0]);

                    // first line reading
                    switch(i)
                    {
                        case 0:
                            temporalmission.id = string.Empty;
                        temporalmission.id_user = values[3];
                        if(temporalmission.id_user == deviceID || temporalmission.id_user == "example")
                        {
                            temporalmission.iscreatedbyuser = true;
                        } else
                        {
                            temporalmission.iscreatedbyuser = false;
                        }
                        temporalmission.description = values[5];
                        temporalmission.path = manualfilename;

                        // A file saved under a name other than the one recorded in its header
                        // counts as downloaded. The templates record their own file names, so they
                        // count as local.
                        string filename = values[1];
                        if(filename == manualfilename)// is from the user himself (no online downloaded mission)
                        {
                            temporalmission.isdownloaded = false;
                        } else
                        {
                            temporalmission.isdownloaded = true; // online downloaded mission
                        }

                        temporalmission.region = int.Parse(values[7]);
                        temporalmission.difficult = int.Parse(values[9]);
                        temporalmission.zombies = int.Parse(values[11]);
                        temporalmission.humans = int.Parse(values[13]);

                        if(values.Length > 16)// ańadido el 2016 05 20 para tags amigos
                        {
                            temporalmission.id_fb    = values[17];
                        } else
                        {
                            temporalmission.id_fb    = "0";
                        }

                        // Example: id_user "example" gives iscreatedbyuser true and tagtype 3,
                        // while this device's prefix gives tagtype 0.
                        if(temporalmission.iscreatedbyuser)
                        {
                            temporalmission.tagtype = 0;
                            if(temporalmission.id_user == "example")
                                temporalmission.tagtype = 3;
                        }

                        // Runs after the block above, so a downloaded mission gets 2 or 1 even
                        // when its user id matched.
                        if(temporalmission.isdownloaded)
                        {
                            temporalmission.tagtype = 2;
                            temporalmission.fb_friendname = string.Empty;
                            // si el fbis está en la lista se le pone el nombre de ese usuario
                            if((temporalmission.id_fb != "0") && (FBParameters.userListIDs != null)
                                && (FBParameters.userListIDs.Contains(temporalmission.id_fb)))
                            {
                                temporalmission.tagtype = 1;
                                // lo busca el index en la lista y le asigna nombre y lo devuelve
                                int index = FBParameters.userListIDs.IndexOf(temporalmission.id_fb);
                                // The name list is read at the id list's position; the name stays
                                // empty when the name list is shorter.
                                if(index < FBParameters.userListNames.Count)
                                {
                                    temporalmission.fb_friendname = FBParameters.userListNames[index];
                                }
                            }
                        }

                        break;

                        // Second line: only the helicopter value at position 9 is kept for the
                        // summary.
                        case 1:
                            temporalmission.helicopter = int.Parse(values[9]);
                        break;

                        // Every later line describes one person; position 17 holds the body value.
                        default:

                        int zombietype = int.Parse(values[17]);

                        // Example: a line with body 21 adds 1 to superzombies and appends 21, and
                        // it sets hasZombiesBlocked unless 21 is in superzombies_permitted. Bodies
                        // up to 20 are not counted.
                        if(zombietype > 20)
                        {
                            temporalmission.superzombies += 1;
                            temporalmission.superzombies_included.Add(zombietype);
                            if(!superzombies_permitted.Contains(zombietype))
                                temporalmission.hasZombiesBlocked = true;
                        }


                        break;

                    }		
                    i++;
                }
            }

            reader.Close();

            return temporalmission;

        } catch(Exception) {

            Debug.Log("error al cargar la mission");
            return null;
        }
    }
  

    /// <summary>
    /// Loads a whole mission file into LoadMission's static fields. The fields below are reset
    /// first, so a short file does not keep the previous mission's values in them. Parse errors are
    /// not caught here and reach the caller.
    /// </summary>
    public static void carga_local_mision_inLoadMission(string manualfilename,int numregion) {
        checkLocalPath();

        string localfilepath = filepath + "myLocalScenes/" + manualfilename+ ".txt";
        Debug.Log("carga local:" + localfilepath);
        StreamReader reader = new StreamReader(localfilepath);

        // Custom missions are always loaded as mission 1.
        LoadMission.number_mission = 1;

        int i = 0;
        LoadMission.localuserid = string.Empty;
        LoadMission.localfilename = string.Empty;

        LoadMission.mission_map = 0;
        LoadMission.mission_id = 0;
        LoadMission.mission_type = 0;
        LoadMission.mission_daytext = string.Empty;
        LoadMission.mission_description = string.Empty;
        LoadMission.mission_reward = 0;
        LoadMission.mission_recomended_power = 0;
        LoadMission.mission_recomended_stability = 0;
        LoadMission.mission_recomended_zoom = 0;
        LoadMission.mission_recomended_capacity = 0;
        LoadMission.mission_zombies_objetive = 0;
        LoadMission.mission_recomended_infrared = 0;
        LoadMission.human_died_permitted = 0;
        LoadMission.unblock_next_type = 0;
        LoadMission.unblock_next_map = 0;

        LoadMission.initialposXoffset = 0;
        LoadMission.initialrotation = new Vector3();
        LoadMission.SpawnPlayerID = 0;
        LoadMission.aumento_rank = 0;
        LoadMission.mission_recomended_obligatorio = 0;
        LoadMission.helicopter = 0;
        LoadMission.helicopterTime = 0;
        LoadMission.CarPathId = 0;


        // The per-person lists start empty, and each later line adds one entry to every one of
        // them, so index k in any list describes the same person.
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


        using(StreamReader streamReader = reader)
        {

            string line;
            while((line = streamReader.ReadLine()) != null)
            {
                string[] values = line.Split(";"[0]);

                // first line reading
                switch(i)
                {
                    case 0:
                        // internalfilename keeps the name recorded in the header while
                        // localfilename keeps the real file name; the two differ for downloaded
                        // missions.
                        LoadMission.internalfilename = values[1];
                    LoadMission.localfilename = manualfilename;
                    LoadMission.localuserid = values[3];

                    LoadMission.mission_map = int.Parse(values[7]);

                    LoadMission.mission_id = 1;
                    LoadMission.mission_type = (int)ModeList.MODE_CUSTOM;
                    LoadMission.mission_daytext = "1";

                    LoadMission.mission_description = values[5];

                    LoadMission.mission_reward = 0;
                    // Header position 9, the difficulty, is stored as recommended power;
                    // create_empty_local_mision does the same with its difficultad argument.
                    LoadMission.mission_recomended_power = float.Parse(values[9]);
                    LoadMission.mission_recomended_stability = 0;
                    LoadMission.mission_recomended_zoom = 0;
                    LoadMission.mission_recomended_capacity = 0;
                    LoadMission.mission_recomended_infrared = 0;

                    LoadMission.aumento_rank = 0;
                    LoadMission.mission_recomended_obligatorio = 0;

                    // The header's zombie and human counts become the zombie objective and the
                    // number of humans allowed to die.
                    LoadMission.mission_zombies_objetive = int.Parse(values[11]);
                    LoadMission.human_died_permitted = int.Parse(values[13]);
                    LoadMission.unblock_next_type = 0;
                    LoadMission.unblock_next_map = 0;


                    // Regions 1 to 5 pick a scene; any other value leaves scenename as it was
                    // before the call.
                    switch(LoadMission.mission_map)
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


                    LoadMission.weather = values[15];


                    break;
                    // Second line: position 1 is the offset, 3 to 5 the rotation, 7 the spawn id,
                    // 9 the helicopter and 11 the helicopter time. Floats go through
                    // parseStoredFloat, so text with '.' and text in the current culture both
                    // parse.
                    case 1:

                        LoadMission.initialposXoffset = parseStoredFloat(values[1]);

                        LoadMission.initialrotation = new Vector3(parseStoredFloat(values[3]),parseStoredFloat(values[4]),parseStoredFloat(values[5]));
                    LoadMission.SpawnPlayerID = int.Parse(values[7]);

                    LoadMission.helicopter = int.Parse(values[9]);
                    LoadMission.helicopterTime = int.Parse(values[11]);

                    break;
                    default:

                        // Person line positions: 1 start, 3 target, 5 to 7 waypoints, 9 rotation,
                        // 11 type, 13 objective flag, 15 animation, 17 body, 19 speed, 21 and 23
                        // start times, 25 to 27 wait times. Example: a speed field of "0.6" is
                        // parsed to 0.6f.
                        LoadMission.person_initial_position.Add(int.Parse(values[1])); 
                    LoadMission.person_objetive_position.Add(int.Parse(values[3]));


                    LoadMission.waypoint_intermedio_1.Add(int.Parse(values[5]));
                    LoadMission.waypoint_intermedio_2.Add(int.Parse(values[6]));
                    LoadMission.waypoint_intermedio_3.Add(int.Parse(values[7]));

                    LoadMission.person_initial_rotation.Add(parseStoredFloat(values[9]));
                    LoadMission.person_type_human.Add(int.Parse(values[11]));

                    LoadMission.is_objetive.Add(int.Parse(values[13]));

                    LoadMission.person_initial_animation_id.Add(int.Parse(values[15]));
                    LoadMission.person_cuerpo.Add(int.Parse(values[17]));

                    LoadMission.initial_speed.Add(parseStoredFloat(values[19]));

                    LoadMission.start_to_up.Add(parseStoredFloat(values[21]));
                    LoadMission.start_to_walk.Add(parseStoredFloat(values[23]));
                    LoadMission.waittimes0.Add(parseStoredFloat(values[25]));
                    LoadMission.waittimes1.Add(parseStoredFloat(values[26]));
                    LoadMission.waittimes2.Add(parseStoredFloat(values[27]));

                    break;

                }			               

                i++;

            }

        }

        reader.Close();

    }

    /// <summary>
    /// Prepares LoadMission for a new mission with no people; nothing is written to disk here.
    /// </summary>
    public static void create_empty_local_mision(string filename, string userID, string missiondescription,int numregion,int difficultad, int boolhelicoptero) {

        newemptymission = true;

     


        LoadMission.number_mission = 1;

        LoadMission.mission_map = 0;
        LoadMission.mission_id = 0;
        LoadMission.mission_type = 0;
        LoadMission.mission_daytext = string.Empty;
        LoadMission.mission_description = string.Empty;
        LoadMission.mission_reward = 0;
        LoadMission.mission_recomended_power = 0;
        LoadMission.mission_recomended_stability = 0;
        LoadMission.mission_recomended_zoom = 0;
        LoadMission.mission_recomended_capacity = 0;
        LoadMission.mission_zombies_objetive =0;
        LoadMission.mission_recomended_infrared = 0;
        LoadMission.human_died_permitted = 0;
        LoadMission.unblock_next_type = 0;
        LoadMission.unblock_next_map = 0;

        LoadMission.initialposXoffset = 0;
        // A new mission starts with a 25-degree x rotation instead of the zero vector used before
        // loading a file.
        LoadMission.initialrotation = new Vector3(25, 0, 0);
        LoadMission.SpawnPlayerID=0;
        LoadMission.aumento_rank=0;
        LoadMission.mission_recomended_obligatorio = 0;
        // Stored as an int, matching what the loader reads from position 9 of a file's second
        // line.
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
        LoadMission.localuserid =userID;

        LoadMission.mission_map =numregion;
        LoadMission.mission_type = (int)ModeList.MODE_CUSTOM;
        LoadMission.mission_daytext = "1";

        LoadMission.mission_description =missiondescription;

        LoadMission.mission_reward = 0;
        // As in the loader, difficulty is stored as recommended power, which modefrommission can
        // turn into a label.
        LoadMission.mission_recomended_power = difficultad;
        LoadMission.mission_recomended_stability = 0;
        LoadMission.mission_recomended_zoom = 0;
        LoadMission.mission_recomended_capacity = 0;
        LoadMission.mission_recomended_infrared = 0;

        LoadMission.aumento_rank = 0;
        LoadMission.mission_recomended_obligatorio = 0;



        LoadMission.unblock_next_type = 0;
        LoadMission.unblock_next_map = 0;


        // Same region-to-scene mapping as the loader; other values leave scenename unchanged.
        switch (LoadMission.mission_map)
        {
            case 1:
                LoadMission.scenename = "room"; break;
            case 2:
                LoadMission.scenename = "room2"; break;
            case 3:
                LoadMission.scenename = "room3"; break;
            case 4:
                LoadMission.scenename = "room4"; break;
            case 5:
                LoadMission.scenename = "room5"; break;
        }

        // Weather is fixed here, whereas a loaded mission takes it from header position 15.
        LoadMission.weather =  "sunny"; 
        
    }

    /// <summary>
    /// Call before building a mission to write. It replaces the person line list with a new empty
    /// one and blanks both header lines, so nothing from the previous mission is saved again.
    /// </summary>
    public static void reset_local_lines() {
        local_lines_zombies = new List<string>();
        local_lines_zombies.Clear();
        local_line1 = string.Empty;      
        local_line2 = string.Empty;
        

    }

    /// <summary>
    /// Writes three example missions once per install, guarded by the "addedLocalTemplates"
    /// PlayerPrefs flag. Deleted templates are not written again because the flag stays set.
    /// </summary>
    public static void addtemplateLocalMissions() {

        if (!PlayerPrefs.HasKey("addedLocalTemplates"))
        {

            string deviceID = SystemInfo.deviceUniqueIdentifier;
            if (deviceID.Length > 5)
                deviceID = deviceID.Substring(0, 5);


            ////// misión 3 ///
             reset_local_lines();
             // The user id "example" maps to tagtype 3 in get_local_mission_info. The file name
             // field equals the file each template is saved to, so templates are not seen as
             // downloaded. The description comes from LoadLanguage.
             local_line1 = "filename;ztemplate3;id_user;example;description;" + LoadLanguage.gettext("Example 1") + ";region;1;difficult;50;zombies;3;humans_permitted;1;weather;rain;fbid;0;controlversion;1";
             local_line2 = "posOffset;6;rotation;20;15;0;posplayerid;0;helicopter;0;helicoptime;0";
             local_lines_zombies.Add("initialpositionid;178;objetiveposition;95;intermedio_points;186;0;0;initial_rotation;194;typehuman;2;isobjetive;1;initial_animation;0;body;8;initial_speed;0.6;startUp;0;starttowalk;0.1;waittimes;0;0;0");
             local_lines_zombies.Add("initialpositionid;95;objetiveposition;0;intermedio_points;0;0;0;initial_rotation;135;typehuman;0;isobjetive;0;initial_animation;0;body;3;initial_speed;0;startUp;0;starttowalk;0;waittimes;0;0;0");
             local_lines_zombies.Add("initialpositionid;25;objetiveposition;95;intermedio_points;40;96;0;initial_rotation;173;typehuman;3;isobjetive;1;initial_animation;0;body;4;initial_speed;0.7;startUp;3;starttowalk;0.6;waittimes;0;0;0");
             local_lines_zombies.Add("initialpositionid;41;objetiveposition;95;intermedio_points;42;0;0;initial_rotation;265;typehuman;4;isobjetive;1;initial_animation;0;body;5;initial_speed;0.5;startUp;3.5;starttowalk;3.6;waittimes;0;0;0");
             // Each template goes through reset_local_lines, the line fields and
             // save_local_mission, the same write path the builders feed.
             save_local_mission("ztemplate3");

            /// misión 2
             reset_local_lines();
             local_line1 = "filename;ztemplate2;id_user;example;description;" + LoadLanguage.gettext("Example 2") + ";region;1;difficult;50;zombies;5;humans_permitted;1;weather;rain;fbid;0;controlversion;1";
             local_line2 = "posOffset;0;rotation;30;0;0;posplayerid;0;helicopter;3;helicoptime;30";
             local_lines_zombies.Add("initialpositionid;84;objetiveposition;85;intermedio_points;245;83;246;initial_rotation;103;typehuman;3;isobjetive;1;initial_animation;0;body;5;initial_speed;0.5;startUp;5.5;starttowalk;4.1;waittimes;0;0;0");
             local_lines_zombies.Add("initialpositionid;85;objetiveposition;0;intermedio_points;0;0;0;initial_rotation;180;typehuman;0;isobjetive;0;initial_animation;0;body;6;initial_speed;0;startUp;0;starttowalk;0;waittimes;0;0;0");
             local_lines_zombies.Add("initialpositionid;193;objetiveposition;240;intermedio_points;19;40;261;initial_rotation;151;typehuman;2;isobjetive;1;initial_animation;0;body;7;initial_speed;0.9;startUp;0;starttowalk;0.1;waittimes;0;0;0");
             local_lines_zombies.Add("initialpositionid;228;objetiveposition;240;intermedio_points;140;40;261;initial_rotation;101;typehuman;0;isobjetive;0;initial_animation;0;body;6;initial_speed;2;startUp;0;starttowalk;4.1;waittimes;0;0;0");
             local_lines_zombies.Add("initialpositionid;68;objetiveposition;0;intermedio_points;0;0;0;initial_rotation;180;typehuman;2;isobjetive;1;initial_animation;0;body;3;initial_speed;0;startUp;0;starttowalk;0;waittimes;0;0;0");
             local_lines_zombies.Add("initialpositionid;237;objetiveposition;29;intermedio_points;30;238;0;initial_rotation;126;typehuman;2;isobjetive;1;initial_animation;0;body;4;initial_speed;0.5;startUp;0;starttowalk;0.1;waittimes;0;0;0");
             local_lines_zombies.Add("initialpositionid;225;objetiveposition;240;intermedio_points;26;40;261;initial_rotation;96;typehuman;4;isobjetive;1;initial_animation;0;body;8;initial_speed;1;startUp;20;starttowalk;3.6;waittimes;0;0;0");
             save_local_mission("ztemplate2");

            // mision 1
             reset_local_lines();
             local_line1 = "filename;ztemplate1;id_user;example;description;" + LoadLanguage.gettext("Example 3") + ";region;1;difficult;50;zombies;1;humans_permitted;4;weather;rain;fbid;0;controlversion;1";
             local_line2 = "posOffset;4.4;rotation;0;115.1;0;posplayerid;4;helicopter;0;helicoptime;0";
             local_lines_zombies.Add("initialpositionid;40;objetiveposition;111;intermedio_points;0;0;0;initial_rotation;343;typehuman;0;isobjetive;0;initial_animation;0;body;4;initial_speed;1.2;startUp;0;starttowalk;18.1;waittimes;0;0;0");
             local_lines_zombies.Add("initialpositionid;21;objetiveposition;25;intermedio_points;40;108;111;initial_rotation;270;typehuman;2;isobjetive;1;initial_animation;0;body;21;initial_speed;2.0;startUp;0;starttowalk;0.1;waittimes;0;0;0");
             local_lines_zombies.Add("initialpositionid;260;objetiveposition;108;intermedio_points;109;0;0;initial_rotation;257;typehuman;0;isobjetive;0;initial_animation;0;body;7;initial_speed;2;startUp;0;starttowalk;0.1;waittimes;0;0;0");
             local_lines_zombies.Add("initialpositionid;25;objetiveposition;0;intermedio_points;0;0;0;initial_rotation;0;typehuman;0;isobjetive;0;initial_animation;0;body;2;initial_speed;0;startUp;0;starttowalk;0;waittimes;0;0;0");
             local_lines_zombies.Add("initialpositionid;111;objetiveposition;25;intermedio_points;0;0;0;initial_rotation;359;typehuman;0;isobjetive;0;initial_animation;0;body;3;initial_speed;0.5;startUp;0;starttowalk;31.1;waittimes;0;0;0");
             save_local_mission("ztemplate1");


            // Set only after all three saves; if one throws, the flag stays unset and the next
            // call tries again.
            PlayerPrefs.SetInt("addedLocalTemplates", 1);
        }

    }

    /// <summary>
    /// Field order must match the indexes the readers use: value 1 is the file name, 3 the user, 5
    /// the description, 7 the region, 9 the difficulty, 11 the zombies, 13 the humans, 15 the
    /// weather, 17 the fbid. A ';' in the description is written as ',', so no later field shifts.
    /// </summary>
    public static void local_add_line_1(string filename, string id_user, string description, int region, int difficult, int zombies, int humans_permitted,string weather,string fbid,int controlversion) {
        // Only odd positions are read back, so these short labels behave the same as the longer
        // labels in the templates.
        local_line1 = "file;" + filename + ";id_user;" + id_user + ";desc;" + (description ?? string.Empty).Replace(';', ',') + ";region;" + region + ";diff;" + difficult + ";zomb;" + zombies + ";hum;" + humans_permitted + ";wea;" + weather + ";fbid;" + fbid + ";cv;" + controlversion;
        

    }

    /// <summary>
    /// Floats are turned into text with the current culture. A decimal comma would not break the
    /// ';' split, and parseStoredFloat reads it in the same culture.
    /// </summary>
    public static void local_add_line_2(float posOffset, Vector3 rotation,int posplayerid,int helicopter, int helicoptertime) {
        // Positions match the readers' second-line case: 1 offset, 3 to 5 rotation, 7 player spawn
        // id, 9 helicopter, 11 helicopter time.
        local_line2 = "Offset;" + posOffset + ";rot;" + rotation.x + ";" + rotation.y + ";" + rotation.z + ";pid;" + posplayerid + ";hel;" + helicopter+";heltime;"+ helicoptertime;


    }

   /// <summary>
   /// Appends one person line. reset_local_lines must have created local_lines_zombies first;
   /// otherwise the Add throws a NullReferenceException.
   /// </summary>
   public static void local_add_line_zombie(int initialpositionid,int objetive,int i1,int i2,int i3,float irotation,int typehuman,int isobj,int ianimation,int body,float initial_speed,float startup, float starttowalk, float wait1, float wait2, float wait3)
    {
        // The three waypoints fill positions 5 to 7 and the three wait times fill 25 to 27 with no
        // labels between them, which is why the readers use those exact indexes. Body lands at
        // position 17, where a value above 20 counts as a superzombie.
        string cadena = "from;" + initialpositionid + ";to;" + objetive + ";ips;" + i1 + ";" + i2 + ";" + i3 + ";rot;" + irotation + ";type;" + typehuman + ";isobj;" + isobj + ";ani;" + ianimation + ";body;" + body+";speed;"+ initial_speed + ";Up;" + startup + ";walk;" + starttowalk + ";wait;" + wait1 + ";" + wait2 + ";" + wait3;

        local_lines_zombies.Add(cadena);
    }


    /// <summary>
    /// Writes local_line1, local_line2 and every person line to myLocalScenes/&lt;filename&gt;.txt,
    /// replacing any existing file of that name.
    /// </summary>
    public static void save_local_mission(string filename) {
        checkLocalPath();

        string localfilepath = filepath + "myLocalScenes/" + filename + ".txt";
        
        Debug.Log("GUARDANDO ARCHIVO LOCAL:" + localfilepath);

        if (File.Exists(localfilepath))
        {
            Debug.Log("el archivo ya existe!, se sobreescribirá");
        }

         StreamWriter outStream;
         outStream = new StreamWriter(localfilepath);

        outStream.WriteLine(local_line1);
        outStream.WriteLine(local_line2);
      
        // Every line but the last ends with a newline, so the file has no trailing empty line.
        // With no person lines, the file holds just the two header lines.
        for (int i = 0; i < local_lines_zombies.Count; i++)
        {
            if (i < local_lines_zombies.Count -  1)
            {
                outStream.WriteLine(local_lines_zombies[i]);
            }
            else
            {
                outStream.Write(local_lines_zombies[i]);
            }

        }
        outStream.Close();
    }

    // Values with a '.' are read in the invariant culture; others in the current culture.
    private static float parseStoredFloat(string s) {
        // Example: "0.6" contains a '.' and parses as 0.6 in any culture, while "4,4" written
        // under a comma-decimal culture has no '.' and is read in that current culture as 4.4.
        if (s.IndexOf('.') >= 0)
            return float.Parse(s, CultureInfo.InvariantCulture);
        return float.Parse(s);
    }

    /// <summary>
    /// Turns a stored difficulty into a translated label; any value other than the four listed,
    /// such as 75, returns an empty string.
    /// </summary>
    public static string modefrommission(int power) { 
    string modetext=string.Empty;

    switch (power)
        {
            case 50:
                modetext = LoadLanguage.gettext("EASY");
                break;
            case 100:
                modetext = LoadLanguage.gettext("MEDIUM");
                break;
            case 150:
                modetext = LoadLanguage.gettext("HARD");
                break;
            case 200:
                modetext = LoadLanguage.gettext("EXTREME");
                break;

        }    

    return modetext;

    }

    ///////////////////////////  FUNCIONES SUPERZOMBIES EDITOR /////////////////////////

    public static List<int> superzombies_permitted;

    /// <summary>
    /// Removes only the mission file and does nothing when it is missing; local_maps and
    /// filesFromPath stay as they are until getFilesfromLocalFolder runs again.
    /// </summary>
    public static void delete_local_mission(string filename) {
        checkLocalPath();

        string localfilepath = filepath + "myLocalScenes/" + filename + ".txt";

        if (File.Exists(localfilepath))
        {
            File.Delete(localfilepath);
        }

    }

    /// <summary>
    /// Builds the list of superzombie ids the player may use. When the "editorplus" preference
    /// equals "Z", it returns all 18 ids at once; otherwise it adds ids group by group from saved
    /// progress.
    /// </summary>
    public static List<int> list_zombies_permitted() {

        string userpasswurd = PlayerPrefs.GetString("editorplus", "A");

        if(userpasswurd == "Z")
        {
            List<int> list_full = new List<int>();
            list_full.Add(21);
            list_full.Add(25);
            list_full.Add(22);
            list_full.Add(24);

            list_full.Add(26);
            list_full.Add(29);
            list_full.Add(28);
            list_full.Add(30);

            list_full.Add(23);
            list_full.Add(32);
            list_full.Add(33);
            list_full.Add(36);

            list_full.Add(35);
            list_full.Add(31);
            list_full.Add(37);
            list_full.Add(38);

            list_full.Add(27);
            list_full.Add(34);

            return list_full;
        }

        // Five groups of four ids, unlocked from index 0 upward. The fifth group repeats 34, so
        // fully unlocking it adds 34 three times; Contains checks are not affected by the repeats.
        int[] zombies_by_day1 = new int[] { 21, 25, 22, 24 };
        int[] zombies_by_day2 = new int[] { 26, 29, 28, 30 };
        int[] zombies_by_day3 = new int[] { 23, 32, 33, 36 };
        int[] zombies_by_day4 = new int[] { 35, 31, 37, 38 };
        int[] zombies_by_day5 = new int[] { 27, 34, 34, 34}; // LISA TYPE1 solo tiene uno , asi que le ponemos el 34 para que no falle

        List<int> listsuper = new List<int>();

        for(int i = 1; i < 6; i++)
        {
            // Saved progress for group i, or 0 when nothing was saved.
            int last_zombie_day = SaveLoadData.loadInt("last_zombie_day_unblocked_" + i, 0);

            int[] full_day = new int[4];
            switch(i)
            {
                case 1:
                    full_day = zombies_by_day1;
                    break;
                case 2:
                    full_day = zombies_by_day2;
                    break;
                case 3:
                    full_day = zombies_by_day3;
                    break;
                case 4:
                    full_day = zombies_by_day4;
                    break;
                case 5:
                    full_day = zombies_by_day5;
                    break;
            }

            // Example: a stored 3 for group 2 adds 26 and 29. A 2 adds one id, 4 adds three and 99
            // adds all four, while any other value, such as 0 or 1, adds none.
            switch(last_zombie_day)
            {
                case 2:
                    listsuper.Add(full_day[0]);
                    break;
                case 3:
                    listsuper.Add(full_day[0]);
                    listsuper.Add(full_day[1]);
                    break;
                case 4:
                    listsuper.Add(full_day[0]);
                    listsuper.Add(full_day[1]);
                    listsuper.Add(full_day[2]);
                    break;
                case 99:
                    listsuper.Add(full_day[0]);
                    listsuper.Add(full_day[1]);
                    listsuper.Add(full_day[2]);
                    listsuper.Add(full_day[3]);
                    break;

            }
        }

        Debug.Log("superzombies permitted:" + listsuper);

        // Builds a readable log line such as "21 // 25 // ".
        string cadena = string.Empty;
        foreach(int id in listsuper) {
            cadena = cadena + id + " // ";
        }
        Debug.Log("superzombies permitted:" + cadena);

        return listsuper;

    }

    /// <summary>
    /// Parallel lists filled by Load_ZombiesFile: index k of the ids matches index k of the names.
    /// </summary>
    public static List<int> list_zombies_id;
    public static List<string> list_zombies_names;

    /// <summary>
    /// Reads the "zombiesroom" text asset from Resources, one "id;name" pair per line, and rebuilds
    /// both lists from scratch on each call. A line without ';' or with a non-integer first field
    /// throws.
    /// </summary>
    public static void Load_ZombiesFile()
    {
        string name_mission = "zombiesroom";

        Debug.Log("LOAD zombies ");

        TextAsset data = (TextAsset)Resources.Load(name_mission, typeof(TextAsset));
        Stream inStream = new MemoryStream(data.bytes);
        StreamReader reader = new StreamReader(inStream);
        int i = 0;

        list_zombies_id = new List<int>();
        list_zombies_names = new List<string>();

        using (StreamReader streamReader = new StreamReader(inStream))
        {
            string line;
            while((line = streamReader.ReadLine()) != null)
            {
                string[] fields = line.Split(';');

                list_zombies_id.Add(int.Parse(fields[0]));
                list_zombies_names.Add(fields[1]);

            }
        }
        reader.Close();

        Debug.Log("zombies listado total:" + list_zombies_id.Count);
    }

}
