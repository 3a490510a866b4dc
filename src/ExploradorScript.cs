/*
 * Runs a real-time expedition for one of three explorer characters, chosen by ExplorerID, and
 * draws its window and banner. Each explorer's start time, return time, last-login time, life,
 * loot and status flags live in PlayerPrefs keys that end with the ID, so progress survives
 * restarts. Starting reads that state back through recuperar_datos_explorador and picks an idle,
 * outbound, returning or dead path. update_main then runs once a second, and a self-rescheduling
 * addevent chain calls EventoGenerado to roll actions through ExplorerActions and write log lines
 * through ExploradorLogger. Pausing, disabling or switching explorers stores the last-login time
 * so add_multiple_events can replay the 10-second intervals missed while away.
 */
using UnityEngine;

public class ExploradorScript : MonoBehaviour
{
 
	/// <summary>
	/// True once the player has ordered the trip home; reloaded as true when a nonzero return time
	/// is stored.
	/// </summary>
	bool esta_volviendo=false;
	private bool is_recogerpremio = false;
	private bool is_dead = false;
	/// <summary>
	/// Selects the explorer, from 1 to 3. It is the suffix of every PlayerPrefs key here and, minus
	/// one, the index into the texture arrays.
	/// </summary>
	public int ExplorerID = 1;


	/// <summary>
	/// Forced to true by Start when no "boy_starttime1" key exists. In that case Starting wipes and
	/// idles the explorer instead of restoring it.
	/// </summary>
	public bool resetOnStart = false;
	public Animator anim_banner;
	public GameObject obj_banner;
	public GameObject mainWindow;
	public tk2dSlicedSprite banner_sprite;
	public tk2dTextMesh bannertitle_text;
	public Animator anim;

	public Material human_mat;
	public Renderer human_renderer;
	public Texture[] human_textures;
	public Texture human_texture;
	public Texture[] zombie_textures;
	public Texture zombie_texture;

	public Transform zombieTr;
	public Transform zombieTrBanner;

	public tk2dTextMesh maintitle_text;
	public tk2dTextMesh subtitle_text;
	public tk2dTextMesh descriptionexploration_text;
	public tk2dUIScrollableArea myscrollarea;

	public tk2dTextMesh valuetxt_coins;
	public tk2dTextMesh valuetxt_gold;
	public tk2dTextMesh valuetxt_spankys;
	public tk2dTextMesh valuetxt_hollow;
	public tk2dTextMesh valuetxt_radar;
	public tk2dTextMesh valuetxt_dogs;
	public tk2dTextMesh valuetxt_missiles;
	public tk2dTextMesh valuetxt_energy;
	public tk2dBaseSprite icon_money;
	public tk2dBaseSprite icon_gold;
	public tk2dBaseSprite icon_spankys;
	public tk2dBaseSprite icon_hollow;
	public tk2dBaseSprite icon_radar;
	public tk2dBaseSprite icon_dogs;
	public tk2dBaseSprite icon_missiles;
	public tk2dBaseSprite icon_energy;

	public tk2dSlicedSprite energia_explorador_sprite;
	public tk2dTextMesh barralife_text;

	private bool esta_explorando=true;
	/// <summary>
	/// Life from 0 to 100. At 0 or below, update_main switches to the dead path.
	/// </summary>
	private int energia_explorador=100;

	/// <summary>
	/// Timestamps in the seconds returned by ConvertTime.convert_seconds. A value of 0 means not
	/// set.
	/// </summary>
	private int datetime_empezo_explorar=0;
	private int datetime_decidio_regresar=0;
	private int datetime_ultimo_login=0;
	
	private int boy_coins=0;
	private int boy_gold=0;
	private int boy_spankys=0;
	private int boy_hollow=0;
	private int boy_radar=0;
	private int boy_dogs=0;
	private int boy_missiles=0;
	private int boy_energy=0;

	public GameObject btn_close;
	public GameObject btn_recoger;
	public GameObject btn_explorar;
	public GameObject btn_regresar;


	private int datetime_ultimo_evento=0;

	/// <summary>
	/// Chooses whether update_description_text snaps the log to the bottom. check_scroll keeps it
	/// true only while the view sits above 80% scrolled.
	/// </summary>
	private bool update_scroll=true;
	/// <summary>
	/// Set by hack_Clock so that OnDisable skips writing the last-login time.
	/// </summary>
	private bool temp_disable = false;

	public GameObject btn_right;
	public GameObject btn_left;
	public GameObject Blocked_Obj;

	public tk2dTextMesh diaslogueados_txt;
	public tk2dTextMesh diaslogueadosObjetivo_txt;

	/// <summary>
	/// Day thresholds for unlocking explorers 2 and 3. Start compares with a strict '&gt;', so
	/// dayslogged must exceed them.
	/// </summary>
	private int diaslogueadosobjetive1 = 3;
	private int diaslogueadosobjetive2 = 6;

	/// <summary>
	/// Set by recuperar_datos_explorador when the stored last login lies in the future. While set,
	/// the pause, disable and switch handlers return early and Starting hides every action button.
	/// </summary>
	private bool errorTime;

	private int idLast_Action=0;
	private int idLast_SubAction=0;
	private int idLast_SubActionTwo=0;


	void OnDisable(){
		// Storing the logout time here lets the next Starting replay missed events in
		// add_multiple_events.
		if(temp_disable) return;
		if(errorTime) return;
		Debug.Log ("disable Explorador");
		datetime_ultimo_login=(int)ConvertTime.convert_seconds(System.DateTime.Now);
		PlayerPrefs.SetInt ("boy_lastlogintime"+ExplorerID,datetime_ultimo_login);
	}

	void hack_Clock(){
		temp_disable = true;
	}

	void OnApplicationPause(bool pauseStatus){
		if(errorTime) return;
		// On resume, pending invokes are cancelled before Starting runs again. Otherwise a second
		// update_main repetition and another addevent chain would stack on the old ones.
		if(pauseStatus==false)//viene de una pausa
		{
			Debug.LogWarning("EXPLORADOR VIENE DE UNA PAUSA");
			CancelInvoke ("update_main");
			CancelInvoke("addevent");
			Starting();
		}else{
			Debug.LogWarning("EXPLORADOR SE VA A PAUSA");
			datetime_ultimo_login=(int)ConvertTime.convert_seconds(System.DateTime.Now);
			PlayerPrefs.SetInt ("boy_lastlogintime"+ExplorerID,datetime_ultimo_login);
		}
	}

