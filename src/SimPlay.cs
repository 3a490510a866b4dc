/*
 * Provides test tools for missions. The press_ methods fake a result (full win, partial win,
 * minimal win or loss), and sim_play records it as a real run: it spends a heart, updates play
 * counters and stats, grants coins and rank, and then returns to the missions scene. updatemission
 * estimates whether the selected weapon could kill each enemy of the loaded mission before it
 * finishes its path, and writes the verdict to porcentajewin_text.
 */
using UnityEngine;
using System.Collections.Generic;

public class SimPlay : MonoBehaviour {

	public MissionControl mymissioncontrol;

	public tk2dTextMesh porcentajewin_text;

	private List<float> zombies_tiempo_objetivo;
	 
	private List<bool> zombies_issuperzombies;
	private List<float> zombies_tiempo_diferencias;

	/// <summary>
	/// Enemies of the current mission with their arrival times, sorted by create_zombies_times and
	/// read by calcularweapon.
	/// </summary>
	private List<zombiedatos> zombies;

	public Transform[] spawns_MAPS;
	/// <summary>
	/// Child transforms of the current map's spawn root, cached by recopilate_spawns. Mission
	/// position indexes point into this array.
	/// </summary>
	private Transform[] spawns;
	/// <summary>
	/// Map number whose spawns are cached; while LoadMission.mission_map equals it, the cache is
	/// reused.
	/// </summary>
	private int previousmap;

	/// <summary>
	/// Spare time left after the last enemy checked, as computed in calcularweapon.
	/// </summary>
	private float tiempo_de_sobra;

	

	void Start () {
		mymissioncontrol = FindObjectOfType<MissionControl>();	
	}

	void Update () {
	
	}

	/// <summary>
	/// Spawns must be collected first, because create_zombies_times looks up positions in spawns.
	/// </summary>
	public void updatemission(){
		recopilate_spawns ();
		create_zombies_times ();
	}



 	void press_win_max(){
		DeadHunter.resetgamevalues();
		cargamision();
		DeadHunter.zombies_died = LoadMission.mission_zombies_objetive;
		DeadHunter.headshots = LoadMission.mission_zombies_objetive;
		// Every press_ method fills the DeadHunter counters after resetgamevalues and cargamision,
		// so sim_play computes rewards from these faked values.
		DeadHunter.disparos = LoadMission.mission_zombies_objetive*2;


		int variante= 1;
		sim_play(true,false,0);
	}
	void press_win_med(){
		DeadHunter.resetgamevalues();
		cargamision();
		DeadHunter.zombies_died = LoadMission.mission_zombies_objetive;
		DeadHunter.headshots = Mathf.CeilToInt(LoadMission.mission_zombies_objetive*0.5f);
		DeadHunter.disparos = LoadMission.mission_zombies_objetive*2;

		int variante = Random.Range(0,4);
		if(variante==0){
		 	sim_play(true,false,0);
		}else{
		 	sim_play(true,false,0);
		}
	}

	void press_win_min(){
		DeadHunter.resetgamevalues();
		cargamision();
		DeadHunter.zombies_died = LoadMission.mission_zombies_objetive;
		DeadHunter.headshots = 0;
		DeadHunter.disparos = LoadMission.mission_zombies_objetive*3;

		int variante = 0;
		sim_play(true,false,0);
	}

	void press_lose(){
		DeadHunter.resetgamevalues();
		cargamision();
		// Kills a random amount below the objective; with an objective of 10, Random.Range(0, 8)
		// gives 0 to 7.
		DeadHunter.zombies_died = Random.Range(0,Mathf.Max(1,LoadMission.mission_zombies_objetive-2));
		DeadHunter.headshots = 0;
		DeadHunter.disparos = LoadMission.mission_zombies_objetive*3;

		int variante = 0;
		sim_play(false,false,0);
	}

	void press_caja(){
		moneycontrol money_control = FindObjectOfType<moneycontrol>();

		Metricas.estadisticas_saveIntIncremental ("secret_box_opened", 1);

		// Coins range from -50 to 349, since the integer Random.Range excludes its upper bound.
		int coinstenmo = Random.Range(-50,350);
		money_control.sumacoins (coinstenmo, false);
		
		porcentajewin_text.text = "Te ha tocado: "+ coinstenmo;
		porcentajewin_text.Commit();

	}

