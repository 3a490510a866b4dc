/*
 * Daily login reward window. Start counts login days, shows progress toward two weapon rewards
 * (weapon 5 at 4 days, weapon 22 at 8) with a row of day markers, and works out that day's item
 * rewards; cerrar then grants those rewards and closes the window. Login state lives in
 * PlayerPrefs keys (dayslogged, lastdaylogged, the reset counter and the d0 to d2 claimed flags),
 * while weapon unlocks live in SaveLoadData. Unlocking a weapon makes cerrar reload the main scene
 * instead of just hiding the window.
 */
using UnityEngine;

public class ticketsdaily : MonoBehaviour {
	
	public Transform arma_ref_pos;
	public tk2dTextMesh daysleft_text;
	public tk2dTextMesh weaponname_text;
	public GameObject waittext_obj;
	public GameObject rewardtext_obj;
	private int install_date;
	private int actualday;
	private int dayslogged;
	private int lastdaylogged;
	/// <summary>
	/// Login day counts at which the first and second weapons are granted.
	/// </summary>
	private int dia1premio = 4;
	private int dia2premio = 8;
	/// <summary>
	/// Set when a weapon is unlocked, so that cerrar loads the main scene.
	/// </summary>
	private bool reloadscene;
	public GameObject template_diasmarcados;
	
	public GameObject daysobj;
	public tk2dTextMesh weaponname_text_days;	
	public tk2dTextMesh weaponname2_text;
	
	public GameObject[] checkdays;
	
	private int dineropremio;
	private int spankyspremio;
	private int hollowbulletspremio;
	private int radarpremio;
	private int goldpremio;
	