	void OnEnable(){


	
	}
	void Start(){
	
		
		// Unlock flags are only ever set to 1 here. update_lockedOrNot reads them through
		// "ExplorerAvailable"+ExplorerID.
		if(DeadHunter.dayslogged > diaslogueadosobjetive1 && PlayerPrefs.GetInt("ExplorerAvailable2", 0) == 0){
			PlayerPrefs.SetInt("ExplorerAvailable2", 1);
		}
		if(DeadHunter.dayslogged > diaslogueadosobjetive2 && PlayerPrefs.GetInt("ExplorerAvailable3", 0) == 0){
			PlayerPrefs.SetInt("ExplorerAvailable3", 1);
		}

		if(anim_banner.isActiveAndEnabled) anim_banner.SetBool("isRunning",true);

		if(!PlayerPrefs.HasKey("boy_starttime1")){
			resetOnStart=true;
		}


		if(resetOnStart) 
		{
			reset_datos_explorador();
			update_human_body();
		}
		// The short delay defers the restore by 0.1 s rather than running it inside Start itself.
		Invoke("Starting",0.1f);
	
	}

	void OpenMainWindow(){
			mainWindow.SetActive(true);
			obj_banner.SetActive(false);
			update_human_body();
			update_scrollArea();
			DeadHunter.is_ui_window_opened=true;
			
			update_btn_leftRight();
	}

	void update_lockedOrNot(){

		// Explorer 1 is always unlocked. Others need their flag set to 1 by Start.
		if(PlayerPrefs.GetInt("ExplorerAvailable"+ExplorerID) == 1 || ExplorerID == 1)
		{
			Blocked_Obj.SetActive(false);
			update_main();

		}else{
			Blocked_Obj.SetActive(true);

			// A locked explorer shows no action buttons. update_main is not called, so its title
			// and timers stay as they were.
			if(btn_explorar.activeSelf) btn_explorar.SetActive(false);
			if(btn_regresar.activeSelf) btn_regresar.SetActive(false);
			if(btn_recoger.activeSelf) btn_recoger.SetActive(false);

			// The count shown is dayslogged + 1, one higher than the value the unlock check
			// compares.
			diaslogueados_txt.text = LoadLanguage.gettext("Dias consecutivos jugados") + ":" + (DeadHunter.dayslogged + 1);
			diaslogueados_txt.Commit();
			if(ExplorerID == 2){
				diaslogueadosObjetivo_txt.text = LoadLanguage.gettext("Dias consecutivos jugados necesarios para desbloquear este explorador") + ":" + diaslogueadosobjetive1;
			}
			if(ExplorerID == 3){
				diaslogueadosObjetivo_txt.text = LoadLanguage.gettext("Dias consecutivos jugados necesarios para desbloquear este explorador") + ":" + diaslogueadosobjetive2;
			}
			diaslogueadosObjetivo_txt.Commit();
		}
	
	}

	void update_btn_leftRight(){
		// Arrows follow the ends of the 1..3 range: explorer 1 shows only the right arrow, 3 shows
		// only the left, and 2 shows both.
		switch(ExplorerID){
			case 1:
				if(btn_right.activeSelf==false)btn_right.SetActive(true);
				if(btn_left.activeSelf)btn_left.SetActive(false);
				
				break;
			case 2:
				
				if(btn_right.activeSelf==false)btn_right.SetActive(true);
				if(btn_left.activeSelf==false)btn_left.SetActive(true);
				
				break;
			case 3:
				if(btn_right.activeSelf)btn_right.SetActive(false);
				if(btn_left.activeSelf==false)btn_left.SetActive(true);
				
				break;
		}
	}

	void NextExplorer(){
		if(errorTime) return;

		// The current explorer's last-login time is saved before the ID changes, because the pref
		// key depends on ExplorerID.
		datetime_ultimo_login=(int)ConvertTime.convert_seconds(System.DateTime.Now);
		PlayerPrefs.SetInt ("boy_lastlogintime"+ExplorerID,datetime_ultimo_login);
		ExplorerID++;
		// Clamped, so pressing past the last explorer reloads explorer 3.
		if(ExplorerID>3) ExplorerID = 3;
		CancelInvoke("addevent");
		CancelInvoke("update_main");
		Starting();
	}
	void PreviousExplorer(){
		if(errorTime) return;
		datetime_ultimo_login=(int)ConvertTime.convert_seconds(System.DateTime.Now);
		PlayerPrefs.SetInt ("boy_lastlogintime"+ExplorerID,datetime_ultimo_login);
		ExplorerID--;
		if(ExplorerID<1) ExplorerID = 1;
		CancelInvoke("addevent");
		CancelInvoke("update_main");
		Starting();
	}
	/// <summary>
	/// Rebuilds everything for the current ExplorerID. It either resets to idle (resetOnStart) or
	/// restores from prefs. It then schedules the right timers and refreshes the model, title, loot
	/// counters, log, arrows and lock overlay.
	/// </summary>
	void Starting(){

		

		obj_banner.SetActive(true);
		
		if(resetOnStart){
			
			listo_para_explorar();
			
		}else{
			
			recuperar_datos_explorador();

			if(errorTime){
				if(btn_explorar.activeSelf) btn_explorar.SetActive(false);
				if(btn_regresar.activeSelf) btn_regresar.SetActive(false);
				if(btn_recoger.activeSelf) btn_recoger.SetActive(false);
				return;
			}
			
			// Three cases. A living explorer who is out gets update_main each second. If still
			// outbound, the missed events are also replayed and the random event chain is
			// restarted after 5 s. An idle explorer is reset with the intro lines. Any other
			// state, such as a dead one, gets only the repeating update_main.
			if(!is_dead && esta_explorando)
			{
				if(!esta_volviendo)
				{
					add_multiple_events(); Invoke("addevent",5f);
				}
				InvokeRepeating("update_main",0f,1f);
			}else if(!esta_explorando && !esta_volviendo)
			{
				listo_para_explorar();
			}else
			{
				InvokeRepeating("update_main",0f,1f);
			}
		}

		
			update_human_body();
			update_main();
			update_values_text();
			update_description_text();
			update_scrollArea();

			update_btn_leftRight();

			update_lockedOrNot();	


			

	}
	
