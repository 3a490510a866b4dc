/*
 * Sets up a play level at scene start and then tracks which humans and dogs have zombies nearby.
 * Start runs Awaking, which picks a path from the DeadHunter mode flags and usually does these
 * steps in order: collect spawn transforms, load mission data into LoadMission, apply weather
 * lighting, and have start_paso2 build one character per mission entry. Characters go into
 * index-aligned lists: each human's transform, controller, marker and arrow share one index, and
 * the zombie lists share another. A repeating detector then moves on-screen markers and off-screen
 * arrows for threatened humans and dogs, until findejuego stops it. Freeze, slow-motion and
 * material methods apply the same change to every tracked character and scene animation.
 */
using UnityEngine;
using System.Collections.Generic;

public class createmutantes : MonoBehaviour {

	public GameObject CameraGUIinicial;
	public GameObject CameraBlackPrefab;

	public GameObject camara_ui_initial_action_prefab;
	public GameObject camara_ui_initial_action_obj;


	/// <summary>
	/// Found again under the player prefab in Awake, so any value assigned in the Inspector is
	/// replaced. Its cameras are used to place warning markers.
	/// </summary>
	public AutoFireCS autofirecs;

	/// <summary>
	/// Filled by recopilate_spawns from the children of the "spawns" object in hierarchy order.
	/// Mission data refers to spawn points by these indices.
	/// </summary>
	public Transform[] spawns;
	private GameObject spawnContainer;
	private int counter=0;
	

	/// <summary>
	/// Zombie controllers and zombiestr are appended together in generapersons, so index j in one
	/// matches index j in the other.
	/// </summary>
	public List<PersonControl2> zombiesPersonControl;
	/// <summary>
	/// Index i here matches humanstr, human_warnings, warnings_orientations and
	/// warnings_orientations_w, because generapersons adds one entry to all five for each human.
	/// </summary>
	public List<PersonControl2> humanPersonControl;

	public List<Transform> humanstr;
	public List<Transform> zombiestr;
	public List<Transform> dogstr;
	
	/// <summary>
	/// Holds every generated person whose mission entry has is_objetive equal to 1, whether human
	/// or zombie.
	/// </summary>
	public List<PersonControl2>	zombiesObjetive;

	public GameObject warnings_template;
	public List<warning> human_warnings;

	
	public GameObject warning_orientation;
	public List<Transform> warnings_orientations;
	public List<warning> warnings_orientations_w;
	
	public GameObject warning_dog_template;
	public List<warning> dogs_warnings;
	/// <summary>
	/// detectardogscercanos and radar_dog read dogstr, dogs_controls, dogs_warnings and the dog
	/// orientation lists with the same index, so these lists must stay aligned and equal in length.
	/// </summary>
	public List<dogControl> dogs_controls;

	public GameObject dog_warning_orientation;
	public List<Transform> dogs_warnings_orientations;
	public List<warning> dogs_warnings_orientations_w;


	public bool updateLightMap;
	public Texture2D[] lightmaptexture;
	public LightProbes[] lightprobes;
	public Material lightBGMaterial;
	public Color[] lightBGColor;
	public Material lightSkyMaterial;
	public Texture[] lightSkytexture;
	public GameObject[] activeAtNight;
	public GameObject[] activeAtRain;
	public GameObject rain;
	public GameObject sunflare;
	public Material WaterMaterial;
	public Texture[] WaterTextures;

	private GameObject newperson;

	private bool isfindejuego=false;



	public bool has_animator_objects=false;
	public Animator[] Animator_objects;
	public bool has_animation_objects=false;
	public Animation[] Animation_object;


	public GameObject boxhelp_prefab;	

	public AudioSource myaudio;
	public AudioClip[] clips_action;
	public AudioClip[] clips_normal;
	public AudioClip[] clips_mistery;
	public AudioSource ambientfxsounds;
	public AudioClip clip_sunny;
	public AudioClip clip_night;
	public AudioClip clip_rain;

	/// <summary>
	/// Estimated seconds for each non-human entry to finish its route, sorted ascending. It is
	/// rebuilt by both timing methods.
	/// </summary>
	public List<float> zombies_tiempo_objetivo;
	/// <summary>
	/// Gaps between consecutive sorted route times. A gap under 3 seconds counts as a hard arrival.
	/// </summary>
	public List<float> zombies_tiempo_diferencias;
	bool primer_zombie_pronto=false;
	int zombies_dificiles=0;
	float zombies_dificiles_porcentaje;

	private float zpos;

	private bool activadoinitialhelps=false;

	private bool boolfreezeAllAnimations=false;
	private bool boolfreezeSceneAnimations=false;

	private ParticleSystem myrainparticles;

	public Material arboles_material;

	public GameObject HelicopterMaster;
	public GameObject CarControllerMaster;

	/// <summary>
	/// Set by create_zombies_MAX_time to the longest estimated route time of any non-human entry.
	/// </summary>
	public float MaxTimeMission;

	/// <summary>
	/// Map, mission type and mission number loaded on the normal path when no map or mission type
	/// has been selected.
	/// </summary>
	public int[] nivel_especifico = new int[]{1,1,1};
	private int lastspawn=-1;
	/// <summary>
	/// A single-element array that is reused each time the weather lightmap is applied.
	/// </summary>
	private LightmapData[] lightmapdata = new LightmapData[1];


	/// <summary>
	/// Estimates when each non-human entry reaches the end of its route. For example, legs of 10
	/// and 12 units at speed 2 give 22/(2*1.1) = 10 s; waits of 1, 0 and 0 plus start delays of 0.5
	/// and 0.5 add 2 s, and type 1 adds 2.5, for 14.5 s. A speed of 0 counts as 1000 s. The sorted
	/// times then give the number of close arrivals and whether the first comes before 20 s.
	/// </summary>
	void create_zombies_times ()
	{

		zombies_tiempo_objetivo= new List<float>();

		for (int i = 0; i < LoadMission.person_initial_position.Count; i++) {
			
			if(LoadMission.person_type_human[i]!=0)
			{
				//distancia
				List<Vector3> waypoints= new List<Vector3>();
				waypoints.Add(spawns[LoadMission.person_initial_position[i]].position);
				
				// A waypoint value of 0 means "no waypoint", so spawn index 0 can only be used as
				// a starting position.
				if(LoadMission.waypoint_intermedio_1[i]!=0)
				{
					waypoints.Add(spawns[LoadMission.waypoint_intermedio_1[i]].position);
				}
				if(LoadMission.waypoint_intermedio_2[i]!=0)
				{
					waypoints.Add(spawns[LoadMission.waypoint_intermedio_2[i]].position);
				}
				if(LoadMission.waypoint_intermedio_3[i]!=0)
				{
					waypoints.Add(spawns[LoadMission.waypoint_intermedio_3[i]].position);
				}
				if(LoadMission.person_objetive_position[i]!=0)
				{
					waypoints.Add(spawns[LoadMission.person_objetive_position[i]].position);
				}
				
				float distancetarget=0;
				
				// Sums straight-line leg lengths between consecutive points. With only a start
				// point the loop does not run and the distance stays 0.
				for (int j = 0; j < waypoints.Count-1; j++) {
					
					distancetarget+=Vector3.Distance(waypoints[j],waypoints[j+1]);
					
				}
		
				float tiempototalobjetivo=0;
				if(LoadMission.initial_speed[i]!=0)
				{
					tiempototalobjetivo+=distancetarget/(LoadMission.initial_speed[i]*1.1f);
					tiempototalobjetivo+= LoadMission.waittimes0[i] + LoadMission.waittimes1[i] + LoadMission.waittimes2[i] + LoadMission.start_to_up[i]+LoadMission.start_to_walk[i]; 
					
					if(LoadMission.person_type_human[i]==1)
					{
						tiempototalobjetivo+=2.5f;
					}
				}
				else 
				{
					tiempototalobjetivo+=1000;
				}
				
				zombies_tiempo_objetivo.Add(tiempototalobjetivo);
				Debug.Log("zombie"+i+" distancia: "+distancetarget+" tiempo: "+tiempototalobjetivo);
			
			}
		}
		zombies_tiempo_objetivo.Sort();
		zombies_tiempo_diferencias= new List<float>();
		
		// With fewer than two entries no gaps are computed and primer_zombie_pronto keeps its
		// earlier value.
		if(zombies_tiempo_objetivo.Count>1)
		{
			for (int i = 0; i < zombies_tiempo_objetivo.Count-1; i++) {
					float difference= zombies_tiempo_objetivo[i+1]-zombies_tiempo_objetivo[i];
				
					zombies_tiempo_diferencias.Add(difference);
				
					if(difference<3f)
					{
						zombies_dificiles++;
					}
			}
			
			if(zombies_tiempo_objetivo[0]<20f)
			{
				 primer_zombie_pronto=true;
			}
		}


		// Gives a fraction, not a percentage: 2 close gaps among 5 zombies gives 0.4. With no
		// zombies the float division is 0/0 and yields NaN.
		zombies_dificiles_porcentaje= (float)zombies_dificiles/(float)zombies_tiempo_objetivo.Count;
		
		Debug.Log("ZOMBIES DIFICILES:"+zombies_dificiles +" "+zombies_dificiles_porcentaje +"%   Primer_zombie_pronto:"+primer_zombie_pronto);
	}

