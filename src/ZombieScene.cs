/*
 * Shows one zombie at a time in a viewing room. Start records the screen, builds the unlocked-id
 * list from saved progress and loads id/name/description rows from a text asset.
 * check_zombies_blocked and Load_ZombiesFile must run before generapersons and updatename, because
 * those read the lists. Start then spawns the chosen model, sets its label and begins a
 * dig-down/dig-up animation loop. The next and previous buttons step numberid around the range
 * 21..38 and respawn the model. Ids that are not unlocked are drawn black with the blocked panel
 * shown.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;

public class ZombieScene : MonoBehaviour {

	/// <summary>
	/// Default id. Start overrides it with DeadHunter.zombie_permitted_inRoom only when that id is
	/// nonzero and appears in the loaded file.
	/// </summary>
	public int numberid = 21;

	GameObject myzombie;
	public Transform zombie_ref;
	public tk2dTextMesh zombiename,zombiedescription;

	/// <summary>
	/// Ids shown as unlocked. Any spawned id missing from this list gets BlackMaterial and the
	/// blocked panel.
	/// </summary>
	private List<int> superzombies_permitted;

    public GameObject ui_blocked;
    public GameObject ui_description;
    public Material BlackMaterial;
	/// <summary>
	/// Parallel lists filled row by row in Load_ZombiesFile, so one index refers to the same row in
	/// all three.
	/// </summary>
	private List<int> list_zombies_id;
	private List<string> list_zombies_names;
	private List<string> list_zombies_description;
	private Animator anim;

	void Start () {
		DeadHunter.ultima_pantalla_visitada = "ZombieRoom Screen";

		check_zombies_blocked();
		Load_ZombiesFile();

		if(DeadHunter.zombie_permitted_inRoom != 0 && list_zombies_id.Contains(DeadHunter.zombie_permitted_inRoom)){
            numberid = DeadHunter.zombie_permitted_inRoom;
        }

		generapersons(numberid);
		updatename();
		// Random.Range on ints excludes the maximum, so the first dig starts after 3 to 7 seconds.
		// After that, down_zombie and up_zombie keep rescheduling each other.
		Invoke("down_zombie",UnityEngine.Random.Range(3,8));
	}

	void Update () {
	
	}

	/// <summary>
	/// Replaces the single shown instance with the prefab for id, sets it up as a stationary
	/// target, and applies the locked look when needed.
	/// </summary>
	void generapersons(int id){
		Debug.Log("zombie:"+id);
		// Removing the previous model keeps exactly one zombie in the room.
		if(myzombie != null){
			myzombie.SetActive(false);
			Destroy(myzombie);
			myzombie = null;
		}

		GameObject objectTocreate;
		// Ids 7-9 share one prefab. Ids 21-38 build the path from the id, for example 25 gives
		// "Prefabs/characterSp25". Every other id uses the default prefab.
		switch(id){
			case 7:
			case 8:
			case 9:
				objectTocreate = (GameObject) Instantiate(Resources.Load("Prefabs/character07"),zombie_ref.position,zombie_ref.rotation);
				break;
			case 21:
			case 22:
			case 23:
			case 24:
			case 25:
			case 26:
			case 27:
			case 28:
			case 29:
			case 30:
			case 31:
			case 32:
			case 33:
			case 34:
			case 35:
			case 36:
			case 37:
			case 38:
				string prefabname = "Prefabs/characterSp"+id;
				objectTocreate = (GameObject) Instantiate(Resources.Load(prefabname),zombie_ref.position,zombie_ref.rotation);
				break;
			default:
				objectTocreate = (GameObject) Instantiate(Resources.Load("Prefabs/character01v2"),zombie_ref.position,zombie_ref.rotation);
				break;
		}
		
		
		myzombie = objectTocreate;
		
		objectTocreate.SetActive(true);
		
		objectTocreate.name="zombie"+id;
		PersonControl2  person = objectTocreate.GetComponent<PersonControl2>();
		person.person_actual_type=2;
		person.isobjetive = 1;
		person.damage_objetive = 1.0f;
		person.startspeed = 0.0f;
		person.start_to_up = 0.0f;
		person.start_to_walk = 0.0f;
		// Ids below 20 map to a body index two lower, for example 8 gives 6. Ids from 20 up use
		// body 0.
		if(id < 20) {
			person.cuerpo_id = id - 2;
		} else {
			person.cuerpo_id = 0;
		}
      
        // Both branches hide the description panel; only the blocked panel differs.
        if (!superzombies_permitted.Contains(id)) {
            person.bodyrenderer.sharedMaterial = BlackMaterial;
            ui_blocked.SetActive(true);
            ui_description.SetActive(false);
        } else {
            ui_blocked.SetActive(false);
            ui_description.SetActive(false);
        }

		// Refreshed on every spawn, so the pending down/up Invoke chain drives the current model.
		anim = objectTocreate.GetComponent<Animator>();
	}

	void button_back () {
        // Clears the request so the next visit to the room opens on the default id.
        DeadHunter.zombie_permitted_inRoom = 0;
        Application.LoadLevel("missions");
    }

    void button_nextzombie () {
		
		// Wraps forward from 38 to 21.
		numberid++;
		if(numberid > 38){
			numberid = 21;
		}

        generapersons(numberid);
		updatename();
	}

	void button_previouszombie () {
		numberid--;
        
        // Wraps backward from 20 to 38.
        if (numberid < 21) {
            numberid = 38;
        }

        generapersons(numberid);
		updatename();
	}

	void updatename(){
		// Ids missing from the file show an empty name instead of throwing on the index lookup.
		if(list_zombies_id.Contains(numberid)){
			int index = list_zombies_id.IndexOf(numberid);
			zombiename.text = list_zombies_names[index];
		}else{
			zombiename.text = string.Empty;
		}
		zombiename.Commit();
	}

    void down_zombie() {
        // When no Animator was found, nothing is rescheduled and the loop ends.
        if (anim) {
            anim.SetTrigger("bitgrounddown");
            Invoke("up_zombie",UnityEngine.Random.Range(4,7));
        }
    }

    void up_zombie() {
        if (anim) {
            anim.SetTrigger("bitgroundup");
            Invoke("down_zombie", UnityEngine.Random.Range(7, 15));
        }
    }

	void check_zombies_blocked () {
		// The saved value "Z" unlocks all 18 ids from 21 to 38 and skips the progress checks.
		string st = PlayerPrefs.GetString("editorplus","A");
		if(st=="Z"){
			superzombies_permitted = new List<int>();
			superzombies_permitted.Add(21);
			superzombies_permitted.Add(25);
			superzombies_permitted.Add(22);
			superzombies_permitted.Add(24);
            
			superzombies_permitted.Add(26);
			superzombies_permitted.Add(29);
			superzombies_permitted.Add(28);
			superzombies_permitted.Add(30);

			superzombies_permitted.Add(23);
			superzombies_permitted.Add(32);
			superzombies_permitted.Add(33);
			superzombies_permitted.Add(36);

			superzombies_permitted.Add(35);
			superzombies_permitted.Add(31);
			superzombies_permitted.Add(27);
			superzombies_permitted.Add(34);

			superzombies_permitted.Add(37);
			superzombies_permitted.Add(38);
			return;
		}

        
        // Each group lists four ids in the order they unlock.
        int[] superzombieset1 = { 21, 25, 22, 24 };
        int[] superzombieset2 = { 26, 29, 28, 30 };
        int[] superzombieset3 = { 23, 32, 33, 36 };
        int[] superzombieset4 = { 35, 31, 37, 38 };
        int[] superzombieset5 = { 27, 34, 27, 34 };

        superzombies_permitted = new List<int>();


        // For each group i, the saved value last_zombie_day_unblocked_i sets how many ids unlock.
        // 2 gives the first, 3 the first two, 4 the first three and 99 all four; any other value
        // adds none. Example: group 2 saved as 3 adds 26 and 29.
        for (int i = 1; i <= 4; i++){
			int visibles = SaveLoadData.loadInt("last_zombie_day_unblocked_"+i,0);
			int[] ids = new int[superzombieset1.Length];
			switch(i){
				case 1: ids = superzombieset1; break;
				case 2: ids = superzombieset2; break;
				case 3: ids = superzombieset3; break;
				case 4: ids = superzombieset4; break;
				case 5: ids = superzombieset5; break;
			}
			switch(visibles){
				case 2:
					superzombies_permitted.Add(ids[0]);
					break;
				case 3:
					superzombies_permitted.Add(ids[0]);
					superzombies_permitted.Add(ids[1]);
					break;
				case 4:
					superzombies_permitted.Add(ids[0]);
					superzombies_permitted.Add(ids[1]);
					superzombies_permitted.Add(ids[2]);
					break;
				case 99:
					superzombies_permitted.Add(ids[0]);
					superzombies_permitted.Add(ids[1]);
					superzombies_permitted.Add(ids[2]);
					superzombies_permitted.Add(ids[3]);
					break;
			}
		}


        if(DeadHunter.zombie_permitted_inRoom != 0 && !superzombies_permitted.Contains(DeadHunter.zombie_permitted_inRoom)) {
            // esta condicion es para que si estan agregando puntos o hay algun error, permita que siempre exista el zombie clicado
            superzombies_permitted.Add(DeadHunter.zombie_permitted_inRoom);
        }

        Debug.Log("superzombies permitted:" + superzombies_permitted);

		// Joins the ids with " // " so the log shows the values themselves.
		string list = string.Empty;
		foreach(int value in superzombies_permitted){
			list += value + " // ";
		}
		Debug.Log("superzombies permitted:"+list);
	}

	/// <summary>
	/// Reads the "zombiesroom" text. The asset-bundle copy is used only when bundle loading is
	/// enabled and the text starts with the field "21"; otherwise the copy in Resources is used.
	/// Each line must hold id;name;description with a numeric id, or the parse or the index throws.
	/// </summary>
	public void Load_ZombiesFile(  ){
		string filename = "zombiesroom";
		
		Debug.Log("LOAD zombies ");
		TextAsset assettext=  new TextAsset();
		bool isfromdevice = true;
		AssetBundle assetbundle = AssetBundleManager.getAssetBundle();
		if(assetbundle && DeadHunter.FirstLoadFromAssetBundle){// if you have the model in asset bundle go to cache
			TextAsset assetobject = assetbundle.Load(filename,typeof(TextAsset)) as TextAsset;
			if(assetobject && assetobject.text.Length > 0 ){
				// Splitting the whole text on ';' makes the first element the first line's id
				// field, which serves as the validity check.
				string[] poslines = assetobject.text.Split(";"[0]);
				if(poslines[0] == "21") {
					Debug.Log("Load_zombies, CACHE ASSET BUNDLE:"+filename);
					assettext = assetobject;
					isfromdevice=false;
				}
			}
		}
		
		if(isfromdevice){// unoptimized or not cached
			assettext = (TextAsset) Resources.Load(filename, typeof(TextAsset));
		}
		Stream stream = new MemoryStream(assettext.bytes);
		StreamReader sr = new StreamReader(stream);
		
		list_zombies_id = new List<int>();
		list_zombies_names = new List<string>();
		list_zombies_description = new List<string>();
		
		// Disposing the reader also closes the memory stream it wraps.
		using(StreamReader reader = new StreamReader(stream)){
			string inputLine;
			while ((inputLine = reader.ReadLine()) != null) {
				var strings = inputLine.Split(";"[0]);
				
				list_zombies_id.Add(int.Parse(strings[0]));
				list_zombies_names.Add(strings[1]);
				list_zombies_description.Add(strings[2]);
			}
		}
		
		sr.Close();
		Debug.Log("zombies listado total:" + list_zombies_id.Count);
	}
}
