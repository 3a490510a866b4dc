/*
 * Shows an offer popup that can send the player to the weapon shop with a random weapon chosen,
 * open the in-app purchase window, or be declined. Start marks a UI window as open, plays its
 * sound at the shared effects volume when that is above zero, and caches the results screen.
 * Declining clears the flag and restarts through that screen.
 */
using UnityEngine;

public class ui_offer_powerups : MonoBehaviour {

	public AudioSource myaudio;
	ui_resultado myui_resultado;
	
	// Use this for initialization
	void Start () {
		
		DeadHunter.is_ui_window_opened=true;

		if(myaudio) {
			myaudio.volume=DeadHunter.effects_volumen;
			if(myaudio.volume>0) myaudio.Play();
		}

		myui_resultado = FindObjectOfType(typeof(ui_resultado)) as ui_resultado;
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	void show_shop() {
		int[] offered_weapons = {12, 13, 14, 16} ;
	
		// Random.Range with ints excludes the upper bound, so the index is 0 to 3 and stays inside
		// the array.
		int offered_weapon_index = Random.Range(0,offered_weapons.Length);
		int weapon_offer_id = offered_weapons[offered_weapon_index];
		
		// The shop scene reads this shared field after loading to know which weapon to display.
		DeadHunter.shop_show_id_weapon=weapon_offer_id;
		
		Application.LoadLevel("tienda") ;
	}
	
	void rechazar_oferta() {
		
		DeadHunter.is_ui_window_opened=false;

		this.gameObject.SetActive(false) ;
		
		if((bool)myui_resultado) myui_resultado.reiniciar();
		
	}

	void show_iap() {

		this.gameObject.SetActive(false);
		
		// Search in scene if the purchases window was previously Instantiated
		GameObject dhlicense = GameObject.Find("uiIAPurchases") ;
		// An existing window is reused, so repeated presses do not stack copies.
		if(dhlicense==null) {
			dhlicense = Instantiate(Resources.Load("Prefabs/uiIAPurchases")) as GameObject ;
			dhlicense.name="uiIAPurchases";
		}
		
		DHStorekit my_store=dhlicense.GetComponent<DHStorekit>();
		if((bool)my_store) my_store.pre_load_store(3, null);
		
		if((bool)myui_resultado) {
			// With the popup hidden, both result buttons are re-enabled so play can continue.
			myui_resultado.activar_boton_reiniciar() ;
			myui_resultado.activar_boton_siguiente() ;
		}
		
	}	
	
}