	/// <summary>
	/// Same route estimate as create_zombies_times, except a zero speed counts as 50 s. The largest
	/// value becomes MaxTimeMission, so there must be at least one non-human entry or reading the
	/// last index throws.
	/// </summary>
	void create_zombies_MAX_time ()
	{
		
		zombies_tiempo_objetivo= new List<float>();

		for (int i = 0; i < LoadMission.person_initial_position.Count; i++) {
			
			if(LoadMission.person_type_human[i]!=0)
			{
				//distancia
				List<Vector3> waypoints= new List<Vector3>();
				waypoints.Add(spawns[LoadMission.person_initial_position[i]].position);
				
				if(LoadMission.waypoint_intermedio_1[i]!=0)
				{
					waypoints.Add(spawns[LoadMission.waypoint_intermedio_1[i]].position);
				}
				if(LoadMission.waypoint_intermedio_2[i]!=0)
				{
					waypoints.Add(spawns[LoadMission.waypoint_intermedio_2[i]].position);
				}
				if(LoadMission.waypoint_intermedio_3[i]!=0)
				{
					waypoints.Add(spawns[LoadMission.waypoint_intermedio_3[i]].position);
				}
				if(LoadMission.person_objetive_position[i]!=0)
				{
					waypoints.Add(spawns[LoadMission.person_objetive_position[i]].position);
				}
				
				float distancetarget=0;
				
				for (int j = 0; j < waypoints.Count-1; j++) {
					
					distancetarget+=Vector3.Distance(waypoints[j],waypoints[j+1]);
					
				}
				
				float tiempototalobjetivo=0;
				if(LoadMission.initial_speed[i]!=0)
				{
					tiempototalobjetivo+=distancetarget/(LoadMission.initial_speed[i]*1.1f);
					tiempototalobjetivo+= LoadMission.waittimes0[i] + LoadMission.waittimes1[i] + LoadMission.waittimes2[i] + LoadMission.start_to_up[i]+LoadMission.start_to_walk[i]; 
					
					if(LoadMission.person_type_human[i]==1)
					{
						tiempototalobjetivo+=2.5f;
					}
				}
				else 
				{
					tiempototalobjetivo+=50f;
				}
				
				zombies_tiempo_objetivo.Add(tiempototalobjetivo);
			}
		}
		zombies_tiempo_objetivo.Sort();
		MaxTimeMission=zombies_tiempo_objetivo[zombies_tiempo_objetivo.Count-1];
	}


	/// <summary>
	/// Applies LoadMission.weather. The weather picks index 0 (sunny), 1 (night) or 2 (rain), and
	/// that index is used into the lightmap, probe, background colour, sky and water arrays. Each
	/// of these arrays needs an entry for every weather that is used.
	/// </summary>
	public void change_lightmap ()
	{
		int lightid=0;

		// Rain is switched off first so an earlier rainy setup does not carry over. Only the rain
		// case turns it back on.
		if(rain && (rain.activeSelf))
		{
			rain.SetActive(false);
		}

		// An unrecognised weather string leaves lightid at 0 and keeps the sun flare active.
		switch (LoadMission.weather) {

		case "sunny":
					lightid=0;
			break;
		case "night":
			
			// At resolution setting 0 the night-only and rain-only objects stay inactive, but the
			// darker lighting is still applied.
			if(DeadHunter.resolucion!=0)
			{
				foreach (GameObject element in activeAtNight) {
					element.SetActive(true);
				}
			}

			lightid=1;
			sunflare.SetActive(false);
			break;
		case "rain":
			
			lightid=2;
			
			if(DeadHunter.resolucion!=0 && rain!=null)
			{
				rain.SetActive(true);
				foreach (GameObject element in activeAtRain) {
					element.SetActive(true);
				}
			}

			
			sunflare.SetActive(false);
			break;
		}


		// Only the far lightmap texture is set, and the single entry replaces all scene lightmaps.
		lightmapdata[0]= new LightmapData();
		lightmapdata[0].lightmapFar=lightmaptexture[lightid];
		LightmapSettings.lightProbes= lightprobes[lightid];
		LightmapSettings.lightmaps=lightmapdata;

		
		lightBGMaterial.color=lightBGColor[lightid];
		lightSkyMaterial.SetTexture("_MainTex",lightSkytexture[lightid]);

		if(WaterMaterial)
		{
			WaterMaterial.SetTexture("_MainTex",WaterTextures[lightid]);
		}

		// Tree tint is grey 116 in sunny weather and darker grey 56 for night and rain. Other
		// weather strings leave the material unchanged.
		if(arboles_material)
		{
			switch (LoadMission.weather) {
				
				case "sunny": 
					arboles_material.SetColor("_Color",new Color32(116,116,116,255)); 
			
				break;
				case "night": 
					arboles_material.SetColor("_Color",new Color32(56,56,56,255)); 
					break;
				case "rain": 
					arboles_material.SetColor("_Color",new Color32(56,56,56,255)); 
					break;
			}
		}

	}


	/// <summary>
	/// An index past the end of zombiestr is ignored. Otherwise the player turns to face that
	/// zombie every 0.1 s and the firing flag stays set until endlookup cancels the repeat.
	/// </summary>
	public void lookupzombie(int zombienum)
	{
		if(zombienum<zombiestr.Count)
		{
			objtr=zombiestr[zombienum];
			autofirecs.isfiring=true;						
			InvokeRepeating("lookupzombie2",0.1f,0.1f);
		}
	}

	private Transform objtr; 
	private void lookupzombie2()
	{
		autofirecs.player.LookAt(objtr);
	}

	private void endlookup()
	{
		autofirecs.isfiring=false;
		CancelInvoke("lookupzombie2");
	}

	/// <summary>
	/// Runs before Start. Trailer, preview, editor and multiplayer-zombie modes return early.
	/// Otherwise it sets the frame rate, adds the HUD and locates or creates the player prefab.
	/// Bonus mode returns before the freeze step whenever the AutoFireCS component is found.
	/// </summary>
	private void Awake()
	{

		DeadHunter.ultima_pantalla_visitada = "Game Screen";


		if (DeadHunter.MODE_TRAILER || DeadHunter.MODE_SCENEPREVIEW || DeadHunter.MODE_LEVEL_EDITOR || DeadHunter.MODE_LEVEL_LOCAL_EDITOR)
			return;


		if(DeadHunter.MODE_MULTIPLAYER && DeadHunter.MODE_MULTIPLAYER_ISZOMBIE)
			return;

		
		Application.targetFrameRate= DeadHunter.maxFramesPerSecond;
		
		if(!DeadHunter.MODE_CUTSCENE && !DeadHunter.MODE_BONUS)
		{
			GameObject readyHUD=GameObject.Instantiate(CameraGUIinicial) as GameObject;				
		}
		
		
		GameObject player = GameObject.Find("PlayerAndCamerasPrefab");
		if(!player)
		{
			// Loaded from Resources only when no object with that name already exists, so a player
			// carried over from an earlier scene is reused.
			player = GameObject.Instantiate(Resources.Load("Prefabs/PlayerAndCamerasPrefab")) as GameObject;
		}
		player.name="PlayerAndCamerasPrefab";
		
		autofirecs =player.GetComponentInChildren<AutoFireCS>();
		
		// Depth used to convert screen points into the UI camera's world space for the warning
		// arrows: 5 units beyond the crosshair.
		zpos = autofirecs.gui_mirilla.transform.localPosition.z+5f;



		if(DeadHunter.MODE_CUTSCENE)
		{
			GameObject CAM=GameObject.Instantiate(Resources.Load("Prefabs/MODEINTRO")) as GameObject;
		}

		if(DeadHunter.MODE_BONUS)
		{	
			GameObject CAM=GameObject.Instantiate(Resources.Load("Prefabs/MODEBONUS")) as GameObject;

			if(autofirecs)
			{
				autofirecs.btn_pausa.SetActive(false);		
				
				autofirecs.allow_swap_weapon=false;
				autofirecs.allow_spankys=false;	
				autofirecs.allow_hollows=false;
				autofirecs.allow_dogs=false;
				autofirecs.allow_radar=false;
				
				autofirecs.btn_cambiarweapon.SetActive(false);
				autofirecs.zombies_uipanel_obj.SetActive(false);

				return;
			}
		}



		// Scene animations stay frozen from here until activarZombies unfreezes them.
		resetanimationTimeSceneAnimations();
	
		freezeSceneAnimations();
	}