	/// <summary>
	/// Wipes the explorer and then logs two intro lines. The -1 moment makes addevent omit the
	/// timestamp prefix.
	/// </summary>
	void listo_para_explorar(){
		reset_datos_explorador();
		addevent("^5"+LoadLanguage.gettext("The further out he go, the better the rewards he will find")+"^2",-1);
		addevent(LoadLanguage.gettext("Make sure you bring him home before he die!"),-1);
	}
	
	/// <summary>
	/// Clears everything first and then stores a fresh start time. That nonzero start time with a
	/// zero return time is what later reloads as outbound. The true flag on the first event starts
	/// the random 4-8 s event chain.
	/// </summary>
	void empezar_a_explorar(){
		Debug.Log ("empezar a explorar");
		resetOnStart=false;
		reset_datos_explorador();
		datetime_empezo_explorar=(int)ConvertTime.convert_seconds(System.DateTime.Now);
		PlayerPrefs.SetInt ("boy_starttime"+ExplorerID,datetime_empezo_explorar);
		esta_explorando=true;
		InvokeRepeating("update_main",0f,1f);
		addevent(LoadLanguage.gettext("Comienza la aventura")+"!",true);
		update_human_body();
	}
	
	/// <summary>
	/// Cancels both timers before zeroing, so no pending update_main or addevent runs against the
	/// cleared state. Every per-explorer pref is written back to its initial value, with life at
	/// 100, and the resurrect deadline is deleted.
	/// </summary>
	void reset_datos_explorador(){

		CancelInvoke("addevent");
		CancelInvoke("update_main");

		datetime_empezo_explorar=0;
		datetime_decidio_regresar=0;
		datetime_ultimo_login=0;
		datetime_ultimo_evento=0;

		PlayerPrefs.SetInt ("boy_starttime"+ExplorerID,datetime_empezo_explorar);
		PlayerPrefs.SetInt ("boy_returntime"+ExplorerID,0);
		PlayerPrefs.SetInt ("boy_lastlogintime"+ExplorerID,0);
		
		PlayerPrefs.SetInt ("boy_life"+ExplorerID,100);
		PlayerPrefs.SetInt ("boy_coins"+ExplorerID,0);
		PlayerPrefs.SetInt ("boy_gold"+ExplorerID,0);
		PlayerPrefs.SetInt ("boy_spankys"+ExplorerID,0);
		PlayerPrefs.SetInt ("boy_hollow"+ExplorerID,0);
		PlayerPrefs.SetInt ("boy_radar"+ExplorerID,0);
		PlayerPrefs.SetInt ("boy_dogs"+ExplorerID,0);
		PlayerPrefs.SetInt ("boy_missiles"+ExplorerID,0);
		PlayerPrefs.SetInt ("boy_energy"+ExplorerID,0);


		energia_explorador=100;
		boy_coins=0;
		boy_gold=0;
		boy_spankys=0;
		boy_hollow=0;
		boy_radar=0;
		boy_dogs=0;
		boy_missiles=0;
		boy_energy=0;


		esta_explorando=false;
		esta_volviendo=false;
		is_dead=false;
		PlayerPrefs.SetInt ("boy_isdead"+ExplorerID,0);
		is_recogerpremio=false;
		PlayerPrefs.SetInt ("boy_recogerpremio"+ExplorerID,0);

		energia_explorador_sprite.color=new Color(0f,1f,0f,1f);
		barralife_text.text="100/100";
		barralife_text.Commit();

		PlayerPrefs.DeleteKey("boy_resucita"+ExplorerID);
		
		ExploradorLogger.explorator_add_line(string.Empty,true,ExplorerID);
	}
	
	
	/// <summary>
	/// Material 0 carries the human texture and material 1 the zombie texture. The zombie layer's
	/// alpha rises as life falls: 0.01*(100-life) gives 0 at full life and 0.7 at 30.
	/// </summary>
	void update_human_body(){
		

		human_renderer.materials[0].mainTexture = human_textures[ExplorerID-1];
		human_renderer.materials[1].mainTexture = zombie_textures[ExplorerID-1];

		if(is_dead==false)
		{
			
			human_renderer.materials[1].SetColor("_Color", new Color(1f,1f,1f,0.01f*(100-energia_explorador)));
			
			// The two outbound and returning branches give the zombie transform different fixed
			// angles. The idle branch uses the same angles as the returning one.
			if(esta_explorando && !esta_volviendo)
			{
				
				if(anim != null && anim.isActiveAndEnabled) anim.SetBool("isRunning",true);
				zombieTr.eulerAngles=new Vector3(1f,-92f,382f);
				
				
			}else if(esta_explorando && esta_volviendo)
			{
				if(anim != null && anim.isActiveAndEnabled)	anim.SetBool("isRunning",true);
				zombieTr.eulerAngles=new Vector3(6f,113f,340f);
				
			}else if(!esta_explorando && !esta_volviendo)
			{
				zombieTr.eulerAngles=new Vector3(6f,113f,340f);

				if(anim != null && anim.isActiveAndEnabled)	anim.SetBool("isRunning",false);
			}
			
		}else
		{
			human_renderer.materials[1].SetColor("_Color", new Color(1f,1f,1f,1f));

			if(anim != null && anim.isActiveAndEnabled){
				anim.SetBool("isZombie",true);
				anim.SetBool("isRunning",false);
			}
		}
		
		
	}
	
