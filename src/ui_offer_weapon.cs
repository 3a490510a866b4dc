/*
 * Shows the mission's recommended weapon as a slowly spinning model with its name, offering a trip
 * to the shop. A recommendation of 0 means none, and the popup dismisses itself at once before
 * marking a window as open. Choosing to view the sale records the weapon for the shop and loads it
 * after a short delay, while declining clears the window flag and restarts through the results
 * screen.
 */
using UnityEngine;

public class ui_offer_weapon : MonoBehaviour {

	public Transform arma_ref_pos;
	public tk2dTextMesh textoarma;
	int id_arma_ofertada;
	
	void Start() {
		
		if(LoadMission.mission_recomended_weapon==0) {
			press_nothanks();
			return;
		}

		id_arma_ofertada=LoadMission.mission_recomended_weapon;
		
		DeadHunter.is_ui_window_opened=true;
		
		// The prefab name is looked up by weapon id, with "_menu" appended to pick the menu
		// variant.
		string arma_path = "Prefabs/"+WeaponsManager.arma_prefab_name[id_arma_ofertada]+"_menu";
		GameObject arma = Instantiate(Resources.Load(arma_path),arma_ref_pos.transform.position,
			Quaternion.Euler(new Vector3(9, 223, 16))) as GameObject;
			
		arma.transform.parent=arma_ref_pos;
			
		// GetComponentsInChildren also returns the root's own Transform, so the whole model is
		// moved to the UI camera layer.
		foreach (Transform item in arma.GetComponentsInChildren<Transform>())
			item.gameObject.layer=10 ; // Capa Objetos visibles por UICamera
		arma.layer=10;	
		
		// Adds 360 degrees about y every 15 seconds, looping linearly without end.
		iTween.RotateAdd (arma, iTween.Hash ("y",360, "time",15, "easetype", "linear", "looptype",iTween.LoopType.loop));
		
		updatetext();
		
	}
	
	void updatetext() {
		textoarma.text= WeaponsManager.arma_name[id_arma_ofertada];
		textoarma.Commit(); 		
	}

	void Update () 	{
		
	}
	
	void press_viewsale() {
		
		DeadHunter.shop_show_id_weapon=id_arma_ofertada;
		
		// The 0.3 second delay postpones the scene load.
		Invoke("go_to_weapon_shop2", 0.3f)	;
		
	}
	
	void go_to_weapon_shop2() {
		Application.LoadLevel ("tienda") ;
	}
	
	void press_nothanks() {
		DeadHunter.is_ui_window_opened=false;
		
		ui_resultado myui_resultado = FindObjectOfType(typeof(ui_resultado)) as ui_resultado;

		this.gameObject.SetActive(false) ; 
  
		if((bool)myui_resultado) myui_resultado.reiniciar();	
	}
	
	
}