	/// <summary>
	/// Reloads the last unlocked mission of the selected type. Types other than 1 to 4 fall back to
	/// mission number 1.
	/// </summary>
	void cargamision(){
		int positionmission = 1;
		
		switch(LoadMission.last_type_mission_selected){
		case 1:
			positionmission = LoadMission.last_mission_1_unblocked;
			break;
		case 2:
			positionmission = LoadMission.last_mission_2_unblocked;
			break;
		case 3:
			positionmission = LoadMission.last_mission_3_unblocked;
			break;
		case 4:
			positionmission = LoadMission.last_mission_4_unblocked;
			break;
		}
		
		LoadMission.carga_mision (string.Empty, LoadMission.mission_map, LoadMission.last_type_mission_selected, positionmission);
	}

	/// <summary>
	/// Returns early, with nothing recorded, when no hearts are left or when a daily mission (type
	/// 4) has already been played. Otherwise it marks the daily as used, records the run and loads
	/// the missions scene one second later.
	/// </summary>
	void sim_play(bool iscompleted, bool cajasorpresas, int dinerocajasorpresa)
	{

			// The heart is removed before the daily check, so it is spent even when the daily
			// check then returns.
			HeartsControl heart_control = FindObjectOfType<HeartsControl>().GetComponent<HeartsControl>();

			if (heart_control.actual_hearts > 0)
			{
					heart_control.delete_heart();

					if (LoadMission.last_type_mission_selected == 4)
					{
						
						int playab = SaveLoadData.loadInt("couldplay_daily_" + mymissioncontrol.region, 0);
						if (playab == 0)
						{
							return;
						}
						SaveLoadData.saveInt("couldplay_daily_" + mymissioncontrol.region, 0);

					// guarda las partidas jugadas del mapa
					int actualplaycountterlast = SaveLoadData.loadInt("partidasjugadas_" + mymissioncontrol.region, 0);
						SaveLoadData.saveInt("last_partidasjugadas_" + LoadMission.mission_map, actualplaycountterlast);
					

					}
			}
			else
			{
				heart_control.show_more_energy();        
				return;
			}



			// guarda el último mapa jugado
			SaveLoadData.saveInt("last_map_selected", LoadMission.mission_map);
			LoadMission.last_map_played = LoadMission.mission_map;
			LoadMission.last_type_mission_played = LoadMission.mission_type;
			LoadMission.last_number_mission_played = LoadMission.number_mission;

			DeadHunter.iscompleted = iscompleted;
			if (DeadHunter.iscompleted)
			{
					// A completed run also unlocks the next mission and marks the last played
					// mission as completed.
					LoadMission.unlock_next_mission();
					LoadMission.last_mission_completado_played = 1;
			}

			moneycontrol money_control = FindObjectOfType<moneycontrol>();

			goldcontrol gold_control = FindObjectOfType<goldcontrol>();

			rankcontrol rank_control = FindObjectOfType<rankcontrol>();

			// guarda las partidas jugadas TOTAL
			int actualplaycounter = SaveLoadData.loadInt("partidasjugadas", 0);
			SaveLoadData.saveInt("partidasjugadas", actualplaycounter + 1);

			// guarda las partidas jugadas del mapa
			int actualplaycounter2 = SaveLoadData.loadInt("partidasjugadas_" + LoadMission.mission_map, 0);
			SaveLoadData.saveInt("partidasjugadas_" + LoadMission.mission_map, actualplaycounter2 + 1);

			Metricas.estadisticas_saveIntIncremental("zombies_killed", DeadHunter.zombies_died);
			SaveLoadData.saveIntIncremental("zombies_killed", DeadHunter.zombies_died);
			Metricas.estadisticas_saveIntIncremental("zombies_headshots", DeadHunter.headshots);

			// Calcula las monedas
			int coinstenmo = 0;
			if (DeadHunter.iscompleted)
			{
					// Completed runs add the mission reward and apply the coin multiplier, while
					// failed runs pay only per kill and per headshot. For example, reward 100, 10
					// kills at 5 and 5 headshots at 10 give 200 at multiplier 1.
					coinstenmo = LoadMission.mission_reward + (DeadHunter.zombies_died * DeadHunter.money_for_each_extra) + (DeadHunter.headshots * DeadHunter.money_for_headshot);
					coinstenmo = coinstenmo * DeadHunter.multiplier_coins;
			}
			else
			{
					coinstenmo = (DeadHunter.zombies_died * DeadHunter.money_for_each_extra) + (DeadHunter.headshots * DeadHunter.money_for_headshot);
			}

			bool bulletfinished = false;
			// Finishing with no more shots than the objective adds 20%, so 200 coins become 240.
			if (DeadHunter.disparos <= LoadMission.mission_zombies_objetive && DeadHunter.iscompleted)
			{
					bulletfinished = true;
					coinstenmo = (int)((float)coinstenmo * 1.2F);
			}

			money_control.sumacoins(coinstenmo, false);

			// Suma el rango
			if (DeadHunter.iscompleted)
			{

					rank_control.suma(LoadMission.aumento_rank, 0.1F, true);
			}

			// Carga Nueva Pantalla
			Invoke("nextmission", 1.0F);               
	}