	void recuperar_datos_explorador(){
		datetime_empezo_explorar=PlayerPrefs.GetInt ("boy_starttime"+ExplorerID,0);
		datetime_decidio_regresar=PlayerPrefs.GetInt ("boy_returntime"+ExplorerID,0);
		datetime_ultimo_login=PlayerPrefs.GetInt ("boy_lastlogintime"+ExplorerID,0);


		int now = (int)ConvertTime.convert_seconds(System.DateTime.Now);
		// A stored last login later than the current time marks a time error. Both timestamps must
		// be nonzero, so an untouched or reset explorer never trips it.
		if(datetime_ultimo_login > 0 && datetime_empezo_explorar>0 && datetime_ultimo_login > now)
		{
			addevent("^5"+LoadLanguage.gettext("Time Error!")+"^2",-1);
			errorTime=true; 
		}
		
		// The state is derived only from the two timestamps. Start>0 with return=0 means outbound,
		// both >0 means returning, and anything else means idle.
		if(datetime_empezo_explorar>0 && datetime_decidio_regresar==0)
		{
			esta_explorando=true;
			esta_volviendo=false;
		}else if(datetime_empezo_explorar>0 && datetime_decidio_regresar>0)
		{
			esta_explorando=true;
			esta_volviendo=true;
		}else{
			esta_explorando=false;
			esta_volviendo=false;
		}
		

		if(PlayerPrefs.GetInt ("boy_isdead"+ExplorerID,0)==0){
			is_dead=false;
		}else{
			is_dead=true;
		}

		is_recogerpremio=(PlayerPrefs.GetInt ("boy_recogerpremio"+ExplorerID,0)==0) ? false : true;
		
		
		
		// The model is refreshed before life is read back, so its zombie alpha here uses the life
		// value still in memory.
		update_human_body();
		
		energia_explorador=PlayerPrefs.GetInt ("boy_life"+ExplorerID,0);
		boy_coins=PlayerPrefs.GetInt ("boy_coins"+ExplorerID,0);
		boy_gold=PlayerPrefs.GetInt ("boy_gold"+ExplorerID,0);
		boy_spankys=PlayerPrefs.GetInt ("boy_spankys"+ExplorerID,0);
		boy_hollow=PlayerPrefs.GetInt ("boy_hollow"+ExplorerID,0);
		boy_radar=PlayerPrefs.GetInt ("boy_radar"+ExplorerID,0);
		boy_dogs=PlayerPrefs.GetInt ("boy_dogs"+ExplorerID,0);
		boy_missiles=PlayerPrefs.GetInt ("boy_missiles"+ExplorerID,0);
		boy_energy=PlayerPrefs.GetInt ("boy_energy"+ExplorerID,0);
	}
	
	
	/// <summary>
	/// Parameterless form, used as the Invoke target. It generates a random event and reschedules
	/// itself.
	/// </summary>
	void addevent(){
		addevent(string.Empty,true);
	}

	void addevent(bool invokerandom){
		addevent(string.Empty,invokerandom);
	}
	
	/// <summary>
	/// Returns without logging or rescheduling while a prize is waiting, the explorer is dead, or
	/// he is returning. Any of these ends the random chain. The timestamp is seconds since the
	/// start, or 0 when no start time is set.
	/// </summary>
	void addevent(string eventotxt,bool invokerandom){
		if(is_recogerpremio) return;
		if(is_dead) return;
		if(esta_volviendo) return;
		int fecha_total = (int)ConvertTime.convert_seconds(System.DateTime.Now)-datetime_empezo_explorar;
		if(datetime_empezo_explorar==0) fecha_total=0;
		
		string myevent= string.Empty;
		
		// Given text is logged with a timestamp. An empty string means a generated event, which
		// also applies its loot and damage.
		if(eventotxt!=string.Empty){
			
			myevent = secondsToFormatEvents(fecha_total) +" "+eventotxt;
			
		}else{
		
			myevent = EventoGenerado(fecha_total);
			
		}
		
		ExploradorLogger.explorator_add_line(myevent,ExplorerID);
		
		update_description_text();
		update_values_text();
		
		if(invokerandom)
		{
			// Reschedules itself at a random 4-8 s delay. This is how the event stream keeps going
			// while the window is live.
			Invoke("addevent",Random.Range(4f,8f));
		}
	}
	

	void addevent(string eventotxt,int momento_determinado,int GradientColor){
		
		if(is_recogerpremio) return;
		if(is_dead) return;
		

			
		// Wraps the timestamped line between a ^GradientColor marker and ^2, the same marker pair
		// used around highlighted text elsewhere here.
		string myevent=string.Concat("^",GradientColor,secondsToFormatEvents(momento_determinado)," ",eventotxt,"^2");
			
		
		
		ExploradorLogger.explorator_add_line(myevent,ExplorerID);
		
		update_description_text();
		
		
	}

	void addevent(string eventotxt,int momento_determinado){
		
		if(is_recogerpremio) return;
		if(is_dead) return;
		
		
		
		string myevent=secondsToFormatEvents(momento_determinado) + " " + eventotxt;
		// A negative moment, such as the -1 used by the intro lines, drops the timestamp and logs
		// the bare text.
		if(momento_determinado<0) myevent = eventotxt;
		
		
		ExploradorLogger.explorator_add_line(myevent,ExplorerID);
		
		update_description_text();
		
		
	}
	
