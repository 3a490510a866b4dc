/*
 * Runs a timed bonus round in which prize totals build up in fields and are shown on text meshes.
 * Start sets the time limit from days logged, fills the labels, spawns 20 boxes and puts the
 * auto-fire component into firing mode. startbonus must follow, to spawn a box every 0.25 s and
 * tick the countdown every second. When the countdown ends, pasaTiempo hides the weapons and
 * buttons and slides the prize panel in. Prizes arrive through addpremio, and salir adds the
 * totals to the saved values before loading the main scene.
 */
using UnityEngine; 

public class MODEBONUS : MonoBehaviour {
	AutoFireCS myautofire; 
	public tk2dTextMesh timecrono_text; 
	public GameObject secretbox_template; 
	
	public tk2dTextMesh diaslogueados_text; 
	public tk2dTextMesh categoriapremios_text;
	
	public tk2dTextMesh money_text;
	public tk2dTextMesh gold_text; 
	public tk2dTextMesh spankys_text; 
	public tk2dTextMesh hollow_text;
	public tk2dTextMesh radar_text; 
	public tk2dTextMesh dogs_text;

private int money; 
public int gold; 
private int spankys; 
private int hollow; 
private int radar; 
private int dogs; 
	
	public int counter_specialitems; 
	
	private int TimeCrono = 30; // 30 Segundos
	
	public GameObject panel_tiempo; 
	public GameObject panel_premios; 
	public GameObject obj_start; 
	