	public tk2dTextMesh day0_text;
	public tk2dTextMesh day1_text;
	public tk2dTextMesh day2_text;
	public tk2dTextMesh day3_text;
	public tk2dTextMesh day4_text;
	// Use this for initialization
	void Start () {
		daysobj.SetActive(false);
		install_date = EncryptedPlayerPrefs.GetInt("install_date");
		actualday = DeadHunter.actualday;
		DeadHunter.is_ui_window_opened=true;
		dayslogged = PlayerPrefs.GetInt("dayslogged", 0);
		lastdaylogged = PlayerPrefs.GetInt("lastdaylogged", 0);
		bool gun1_unlocked = (SaveLoadData.loadInt("weapon_5_unlocked",0)==1)?true:false;
		bool gun2_unlocked = (SaveLoadData.loadInt("weapon_22_unlocked",0)==1)?true:false;
		int alternativedayslogged =0;
		int alteractualday = 0;
		Debug.Log ("actualday: "+ actualday);
		Debug.Log ("dayslogged: "+ dayslogged);
		Debug.Log ("lastdaylogged: "+ lastdaylogged);
		// With nuevoDaysLogged set, only consecutive days extend the streak, and a gap of more
		// than one day resets it to 0; without it, any later day adds one. Nothing changes when
		// actualday is not past lastdaylogged, so reopening on the same day keeps the count.
		if (PlayerPrefs.GetInt("nuevoDaysLogged", 0)==1){
			if (actualday > lastdaylogged){
				int diferencia = actualday - lastdaylogged;
				Debug.Log("diaantes: "+ diferencia);
				// Example: lastdaylogged 10 and actualday 11 give a difference of 1 and the streak
				// grows; actualday 13 gives 3 and resets it.
				if (diferencia <= 1){ //adelantar o dar tiempo
					dayslogged++;
				} else { //retroceder o saltar
					dayslogged=0;
					int resetDaysLogged = PlayerPrefs.GetInt("resetDaysLogged", 0);
					resetDaysLogged++;
					// On the second reset the window closes at once. Every reward field is still 0
					// here, so cerrar grants nothing, and Start carries on after it returns.
					if (resetDaysLogged>=2){
						cerrar();
					} else {
						// A first reset clears the claimed flags for days 0 to 2, so those rewards
						// can be collected again.
						PlayerPrefs.SetInt("resetDaysLogged", resetDaysLogged);
						PlayerPrefs.DeleteKey("d0");
						PlayerPrefs.DeleteKey("d1");
						PlayerPrefs.DeleteKey("d2");
					}
				}
				PlayerPrefs.SetInt ("lastdaylogged", actualday);
				PlayerPrefs.SetInt("dayslogged", dayslogged);
			}
		} else {
			if (actualday > lastdaylogged){
				dayslogged++;
				PlayerPrefs.SetInt ("lastdaylogged", actualday);
				PlayerPrefs.SetInt("dayslogged", dayslogged);
			}
		}
		
		// The branches are checked in order: first weapon pending, first weapon earned, second
		// weapon pending, second weapon earned. Once both weapons are unlocked none of them
		// applies and no markers are drawn.
		if ((dayslogged < dia1premio) && (!gun1_unlocked)){
			showWeapon(5);
			daysleft_text.text = string.Empty + (dia1premio - dayslogged);
			daysleft_text.Commit();
			daysobj.SetActive(true);
			
			alteractualday = dia1premio;
			alternativedayslogged = dayslogged;
		} else if ((dayslogged >= dia1premio) && (!gun1_unlocked)){
			showWeapon(5);
			waittext_obj.SetActive(false);
			rewardtext_obj.SetActive(true);
			SaveLoadData.saveInt("weapon_5_unlocked", 1, false);
			
			SaveLoadData.saveInt("id_arma_secundaria", 5, false);
			WeaponsManager.id_arma_secundaria = 5;
			reloadscene=true;
			
			daysobj.SetActive(true);
			
			int missiles = SaveLoadData.loadInt("missiles", 0);
			missiles+=8;
			SaveLoadData.saveInt("missiles", missiles, true);
			
		} else if ((dayslogged < dia2premio) && (!gun2_unlocked)){
			showWeapon(22);
			daysleft_text.text = string.Empty + (dia2premio - dayslogged);
			daysleft_text.Commit();
			
			alteractualday = dia2premio;
			alternativedayslogged = dayslogged;
		} else if ((dayslogged >= dia2premio) && (!gun2_unlocked)){
			showWeapon(22);
			waittext_obj.SetActive(false);
			rewardtext_obj.SetActive(true);
			SaveLoadData.saveInt("weapon_22_unlocked", 1, false);
			
			SaveLoadData.saveInt("id_arma_secundaria", 22, false);
			WeaponsManager.id_arma_secundaria = 22;
			reloadscene=true;
		}
		
		
		// Draws one marker per day up to the reward day, 9 units apart and labelled counting down,
		// and ticks the first alternativedayslogged markers. Example: a target of 4 with 1 day
		// logged gives labels 4, 3, 2, 1, with only the one labelled 4 ticked.
		for (int j=0; j < alteractualday; j++){
			GameObject nuevo = Instantiate(template_diasmarcados, template_diasmarcados.transform.position + new Vector3(  9 * j,0,0) , Quaternion.identity) as GameObject;
			nuevo.transform.parent = template_diasmarcados.transform.parent;
			diasmarcados script_diasmarcados = nuevo.GetComponent<diasmarcados>();
			if (script_diasmarcados){
				if (j < alternativedayslogged){
					script_diasmarcados.marcar(string.Empty+(alteractualday-j), true);
				} else {
					script_diasmarcados.marcar(string.Empty+(alteractualday-j), false);
				}
			}
		}
		
		// The template itself is hidden so that only the copies show.
		template_diasmarcados.SetActive(false);
		
		
		Debug.Log ("dia logueado= "+dayslogged);
		
		day0_text.text=string.Empty;
		day1_text.text= LoadLanguage.gettext("DAY 1");
		day2_text.text= LoadLanguage.gettext("DAY 2");
		day3_text.text= LoadLanguage.gettext("DAY 3");
		
		
		// Rewards are cleared first, so a day whose claimed flag already exists leaves them at 0
		// and cerrar grants nothing for it.
		dineropremio = 0 ;
		goldpremio = 0 ;
		spankyspremio = 0 ;
		hollowbulletspremio = 0 ;
		radarpremio = 0 ;
		switch (dayslogged){
	
			case 0: 
				// The d0 flag marks day 0's reward as claimed; d1 and d2 do the same for their
				// days.
				if (!PlayerPrefs.HasKey("d0")){
					PlayerPrefs.SetInt("d0", 1);
					dineropremio = 500;
					spankyspremio = 0;
					hollowbulletspremio = 0;
					radarpremio = 0;
					goldpremio=10;
				}
				
				day0_text.text=LoadLanguage.gettext("TODAY");
				day1_text.text= LoadLanguage.gettext("TOMORROW");
				day1_text.scale = new Vector3(2.5f,2.5f,2.5f);

				checkdays[0].SetActive(true);
				break;
			case 1:
				if (!PlayerPrefs.HasKey("d1")){
					PlayerPrefs.SetInt("d1", 1);
					dineropremio = 750;
					spankyspremio = 3;
					hollowbulletspremio = 0;
					radarpremio = 0;
					goldpremio=0;
				}
				checkdays[0].SetActive(true);
				checkdays[1].SetActive(true);

				day2_text.text=LoadLanguage.gettext("TOMORROW");
				day2_text.scale = new Vector3(2.5f,2.5f,2.5f);
				break;
			case 2:
				if (!PlayerPrefs.HasKey("d2")){
					PlayerPrefs.SetInt("d2", 1);
					dineropremio = 1000;
					spankyspremio = 0;
					hollowbulletspremio = 0;
					radarpremio = 3;
				}
				checkdays[0].SetActive(true);
				checkdays[1].SetActive(true);
				checkdays[2].SetActive(true);

				day3_text.text=LoadLanguage.gettext("TOMORROW");
				day3_text.scale = new Vector3(2.5f,2.5f,2.5f);

				break;
			// Day 3 has no claimed flag, so its money and bullets are set each time Start runs
			// with this count.
			case 3:
				dineropremio = 2000 ;
				spankyspremio = 0;
				hollowbulletspremio = 3;
				radarpremio = 0;
				checkdays[0].SetActive(true);
				checkdays[1].SetActive(true);
				checkdays[2].SetActive(true);
				checkdays[3].SetActive(true);

				day4_text.text=LoadLanguage.gettext("TOMORROW");
				day4_text.scale = new Vector3(2.5f,2.5f,2.5f);

				break;
				
			// From day 4 on, no daily items are set.
			case 4:
				break;
			
		}
		
		day0_text.Commit();
		day1_text.Commit();
		day2_text.Commit();
		day3_text.Commit();
		day4_text.Commit();
		
		if (DeadHunter.ALLOW_LOGGER){
			ScreenCapture.logger_add_line("SE ABRE REGALO DIARIO. DIA LOGUEADO:"+ dayslogged);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
		
	void cerrar(){
		DeadHunter.is_ui_window_opened=false;
		DeadHunter.show_daily_reward=false;
		// Each reward is added only when it is positive, and the consumables UI is refreshed after
		// each stock change.
		if (dineropremio>0){
			moneycontrol dinero_personaje = FindObjectOfType<moneycontrol>();
			if (dinero_personaje){
				dinero_personaje.sumacoins(dineropremio, true);
			}
		}
		if (goldpremio>0){
			goldcontrol gold_personaje = FindObjectOfType<goldcontrol>();
			if (gold_personaje){
				gold_personaje.sumacoins(goldpremio, true);
			}
		}
		
		if (spankyspremio>0){
			int oxigeno = SaveLoadData.loadInt("spankys",0);
			oxigeno+=spankyspremio;
			SaveLoadData.saveInt("spankys",oxigeno, false);
			upadte_consumibles_ui();
		}
		
		if (hollowbulletspremio>0){
			int balas_huecas = SaveLoadData.loadInt("bullets_hollow",0);
			balas_huecas += hollowbulletspremio;
			SaveLoadData.saveInt("bullets_hollow", balas_huecas , false);
			upadte_consumibles_ui();
		}
		
		if (radarpremio>0){
			int radar = SaveLoadData.loadInt("radarcells",0);
			radar+=radarpremio;
			SaveLoadData.saveInt("radarcells",radar, false);
			upadte_consumibles_ui();
		}
		
		
		// A weapon unlock reloads the main scene; otherwise only this window is hidden.
		if (reloadscene){
			Application.LoadLevel("main");
		} else {
			gameObject.SetActive(false);
		}
	}
	
	private void upadte_consumibles_ui(){
		// Refreshes every consumables panel present in the scene.
		ui_consumibles[] ui_consumibles = FindObjectsOfType<ui_consumibles>(); //es posible tener hasta dos
		foreach (ui_consumibles IAPwindow in ui_consumibles){
			if (IAPwindow){
				IAPwindow.update_values();
			}
		}
		
	}
		
	/// <summary>
	/// Writes the weapon name to three labels and spawns the weapon's menu model under arma_ref_pos
	/// with a fixed tilt. It puts the model and all its children on layer 10 and spins it through a
	/// looping 360 degrees every 15 seconds.
	/// </summary>
	private void showWeapon(int id_arma){
		weaponname_text.text = WeaponsManager.arma_name[id_arma];
		weaponname_text.Commit();
		weaponname_text_days.text = WeaponsManager.arma_name[id_arma];
		weaponname_text_days.Commit();
		weaponname2_text.text = WeaponsManager.arma_name[id_arma];
		weaponname2_text.Commit();
		
		string prefabname = "Prefabs/" + WeaponsManager.arma_prefab_name[id_arma] + "_menu";
		GameObject arma_obj = Instantiate(Resources.Load(prefabname), arma_ref_pos.transform.position, Quaternion.Euler (9,223,16)) as GameObject;
		arma_obj.transform.parent = arma_ref_pos;
		Transform[] tr_hijos = arma_obj.GetComponentsInChildren<Transform>();
		foreach(Transform transforms in tr_hijos){
			transforms.gameObject.layer = 10;
		}
		arma_obj.layer=10;
		
		iTween.RotateAdd(arma_obj, iTween.Hash("y",360,  "time" , 15 , "easetype", "linear" , "looptype" ,iTween.LoopType.loop));
	}
}
