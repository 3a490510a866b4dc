using UnityEngine;

public class BloomControl : MonoBehaviour {

	// Script que activa o desactiva el... glow :D
	public MonoBehaviour myscript;
	private Camera mycam;
	// Use this for initialization
	void Awake(){
		mycam = GetComponent<Camera>();
	}

	void Start () 
	{
		check_glow();
	}




	// Update is called once per frame
	void Update () {
	
	}


	/// <summary>
	/// Runs once from Start, so later changes to weather or map are not picked up. When glow is
	/// off, myscript is left in whatever state it already had.
	/// </summary>
	void check_glow(){
		if(DeadHunter.show_GLOW_EFFECTS){
			myscript.enabled = true;
			// Any weather other than "sunny" uses the night preset. Maps 2 and 3 get the hard
			// sunny preset; every other map gets the soft one.
			if(LoadMission.weather == "sunny"){
				switch(LoadMission.mission_map){
				case 1 ://inferno
					myscript.SendMessage("valuesSunnySoft",SendMessageOptions.DontRequireReceiver);
					break;
				case 2 : //blacksite
					myscript.SendMessage("valuesSunnyHard",SendMessageOptions.DontRequireReceiver);
					break;
				case 3 : //Under the sea
					myscript.SendMessage("valuesSunnyHard",SendMessageOptions.DontRequireReceiver);
					break;
				default:
					myscript.SendMessage("valuesSunnySoft",SendMessageOptions.DontRequireReceiver);
					break;
				}


			}else{ // night
				myscript.SendMessage("valuesNight",SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