	/// <summary>
	/// Replays, in one go, the 10-second event slots missed since the last login. Each slot changes
	/// loot and life through EventoGenerado, but only the last slots are written to the log.
	/// </summary>
	void add_multiple_events(){
		
		if(is_recogerpremio) return;
		if(is_dead) return;
		if(esta_volviendo) return;
		
		int segundos_transcurridos = (int)ConvertTime.convert_seconds(System.DateTime.Now);
		int intervals=10;// evento cada X segundos
		int eventos_en_controller = 80; // Numero de eventos que se mostraran individualmente
		int eventos_max = 3200; // Numero maximo de eventos generados

		// Integer division by 10. For example, 600 s away gives 60 slots. A stored last login of 0
		// makes the difference huge, so the 3200 cap applies.
		int num_events = Mathf.FloorToInt((segundos_transcurridos-datetime_ultimo_login)/intervals);
	
		if (num_events > eventos_max) {
			num_events = eventos_max;
		}


		for(int i=0;i<num_events;i++)
		{
			// Each slot is stamped as elapsed exploring time: last login minus start, plus 10 s
			// per slot.
			int temp_segundos = datetime_ultimo_login-datetime_empezo_explorar+(i*intervals);
			string temp_loginTime = EventoGenerado(temp_segundos);
			
			// Only slots within the last 80 are logged. With 100 slots, i = 0..20 are applied
			// silently. Once life is at 3 or less every slot is logged, and the loop stops as soon
			// as life reaches 0.
			if(num_events - i < eventos_en_controller || energia_explorador<=3)
			   ExploradorLogger.explorator_add_line(temp_loginTime,ExplorerID);
			
			if(energia_explorador<=0)break;
		}
		update_main();
		update_description_text();
		update_values_text();
		
	}
	
	
	/// <summary>
	/// Rolls one action through ExplorerActions.random_action and reads the result from its static
	/// myLastAction. Each found amount or damage is added to the running totals and saved to prefs
	/// straight away, so a quit mid-run keeps it. The returned line is the timestamp plus the
	/// title, with one highlighted clause per effect.
	/// </summary>
	string EventoGenerado(int segundo_explorado){
		
		// Generamos la accion para este segundo
		
		int total_consumibles = boy_spankys + boy_hollow + boy_radar;
		ExplorerActions.random_action(segundo_explorado,boy_coins, boy_gold,boy_energy,total_consumibles,boy_dogs,boy_missiles);
		
		// Aadimos texto - titulo
		string eventotxt = secondsToFormatEvents(segundo_explorado)+ " " + ExplorerActions.myLastAction.title;
		if(ExplorerActions.myLastAction.coins>0 || ExplorerActions.myLastAction.spankys>0)
			Debug.Log("evento:"+eventotxt+ " coins:"+ExplorerActions.myLastAction.coins +  " Spankys:"+ ExplorerActions.myLastAction.spankys);
		
		// Aadimos texto - dinero encontrado
		if(ExplorerActions.myLastAction.coins>0)
		{
			// Unity's integer Random.Range excludes the upper bound, so a cap of 10 yields 1..9,
			// and a cap of 1 yields 1.
			int dinero_encontrado = Random.Range(1,ExplorerActions.myLastAction.coins);
			boy_coins+=dinero_encontrado;
			eventotxt+=".^5"+LoadLanguage.gettext("Que suerte! he encontrado Dinero")+":"+dinero_encontrado+"^2";
			
			PlayerPrefs.SetInt ("boy_coins"+ExplorerID,boy_coins);
			
		}
		// Aadimos texto - damage
		if(ExplorerActions.myLastAction.damageMax>0)
		{
			int t_damage = Random.Range(1,ExplorerActions.myLastAction.damageMax);
			// Damage is halved and floored on the way home. For example, 7 becomes 3.
			if(esta_volviendo) t_damage=Mathf.FloorToInt(t_damage *0.5f);
			
			eventotxt+=".^5"+LoadLanguage.gettext("Sufro")+" "+t_damage+" "+LoadLanguage.gettext("damage")+"^2";
			energia_explorador-=t_damage;
			
			PlayerPrefs.SetInt ("boy_life"+ExplorerID,energia_explorador);
			
		}
		// Aadimos texto - gold encontrado
		if(ExplorerActions.myLastAction.gold>0 && !esta_volviendo)
		{
			int t_gold = Random.Range(1,ExplorerActions.myLastAction.gold);
			eventotxt+=".^5"+LoadLanguage.gettext("He encontrado Oro")+" "+t_gold+"^2";
			boy_gold+=t_gold;
			
			PlayerPrefs.SetInt ("boy_gold"+ExplorerID,boy_gold);
			
		}
		// Aadimos texto - Spankys cuando no regresa
		if(ExplorerActions.myLastAction.spankys>0 && !esta_volviendo)
		{
			int t_amount = ExplorerActions.myLastAction.spankys;
			eventotxt+=".^5"+LoadLanguage.gettext("He encontrado Spankys")+" "+t_amount+"^2";
			boy_spankys+=t_amount;
			
			PlayerPrefs.SetInt ("boy_spankys"+ExplorerID,boy_spankys);
			
		}
		
		// Aadimos texto - Bullets cuando no regresa
		if(ExplorerActions.myLastAction.bullets>0 && !esta_volviendo)
		{
			int t_amount = ExplorerActions.myLastAction.bullets;
			eventotxt+=".^5"+LoadLanguage.gettext("He encontrado Hollow Bullets")+" "+t_amount+"^2";
			boy_hollow+=t_amount;
			
			PlayerPrefs.SetInt ("boy_hollow"+ExplorerID,boy_hollow);
			
		}
		
		// Aadimos texto - radars cuando no regresa
		if(ExplorerActions.myLastAction.radar>0 && !esta_volviendo)
		{
			int t_amount = ExplorerActions.myLastAction.radar;
			eventotxt+=".^5"+LoadLanguage.gettext("He encontrado Radares")+" "+t_amount+"^2";
			boy_radar+=t_amount;
			
			PlayerPrefs.SetInt ("boy_radar"+ExplorerID,boy_radar);
			
		}
		
		
		// Aadimos texto - dogs encontrado
		if(ExplorerActions.myLastAction.dogs>0)
		{
			int t_amount = Random.Range(1,ExplorerActions.myLastAction.dogs);
			eventotxt+=".^5"+LoadLanguage.gettext("He encontrado Perros de ayuda")+" "+t_amount+"^2";
			boy_dogs+=t_amount;
			
			PlayerPrefs.SetInt ("boy_dogs"+ExplorerID,boy_dogs);
			
		}
		
		// Aadimos texto - missiles encontrado
		if(ExplorerActions.myLastAction.missil>0)
		{
			int t_amount = Random.Range(1,ExplorerActions.myLastAction.missil);
			
			eventotxt+=".^5"+LoadLanguage.gettext("He encontrado Misiles de Bazooka")+" "+t_amount+"^2";
			boy_missiles+=t_amount;
			
			PlayerPrefs.SetInt ("boy_missiles"+ExplorerID,boy_missiles);
			
		}
		
		
		// Aadimos texto - energia encontrado
		if(ExplorerActions.myLastAction.energy>0)
		{
			// Energy always adds exactly 1, whatever positive amount the action carries.
			int t_amount = 1;
			
			eventotxt+=".^5"+LoadLanguage.gettext("He encontrado Energia")+" "+t_amount+"^2";
			boy_energy+=t_amount;
			
			PlayerPrefs.SetInt ("boy_energy"+ExplorerID,boy_energy);
			
		}
		
		return eventotxt;
	}
	
	
	void update_description_text(){
		string logger_text = ExploradorLogger.loggertxt(ExplorerID);
		descriptionexploration_text.text = logger_text;
		descriptionexploration_text.Commit();
		if(myscrollarea.isActiveAndEnabled)
		{
			// The content length follows the measured text height, with a minimum of 20. The view
			// snaps to the bottom when the player is already near it or when the content is
			// shorter than 80.
			float size_text = descriptionexploration_text.GetEstimatedMeshBoundsForString(logger_text).size.y;
			myscrollarea.ContentLength = Mathf.Max(20f, size_text);
			
			
			if(update_scroll || myscrollarea.ContentLength<80f) myscrollarea.SetScrollPercentWithoutEvent(1f);
		}
	}
	/// <summary>
	/// Same measurement as update_description_text, but it always snaps to the bottom. It is used
	/// when the window opens and on each Starting.
	/// </summary>
	void update_scrollArea(){
		if(myscrollarea.isActiveAndEnabled)
		{
			
			string logger_text = ExploradorLogger.loggertxt(ExplorerID);
			
			float size_text = descriptionexploration_text.GetEstimatedMeshBoundsForString(logger_text).size.y;
			
			myscrollarea.ContentLength = Mathf.Max(20f, size_text);
			
			myscrollarea.SetScrollPercentWithoutEvent(1f);
			
		}
	}