	public GameObject obj_finish; 
	public Transform pointB; 
	
void Start () { 
// Category is days logged plus one, capped at 5: 0 days gives 1 and 30 s, 3 days gives 4 and 40 s,
// and 10 days still gives 5. A value below 1 matches no case and keeps the 30 s default.
int categoria = Mathf.Min( 5, DeadHunter.dayslogged + 1 ); 
	switch( categoria ) {
		case 1 : 
			TimeCrono = 30; 
			break; 
		case 2 : 
			TimeCrono = 35;
			break; 
		case 3 : 
			TimeCrono = 40;
			break; 
		case 4 : 
			TimeCrono = 40;
			break; 
		case 5 : 
			TimeCrono = 40;
			break; 
	} 
	timecrono_text.text = TimeCrono+""; 
	timecrono_text.Commit(); 
	
	
	diaslogueados_text.text = LoadLanguage.gettext("Dias consecutivos jugados") +": "+DeadHunter.dayslogged; 
	diaslogueados_text.Commit(); 
	
	categoriapremios_text.text = LoadLanguage.gettext("Categoria de Premios")+": "+categoria; 
	categoriapremios_text.Commit(); 
	
	
	myautofire = FindObjectOfType( typeof( AutoFireCS ) ) as AutoFireCS; 
	if( myautofire ) { 
		myautofire.isfiring = true; 
	} 
	for( int i = 0; i < 20; i++ ) { 
		createCaja();
	} 

	money_text.text = money+""; 
	money_text.Commit(); 
		
	gold_text.text = gold+""; 
	gold_text.Commit(); 
	
	spankys_text.text = spankys+""; 
	spankys_text.Commit(); 
	
	hollow_text.text = hollow+""; 
	hollow_text.Commit();
	
	radar_text.text = radar+""; 
	radar_text.Commit();
	
	dogs_text.text = dogs+""; 
	dogs_text.Commit();
} 

public void startbonus( ) { 

	InvokeRepeating( "createCaja", 0.25f, 0.25f ); 
	InvokeRepeating( "pasaTiempo", 1.0f, 1.0f ); 
	obj_start.SetActive( false ); 
	if( myautofire ) { 
		myautofire.isfiring = false; 
		myautofire.startgame();
	}
} 

void createCaja() { 
	// Integer Random.Range excludes its maximum, so boxes appear at whole coordinates with x from
	// -43 to 64, y from 10 to 19 and z from -17 to 42, in a random orientation.
	GameObject caja = Instantiate( secretbox_template, new Vector3( Random.Range( -43, 65 ), Random.Range( 10, 20 ), Random.Range( -17, 43 ) ), Random.rotation ) as GameObject; 
	caja.SetActive( true ); 
} 

void pasaTiempo() { 
	// The decrement comes before the check, so a start of 30 shows 29 down to 0, and the 31st
	// tick, 31 s after startbonus, ends the round.
	TimeCrono--; 
	if( TimeCrono < 0 ) { 
		CancelInvoke( "pasaTiempo" ); 
		CancelInvoke( "createCaja" ); 
		
		// hace visible el panel de premios y saca los efectivos
		
		myautofire.final( true );
		myautofire.weapon_models.SetActive( false ); 
		myautofire.btn_fire.SetActive( false ); 
		myautofire.btn_zoom.SetActive( false ); 
		myautofire.btn_recargarmanual.SetActive( false ); 
		
		obj_finish.SetActive( true ); 
		panel_tiempo.SetActive( false ); 
		iTween.MoveTo( panel_premios, iTween.Hash("position", pointB.position, "time", 1, "delay", 0.1f, "easetype", iTween.EaseType.easeInOutExpo) );
	} else { 
		timecrono_text.text = TimeCrono+""; 
		timecrono_text.Commit(); 
	}
} 

void salir() { 
	DeadHunter.MODE_BONUS = false; 
	
	// Each total is added to the stored value rather than replacing it, so repeated rounds
	// accumulate.
	int tmp = SaveLoadData.loadInt("money", 0 ); 
	int final = tmp + money; 
	SaveLoadData.saveInt( "money", final, false );
	
	tmp = SaveLoadData.loadInt("gold", 0 ); 
	final = tmp + gold; 
	SaveLoadData.saveInt( "gold", final, false );
	
	tmp = SaveLoadData.loadInt("spankys", 0 ); 
	final = tmp + spankys; 
	SaveLoadData.saveInt( "spankys", final, false );
	
	tmp = SaveLoadData.loadInt("bullets_hollow", 0 ); 
	final = tmp + hollow; 
	SaveLoadData.saveInt( "bullets_hollow", final, false );
	
	tmp = SaveLoadData.loadInt("radarcells", 0 ); 
	final = tmp + radar; 
	SaveLoadData.saveInt( "radarcells", final, false );
	
	tmp = SaveLoadData.loadInt("dogs_received", 0 ); 
	final = tmp + dogs; 
	SaveLoadData.saveInt( "dogs_received", final, false );
	
	
	// Uses the scene's loading component when one exists, and otherwise loads main directly.
	ui_loading_scene myloadscene = FindObjectOfType( typeof( ui_loading_scene ) ) as ui_loading_scene; 
	if( myloadscene ) { 
		myloadscene.LoadScene( "main" ); 
	} else { 
		Application.LoadLevel( "main" ); 
	} 
} 


void Update () {
} 

public void addpremio( int tipopremio, int cantidad ) { 
	// Unknown prize types match no case and change nothing.
	switch( tipopremio ) { 
		case 1 : // 1-money 
			money += cantidad; 
			money_text.text = money+""; 
			money_text.Commit(); 
			break; 
		case 2 : // 2-gold ammo
			gold += cantidad; 
			gold_text.text = gold+""; 
			gold_text.Commit(); 
			break; 
		case 3 : // 3-spankys  
			spankys += cantidad; 
			spankys_text.text = spankys+""; 
			spankys_text.Commit(); 
			break; 
		case 4 : // 4-hollow ammo 
			hollow += cantidad; 
			hollow_text.text = hollow+""; 
			hollow_text.Commit();
			break; 
		case 5 : // 5-radarcells 
			radar += cantidad; 
			radar_text.text = radar+""; 
			radar_text.Commit();
			break; 
		case 6 : // 6-dogs 
			dogs += cantidad; 
			dogs_text.text = dogs+""; 
			dogs_text.Commit();
			break; 
	}
} 

} 
