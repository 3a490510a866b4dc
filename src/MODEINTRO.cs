/*
 * Drives the intro cutscene and hands control to gameplay. Awake flags cutscene mode, mutes
 * ambient audio and finds the mutant spawner. Start shows the continue button after 2 s and fixes
 * two zombies to the cars after 1 s. Comienza starts the music, the first camera path and the
 * zombies, hides the weapons, and polls the last camera path every 0.1 s. At 75% of that path, or
 * on saltar_intro, final fades to black. It fades back at 0.9 s, and at 1.1 s it starts the game
 * and disables this component.
 */
using UnityEngine; 

public class MODEINTRO : MonoBehaviour {

private GameObject camblack; 
private createmutantes mycreatemutantes; 
private AutoFireCS myautofirecs; 

public Animation cutscene_cars; 
public GameObject humo; 
public CameraPathBezierAnimator primeraanimationcam; 
public CameraPathBezierAnimator ultimaanimation; 
private bool unavez;
public AudioSource mymusic; 

private bool activaUI; 
public GameObject CameraTrailer; 
public GameObject CameraGUI; 

public GameObject introtext; 
public GameObject boton_continua; 
public GameObject boton_saltar; 

public Transform linkcar; 
public Transform linkcar2; 

void Awake() { 
	DeadHunter.MODE_CUTSCENE = true; 
	
	GameObject ambient = GameObject.Find( "ambientfx" ); 
	if ( ambient ) { 
			AudioSource audio = ambient.GetComponent<AudioSource>(); 
			audio.mute = true; 
	} 
	
	mycreatemutantes = FindObjectOfType( typeof( createmutantes ) ) as createmutantes; 
} 

void Start () { 
	Invoke( "comienza0", 2.0f ); 
	Invoke( "start_zombieCar", 1.0f ); 
} 
  
void comienza0() {
	boton_continua.SetActive( true ); 
} 

void Comienza () { 
	
	introtext.SetActive( false ); 
	boton_continua.SetActive( false ); 
	
	mymusic.Play(); 
	primeraanimationcam.Play(); 
	if( mycreatemutantes ) {
		mycreatemutantes.activarZombies(); 
	} 
	
	myautofirecs = FindObjectOfType( typeof( AutoFireCS ) ) as AutoFireCS; 
	if( myautofirecs ) { 
		Debug.Log( "OCULTA ARMAS" ); 
		myautofirecs.weapon_models.SetActive( false );
		
		myautofirecs.desactivaButtonsTutorial(); 
	} 
	InvokeRepeating( "Updating", 0.5f, 0.1f ); 
	Invoke( "start_cars", 1.5f ); 
} 

void addbotonsaltar() {
	boton_saltar.SetActive( true ); 
}
 
void start_cars () { 
	if( cutscene_cars ) { 
		cutscene_cars.Play(); 
	} 	
} 

void start_humo () { 
	if( humo ) {
		humo.SetActive( true ); 
	} 
} 


void start_zombieCar () { 
	
			GameObject tozom = GameObject.Find( "person18" ); 
			if( tozom ) { 
				tozom.transform.position = linkcar.position; 
				tozom.transform.parent = linkcar; 
				PersonControl2 personcontrol = tozom.GetComponent<PersonControl2>(); 
				if ( personcontrol ) { 
					Animator anim = personcontrol.GetComponent<Animator>(); 
					if( anim ) { 
						anim.SetTrigger( "bitgrounddown" ); 
					} 
				} 
			} 
			
			 
			GameObject tozom2 = GameObject.Find( "person19" ); 
			if( tozom2 ) { 
				
				// Kept so that cae_zombiecar can later drop this zombie off its car.
				zombiecar_quesecaera = tozom2; 
				
				tozom2.transform.position = linkcar2.position; 
				tozom2.transform.parent = linkcar2; 
				PersonControl2 personcontrol = tozom2.GetComponent<PersonControl2>(); 
				if ( personcontrol ) { 
					Animator anim = personcontrol.GetComponent<Animator>(); 
					if( anim ) { 
						anim.SetTrigger( "bitgrounddown" ); 
					} 
				} 
			}  
} 



GameObject zombiecar_quesecaera;
bool iszombiecarcae; 

void cae_zombiecar () { 

if( zombiecar_quesecaera ) {
	PersonControl2 personcontrol = zombiecar_quesecaera.GetComponent<PersonControl2>(); 
	if ( personcontrol ) { 
		// Unparented first so the body stops following linkcar2. After activaBody, any pending
		// desactivaBody call on that component is cancelled.
		zombiecar_quesecaera.transform.parent = null; 
		personcontrol.activaBody( 1000.0f, 0.1f, new Vector3( 0.0f, 0.0f, -2.1f ), personcontrol.pecho, personcontrol.pecho.position+new Vector3( 0.0f, 0.0f, 2.0f ), 3 ); 
		personcontrol.CancelInvoke( "desactivaBody" ); 
	}
} 

} 
 
void ralentizaZombie() { 

// Does nothing unless an object named person7 with a PersonControl2 exists.
GameObject zom = GameObject.Find( "person7" );
if( zom ) { 
	PersonControl2 pc = zom.GetComponent<PersonControl2>(); 
	if( pc ) { 
		pc.actualspeed = 0.5f; 
	} 
} 
} 
 
void Updating () { 
	
	// Checked on a 0.1 s repeat. Cancelling here keeps final from being scheduled more than once.
	if( ultimaanimation.percentage >= 0.75f ) { 
		Invoke( "final", 0.1f );
		CancelInvoke( "Updating" ); 
	} 
} 

void saltar_intro() { 
	// Pending calls are cancelled before final is called directly, so a queued Invoke cannot start
	// the fade a second time.
	CancelInvoke( "Updating" );
	CancelInvoke( "start_humo" ); 
	CancelInvoke( "final" ); 
	final();
} 


void final () { 
camblack = GameObject.Find( "CameraBlack" ); 
if( camblack ) { 
	camblack.SendMessage( "activar_SLOW", SendMessageOptions.DontRequireReceiver ); 
} 

Invoke( "final2", 0.9f ); 
Invoke( "final1b", 1.1f ); 
} 

void final1b () {
	
	// activaUI makes end_cutscene_02 and startgame run once, even when final has been reached
	// twice, for example by skipping after the 75% point.
	if( mycreatemutantes && !activaUI ) {
		mycreatemutantes.autofirecs.end_cutscene_02();
		activaUI = true; 
		
		CameraGUI.SetActive( false ); 
		mycreatemutantes.autofirecs.startgame();
		
	}  
	
	if( myautofirecs ) { 
		myautofirecs.weapon_models.SetActive( true ); 
		myautofirecs.ReactivaButtonsTutorial(); 
	} 
	
	enabled = false; 
	CameraTrailer.SetActive( false ); 
} 

void final2 () { 

	if( camblack ) { 
		camblack.SendMessage( "activarfromblackSLOW", SendMessageOptions.DontRequireReceiver ); 
	} 
	CancelInvoke( "Updating" ); 
} 
} 