	void check_scroll(){
		if(myscrollarea.isActiveAndEnabled){
			if(myscrollarea.Value>0.8f)
				update_scroll=true;
			else
				update_scroll=false;
			
		}
	}
	
	/// <summary>
	/// Runs once a second. It sets the title and buttons for the current state, finishes the trip
	/// home when its time is up, draws the life bar, and handles death and the 30-second resurrect
	/// countdown.
	/// </summary>
	void update_main(){
		int now = (int)ConvertTime.convert_seconds(System.DateTime.Now);
		int t_segundos= now-datetime_empezo_explorar;
		int secs;
		
		if(esta_explorando && !esta_volviendo)
		{
			maintitle_text.text=LoadLanguage.gettext("Explorando durante")+" "+secondsToFormatTitle(t_segundos);
			if(btn_explorar.activeSelf) btn_explorar.SetActive(false);
			if(btn_regresar.activeSelf==false) btn_regresar.SetActive(true);
			if(btn_recoger.activeSelf) btn_recoger.SetActive(false);
			
		}else if(esta_explorando && esta_volviendo)
		{
			// The trip home takes one eighth of the outbound time. For example, with start at 1000
			// and return at 1800, arrival is at 1800 + 800/8 = 1900, so at now = 1850 the
			// countdown shows 50 s.
			secs= datetime_decidio_regresar+
					Mathf.FloorToInt((datetime_decidio_regresar-datetime_empezo_explorar)/8) - now;
			maintitle_text.text=LoadLanguage.gettext("Regresando en")+" "+secondsToFormatTitle(secs);
			if(secs <= 0){
				CancelInvoke("update_main");
				maintitle_text.text=LoadLanguage.gettext("Has llegado a salvo!");
				maintitle_text.Commit();

				// The arrival line is stamped with the exact arrival moment. now minus start plus
				// secs equals arrival minus start, even when the check runs late.
				addevent(LoadLanguage.gettext("Por fin he llegado, creia que no llegaria nunca"), (now-datetime_empezo_explorar+secs));
				
				// Arrival sets the pending-prize flag and clears both travel flags in memory.
				// recoger_recompensas pays out and resets.
				is_recogerpremio=true;
				PlayerPrefs.SetInt ("boy_recogerpremio"+ExplorerID,1);
				esta_explorando=false;
				esta_volviendo=false;
				
				update_human_body();
				
				if(btn_explorar.activeSelf) btn_explorar.SetActive(false);
				if(btn_regresar.activeSelf) btn_regresar.SetActive(false);
				if(btn_recoger.activeSelf==false) btn_recoger.SetActive(true);
			}else
			{
				if(btn_explorar.activeSelf) btn_explorar.SetActive(false);
				if(btn_regresar.activeSelf) btn_regresar.SetActive(false);
				if(btn_recoger.activeSelf) btn_recoger.SetActive(false);
			}
		}else if(!esta_explorando && !esta_volviendo)
		{
			// A pending prize freezes the window on the arrival title with only the collect button
			// shown. Both timers are stopped.
			if(is_recogerpremio && !is_dead)
			{
				CancelInvoke("update_main");
				CancelInvoke("addevent");

				maintitle_text.text=LoadLanguage.gettext("Has llegado a salvo!");
				if(btn_explorar.activeSelf) btn_explorar.SetActive(false);
				if(btn_regresar.activeSelf) btn_regresar.SetActive(false);
				if(btn_recoger.activeSelf==false) btn_recoger.SetActive(true);
				
			}else if(!is_recogerpremio && !is_dead)
			{
				maintitle_text.text=LoadLanguage.gettext("Esperando a salir");
				if(btn_explorar.activeSelf==false) btn_explorar.SetActive(true);
				if(btn_regresar.activeSelf) btn_regresar.SetActive(false);
				if(btn_recoger.activeSelf) btn_recoger.SetActive(false);
				
			}
			
		
		}
		
		// Bar width is 255 * life / 100, with at least 1. For example, life 40 gives 102, and life
		// at 0 or below gives 1.
		energia_explorador_sprite.dimensions = new Vector2(Mathf.Max(1,255*energia_explorador/100),32f);
		barralife_text.text = energia_explorador + "/100";
		barralife_text.Commit ();
		
		if(energia_explorador<=0){
			
			energia_explorador_sprite.color=new Color(1f,0f,0f,1f);
			maintitle_text.text=LoadLanguage.gettext("Has muerto por el camino!");
			if(btn_close.activeSelf==false)btn_close.SetActive(true);
			if(btn_explorar.activeSelf) btn_explorar.SetActive(false);
			if(btn_regresar.activeSelf) btn_regresar.SetActive(false);
			if(btn_recoger.activeSelf) btn_recoger.SetActive(false);
			
			// Runs once per death. It stores a resurrect time 30 s ahead, stops the event chain
			// and clears any pending prize. Later ticks only show the countdown.
			if (!is_dead)
			{
				is_dead = true;
				anim.SetBool("isZombie",true);
				anim.SetBool("isRunning",false);
				
				CancelInvoke("addevent");
				
				PlayerPrefs.SetInt ("boy_isdead"+ExplorerID,1);
				is_recogerpremio=false;
				PlayerPrefs.SetInt ("boy_recogerpremio"+ExplorerID,0);
				
				secs = (int)ConvertTime.convert_seconds(System.DateTime.Now.AddSeconds(30));
				PlayerPrefs.SetInt ("boy_resucita"+ExplorerID,secs);
				
				if(DeadHunter.sendGA) GameAnalyticsSDK.GA_Design.NewEvent("Explorer:MinutosExplorados:Muerto:"+ Mathf.FloorToInt((t_segundos)/60));
			}
		}else{
			energia_explorador_sprite.color=new Color(0f,1f,0f,1f);
			if(anim.isActiveAndEnabled)
				anim.SetBool("isZombie",false);
		}
		
		

		if(is_dead)
		{
			// When the countdown reaches 0, the explorer is wiped and Starting restores him as
			// idle.
			int t_resucitaIn = PlayerPrefs.GetInt("boy_resucita"+ExplorerID,0) - now;
			if(t_resucitaIn>0)
			{
				maintitle_text.text=LoadLanguage.gettext("Proximo explorador en")+" "+t_resucitaIn+" "+LoadLanguage.gettext("segundos");
			    maintitle_text.Commit();
			}else{
				reset_datos_explorador();
				Starting();
			} 
		}
		
		
		
		maintitle_text.Commit();
	}
	
