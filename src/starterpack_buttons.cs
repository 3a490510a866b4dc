/*
 * Button handlers for the starter pack popup: it plays its sound at the effects volume, then
 * either opens the store on pack 3 or records a declined last offer, and hides itself in both
 * cases.
 */
using UnityEngine;

public class starterpack_buttons : MonoBehaviour {
	
	public AudioSource myaudio;
	public bool cancelarofertadeverdad=false;
	// Use this for initialization
	void Start () {
		if (myaudio){
			myaudio.volume = DeadHunter.effects_volumen;
			if (myaudio.volume>0){
				myaudio.Play ();
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void show_starter_pack(){
		
		GameObject uiIAPurchases = GameObject.Find("uiIAPurchases");
		if (!uiIAPurchases){
			uiIAPurchases = Instantiate(Resources.Load("Prefabs/uiIAPurchases"))as GameObject;
			uiIAPurchases.name="uiIAPurchases";
		}
		DHStorekit _StoreKitObj = uiIAPurchases.GetComponent<DHStorekit>();
		if (_StoreKitObj){
			_StoreKitObj.pre_load_store(3, null);
		}
		gameObject.SetActive(false);
	}
	void rechazar_ultima_oferta(){
		// Setting starterlastoffer stops starterpack_counterdown from showing the last-chance
		// popup again.
		if ((cancelarofertadeverdad) && (DeadHunter.starterlastopportunidad)){
			PlayerPrefs.SetInt("starterlastoffer", 1);
		}
		gameObject.SetActive(false);
	}
}