	void nextmission(){
		Application.LoadLevel ("missions");
	}

	/// <summary>
	/// Reads the children of spawns_MAPS[mission_map - 1], so map numbers start at 1.
	/// </summary>
	void recopilate_spawns ()
	{
		if(LoadMission.mission_map == previousmap){
			return;
		}		
		
		previousmap = LoadMission.mission_map;

		Transform spawmap = spawns_MAPS[LoadMission.mission_map-1];
		spawns = new Transform[spawmap.transform.childCount];

		int counter = 0;
		foreach(Transform child in spawmap.transform) {
			spawns[counter] = child;
            counter++;
        }


	}

	/// <summary>
	/// Builds one entry per enemy, meaning each person whose type is not 0. The path runs start,
	/// then each non-zero waypoint, then the objective, since index 0 means unused. Travel time is
	/// the path length divided by 1.1 times the speed, plus the wait and start-up times, plus 2.5 s
	/// for type 1. Path length 22 at speed 2 gives 10 s of travel.
	/// </summary>
	void create_zombies_times ()
	{
		if(LoadMission.person_initial_position == null){
			return;
		}

		zombies = new List<zombiedatos>();

		for(int i=0; i < LoadMission.person_initial_position.Count; i++){
			if(LoadMission.person_type_human[i]!=0){ // saca solo a los enemigos
				
				List<Vector3> positions = new List<Vector3>();
				positions.Add(spawns[LoadMission.person_initial_position[i]].position);
				if(LoadMission.waypoint_intermedio_1[i]!=0){
					positions.Add(spawns[LoadMission.waypoint_intermedio_1[i]].position);
				}
				if(LoadMission.waypoint_intermedio_2[i]!=0){
					positions.Add(spawns[LoadMission.waypoint_intermedio_2[i]].position);
				}
				if(LoadMission.waypoint_intermedio_3[i]!=0){
					positions.Add(spawns[LoadMission.waypoint_intermedio_3[i]].position);
				}
				if(LoadMission.person_objetive_position[i]!=0){
					positions.Add(spawns[LoadMission.person_objetive_position[i]].position);
				}
				
				float distanciafinal=0;
				for(int f = 0; f < positions.Count-1;f++){
					distanciafinal += Vector3.Distance(positions[f],positions[f+1]);
				}

				zombiedatos myzombie = new zombiedatos();
				
				float tiempofinal=0;
				bool issuperzombie = false;

				if(LoadMission.initial_speed[i]!=0){
					tiempofinal += distanciafinal/(LoadMission.initial_speed[i]*1.1f);
					tiempofinal += LoadMission.waittimes0[i]+LoadMission.waittimes1[i]+LoadMission.waittimes2[i]+LoadMission.start_to_up[i]+LoadMission.start_to_walk[i];
					
					if(LoadMission.person_type_human[i]==1){ // civiles andan más lento
						tiempofinal+= 2.5f;
					}
				}else{
					// A speed of 0 is treated as an enemy that takes 1000 s, which keeps it last
					// in the order.
					tiempofinal+= 1000;
				}

				// A body value above 20 marks a superzombie, which needs three times the shots in
				// calcularweapon.
				if(LoadMission.person_cuerpo[i]>20){
					issuperzombie = true;
				}else{
					issuperzombie = false;
				}


				myzombie.tiempos = tiempofinal;
				myzombie.isuperzombie = issuperzombie;

				zombies.Add(myzombie);
				
			} 
		}

		// Sorts by arrival time, earliest first. The difference is cast to int, so times less than
		// 1 s apart compare as equal.
		zombies.Sort(delegate(zombiedatos c1, zombiedatos c2) {return (int)(c1.tiempos - c2.tiempos);});

		calcularweapon ();
	}