	void update_values_text(){
		// Each counter shows its number at full icon opacity. At zero or below, the text is empty
		// and the icon drops to 25% alpha.
		if(boy_coins>0)
		{
			valuetxt_coins.text=boy_coins+"";
			icon_money.color=new Color(1f,1f,1f,1f);
			
		}else
		{
			valuetxt_coins.text=string.Empty;
			icon_money.color=new Color(1f,1f,1f,0.25f);
		}
		valuetxt_coins.Commit();
		
		if(boy_gold>0)
		{
			valuetxt_gold.text=boy_gold+"";
			
			icon_gold.color=new Color(1f,1f,1f,1f);
			
		}else
		{
			valuetxt_gold.text=string.Empty;
			icon_gold.color=new Color(1f,1f,1f,0.25f);
		}
		valuetxt_gold.Commit();
		
		if(boy_spankys>0)
		{
			valuetxt_spankys.text=boy_spankys+"";
			
			icon_spankys.color=new Color(1f,1f,1f,1f);
			
		}else
		{
			valuetxt_spankys.text=string.Empty;
			icon_spankys.color=new Color(1f,1f,1f,0.25f);
		}
		valuetxt_spankys.Commit();
		
		if(boy_hollow>0)
		{
			valuetxt_hollow.text=boy_hollow+"";
			
			icon_hollow.color=new Color(1f,1f,1f,1f);
			
		}else
		{
			valuetxt_hollow.text=string.Empty;
			icon_hollow.color=new Color(1f,1f,1f,0.25f);
		}
		valuetxt_hollow.Commit();
		
		if(boy_radar>0)
		{
			valuetxt_radar.text=boy_radar+"";
			
			icon_radar.color=new Color(1f,1f,1f,1f);
			
		}else
		{
			valuetxt_radar.text=string.Empty;
			icon_radar.color=new Color(1f,1f,1f,0.25f);
		}
		valuetxt_radar.Commit();
		
		if(boy_dogs>0)
		{
			valuetxt_dogs.text=boy_dogs+"";
			
			icon_dogs.color=new Color(1f,1f,1f,1f);
			
		}else
		{
			valuetxt_dogs.text=string.Empty;
			icon_dogs.color=new Color(1f,1f,1f,0.25f);
		}
		valuetxt_dogs.Commit();
		
		if(boy_missiles>0)
		{
			valuetxt_missiles.text=boy_missiles+"";
			
			icon_missiles.color=new Color(1f,1f,1f,1f);
			
		}else
		{
			valuetxt_missiles.text=string.Empty;
			icon_missiles.color=new Color(1f,1f,1f,0.25f);
		}
		valuetxt_missiles.Commit();
		
		if(boy_energy>0)
		{
			valuetxt_energy.text=boy_energy+"";
			
			icon_energy.color=new Color(1f,1f,1f,1f);
			
		}else
		{
			valuetxt_energy.text=string.Empty;
			icon_energy.color=new Color(1f,1f,1f,0.25f);
		}
		valuetxt_energy.Commit();
	}
	
	void Update(){
	}
	
	
	/// <summary>
	/// Asks every ui_consumibles in the scene to refresh after a stock in SaveLoadData has changed.
	/// </summary>
	void update_consumibles_ui(){
		
		ui_consumibles[] uis_cons=FindObjectsOfType<ui_consumibles>();
		
		foreach(ui_consumibles ui_cons in uis_cons)
		{
			if(ui_cons)ui_cons.update_values();
		}
	}
	
