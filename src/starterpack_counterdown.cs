/*
 * Drives the starter pack banner and its countdown. While saved plus session play time is under
 * the limit, it shows the banner and ticks once a second, and it raises popups at fixed points,
 * each tracked by a PlayerPrefs flag so that it appears once. OnActive reports the banner's
 * visibility after Start, when time runs out, and when a purchase makes the pack unavailable. The
 * purchase subscription is added in Awake and removed in OnDestroy.
 */
using UnityEngine;

public class starterpack_counterdown : MonoBehaviour {
	
	public GameObject starter_obj;
	public tk2dTextMesh countertext;
	private int tiempodejuego;
	
	public delegate void StarterPackActiveDelegate(bool active);
	public event StarterPackActiveDelegate OnActive;
	
	void Awake(){
		IAPManager.OnPackPurchased += HandleOnPackPurchased;
	}
	
	void HandleOnPackPurchased (string id)
	{
		// The banner is hidden only once the purchase has made the pack unavailable.
		if (!IAPManager.IsStarterPackAvailable()){
			starter_obj.SetActive(false);
			notifyAvailability();
		}
	}
	
	// Use this for initialization
	void Start () {
		starter_obj.SetActive(false);
		// Returns with the banner hidden and without raising OnActive.
		if (!IAPManager.IsStarterPackAvailable()) return;
	
		tiempodejuego = PlayerPrefs.GetInt("timeplayed", 0);
		if (tiempodejuego < DeadHunter.starterpackSecondsAvailable){
			Invoke("counterdown", 0);
			starter_obj.SetActive(true);
			// Joins map, mission type and mission number, so 2, 1, 3 gives "213", to compare
			// against the configured mission.
			string missionname = SaveLoadData.loadInt("last_map_unblocked",1).ToString() + string.Empty + SaveLoadData.loadInt("last_type_mission_unblocked",1).ToString() + string.Empty + SaveLoadData.loadInt("last_mission_number_unblocked",1).ToString();
			if (missionname == DeadHunter.missiontoshowstarterpack ){
				if (PlayerPrefs.GetInt("startermiddleoffer", 0)==0){
					mostrar_oferta_1();
				}
			}
		} else {
			if (PlayerPrefs.GetInt("starterlastoffer", 0)==0){
				mostrar_oferta_2();
			}
		}
		notifyAvailability();
	}
	
	void notifyAvailability(){
		if ( OnActive!= null) OnActive(starter_obj.activeSelf);
	}
	
	void mostrar_oferta_1(){
		GameObject popup = Instantiate (Resources.Load("Prefabs/ui_starterpack_middle")) as GameObject;
		PlayerPrefs.SetInt("startermiddleoffer", 1);
		if (DeadHunter.ALLOW_LOGGER){
			ScreenCapture.logger_add_line("SE MUESTRA OFERTA DEL STARTER PACK MIDDLE");
		}
	}
	void mostrar_oferta_2(){
		GameObject popup = Instantiate (Resources.Load("Prefabs/ui_starterpack_last")) as GameObject;
		// This flag lets starterpack_buttons record a declined last offer.
		DeadHunter.starterlastopportunidad=true;
		if (DeadHunter.ALLOW_LOGGER){
			ScreenCapture.logger_add_line("SE MUESTRA OFERTA DEL STARTER PACK ULTIMA OPORTUNIDAD");
		}
	}
	
	void mostrar_oferta_3(){
		GameObject popup = Instantiate (Resources.Load("Prefabs/ui_starterpack_last")) as GameObject;
		if (DeadHunter.ALLOW_LOGGER){
			ScreenCapture.logger_add_line("SE MUESTRA OFERTA DEL STARTER PACK LAST");
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnDisable(){
		CancelInvoke("counterdown");
	}
	
	void counterdown(){
		tiempodejuego = PlayerPrefs.GetInt("timeplayed", 0);
		// Remaining seconds; for example, 3725 displays as 1:02:05.
		int tiempo = DeadHunter.starterpackSecondsAvailable - (tiempodejuego + DeadHunter.contadorsegundosjugados);
		int horas = Mathf.FloorToInt (tiempo / 3600);
		int minutos = Mathf.FloorToInt ((tiempo %3600)/60);
		int segundos = (tiempo %3600)%60;
		
		string leadingzero_seconds = (segundos <=9) ? "0" + segundos: string.Empty + segundos ;
		// Negative minutes show as 00.
		minutos = (minutos <=0) ? 0 : minutos;
		string leadingzero_minutes = (minutos <=9) ? "0" + minutos: string.Empty + minutos;
		
		countertext.text = horas + ":" + leadingzero_minutes + ":" + leadingzero_seconds;
		countertext.Commit();
		
		// Within the last five minutes the third popup appears once, guarded by
		// starterlastseconds.
		if ((tiempo <= 5*60) && PlayerPrefs.GetInt("starterlastseconds",0)==0){
			mostrar_oferta_3();
			PlayerPrefs.SetInt("starterlastseconds", 1);
		}
		// On expiry the banner hides and the chain stops; otherwise counterdown reschedules itself
		// one second later.
		if (tiempo <=0){
			countertext.text = "00:00:00";
			starter_obj.SetActive(false);
			if (PlayerPrefs.GetInt("starterlastoffer", 0)==0){
				mostrar_oferta_2();
			}
			notifyAvailability();
		} else {
			Invoke("counterdown", 1);
		}
	}
	
	/// <summary>
	/// Finds or creates the store window and preloads pack 3 in it.
	/// </summary>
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
		if (DeadHunter.ALLOW_LOGGER){
			ScreenCapture.logger_add_line("HAS PULSADO EL BANNER LATERAL DEL STARTER PACK DEL MENU PRINCIPAL");
		}
	}
	void OnDestroy(){
		IAPManager.OnPackPurchased -= HandleOnPackPurchased;
	}
}