	/// <summary>
	/// Called from Start. Each mode branch loads a mission, collects spawns, builds characters and
	/// returns. Spawns must be collected before start_paso2 because generapersons indexes into
	/// them.
	/// </summary>
	void Awaking()
	{


		DeadHunter.resetgamevalues();
		
		DeadHunter.is_ui_window_opened=false;
		
		
		if(GameObject.Find("MusicMenu"))
		{
			Destroy(GameObject.Find("MusicMenu"));
		}
		


		if(DeadHunter.MODE_MULTIPLAYER && DeadHunter.MODE_MULTIPLAYER_ISZOMBIE)
		{
			// Random.Range with ints excludes the upper bound, so region 1 draws mission numbers 1
			// to 8 and region 2 draws 1 to 4. Any other region loads nothing here.
			switch (DeadHunter.region_multiplayer) {
				
			case 1:	LoadMission.carga_mision("",1,0,Random.Range(1,9));  break;
			case 2: LoadMission.carga_mision("",2,0,Random.Range(1,5));  break;
			}




			recopilate_spawns();
			start_paso2();	
			
			if(updateLightMap)
			{
				change_lightmap();
			}
			
			//camarainitial action
			GameObject blackobj=GameObject.Instantiate(CameraBlackPrefab) as GameObject;
			blackobj.name="CameraBlack";



			if(blackobj)
			{
				blackobj.SendMessage("activarfromblackSLOW",SendMessageOptions.DontRequireReceiver);
			}

			return;	
			}


		// Bonus, trailer and scene-preview missions call activarZombies right away. The normal
		// path does not, so its characters wait until activarZombies runs.
		if(DeadHunter.MODE_BONUS)
		{
			LoadMission.carga_mision("",1,99,99);
			recopilate_spawns();
			start_paso2();	
			
			if(updateLightMap)
			{
				change_lightmap();
			}
			
			activarZombies();
			
			
			//camarainitial action
			GameObject blackobj=GameObject.Instantiate(CameraBlackPrefab) as GameObject;
			blackobj.name="CameraBlack";
			
			
			
			if(blackobj)
			{
				blackobj.SendMessage("activarfromblackSLOW",SendMessageOptions.DontRequireReceiver);
			}
			
			return;	
		}


		// Trailer and preview set up their music and camera here. Their mission loading comes
		// after the editor checks below.
		if(DeadHunter.MODE_TRAILER)
		{
			GameObject mus=GameObject.Find("music");
			if(mus)
			{
				mus.SetActive(false);
			}
			
			GameObject CAM=GameObject.Instantiate(Resources.Load("Prefabs/MODETRAILER")) as GameObject;
		}
		
			if(DeadHunter.MODE_SCENEPREVIEW)
			{
				GameObject mus=GameObject.Find("music");
				if(mus)
				{
						mus.SetActive(false);
				}
					
				string prefabpreview="Prefabs/SCENEPREVIEW"+ DeadHunter.SCENEPREVIEW;					
				GameObject CAM=GameObject.Instantiate(Resources.Load(prefabpreview)) as GameObject;
			}
		
		
		
		if(DeadHunter.MODE_LEVEL_EDITOR)
		{
			GameObject editor=GameObject.Find("MODE_EDITOR");
			if(editor==null)
			{
				// Loaded additively only when no MODE_EDITOR object exists, so entering the editor
				// again does not load a second copy.
				Application.LoadLevelAdditive("editor");
			}
			return;
		}
		
		
		if(DeadHunter.MODE_LEVEL_LOCAL_EDITOR)
		{
			GameObject editor=GameObject.Find("MODE_EDITOR");
			if(editor==null)
			{
				Application.LoadLevelAdditive("editorLocal");
			}
			return;
		}

		
		if(DeadHunter.MODE_TRAILER)
		{
			LoadMission.carga_mision("",1,99,1);
			recopilate_spawns();
			start_paso2();	
			
			if(updateLightMap)
			{
				change_lightmap();
			}
			
			activarZombies();
			
			//camarainitial action
			GameObject blackobj=GameObject.Instantiate(CameraBlackPrefab) as GameObject;
			blackobj.name="CameraBlack";

			if(blackobj)
			{
				blackobj.SendMessage("activarfromblackSLOW",SendMessageOptions.DontRequireReceiver);
			}
			
			return;
		}

		if(DeadHunter.MODE_SCENEPREVIEW)
		{
			LoadMission.carga_mision("",DeadHunter.SCENEPREVIEW,99,1);
			recopilate_spawns();
			start_paso2();	
			if(updateLightMap)
			{
				change_lightmap();
			}
			
			activarZombies();
			
			
			//camarainitial action
			GameObject blackobj=GameObject.Instantiate(CameraBlackPrefab) as GameObject;
			blackobj.name="CameraBlack";

			if(blackobj)
			{
				blackobj.SendMessage("activarfromblackSLOW",SendMessageOptions.DontRequireReceiver);
			}
			
			return;
		}
		
		
		GameObject ceditormto=GameObject.Find("CameraEditorLimits");
		if(ceditormto)
		{
			Destroy(ceditormto);
		}
		
		// On the normal path the fade uses activarfromblack, while the special modes use
		// activarfromblackSLOW.
		GameObject blackobj2=GameObject.Instantiate(CameraBlackPrefab) as GameObject;
		blackobj2.name="CameraBlack";
		
		
		if(blackobj2)
		{
			blackobj2.SendMessage("activarfromblack",SendMessageOptions.DontRequireReceiver);
		}



		recopilate_spawns();
		
			
			// Loads the highest unlocked mission of the selected type. In level-test and
			// local-test modes nothing is loaded here, and the mission already held by LoadMission
			// is used.
			int maxmissions=1;
			if(!DeadHunter.MODE_LEVEL_TEST && !DeadHunter.MODE_TEST_LOCALMISSION)
			{
				switch (LoadMission.last_type_mission_selected) {
				
				case 1:	maxmissions=LoadMission.last_mission_1_unblocked; break;
				case 2: maxmissions=LoadMission.last_mission_2_unblocked; break;
				case 3: maxmissions=LoadMission.last_mission_3_unblocked; break;
				case 4: maxmissions=LoadMission.last_mission_4_unblocked; break;
				}
			
				// If no map or no mission type is selected, the method falls back to
				// nivel_especifico.
				if(LoadMission.mission_map==0 || LoadMission.last_type_mission_selected==0	)
				{
					SaveMissions.checkpath();
					LoadMission.carga_mision("",nivel_especifico[0],nivel_especifico[1],nivel_especifico[2]);	
				}
				else{
					
					LoadMission.carga_mision("",LoadMission.mission_map,LoadMission.last_type_mission_selected,maxmissions);
				}
			}
			
			
			
			SaveLoadData.saveInt("last_map_selected",LoadMission.mission_map,false);
			
			LoadMission.last_map_played=LoadMission.mission_map;
			LoadMission.last_type_mission_played=LoadMission.mission_type;
			LoadMission.last_number_mission_played=LoadMission.number_mission;


		if((boxhelp_prefab) && (!DeadHunter.MODE_TEST_LOCALMISSION))
		{
			// The integer Random.Range gives offsets from -5 to 4 and yaw from 0 to 359. The box
			// starts 10 units above a random spawn.
			int randomIndexSpawn = Random.Range(0, spawns.Length);
			
			Vector3 randomPosition = spawns [randomIndexSpawn].position+new Vector3(Random.Range (-5, 5), 10, Random.Range (-5, 5));
			float randomOrientation = Random.Range (0, 360);
			
			GameObject newBox = GameObject.Instantiate (boxhelp_prefab, randomPosition, Quaternion.identity) as GameObject;
			newBox.transform.eulerAngles += new Vector3 (0, randomOrientation, 0);
			newBox.name="secretbox";

			
			// A second box is placed only when multiplier_secretbox is exactly 2.
			if(DeadHunter.multiplier_secretbox==2)
			{
				int randomIndexSpawn2 = Random.Range(0, spawns.Length);
				Vector3 randomPosition2 = spawns [randomIndexSpawn2].position+new Vector3(Random.Range (-5, 5), 10, Random.Range (-5, 5));
				float randomOrientation2 = Random.Range (0, 360);
				GameObject newBox2 = GameObject.Instantiate (boxhelp_prefab, randomPosition2, Quaternion.identity) as GameObject;
				newBox2.transform.eulerAngles += new Vector3 (0, randomOrientation2, 0);
				newBox2.name="secretbox2";
			}
		}
		

		if(updateLightMap)
		{
			change_lightmap();
		}
		
		// Checked after change_lightmap, so the rain object is active only for rain weather at a
		// non-zero resolution. Particles are then capped at 250 per second and 1000 total when
		// resolution is 0 or special effects are off; with the resolution check earlier, the cap
		// in practice applies only when effects are off.
		if(rain && (rain.activeSelf))
		{
			
			myrainparticles =rain.GetComponent<ParticleSystem>();
			
			if(myrainparticles)
			{
				if(DeadHunter.resolucion==0 || !DeadHunter.show_SpecialEffectsFX)
				{
					myrainparticles.emissionRate=250;
					myrainparticles.maxParticles=1000;
				}
			}
		}

		create_zombies_MAX_time();
		start_paso2();	
	}



