/*
 * Gives a hit zone its damage multiplier, chosen in Awake from zone_body and replacing any
 * inspector value: zone 1 gives 1, 2 gives 0.5, 3 gives 0.75, 4 gives 0.3, others 0.5.
 */
using UnityEngine;

public class BeZombieBodyParameter : MonoBehaviour {

	public float damage_multiplier = 1f;
	public ZombieMultiplayerControl myzombieControl;


	public int zone_body;

	void Awake(){
		switch(zone_body){
		case 1:
			damage_multiplier = 1f;
			break;
		case 2:
			damage_multiplier = 0.5f;
			break;
		case 3:
			damage_multiplier = 0.75f;
			break;
		case 4:
			damage_multiplier = 0.3f;
			break;
		default:
			damage_multiplier = 0.5f;
			break;
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
