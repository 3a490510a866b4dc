/*
 * Warns a human of an approaching zombie. Each frame it measures the distance to the
 * ZombieMultiplayerControl found in Start and tints the radar material by that distance. It then
 * shows zero to four warning objects, based on distance and on whether the human faces the zombie,
 * and at level 3 or more it calls activarFrancotirador. When the human dies it reports the bite
 * once and clears the warnings.
 */
using System.Linq;

using UnityEngine;

public class BeZombieDetectorHuman : MonoBehaviour {
	
	private ZombieMultiplayerControl myzombieControl; 
	public GameObject[] warnings;  
	public int level_warning;
	private Transform tr;
	public LayerMask HitLayers;
	public PersonControl2 myhumancontrol;
	private bool isDead;

	// Use this for initialization
	void Start () {
		tr = transform;
		check_warnings(0);
		myzombieControl = FindObjectOfType(typeof(ZombieMultiplayerControl)) as ZombieMultiplayerControl;
		if(myzombieControl)
			Debug.Log ("ENCONTRADO CONTROL"+transform.name); 
		myhumancontrol.beZombieAddRadarMaterial();
	}

	/// <summary>
	/// Needs at least four warning objects; level n shows the first n, and the level is kept for
	/// the sniper check at the end of Update.
	/// </summary>
	void check_warnings(int level){
		warnings[0].SetActive(false);
		warnings[1].SetActive(false);
		warnings[2].SetActive(false);
		warnings[3].SetActive(false);
		if(level>=1){
			warnings[0].SetActive(true);
		}
		if(level>=2){
			warnings[1].SetActive(true);
		}
		if(level>=3){
			warnings[2].SetActive(true);
		}
		if(level>=4){
			warnings[3].SetActive(true);
		}
		level_warning = level;
	}
	// Update is called once per frame
	void Update () {
		if(myzombieControl==null)
			return;

		if(myhumancontrol.isdead){
			if(!isDead){
				myzombieControl.humano_mordido();
				isDead = true;
				check_warnings(0);
			}
			return;
		}
		float distance = Vector3.Distance(tr.position,myzombieControl.tr.position);
		float temp_distance = distance;
		if(distance < 3){
			temp_distance = 0f;
		}else{
			temp_distance = distance -3f;
		}

		// Example: at 10 units the intensity is 0.2; from 25 units on it stays at 0.5.
		float intensity_distance = Mathf.Min(0.5f,0.02f*distance) ;

		myhumancontrol.beZombieRadarMaterialAt(intensity_distance);


		Debug.DrawLine(tr.position+Vector3.up,myzombieControl.tr.position,Color.magenta);

		Vector3 forward = tr.TransformDirection(Vector3.forward);

		Vector3 toOther = (myzombieControl.tr.position - tr.position);

		float dot = Vector3.Dot(forward, toOther.normalized);
		bool est_mirando = false;
		// A dot above 0.1 means the zombie lies within about 84 degrees of the human's forward
		// direction.
		if(dot>0.1f){
			est_mirando = true;
		}


		if(est_mirando){
			if(distance < 8){
				check_warnings(4);
			}else if(distance < 10){
				check_warnings(3);
			}else if(distance < 15){
				check_warnings(2);
			}else if(distance < 20){
				check_warnings(1);
			}else{
				check_warnings(0);
			}

		}else{ //no mira

			// When facing, warnings start at 20 units and reach level 4 under 8; when not facing,
			// they start at 5 and top out at level 3 under 3 units.
			if(distance < 2){
				check_warnings(3);
			}else if( distance < 3){
				check_warnings(3);
			}else if(distance < 4){
				check_warnings(2);
			}else if(distance < 5){
				check_warnings(1);
			}else{
				check_warnings(0);
			}
		}


		if(level_warning>=3){
			myzombieControl.activarFrancotirador();
		}
	}
}
