/*
 * Shows the pre-mission briefing screen and hands control to gameplay when the player starts.
 * Awake swaps the zombie preview camera for a broken-screen object on type 3 missions. Start turns
 * off the gameplay GUI and player cameras, builds the heading, subtitle and reward texts from the
 * static LoadMission state, picks a target zombie and enables the start button. startGame fades
 * through CameraBlack if it exists, and half a second later startGame2 restores both cameras,
 * starts AutoFireCS and destroys this object.
 */
using UnityEngine;

public class UIGameInitialControl : MonoBehaviour {

	public AutoFireCS autofire;
	private createmutantes creamutantes;
	public GameObject  CameraUI;
	public Camera CameraPlayer;
	public Transform camerarenderreference;
    public tk2dTextMesh description_mission_text;
	public tk2dTextMesh description_mission_text2;
	public tk2dTextMesh reward_mission_text;

	public RenderTexture myrt;

	private Transform zombieseleccionado;

	public tk2dBaseSprite button_start;
	public BoxCollider button_start_collider;

	public GameObject cameraZombie;
	public GameObject BrokenScreen;

	public tk2dTextMesh title_region;

	public GameObject reward_obj;
    public GameObject record_obj;

    public bool isrecordvideo;
    public GameObject recordvideo_ON;
    public GameObject recordvideo_OFF;

    public tk2dSprite weather_sprite;

	void Awake()
	{
		if (LoadMission.mission_type == 3) 
		{
			cameraZombie.SetActive(false);
			BrokenScreen.SetActive(true);
		}
	}

	// Use this for initialization
	void Start () 
	{
        autofire = FindObjectOfType<AutoFireCS>().GetComponent<AutoFireCS>();
        creamutantes = FindObjectOfType<createmutantes>().GetComponent<createmutantes>();
		CameraUI = GameObject.Find("CameraGUI");
		CameraPlayer = GameObject.Find("CameraPlayer").GetComponent<Camera>();
		// The gameplay GUI and player camera stay off while the briefing is shown; startGame2
		// turns them back on.
		CameraUI.SetActive(false);
		CameraPlayer.enabled = false;
		
	    string prefix = string.Empty;
		string subtitle = string.Empty;
		

		// Each mission type sets a heading in prefix and a second line in subtitle; a type
		// matching no case leaves both empty.
		switch (LoadMission.mission_type) 
		{
		case 1:
			
			prefix = LoadLanguage.gettext("DAY") + " " + LoadMission.number_mission;
			
			if (LoadMission.human_died_permitted > 1) 
			{
				subtitle = LoadLanguage.gettext ("misiontext2");
			} else 
			{
				// One target reads as KILL plus ONE ZOMBIE; any other count, for example 5, reads
				// KILL 5 ZOMBIESS.
				subtitle = LoadMission.mission_zombies_objetive != 1 ? LoadLanguage.gettext ("KILL") + " " + LoadMission.mission_zombies_objetive + " " + LoadLanguage.gettext ("ZOMBIESS") : LoadLanguage.gettext ("KILL") + " " + LoadLanguage.gettext ("ONE ZOMBIE");	
			}

            weather_sprite.gameObject.SetActive(true);

            // Any weather value other than these three hides the weather icon.
            switch(LoadMission.weather)
            {
                case "sunny":
                    weather_sprite.spriteId = 1;
                    break;
                case "rain":
                    weather_sprite.spriteId = 0;
                    break;
                case "night":
                    weather_sprite.spriteId = 2;
                    break;
                default:
                    weather_sprite.gameObject.SetActive(false);
                    break;
            }
			
			break;
		case 4:

			// Weapon names are loaded on demand so that arma_name can be indexed by the lent
			// weapon id.
			if (!WeaponsManager.weapons_loaded)
			{
				WeaponsManager.Load_armas();
			}

			prefix = LoadLanguage.gettext("DAILY MISSION");
			subtitle = WeaponsManager.arma_name[LoadMission.temporal_arma_cedida_id];
			break;
		
		case 3:
			
			int temp_tipo = LoadMission.tipo3_mision_secundaria(LoadMission.mission_map, 3, LoadMission.number_mission);
			
			
			// Secondary sub-types 0 to 3 choose the heading; any other result leaves prefix empty.
			switch(temp_tipo)
			{
			case 0:
				prefix = LoadLanguage.gettext("WHERE ARE THE ZOMBIES");	
				break;
			case 1:
				prefix = LoadLanguage.gettext("HELICOPTER");	
				break;
			case 2:
				prefix = LoadLanguage.gettext("PARTY ZOMBIE");	
				break;
			case 3:
				prefix = LoadLanguage.gettext("SPEEDY ZOMBIE");	
				break;
			}
			
			subtitle = (LoadMission.mission_zombies_objetive != 1) ? LoadLanguage.gettext ("KILL") + " " + LoadMission.mission_zombies_objetive + " " + LoadLanguage.gettext ("ZOMBIESS") : LoadLanguage.gettext ("KILL") + " " + LoadLanguage.gettext ("ONE ZOMBIE");
			break;

		case 2:
			prefix = LoadLanguage.gettext("SUPERZOMBIE'S DAY") + ": " + ZombiesNames.NombreDelZombie (LoadMission.mission_id_superzombie);

				// A superzombie id of 0 gets no subtitle line.
				if (LoadMission.mission_id_superzombie != 0) 
				{
					subtitle = LoadLanguage.gettext ("misiontext1");
				} else 
				{
					subtitle = string.Empty;
				}

				break;
		}
		
        description_mission_text.text = prefix + string.Empty;
		description_mission_text.Commit();
        description_mission_text2.text = subtitle + string.Empty;
        description_mission_text2.Commit();
        reward_mission_text.text = LoadMission.mission_reward + string.Empty;
        reward_mission_text.Commit();

		if (creamutantes.zombiesObjetive.Count > 1) 
		{
			// Random.Range with int arguments excludes the upper bound, so any index of the list
			// can be picked.
			zombieseleccionado = creamutantes.zombiesObjetive [Random.Range (0, creamutantes.zombiesObjetive.Count)].transform;
		}
		else 
		{
			zombieseleccionado = creamutantes.zombiesObjetive [0].transform;
		}

		// The button starts dimmed to alpha 0.2 and not clickable; activeButton further down
		// restores full alpha and the collider.
		button_start.color = new Color(1,1,1,0.2f);
		button_start_collider.enabled = false;

		title_region.text = LoadMission.actual_map_title;
		title_region.Commit();


		if (DeadHunter.MODE_TEST_LOCALMISSION && ServerMaps.local_map_selected != null)
		{
			title_region.text = ServerMaps.local_map_selected.description.ToUpper();
			title_region.Commit();

            // Untested local maps not made by the user show their difficulty as the reward; every
            // other local map hides the reward panel.
            if (ServerMaps.local_map_selected.istestedOK == false && ServerMaps.local_map_selected.iscreatedbyuser == false)
            {
                reward_mission_text.text = ((ServerMaps.local_map_selected.difficult * 1) + string.Empty); //RECOMPENSAS DEPENDIENTES DE LA DIFICULTAD
                reward_mission_text.Commit();
            }
            else
            {
                reward_obj.SetActive(false);
            }

            
		}


		this.activeButton ();
        

        if(DeadHunter.show_everyplay == false)  record_obj.SetActive(false);
	}

