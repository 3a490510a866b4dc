using UnityEngine;

/// <summary>
/// The result screen that AutoFireCS.final opens: pays the mission's reward as SimPlay computes it (coins by kills
/// and headshots, the rank gain and the next mission on a win) and offers to play again or go on.
/// </summary>
public class ui_resultado : MonoBehaviour {
	public tk2dTextMesh titulo_text,monedas_text,zombies_text,headshots_text;
	public GameObject btn_reiniciar,btn_siguiente;
	public int monedas;

	void Start () {
		DeadHunter.is_ui_window_opened = true;
		bool win = DeadHunter.iscompleted;

		int partidas = SaveLoadData.loadInt("partidasjugadas",0);
		SaveLoadData.saveInt("partidasjugadas",partidas+1);
		partidas = SaveLoadData.loadInt("partidasjugadas_"+LoadMission.mission_map,0);
		SaveLoadData.saveInt("partidasjugadas_"+LoadMission.mission_map,partidas+1);
		DailyAchievementsManager.AddProgress(DailyAchievementType.TIMES_PLAYED,1,null);

		monedas = (DeadHunter.zombies_died * DeadHunter.money_for_each_extra) + (DeadHunter.headshots * DeadHunter.money_for_headshot);
		if(win) {
			monedas = (LoadMission.mission_reward + monedas) * DeadHunter.multiplier_coins;
			// No more shots than zombies to kill: 20% more.
			if(DeadHunter.disparos <= LoadMission.mission_zombies_objetive) {
				monedas = (int)((float)monedas * 1.2f);
			}
			if(DeadHunter.MODE_TEST_LOCALMISSION) {
				PlayerPrefs.SetInt(LoadMission.localfilename + "_tested",1);
			} else {
				LoadMission.unlock_next_mission();
				FindObjectOfType<rankcontrol>().suma(LoadMission.aumento_rank, 0.1F, true);
			}
		}
		if(!DeadHunter.MODE_LEVEL_TEST) {
			SaveLoadData.saveInt("money",SaveLoadData.loadInt("money",0) + monedas,true);
		}
		Metricas.played_monedas_ganadas = monedas;
		// The mission's line of the local play log.
		Metricas.checkpath();
		Metricas.add_datos_to_file();
		// The mission counts for the interstitials; the one cached on the missions screen shows when the rule says.
		admobScript ads_admob = FindObjectOfType<admobScript>();
		if(ads_admob){
			ads_admob.AddInterstitialCounter();
			ads_admob.show_instertitial();
		}

		titulo_text.text = LoadLanguage.gettext(win ? "COMPLETED!" : "MISSION FAILED");
		titulo_text.Commit();
		monedas_text.text = monedas + string.Empty;
		monedas_text.Commit();
		zombies_text.text = DeadHunter.zombies_died + string.Empty;
		zombies_text.Commit();
		headshots_text.text = DeadHunter.headshots + string.Empty;
		headshots_text.Commit();
		btn_reiniciar.SetActive(!win);
		btn_siguiente.SetActive(true);
	}

	/// <summary>
	/// Plays the same mission again.
	/// </summary>
	public void reiniciar () {
		DeadHunter.is_ui_window_opened = false;
		Application.LoadLevel(Application.loadedLevelName);
	}

	void siguiente () {
		DeadHunter.is_ui_window_opened = false;
		Application.LoadLevel("missions");
	}

	public void activar_boton_reiniciar () {
		btn_reiniciar.SetActive(true);
	}

	public void activar_boton_siguiente () {
		btn_siguiente.SetActive(true);
	}
}