	/// <summary>
	/// Requires an active object named "spawns". GameObject.Find skips inactive objects, and the
	/// container is deactivated at the end, so a second call would get null. Its child transforms
	/// still report their positions after that.
	/// </summary>
	private void recopilate_spawns ()
	{
		
		
		spawnContainer =GameObject.Find("spawns");	
		
		
		spawns= new Transform[spawnContainer.transform.childCount];
		
		
		int i=0;
		foreach (Transform childtr in spawnContainer.transform) {
			spawns[i]=childtr;
			i++;
		}
		spawnContainer.SetActive(false);	
	}




	/// <summary>
	/// Clears all tracking lists and then builds one character per mission entry, so markers added
	/// before this call are discarded. It leaves status_game at 1, which keeps warnings hidden
	/// until activarZombies sets 2.
	/// </summary>
	void start_paso2 ()
	{		

		zombiesObjetive = new List<PersonControl2>();
		
		zombiesPersonControl = new List<PersonControl2>();
		humanPersonControl= new List<PersonControl2>();

		humanstr = new List<Transform>();
		zombiestr = new List<Transform>();
		dogstr = new List<Transform>();
		
		human_warnings = new List<warning>();
		warnings_orientations = new List<Transform>();
		warnings_orientations_w = new List<warning>();
		
		dogs_warnings = new List<warning>();
		dogs_warnings_orientations = new List<Transform>();
		dogs_warnings_orientations_w = new List<warning>();

		dogs_controls = new List<dogControl>();

		for (int i = 0; i < LoadMission.person_initial_position.Count; i++) {
			generapersons(i);
		}	
		

		DeadHunter.status_game=1;

		// Helicopter and car controllers are enabled only when the mission asks for them and the
		// objects are assigned.
		if(LoadMission.helicopter>=1)if(HelicopterMaster)HelicopterMaster.SetActive(true);
		if(LoadMission.CarPathId>=1)if(CarControllerMaster)CarControllerMaster.SetActive(true);
		

		Metricas.checkpath();
		Metricas.resetall();
		Metricas.played_region=LoadMission.mission_map;
		Metricas.played_type_mission=LoadMission.mission_type;	
		Metricas.played_tiempo_inicial=Time.time;
		Metricas.played_mission_number=LoadMission.number_mission;
		
		
		if(!DeadHunter.MODE_CUTSCENE)
		{
			start_music();
		}

		if(DeadHunter.MODE_MULTIPLAYER && DeadHunter.MODE_MULTIPLAYER_ISZOMBIE)
		{


			// In multiplayer as the zombie, one random generated zombie is hidden and replaced by
			// a player-driven body that copies its skin, position and rotation.
			int rndzombie =Random.Range(0,zombiesPersonControl.Count);

			Debug.LogWarning("ZOMBIE HA SUSTOTUIR:"+rndzombie);

			zombiesPersonControl[rndzombie].gameObject.SetActive(false);

			GameObject beZ=GameObject.Instantiate(Resources.Load("Prefabs/beZombie")) as GameObject;

            ZombieMultiplayerControl zmc= beZ.GetComponentInChildren<ZombieMultiplayerControl>();
			if(zmc)
			{
				zmc.mycreatemutantes=this;
				zmc.cuerpo_id=zombiesPersonControl[rndzombie].cuerpo_id;
				zmc.updateBody();
				zmc.humanos_maximo=humanstr.Count;
			}

			beZ.transform.position=zombiestr[rndzombie].position;
			beZ.transform.rotation=zombiestr[rndzombie].rotation;


			// The children of "SpawnsPlayer" are read in hierarchy order, and
			// LoadMission.SpawnPlayerID indexes into them to place the AI sniper 1 unit above that
			// spawn.
			GameObject SpawnPlayers=GameObject.Find("SpawnsPlayer");			
			SpawnPlayerValues[] spawnvalues= new SpawnPlayerValues[SpawnPlayers.transform.childCount];
			
			int ss=0;
			foreach (Transform child in SpawnPlayers.transform) {
				spawnvalues[ss]=child.GetComponent<SpawnPlayerValues>();
				ss++;
			}


            zmc.francotiradorIA_position = spawnvalues[LoadMission.SpawnPlayerID].transform.position + new Vector3(0, 1f, 0);


			// Each human gets a detector parented to it, so the detector follows the human and is
			// registered with the zombie controller.
			foreach (Transform humans in humanstr) {

				GameObject deczomm=GameObject.Instantiate(Resources.Load("Prefabs/beZombieDetectorHuman"),humans.position,humans.rotation) as GameObject;
				deczomm.transform.parent=humans;

				BeZombieDetectorHuman bzdh= deczomm.GetComponentInChildren<BeZombieDetectorHuman>();
				if(bzdh)
				{
					bzdh.myhumancontrol=humans.GetComponentInChildren<PersonControl2>();
					zmc.myhumandetectors.Add(bzdh);
				}
			}			


			// The counter cycles 1 to 5, giving three speed, one life and one time booster per
			// cycle. Over 80 iterations that is 16 cycles: 48 speed, 16 life and 16 time boosters,
			// each within 2 units of a random spawn.
			int counterboosters=0;
			for (int i = 0; i < 80; i++) 
			{
				int randomIndexSpawn = Random.Range(0, spawns.Length);
				Vector3 randomPositionB=spawns[randomIndexSpawn].position+new Vector3(Random.Range (-2f, 2f), 0, Random.Range (-2f, 2f));
				
				counterboosters++;

				if(counterboosters>=6)counterboosters=1;

				switch (counterboosters) {


				case 1: 
					case 2: 
					case 3:
					
					GameObject newboosterZSpeed = GameObject.Instantiate (Resources.Load("Prefabs/beZombieBooster"), randomPositionB, Quaternion.identity) as GameObject;
				break;

				case 4: 
					GameObject newboosterZLife = GameObject.Instantiate (Resources.Load("Prefabs/beZombieBoosterLife"), randomPositionB, Quaternion.identity) as GameObject;
					break;

				case 5: 
					GameObject newboosterZTime = GameObject.Instantiate (Resources.Load("Prefabs/beZombieBoosterTime"), randomPositionB, Quaternion.identity) as GameObject;
					break;
				}				
			}



			switch (LoadMission.mission_map) {

				case 1:GameObject zomap1 =GameObject.Instantiate (Resources.Load("Prefabs/beZombieMap1")) as GameObject; break;
				case 2:GameObject zomap2 =GameObject.Instantiate (Resources.Load("Prefabs/beZombieMap2")) as GameObject; break;

			}


		}
	}