    private void press_record()
    {
        // Flips the record flag and shows whichever of the ON or OFF objects matches the new
        // value.
        if (isrecordvideo == true)
        {
            this.recordvideo_OFF.SetActive(true);
            this.recordvideo_ON.SetActive(false);
            isrecordvideo = false;
        }
        else
        {
            this.recordvideo_OFF.SetActive(false);
            this.recordvideo_ON.SetActive(true);
            isrecordvideo = true;
        }
    }

	private void activeButton()
	{
		button_start.color = new Color(1,1,1,1);
		button_start_collider.enabled = true;
	}
	
	private void update_cam()
	{
		// Moves the preview camera anchor to a random target zombie and reschedules itself after
		// 1.5 to 3.5 seconds, so it keeps cycling until startGame cancels it.
		camerarenderreference.position = creamutantes.zombiesObjetive [Random.Range (0, creamutantes.zombiesObjetive.Count)].transform.position;
		Invoke ("update_cam",Random.Range(1.5f,3.5f));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void startGame()
	{
		// Stops the preview cycling before the scene hands over to gameplay.
		CancelInvoke ("update_cam");

		float timedelay = .5f; 

		GameObject camblack = GameObject.Find ("CameraBlack");
		
		// Both branches wait the same 0.5 seconds, which gives CameraBlack's activar message time
		// to act when that object exists.
		if (camblack != null) 
		{
			camblack.SendMessage("activar",SendMessageOptions.DontRequireReceiver);
			Invoke("startGame2",timedelay);
		} else {
			Invoke("startGame2",timedelay);
		}
	}

	void startGame2()
	{
		CameraUI.SetActive (true);
		CameraPlayer.enabled = true;
		autofire.startgame ();
		// Destroying the briefing object also drops any of its pending Invoke calls.
		Destroy (this.gameObject);
	}
}