	/// <summary>
	/// Pays each positive loot total into its game system: coins and gold through their controls,
	/// consumables through SaveLoadData, and energy through HeartsControl. It then logs analytics,
	/// resets the explorer, restarts it as idle and closes the window. Coins, gold and energy are
	/// only paid if their control exists in the scene.
	/// </summary>
	public void recoger_recompensas(){
		
		
		if(boy_coins>0)
		{
			moneycontrol moncontr= MonoBehaviour.FindObjectOfType<moneycontrol>();
			
			if(moncontr) moncontr.sumacoins(boy_coins,true);
			if(DeadHunter.sendGA) GameAnalyticsSDK.GA_Design.NewEvent("Explorer:Premio:Coins"+ boy_coins);
		}
		if(boy_gold>0)
		{
			goldcontrol goldctrl=MonoBehaviour.FindObjectOfType<goldcontrol>();
			
			if(goldctrl) goldctrl.sumacoins(boy_gold,true);
			if(DeadHunter.sendGA) GameAnalyticsSDK.GA_Design.NewEvent("Explorer:Premio:Gold"+ boy_gold);
		}
		if(boy_hollow>0)
		{
			int temp_bullets_hollow = SaveLoadData.loadInt("bullets_hollow",0);
			temp_bullets_hollow+=boy_hollow;
			
			SaveLoadData.saveInt("bullets_hollow",temp_bullets_hollow,false);
			
			update_consumibles_ui();
			if(DeadHunter.sendGA) GameAnalyticsSDK.GA_Design.NewEvent("Explorer:Premio:HollowBullets"+ boy_hollow);
		}

		if(boy_dogs>0)
		{
			int temp_dogs_received = SaveLoadData.loadInt("dogs_received",0);
			temp_dogs_received+=boy_dogs;
			
			SaveLoadData.saveInt("dogs_received",temp_dogs_received,false);
			
			update_consumibles_ui();
			if(DeadHunter.sendGA) GameAnalyticsSDK.GA_Design.NewEvent("Explorer:Premio:Dogs"+ boy_dogs);
		}
		if(boy_missiles>0)
		{
			int temp_missiles = SaveLoadData.loadInt("missiles",0);
			temp_missiles+=boy_missiles;
			
			SaveLoadData.saveInt("missiles",temp_missiles,true);
			
			update_consumibles_ui();
			if(DeadHunter.sendGA) GameAnalyticsSDK.GA_Design.NewEvent("Explorer:Premio:Missiles"+ boy_missiles);
		}
		
		if(boy_radar>0)
		{
			int temp_radar = SaveLoadData.loadInt("radarcells",0);
			temp_radar+=boy_radar;
			
			SaveLoadData.saveInt("radarcells",temp_radar,false);
			
			update_consumibles_ui();
			if(DeadHunter.sendGA) GameAnalyticsSDK.GA_Design.NewEvent("Explorer:Premio:Radar"+ boy_radar);
		}
		if(boy_spankys>0)
		{
			int temp_boy_spankys = SaveLoadData.loadInt("spankys",0);
			temp_boy_spankys+=boy_spankys;
			
			SaveLoadData.saveInt("spankys",temp_boy_spankys,false);
			
			update_consumibles_ui();
			if(DeadHunter.sendGA) GameAnalyticsSDK.GA_Design.NewEvent("Explorer:Premio:Spankys"+ boy_spankys);
		}
		if(boy_energy>0)
		{
			HeartsControl heartscontrol = MonoBehaviour.FindObjectOfType<HeartsControl>();
			
			if(heartscontrol)
			{
				// If the hearts would overflow, the excess is added to the stored "heartGift". For
				// example, max 5, actual 4 and energy 3 give an excess of 2. update_hearts still
				// receives the full amount in both branches.
				if(heartscontrol.actual_hearts + boy_energy <= heartscontrol.maxHearts){
					heartscontrol.update_hearts(boy_energy);
				}else {
					int energiaEnviarAMano = boy_energy - (heartscontrol.maxHearts - heartscontrol.actual_hearts);
					int heartGift = Mathf.Max (0, PlayerPrefs.GetInt ("heartGift", 0));
					heartGift += energiaEnviarAMano;
					
					heartscontrol.update_hearts(boy_energy);
					
					PlayerPrefs.SetInt ("heartGift", heartGift);
				}
					
				
			}

			if(DeadHunter.sendGA) GameAnalyticsSDK.GA_Design.NewEvent("Explorer:Premio:Energy"+ boy_energy);
		}
		
		if(DeadHunter.sendGA) {
			int MinutesTextType = Mathf.FloorToInt((((int)ConvertTime.convert_seconds(System.DateTime.Now)) - datetime_empezo_explorar)/60);
			GameAnalyticsSDK.GA_Design.NewEvent("Explorer:MinutosExplorados:ConExito:"+ MinutesTextType);

			GameAnalyticsSDK.GA_Design.NewEvent("Explorer:ExploradorID:" + ExplorerID);

		}

		reset_datos_explorador();
		
		
		Starting();
		close();
	}
	
	/// <summary>
	/// Has an effect only while outbound. The recorded return time fixes both the returning state
	/// on reload and the length of the trip home used in update_main.
	/// </summary>
	public void regresar(){
		if(esta_explorando && !esta_volviendo)
		{
			addevent("^5"+LoadLanguage.gettext("Vuelvo a casa!")+"^2",-1);
			
			esta_volviendo=true;
			datetime_decidio_regresar=(int)ConvertTime.convert_seconds(System.DateTime.Now);
			PlayerPrefs.SetInt ("boy_returntime"+ExplorerID,datetime_decidio_regresar);
			update_human_body();
			update_main();
		}

	}
	
	/// <summary>
	/// Hides the window, shows the banner again and clears the global window-open flag.
	/// </summary>
	public void close(){
		mainWindow.SetActive(false);
		obj_banner.SetActive(true);
		DeadHunter.is_ui_window_opened=false;
		if(anim_banner.isActiveAndEnabled)anim_banner.SetBool("isRunning",true);
	}
	
	/// <summary>
	/// Counts down a per-explorer "chkNE" pref, 30 by default, by one each second through Invoke,
	/// showing the remaining time in the title. At 0 it resets the explorer and calls Starting.
	/// </summary>
	void check_enviar_nuevo_explorador(){
		int temp_espera_nueva_expedicion =PlayerPrefs.GetInt("chkNE"+ExplorerID,30);
		
		
		if(temp_espera_nueva_expedicion>0)
		{
			temp_espera_nueva_expedicion--;
			PlayerPrefs.SetInt("chkNE"+ExplorerID,temp_espera_nueva_expedicion);
			Invoke("check_enviar_nuevo_explorador",1);
			
			maintitle_text.text=LoadLanguage.gettext("Proximo explorador en")+" "+temp_espera_nueva_expedicion+" "+LoadLanguage.gettext("segundos");
			maintitle_text.Commit();
		}else
		{

			reset_datos_explorador();
			Starting();
			
			
		}
	}
	
	/// <summary>
	/// Formats seconds as h:mm:ss' with hours unpadded. For example, 3725 gives h=1,
	/// m=(3725-3600)/60=2 and s=5, so "1:02:05'".
	/// </summary>
	string secondsToFormatTitle(int segundos){
		
		int horas = Mathf.FloorToInt(segundos/3600);
		int mins = Mathf.FloorToInt((segundos-horas*3600)/60);

		
		int secs = Mathf.FloorToInt(segundos-(horas*3600+mins*60));
		
		System.String time = horas.ToString("D1")+":"+mins.ToString("D2")+":"+secs.ToString("D2")+"'";
		return(time);
	}
	
	/// <summary>
	/// Formats event timestamps the same way as secondsToFormatTitle.
	/// </summary>
	string secondsToFormatEvents(int segundos){
		int horas = Mathf.FloorToInt(segundos/3600);
		int mins = Mathf.FloorToInt((segundos-horas*3600)/60);
		
		int secs = Mathf.FloorToInt(segundos-(horas*3600+mins*60));
		
		System.String time = horas.ToString("D1")+":"+mins.ToString("D2")+":"+secs.ToString("D2")+"'";
		return(time);
	}
	
}