	/// <summary>
	/// Walks the enemies in arrival order on one running clock: each shot adds 2.5 s plus the fire
	/// delay, and emptying the magazine adds the reload time. With capacity 2, delay 0.5, reload 2
	/// and three shots, the clock reads 3, then 8 (6 plus the reload), then 11.
	/// </summary>
	void calcularweapon ()
	{
		float tiempotranscurrido = 0;
		int bullets = WeaponsManager.selected_actual_capacity;

		tiempo_de_sobra = 0;

		bool playerwins = true;


		int counterfinal = 0;
		int currentcount =0;
		float tiempoextra = 0;
		int momentoscriticos=0;

		foreach(zombiedatos item in zombies){

			currentcount++;

			//disparos necesarios
			int necesariospower = (int)LoadMission.mission_recomended_power;

			if(item.isuperzombie){
				necesariospower *=3;
			}

			float cadencia = WeaponsManager.time_next_fire[WeaponsManager.id_arma_selected];
			float recarga = WeaponsManager.time_next_recarga[WeaponsManager.id_arma_selected];

			// Reload type 1 reloads one round at a time, so its time is multiplied by the full
			// capacity.
			if(WeaponsManager.tipo_recarga[WeaponsManager.id_arma_selected] == 1){
				recarga*= WeaponsManager.selected_actual_capacity;
			}

			int disparosnecesarios = Mathf.CeilToInt(necesariospower/WeaponsManager.selected_actual_power);

			Debug.Log("superzombie: "+ item.isuperzombie + " tiempo: "+ item.tiempos + "    disparos"+disparosnecesarios);

			for(int i = disparosnecesarios; i > 0; i--){
				bullets--;
				tiempotranscurrido += 2.5F;
				tiempotranscurrido += cadencia;

				if(bullets <= 0){
					tiempotranscurrido += recarga;
					bullets = WeaponsManager.selected_actual_capacity;
				}
			}

			// The player wins against an enemy only if the clock is still below that enemy's
			// arrival time. A margin of 6 s or less counts as a critical moment; otherwise the
			// walk stops at the first enemy reached in time and records its 1-based number and the
			// shortfall.
			if(tiempotranscurrido < item.tiempos){
				tiempo_de_sobra = item.tiempos - tiempotranscurrido;
					
				if(tiempo_de_sobra <=6){
					momentoscriticos++;
				}

				Debug.Log("tiempotranscurrido:"+tiempotranscurrido+"  tiempo_de_sobra:"+tiempo_de_sobra+"   countefinal:"+counterfinal);
			}else{
				tiempoextra = tiempotranscurrido - item.tiempos;
				playerwins = false;
				counterfinal = currentcount;
				break;
			}

			if(bullets <= 0){
				tiempotranscurrido += recarga;
				bullets = WeaponsManager.selected_actual_capacity;
			}


		}


		if(playerwins){
			porcentajewin_text.text = "Tardarias "+tiempotranscurrido.ToString("n1")+"s, con "+momentoscriticos+" momentos criticos, y te sobrarian "+tiempo_de_sobra.ToString("n1")+"s";
		}else{
			porcentajewin_text.text = "Te faltarian "+tiempoextra.ToString("n2")+"s para matar al zombie "+counterfinal;
		}


		porcentajewin_text.Commit ();
	}



	/// <summary>
	/// One enemy's estimated arrival time and superzombie flag.
	/// </summary>
	public class zombiedatos{
		public float tiempos;
		public bool isuperzombie;
	}






}
