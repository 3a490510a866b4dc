using UnityEngine;

// Main menu (scene "main"): shows the equipped weapons, opens the daily reward (once a session), the
// options panel and the explorer, and leads to the other screens, each of which comes back here.
public class MenuControl : MonoBehaviour {

	public GameObject ui_options;
	public tk2dTextMesh primary_text;
	public tk2dTextMesh secondary_text;

	void Start () {
		DeadHunter.is_ui_window_opened = false;
		DeadHunter.ultima_pantalla_visitada = "Main Menu";
		if(ui_options) ui_options.SetActive(DeadHunter.open_ui_options);
		create_weapons();
		if(DeadHunter.show_daily_reward){
			Instantiate(Resources.Load("Prefabs/ui_dailyreward"));
		}
	}

	// The names of the equipped primary and secondary weapons.
	public void create_weapons(){
		if(!WeaponsManager.weapons_loaded) WeaponsManager.Load_armas();
		WeaponsManager.id_arma_primaria = SaveLoadData.loadInt("id_arma_primaria",0);
		WeaponsManager.id_arma_secundaria = SaveLoadData.loadInt("id_arma_secundaria",1);
		set_text(primary_text, WeaponsManager.arma_name[WeaponsManager.id_arma_primaria]);
		set_text(secondary_text, WeaponsManager.arma_name[WeaponsManager.id_arma_secundaria]);
	}

	void set_text(tk2dTextMesh t, string s){
		if(!t) return;
		t.text = s;
		t.Commit();
	}

	public void open_options(){
		bool abrir = !ui_options.activeSelf;
		ui_options.SetActive(abrir);
		DeadHunter.is_ui_window_opened = abrir;
	}

	void load_scene(string scene){
		if(DeadHunter.is_ui_window_opened) return;
		Application.LoadLevel(scene);
	}

	void load_missions(){ load_scene("missions"); }
	void load_tienda(){ load_scene("tienda"); }
	void load_improveweapon(){ load_scene("improveweapon"); }
	void load_servermaps(){ load_scene("ServerMaps"); }

	// The explorer window (one at a time, whether the menu or the daily calendar opened it).
	void open_explorer(){
		if(DeadHunter.is_ui_window_opened || FindObjectOfType<ExploradorScript>()) return;
		GameObject obj = Instantiate(Resources.Load("Prefabs/ui_explorer")) as GameObject;
		obj.name = "ui_explorer";
	}
}