	/// <summary>
	/// Picks a random music clip from the list for the mission type; type 4 and unknown types use
	/// the normal list. Ambient sound plays only if effects volume is above 0. An unmatched
	/// weather, or a missing clip, keeps the clip already on the source.
	/// </summary>
	void start_music()
	{
		int rnd=0;
	
		if(myaudio && (DeadHunter.music_volumen>0))
		{
			rnd=0;
			
			switch (LoadMission.mission_type) {
			case 1:	rnd= Random.Range(0,clips_normal.Length);   myaudio.clip=clips_normal[rnd]; break;
			case 2:	rnd= Random.Range(0,clips_action.Length);   myaudio.clip=clips_action[rnd]; break;
			case 3:	rnd= Random.Range(0,clips_mistery.Length);  myaudio.clip=clips_mistery[rnd]; break;
			case 4:
			default: rnd= Random.Range(0,clips_normal.Length);   myaudio.clip=clips_normal[rnd]; break;
			}
			
			myaudio.volume=DeadHunter.music_volumen;
		}
		
		

		if((ambientfxsounds) && (DeadHunter.effects_volumen>0))
		{
			switch (LoadMission.weather) {
			case "sunny": if(clip_sunny)ambientfxsounds.clip=clip_sunny;  break;
			case "night": if(clip_night)ambientfxsounds.clip=clip_night;  break;
			case "rain": if(clip_rain)ambientfxsounds.clip=clip_rain;  break;
			}
			
			ambientfxsounds.volume=DeadHunter.effects_volumen;
			ambientfxsounds.Play();
		}
	}

	
	// Use this for initialization
	void Start () {

		// Builds the level first, then waits 1 s before running the detector every 0.1 s, so it
		// never reads the character lists before they exist.
		Awaking();

		tk2dUIManager tkmanager =GameObject.FindObjectOfType(typeof(tk2dUIManager)) as tk2dUIManager;
		if(tkmanager)
			tkmanager.UseMultiTouch=true;

		InvokeRepeating("UpdatingDetector",1.0f,0.1f);
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	
	/// <summary>
	/// While play continues, humans are checked each tick and dogs 0.05 s later. After findejuego,
	/// one final pass hides the markers and the repeat cancels itself.
	/// </summary>
	private void UpdatingDetector()
	{
		if(!isfindejuego)
		{	
			detectarzombiescercanos();
			if(dogstr.Count>0) Invoke ("detectardogscercanos",0.05f);
		}
		else
		{
			detectarzombiescercanos();
			CancelInvoke("UpdatingDetector");
		}
	}

	

	/// <summary>
	/// Creates the person for mission entry id at its starting spawn. Body values 7 to 9 and 21 to
	/// 38 pick special prefabs, and every other value uses the default prefab. The person is filed
	/// as a human (type 0) or zombie (any other type), and its route comes from the mission's
	/// waypoint slots.
	/// </summary>
	private void generapersons(int id)
	{

	
		Quaternion rot = spawns[LoadMission.person_initial_position[id]].rotation;
		if(LoadMission.person_initial_rotation[id]!=0)
		{
			rot =Quaternion.Euler(rot.x,LoadMission.person_initial_rotation[id],rot.z);
		}
	
		newperson=null;

		
		float moredamage=1f;		


	switch (LoadMission.person_cuerpo[id]) {
		
		
		case 7: 
		case 8: 
		case 9:
	
			newperson=GameObject.Instantiate(Resources.Load("Prefabs/character07"),spawns[LoadMission.person_initial_position[id]].position,rot) as GameObject;	
		break;		
		
	default:
			newperson=GameObject.Instantiate(Resources.Load("Prefabs/character01v2"),spawns[LoadMission.person_initial_position[id]].position,rot) as GameObject;	
		break;


		// Special bodies load "characterSp" plus the body number and triple the damage dealt to
		// objectives.
		case 21: case 22: case 23: case 24: case 25: case 26: case 27: case 28: 
		case 29: case 30: case 31: case 32: case 33: case 34: case 35: case 36:
		case 37: case 38: 
		string mymyutant="Prefabs/characterSp"+LoadMission.person_cuerpo[id];
		
		newperson=GameObject.Instantiate(Resources.Load(mymyutant),spawns[LoadMission.person_initial_position[id]].position,rot) as GameObject;	
			moredamage=3f;
		break;
	}
		


		newperson.SetActive(true);

		newperson.name="person"+id;


		PersonControl2 newpersonctrol=newperson.GetComponent<PersonControl2>();
		
		
		
		newpersonctrol.autofirecs=autofirecs;		
		
		newpersonctrol.person_actual_type=LoadMission.person_type_human[id];

		newpersonctrol.isobjetive=LoadMission.is_objetive[id];
		
		newpersonctrol.damage_objetive=LoadMission.mission_recomended_power*moredamage*DeadHunter.factor_damage_objetive;

		// An extra flat amount applies only when not_recommended_requeriments_weapon is positive.
		// For example, mission power 40 and weapon power 30 give 10; with a value of 2 the extra
		// is 10*0.25 + 2*5 = 12.5.
		float basefactor = LoadMission.mission_recomended_power-WeaponsManager.selected_actual_power;
		float basefactor2=0;
		if(DeadHunter.not_recomended_requeriments_weapon > 0 )
		{
			basefactor2 = (basefactor * 0.25f) + (DeadHunter.not_recomended_requeriments_weapon * 5); 
		}


		// The secondary-mission multiplier is applied before the flat extra is added, so it does
		// not scale the extra.
		if(LoadMission.mission_type==3)
		{
			if(LoadMission.helicopter>0 ||(LoadMission.mission_zombies_objetive>2))
			{
				newpersonctrol.damage_objetive=newpersonctrol.damage_objetive*DeadHunter.multiplicador_potencia_misionessecundarias;		
			}
		}

		newpersonctrol.damage_objetive+=basefactor2;

		newpersonctrol.startspeed=LoadMission.initial_speed[id];		
		
		newpersonctrol.start_to_up=LoadMission.start_to_up[id];
		
		newpersonctrol.start_to_walk=LoadMission.start_to_walk[id];

		if(newpersonctrol.person_actual_type!=0)
		{
			zombiesPersonControl.Add(newpersonctrol);

			zombiestr.Add(newperson.transform);

		}

		if(newpersonctrol.person_actual_type==0)
		{
			humanPersonControl.Add(newpersonctrol);
			
			humanstr.Add(newperson.transform);

			// Each human gets its own marker and orientation arrow, added at the same index as its
			// transform and controller.
			GameObject newwarning = GameObject.Instantiate(warnings_template) as GameObject;
			newwarning.name="warning"+id;
			human_warnings.Add(newwarning.GetComponent<warning>());

			GameObject warningor = GameObject.Instantiate(warning_orientation) as GameObject;
			warnings_orientations.Add(warningor.GetComponent<Transform>());
			warnings_orientations_w.Add(warningor.GetComponent<warning>());

		}



		if(newpersonctrol.isobjetive==1)
		{
			zombiesObjetive.Add(newpersonctrol);					
		}





		//SKINS ID

		
		if(LoadMission.person_cuerpo[id]<20)
		{
			// Bodies below 20 map to skin id body minus 2 (body 9 gives 7). Bodies of 20 or more
			// get skin 0.
			newpersonctrol.cuerpo_id=LoadMission.person_cuerpo[id]-2;
		}
		else
		{
			newpersonctrol.cuerpo_id=0;
		}
		
		
		//TRAYECTO ID

		newpersonctrol.spawnIDs=new List<int>();


		newpersonctrol.actual_spawnID=LoadMission.person_initial_position[id];
		
		newpersonctrol.initial_spawnID=LoadMission.person_initial_position[id];
		
		newpersonctrol.initialpos=spawns[LoadMission.person_initial_position[id]].transform;
		
		newpersonctrol.spawnIDs.Add(LoadMission.person_initial_position[id]);
		
		// Only waypoint 1 creates waypoints_intermedios, so waypoints 2 and 3 require waypoint 1
		// to be set in the mission data.
		newpersonctrol.waittimes=new List<float>();

		if(LoadMission.waypoint_intermedio_1[id]!=0)
		{
			newpersonctrol.waypoints_intermedios=new List<Transform>();
			newpersonctrol.waypoints_intermedios.Add(spawns[LoadMission.waypoint_intermedio_1[id]].transform);
			newpersonctrol.spawnIDs.Add(LoadMission.waypoint_intermedio_1[id]);
			newpersonctrol.waittimes.Add(LoadMission.waittimes0[id]);
		}
		if(LoadMission.waypoint_intermedio_2[id]!=0)
		{			
			newpersonctrol.waypoints_intermedios.Add(spawns[LoadMission.waypoint_intermedio_2[id]].transform);
			newpersonctrol.spawnIDs.Add(LoadMission.waypoint_intermedio_2[id]);
			newpersonctrol.waittimes.Add(LoadMission.waittimes1[id]);
		}
		if(LoadMission.waypoint_intermedio_3[id]!=0)
		{		
			newpersonctrol.waypoints_intermedios.Add(spawns[LoadMission.waypoint_intermedio_3[id]].transform);
			newpersonctrol.spawnIDs.Add(LoadMission.waypoint_intermedio_3[id]);
			newpersonctrol.waittimes.Add(LoadMission.waittimes2[id]);
		}

		if(LoadMission.person_objetive_position[id]!=0)
		{
			newpersonctrol.targetOfthePerson=spawns[LoadMission.person_objetive_position[id]].transform;
			newpersonctrol.spawnIDs.Add(LoadMission.person_objetive_position[id]);
		}
	}
	

	/// <summary>
	/// Starts every zombie and human and sets status_game to 2, which allows warnings to appear.
	/// Null entries in either list are skipped.
	/// </summary>
	public void activarZombies()
	{
		foreach (PersonControl2 zom in zombiesPersonControl) {
			if(zom)
			{
				zom.activarzombie();
			}
		}


		foreach (PersonControl2 hum in humanPersonControl) {
			if(hum)
			{
				hum.activarhumano();
			}
		}

		DeadHunter.status_game=2;

		unfreezeSceneAnimations();

	}
	

	
	/// <summary>
	/// Clears isActive on zombies only. Humans and dogs are not touched.
	/// </summary>
	public void desactivarZombies()
	{
		foreach (PersonControl2 zom in zombiesPersonControl) {

			zom.isActive=false;

		}
	}
	
	



	/// <summary>
	/// Only the first call counts. The flag stops marker updates at once, and the rest of the
	/// shutdown runs 0.5 s later in findejuego2.
	/// </summary>
	public void findejuego()
	{
		if(!isfindejuego)
		{
			
			Invoke ("findejuego2",0.5f);
			
			isfindejuego=true;
		}
	}
	

	/// <summary>
	/// Halts every zombie, cancels the detector repeats, hides all markers and restores the rain to
	/// normal speed.
	/// </summary>
	public void findejuego2()
	{
		foreach (PersonControl2 zom in zombiesPersonControl) {

			zom.targetspeed=0;
			zom.findejuego=true;					
		}


		CancelInvoke("UpdatingDetector");

		CancelInvoke("detectarzombiescercanos");
		CancelInvoke("detectardogscercanos");

		desactivar_warnings();

		UNfreeze_rain();
		
	}
	

	/// <summary>
	/// Slows rain particles to the game's slow-motion speed. UNfreeze_rain puts them back to 1.
	/// </summary>
	public void freeze_rain()
	{
		if(myrainparticles)
		{
			myrainparticles.playbackSpeed=DeadHunter.SpeedSlowMotions;
		}
	}
	
	public void UNfreeze_rain()
	{
		if(myrainparticles)
		{
			myrainparticles.playbackSpeed=1;
		}
	}

	

	/// <summary>
	/// Calls updatePoint on each scene Animation object that has an animationTime component.
	/// </summary>
	public void resetanimationTimeSceneAnimations()
	{
		if(has_animation_objects)
		{
			foreach (Animation element in Animation_object) {
			
				animationTime anitime= element.transform.GetComponent<animationTime>();
				if(anitime)
				{
					anitime.updatePoint();
				}
			}
			
		}
	
	}
	
	/// <summary>
	/// The flag makes repeated calls harmless and pairs with unfreezeSceneAnimations. It is
	/// separate from the all-animations flag, so either freeze can be undone without affecting the
	/// other.
	/// </summary>
	public void freezeSceneAnimations()
	{
		if(boolfreezeSceneAnimations)
			return;
		
		boolfreezeSceneAnimations=true;
		
		if(has_animator_objects)
		{
			foreach (Animator element in Animator_objects) {
				element.speed=0;
			}
		}
		
		if(has_animation_objects)
		{
			foreach (Animation element in Animation_object) {
				element.Stop();
			}
		}

		foreach (dogControl element in dogs_controls) {
			element.freeze_animation();
		}

	}
	
	public void unfreezeSceneAnimations()
	{
		
		if(!boolfreezeSceneAnimations)
			return;
		
		boolfreezeSceneAnimations=false;
		
		if(has_animator_objects)
		{
			foreach (Animator element in Animator_objects) {
				element.speed=1;
			}
		}
		
		if(has_animation_objects)
		{
			foreach (Animation element in Animation_object) {

				element.Play();
			}
		}
		foreach (dogControl element in dogs_controls) {
			element.unfreeze_animation();
		}

	}



	

	/// <summary>
	/// Freezes every tracked character and dog. A second call before UnfreezeAllanimations does
	/// nothing.
	/// </summary>
	public void freezeAllanimations()
	{
		
		if(boolfreezeAllAnimations)
			return;
		
		boolfreezeAllAnimations=true;
		
		foreach (PersonControl2 zom in zombiesPersonControl) {
			zom.freeze_animation();
		}
		
		
		foreach (PersonControl2 hum in humanPersonControl) {
			hum.freeze_animation();
		}

		foreach (dogControl element in dogs_controls) {
			element.freeze_animation();
		}
		
	}
	
	public void UnfreezeAllanimations()
	{
		
		if(!boolfreezeAllAnimations)
			return;
		
		boolfreezeAllAnimations=false;
		
		foreach (PersonControl2 zom in zombiesPersonControl) {
			zom.unfreeze_animation();

		}
		
		foreach (PersonControl2 hum in humanPersonControl) {
			hum.unfreeze_animation();
		}

		foreach (dogControl element in dogs_controls) {
			element.unfreeze_animation();
		}
	}
	
	
	
	
	/// <summary>
	/// Adds the radar material to every zombie and human. Dogs are looped over without any change.
	/// </summary>
	public void activarRadarMatPersons()
	{
		foreach (PersonControl2 element in zombiesPersonControl) {
			
			element.AddRadarMaterial();
		}

		foreach (PersonControl2 element in humanPersonControl) {
			
			element.AddRadarMaterial();
		}	
	
		foreach (dogControl element in dogs_controls) {
			
		}
		
	}
	
	public void desactivarRadarMatPersons()
	{
		foreach (PersonControl2 element in zombiesPersonControl) {
			
			element.RemoveRadarMaterial();
		}

		foreach (PersonControl2 element in humanPersonControl) {
			
			element.RemoveRadarMaterial();
		}

		foreach (dogControl element in dogs_controls) {
			
		}
		
	}
	
	
	/// <summary>
	/// Applies the Spanky material to zombies only. desactivarSpankyMatZombies removes it.
	/// </summary>
	public void activarSpankyMatZombies()
	{
		foreach (PersonControl2 element in zombiesPersonControl) {
			
			element.AddSpankyMaterial();
		}
	}
	
	public void desactivarSpankyMatZombies()
	{
		foreach (PersonControl2 element in zombiesPersonControl) {
			
			element.RemoveSpankysMaterial();
		}
	}




	/// <summary>
	/// Passing true sets characters, dogs and scene animators to DeadHunter.SpeedSlowMotions.
	/// Passing false puts everything back to speed 1.
	/// </summary>
	public void UpdateSpeedAllanimations(bool activate)
	{


		Debug.Log("UPDATESPEEDANIMATIONS");


		foreach (PersonControl2 zom in zombiesPersonControl) {


		zom.updateSpeedAnimation(activate);
		
		}
		
		
		foreach (PersonControl2 hum in humanPersonControl) {


			hum.updateSpeedAnimation(activate);
		}


		if(has_animator_objects)
		{
			foreach (Animator element in Animator_objects) {
				if(activate)
				{
					element.speed=DeadHunter.SpeedSlowMotions;
				}
				else
				{
					element.speed=1f;
				}
			}
		}
		
		if(has_animation_objects)
		{
			foreach (Animation element in Animation_object) {
				foreach (AnimationState item in element) {
					
					if(activate)
					{
					item.speed=DeadHunter.SpeedSlowMotions;
					}
					else
					{
						item.speed=1f;
					}
				}
				
			}
		}

		foreach (dogControl element in dogs_controls) {
			element.update_speed(activate);		
		}
	
	}




	/// <summary>
	/// Scores each living human and zombie pair as squared distance divided by zombie speed, with
	/// speed floored at 0.05, and returns the lowest. For example, a zombie 4 units away at speed 2
	/// scores 8, which beats one 2 units away standing still (4/0.05 = 80). Returns null if either
	/// list is empty, and zombie 0 if no pair is alive.
	/// </summary>
	public PersonControl2 zombieMasPeligrosoParaPerro()
	{
		if(humanstr.Count<=0 || zombiestr.Count<=0) return null;

		List<float> dists = new List<float>();
		int idCercano=0;
		float shortestdist=100000;

		for (int i = 0; i < humanstr.Count; i++) {

			float shortestdistfija=100;
			if(!humanPersonControl[i].isdead)
			{
				for (int j = 0; j < zombiestr.Count; j++) {			
					
					if(!zombiesPersonControl[j].isdead){
						Vector3 vdist=zombiestr[j].position - humanstr[i].position;
						float fdist = (vdist.sqrMagnitude/Mathf.Max(0.05f,zombiesPersonControl[j].actualspeed));						
						dists.Add(fdist);					
						
						if(fdist<shortestdist)
						{
							shortestdist= fdist;
							idCercano=j;
						}
						
					}				
				}	
			}		
		}




		Debug.Log("el zombie mas cercano es:"+idCercano+"  con "+shortestdist);
		return zombiesPersonControl[idCercano];
	}


	/// <summary>
	/// Adds one marker and one arrow for a dog. Call it once per dog, in the order the dogs are
	/// indexed, and after start_paso2, which clears these lists.
	/// </summary>
	public void create_dog_warning()
	{
		GameObject newwarning = GameObject.Instantiate(warning_dog_template) as GameObject;	
		newwarning.name="dog_warning";
		dogs_warnings.Add(newwarning.GetComponent<warning>());
		
		GameObject warningor = GameObject.Instantiate(dog_warning_orientation) as GameObject;
		dogs_warnings_orientations.Add(warningor.GetComponent<Transform>());
		dogs_warnings_orientations_w.Add(warningor.GetComponent<warning>());

	}

	/// <summary>
	/// While false, the detectors pass no activation, so markers stay hidden even when zombies are
	/// close.
	/// </summary>
	public bool warnings_activados=true;
	
	public void desactivar_warnings()
	{
		warnings_activados=false;

		foreach (warning element in dogs_warnings) {
			if(element.gameObject.activeSelf)
			{
				element.gameObject.SetActive(false);
			}
		}
		
		foreach (warning element in human_warnings) {
			if(element.gameObject.activeSelf)
			{
				element.gameObject.SetActive(false);
			}
		}
		
		foreach (Transform element in dogs_warnings_orientations) {
			if(element.gameObject.activeSelf)
			{
				element.gameObject.SetActive(false);
			}
		}
		
		foreach (Transform element in warnings_orientations) {
			if(element.gameObject.activeSelf)
			{
				element.gameObject.SetActive(false);
			}
		}
		
		
	}
	
	public void activar_warnings()
	{
		
		warnings_activados=true;

		
		foreach (warning element in dogs_warnings) {
			if(!element.gameObject.activeSelf)
			{
				element.gameObject.SetActive(true);
			}
		}
		
		foreach (warning element in human_warnings) {
			if(!element.gameObject.activeSelf)
			{
				element.gameObject.SetActive(true);
			}
		}
		
		foreach (Transform element in dogs_warnings_orientations) {
			if(!element.gameObject.activeSelf)
			{
				element.gameObject.SetActive(true);
			}
		}
		
		foreach (Transform element in warnings_orientations) {
			if(!element.gameObject.activeSelf)
			{
				element.gameObject.SetActive(true);
			}
		}
		
		
	}



	/// <summary>
	/// Shows every living human's marker for 3 s. During that time radar_human does not hide
	/// markers that have no nearby zombie.
	/// </summary>
	public void activarinitialhelps ()
	{
		activadoinitialhelps=true;

		activarhelphumanos();

		Invoke ("desactivarinitialhelps",3.0f);
	}

	private void desactivarinitialhelps()
	{
		activadoinitialhelps=false;
	}

	private void activarhelphumanos ()
	{
		for (int i = 0; i < humanstr.Count; i++) {
			

			if(!humanPersonControl[i].isdead && human_warnings[i])
			{
				human_warnings[i].transform.position= humanstr[i].position+ new Vector3(0,1,0);
				human_warnings[i].transform.LookAt(autofirecs.camaraplayer.transform.position);
				
				// A fixed distance of 0.5 is used here, whereas the detector passes real squared
				// distances.
				human_warnings[i].distance=0.5f;
				human_warnings[i].activate();
				human_warnings[i].isvisible=true;
			}
		}	
	}


	/// <summary>
	/// A human counts as threatened when a living zombie's squared distance is under 40, which is
	/// about 6.3 units. The distance passed on is that of the last zombie in range in list order,
	/// or 100 when none is in range.
	/// </summary>
	private void detectarzombiescercanos()
	{

		bool  activation=false;
		
		for (int i = 0; i < humanstr.Count; i++) {
			
			activation=false;
			float shortestdist=100;
			if(!humanPersonControl[i].isdead)
			{
				for (int j = 0; j < zombiestr.Count; j++) {			
					
					if(!zombiesPersonControl[j].isdead){
						Vector3 vdist=zombiestr[j].position - humanstr[i].position;
						float fdist= vdist.sqrMagnitude;
						
						
						if(fdist<40f)
						{
							shortestdist=fdist;
							activation=true;
						}
					}				
				}	
			}
			
			if(!warnings_activados)
			{
				activation=false;
			}
			
			radar_human(i,activation,shortestdist);					
		}		
	}


	/// <summary>
	/// Each dog whose irse flag is false is shown while warnings are enabled, with a fixed distance
	/// of 5.
	/// </summary>
	private void detectardogscercanos()
	{
		
		bool activation=false;
		for (int i = 0; i < dogstr.Count; i++) {

			if(!dogs_controls[i].irse && warnings_activados)
			{
				radar_dog(i,true,5);
			}
			else
			{
				radar_dog(i,false,5);
			}
		}		
	}


	/// <summary>
	/// Keeps one human's marker and arrow in step with the detector result. A marker is shown only
	/// while status_game is 2. If the human's screen point falls outside the allowed area, the
	/// arrow at screen centre points toward it. Otherwise only the marker above the human is shown.
	/// </summary>
	private void radar_human(int idhuman,bool activation, float distance)
	{


		if(DeadHunter.MODE_SCENEPREVIEW)
			return;


		if(DeadHunter.MODE_MULTIPLAYER && DeadHunter.MODE_MULTIPLAYER_ISZOMBIE)
			return;


		if(idhuman>=human_warnings.Count)
		{
			return;
		}

		


		// && binds tighter than ||, so the end of the game hides the marker whatever its state.
		// Otherwise it is hidden only when active, not threatened, and not held by the initial
		// help.
		if(human_warnings[idhuman].isactive && !activation && !activadoinitialhelps	|| isfindejuego)
		{
			human_warnings[idhuman].deactivate();
			warnings_orientations_w[idhuman].deactivate();			
		}
		
		if(!human_warnings[idhuman].isactive)
		{
			if(activation && DeadHunter.status_game==2)
			{
				human_warnings[idhuman].activate();
				warnings_orientations_w[idhuman].activate();				
			}
		}
		
		
		if(activation && DeadHunter.status_game==2)
		{
			//current position Screen
			
			Vector2 current_Screen_point= 
				autofirecs.camaraplayer.WorldToScreenPoint(humanstr[idhuman].position+new Vector3(0,1,0));
			
			
			Vector2 original_point= current_Screen_point;
			
			
			// Without zoom the point is clamped to the screen. For example, x = 2100 on a
			// 1920-wide screen becomes 1920 and counts as off-screen. With zoom a smaller inner
			// area is used.
			bool offpantalla=false;
			
			
			if(!DeadHunter.iszoom)
					{
			
						if(current_Screen_point.y >Screen.height) 
						{ current_Screen_point.y=Screen.height; offpantalla=true;}
			
						else if (current_Screen_point.y<0) 
						{ current_Screen_point.y=0; offpantalla=true;}
			
			
						if(current_Screen_point.x > Screen.width ) 
						{ current_Screen_point.x=Screen.width; offpantalla=true;}
			
						else if (current_Screen_point.x<0) 
						{ current_Screen_point.x=0;offpantalla=true;}
					}
					else
					{
						//MAXIMA PANTALLA EN ZOOM
						
						if(current_Screen_point.y >Screen.height*0.8f) 
						{ current_Screen_point.y=Screen.height*0.8f; offpantalla=true;}
						
						else if (current_Screen_point.y < Screen.height*0.2f)  
						{ current_Screen_point.y=Screen.height*0.2f; offpantalla=true;}
						
						
						if(current_Screen_point.x > Screen.width*0.75f) 
						{ current_Screen_point.x=Screen.width*0.75f; offpantalla=true;}
						
						else if (current_Screen_point.x < Screen.height*0.3f) 
						{ current_Screen_point.x=Screen.height*0.3f; offpantalla=true;}
					}





			//ORIENTACION:
			
			
			
			
			Vector3 humanpos = humanstr[idhuman].position;
			
			// Builds the camera-to-human vector at camera height, so the angle test ignores height
			// difference.
			Vector3 vdist2 = new Vector3(humanpos.x,autofirecs.camaraplayer.transform.position.y,humanstr[idhuman].position.z);
			
			Vector3 vdist3 = vdist2-autofirecs.camaraplayer.transform.position;
			
			Vector3 vforward = autofirecs.camaraplayer.transform.forward;
			
			float xdirection=0;
			
			
			// Spawn positions with a horizontal offset range decide the side from the x component,
			// and others from the z component.
			if(autofirecs.spawnplayervalues[autofirecs.spawnID].offsetX_max!=0)
			{
				
				if(vdist3.x>vforward.x) xdirection=-1;
				else xdirection=1;
			}
			else
			{
				if(vdist3.z>vforward.z) xdirection=1;
				else xdirection=-1;
			}
			
			
			
			float anguloentrevectores = Vector3.Angle( vdist3,vforward);
			
			
			human_warnings[idhuman].distance=distance;
			warnings_orientations_w[idhuman].distance=distance;
			
			
			Vector3 cameraforzoom = autofirecs.camaraUI.ScreenToWorldPoint(new Vector3(current_Screen_point.x,current_Screen_point.y,zpos));
			
			
			human_warnings[idhuman].transform.position= humanstr[idhuman].position+ new Vector3(0,1,0);
			human_warnings[idhuman].transform.LookAt(autofirecs.camaraplayer.transform.position);
			
			
			if(offpantalla)
			{
				warnings_orientations[idhuman].position=autofirecs.camaraUI.ScreenToWorldPoint(new Vector3(Screen.width/2,Screen.height/2,zpos));
				
				// Within 70 degrees of the camera's forward direction the arrow aims at the
				// clamped point. Wider angles snap it to yaw 270 or 90, after flipping by the
				// spawn's invertX.
				if (anguloentrevectores<70)
				{			
					warnings_orientations[(idhuman)].LookAt(cameraforzoom,Vector3.up);
				}
				else
				{
					
					xdirection*=autofirecs.spawnplayervalues[autofirecs.spawnID].invertX;
					
					if(xdirection>0)
					{
						warnings_orientations[idhuman].eulerAngles= new Vector3(0,270f,0);
					}
					else
					{
						warnings_orientations[idhuman].eulerAngles= new Vector3(0,90f,0);
					}
				}
				
				
				human_warnings[(idhuman)].isvisible=true;
				warnings_orientations_w[idhuman].isvisible=true;						
			}
			else
			{
				
				human_warnings[idhuman].isvisible=true;
				warnings_orientations_w[idhuman].isvisible=false;
			}
		}
	}


	/// <summary>
	/// Same marker and arrow logic as radar_human, for the dog at iddog. The side is used without
	/// the spawn's invertX flip, and there is no check that iddog is inside the marker lists.
	/// </summary>
	private void radar_dog(int iddog,bool activation, float distance)
	{

		if(dogs_warnings[iddog].isactive && !activation || isfindejuego)
		{
			
			dogs_warnings[iddog].deactivate();
			dogs_warnings_orientations_w[iddog].deactivate();
			
		}
		
		if(!dogs_warnings[iddog].isactive)
		{
			if(activation && DeadHunter.status_game==2)
			{
				
				dogs_warnings[iddog].activate();
				dogs_warnings_orientations_w[iddog].activate();
				
			}
		}
		
		
		if(activation&& DeadHunter.status_game==2)
		{
			//current position Screen
			
			
			Vector2 current_Screen_point= 
				autofirecs.camaraplayer.WorldToScreenPoint(dogstr[iddog].position+new Vector3(0,1,0));
			
			
			Vector2 original_point= current_Screen_point;
			
			
			bool offpantalla=false;

			if(!DeadHunter.iszoom)
			{

				if(current_Screen_point.y >Screen.height) 
				{ current_Screen_point.y=Screen.height; offpantalla=true;}

				else if (current_Screen_point.y<0) 
				{ current_Screen_point.y=0; offpantalla=true;}

				
				if(current_Screen_point.x > Screen.width ) 
				{ current_Screen_point.x=Screen.width; offpantalla=true;}
				
				else if (current_Screen_point.x<0) 
				{ current_Screen_point.x=0;offpantalla=true;}
			}
			else
			{
				//MAXIMA PANTALLA EN ZOOM

				if(current_Screen_point.y >Screen.height*0.8f) 
				{ current_Screen_point.y=Screen.height*0.8f; offpantalla=true;}

				else if (current_Screen_point.y < Screen.height*0.2f)  
				{ current_Screen_point.y=Screen.height*0.2f; offpantalla=true;}

				
				if(current_Screen_point.x > Screen.width*0.75f) 
				{ current_Screen_point.x=Screen.width*0.75f; offpantalla=true;}
				
				else if (current_Screen_point.x < Screen.height*0.3f) 
				{ current_Screen_point.x=Screen.height*0.3f; offpantalla=true;}
			}



			//ORIENTACION:
			
			Vector3 humanpos = dogstr[iddog].position;
			
			Vector3 vdist2 = new Vector3(humanpos.x,autofirecs.camaraplayer.transform.position.y,dogstr[iddog].position.z);
			
			Vector3 vdist3 = vdist2-autofirecs.camaraplayer.transform.position;
			
			Vector3 vforward = autofirecs.camaraplayer.transform.forward;
			
			float xdirection=0;

			if(autofirecs.spawnplayervalues[autofirecs.spawnID].offsetX_max!=0)
			{

				if(vdist3.x>vforward.x) xdirection=-1;
				else xdirection=1;

			}
			else
			{
				if(vdist3.z>vforward.z) xdirection=1;
				else xdirection=-1;
			}

			
			
			float anguloentrevectores = Vector3.Angle( vdist3,vforward);
			
			
			dogs_warnings[iddog].distance=distance;
			dogs_warnings_orientations_w[iddog].distance=distance;
			
			Vector3 cameraforzoom = autofirecs.camaraUI.ScreenToWorldPoint(new Vector3(current_Screen_point.x,current_Screen_point.y,zpos));
			
			dogs_warnings[iddog].transform.position= dogstr[iddog].position+ new Vector3(0,1,0);
			dogs_warnings[iddog].transform.LookAt(autofirecs.camaraplayer.transform.position);
			
			
			if(offpantalla)
			{
				dogs_warnings_orientations[iddog].position=autofirecs.camaraUI.ScreenToWorldPoint(new Vector3(Screen.width/2,Screen.height/2,zpos));
				
				if (anguloentrevectores<70)
				{			
					dogs_warnings_orientations[iddog].LookAt(cameraforzoom,Vector3.up);
				}
				else
				{
					if(xdirection>0)
					{
						dogs_warnings_orientations[iddog].eulerAngles= new Vector3(0,270f,0);
					}
					else
					{
						dogs_warnings_orientations[iddog].eulerAngles= new Vector3(0,90f,0);
					}
				}
				
				
				dogs_warnings[iddog].isvisible=true;
				dogs_warnings_orientations_w[iddog].isvisible=true;						
			}
			else
			{
				
				dogs_warnings[iddog].isvisible=true;
				dogs_warnings_orientations_w[iddog].isvisible=false;
			}
		}
		
	}

}
