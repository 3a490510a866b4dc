/*
 * Modal window for an opened secret box. Start pauses play: it freezes the mutants, sets status
 * 99, flags the window as open, pauses the helicopter and shows the open and close buttons.
 * open_box grows the box, then open_box2 one second later adds the prize to its saved counter and
 * shows the icon, value and OK button. close_box restores the earlier status, optionally reloads,
 * unfreezes everything and destroys the window. Metricas records the find, open (1), close (2),
 * content and type.
 */
using UnityEngine;

public class boxhelp_ui : MonoBehaviour {

	public int tipo_premio,premio_valor;
	public GameObject secret_box;
	public GameObject ui_resultado_open,btn_open,btn_close,btn_ok;
	createmutantes mycreatemutantes;
	AutoFireCS myautofire;
	HelicopterController helicopter;

	public GameObject icon_money,icon_gold,icon_spankys,icon_hollowbullets,icon_radar,icon_dog;
	public tk2dTextMesh title_text,mensaje_text,valor_text;
	public int oldstatus;
	public bool reload_after;

	// Use this for initialization
	void Start () {
		 mycreatemutantes = GameObject.FindObjectOfType<createmutantes>();
		myautofire = GameObject.FindObjectOfType<AutoFireCS>();
		helicopter = GameObject.FindObjectOfType<HelicopterController>();
		myautofire.isfiring = true;
		mycreatemutantes.freezeAllanimations();
		// 99 marks the window state; close_box restores the oldstatus passed from boxhelp.
		DeadHunter.status_game = 99;
		DeadHunter.is_ui_window_opened = true;

		if(helicopter && LoadMission.helicopter > 0){
            helicopter.pause_helicopter(true);
        }

		btn_open.SetActive(true);
		btn_close.SetActive(true);
		btn_ok.SetActive(false);
		icon_money.SetActive(false);
		icon_gold.SetActive(false);
		icon_spankys.SetActive(false);
		icon_hollowbullets.SetActive(false);
		icon_dog.SetActive(false);
		icon_radar.SetActive(false);
		valor_text.gameObject.SetActive(false);

		title_text.text = LoadLanguage.gettext("SECRET BOX FOUND!");
		title_text.Commit();
		mensaje_text.text = LoadLanguage.gettext("THIS BOX COULD CONTAINS POSITIVE OR NEGATIVE ITEMS");
		mensaje_text.Commit();

		// Spins the box a full turn every 10 seconds, looping until the window closes.
		iTween.RotateAdd(secret_box,iTween.Hash("y",360,"time",10,"easetype","linear","looptype",iTween.LoopType.loop));

		Metricas.played_secretbox_encontrados++;

    }
	
	// Update is called once per frame
	void Update () {
	
	}

	void open_box () {
		// The 1-second scale matches the 1-second delay before open_box2 reveals the prize.
		iTween.ScaleTo(secret_box,iTween.Hash("x",1,"y",1,"z",1,"time",1,"easetype","linear"));
		btn_open.SetActive(false);
		btn_close.SetActive(false);
		Invoke("open_box2",1);
		Metricas.played_secretbox_abierto = 1;
	}

	void open_box2 () {


		// Type codes match boxhelp: 0 money, 1 gold, 2 spankys, 3 hollow bullets, 4 radar cells, 5
		// dogs.
		switch(tipo_premio) {
			case 0:
				int dinero = SaveLoadData.loadInt("money",0);
				dinero += premio_valor;
				// Only the money total is clamped at zero; the other counters are saved as summed.
				dinero = Mathf.Max(0,dinero);
				SaveLoadData.saveInt("money",dinero,false);
				icon_money.SetActive(true);
				DeadHunter.secretbox_dinero_conseguido += premio_valor;
			break;
			case 1:
				int gold = SaveLoadData.loadInt("gold",0);
				gold += premio_valor;
				SaveLoadData.saveInt("gold",gold,false);
				icon_gold.SetActive(true);
			break;
			case 2:
				int spankys = SaveLoadData.loadInt("spankys",0);
				spankys += premio_valor;
				SaveLoadData.saveInt("spankys",spankys,false);
				icon_spankys.SetActive(true);
			break;
			case 3:
				int holowed = SaveLoadData.loadInt("bullets_hollow",0);
				holowed += premio_valor;
				SaveLoadData.saveInt("bullets_hollow",holowed,false);
				icon_hollowbullets.SetActive(true);
			break;
			case 4:
				int radars = SaveLoadData.loadInt("radarcells",0);
				radars += premio_valor;
				SaveLoadData.saveInt("radarcells",radars,false);
				icon_radar.SetActive(true);
			break;
			case 5:
				int dogs = SaveLoadData.loadInt("dogs_received",0);
				dogs += premio_valor;
				SaveLoadData.saveInt("dogs_received",dogs,false);
				icon_dog.SetActive(true);
			break;

		}
		Metricas.played_secretbox_contenido = premio_valor;
		Metricas.played_secretbox_tipo = tipo_premio;
		Metricas.estadisticas_saveIntIncremental("secret_box_opened",1);
		valor_text.gameObject.SetActive(true);
		valor_text.text = premio_valor + string.Empty;
		valor_text.Commit();
		btn_ok.SetActive(true);

		// Lets AutoFireCS pick up the counters just saved.
		myautofire.update_powers_from_secretbox();
	}

	
	void close_box () {
		myautofire.isfiring = false;
		DeadHunter.status_game = oldstatus;
		DeadHunter.is_ui_window_opened = false;
		// A reload runs only when the box was opened by a hit that requested one.
		if(reload_after){
			myautofire.action_recarga();
		}
		mycreatemutantes.UnfreezeAllanimations();

		if(helicopter && LoadMission.helicopter > 0){
			helicopter.pause_helicopter(false);
		}
		Metricas.played_secretbox_abierto = 2;
		Destroy(gameObject);
	}
}
