/*
 * Plays the trailer music, then from 60 s checks once a second whether 85 s have passed since
 * level load, which first holds around the 86 s tick. It then fades to black, shows the final
 * screen 3 s later, fades back 1 s after that, and 8 s on clears trailer mode and loads main.
 * Without a CameraBlack object the sequence stops after the check.
 */
using UnityEngine; 

public class MODETRAILER : MonoBehaviour {

private GameObject camblack; 
public GameObject finalscreen; 
public Material finalscreen_material; 
private bool unavez;
public AudioSource mymusic; 

void Awake() { 
	finalscreen.SetActive( false ); 
	
	GameObject ambient = GameObject.Find( "ambientfx" ); 
	if ( ambient ) { 
			AudioSource audio = ambient.GetComponent<AudioSource>(); 
			audio.mute = true; 
	} 
	
	
} 

void Start () { 
	mymusic.Play(); 
	InvokeRepeating( "Updating", 60, 1.0f ); 
} 
 
void Updating () { 
	
	if( Time.timeSinceLevelLoad > 85.0f && !unavez ) { 
		unavez = true; 
		CancelInvoke( "Updating" ); 
		
		
		camblack = GameObject.Find( "CameraBlack" ); 
		if( camblack ) { 
			camblack.SendMessage( "activar_SLOW", SendMessageOptions.DontRequireReceiver ); 
			Invoke( "final", 3.0f ); 
		} 
	
	} 
} 

void final () { 
	finalscreen.SetActive( true ); 
	Invoke( "final2", 1.0f ); 
} 

void final2 () {

	if( camblack ) { 
		camblack.SendMessage( "activarfromblackSLOW", SendMessageOptions.DontRequireReceiver ); 
	} 
	
	Invoke( "end", 8.0f ); 
} 

void end() {
	CancelInvoke( "Updating" ); 
	DeadHunter.MODE_TRAILER = false; 
	Application.LoadLevel( "main" ); 
} 

} 
