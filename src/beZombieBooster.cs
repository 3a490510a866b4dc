/*
 * Spinning pickup. On the first contact with an object carrying triggerMultiplayerZombie, it
 * applies one boost and then disables itself.
 */
using UnityEngine;

public class beZombieBooster : MonoBehaviour {

	private Transform tr;
	private bool activada = false;
	public bool booster_speed,booster_life,booster_time;
	// Use this for initialization
	void Start () {
		tr = this.transform;
	}

	void Update () {

		tr.Rotate(new Vector3(0,0.85f,0.0f));

	}

	void OnTriggerEnter (Collider other){
		if(activada){
			return;
		}
		triggerMultiplayerZombie multiplayerzombie = other.GetComponent<triggerMultiplayerZombie>();
		if(multiplayerzombie && !activada){
			activada = true;
			// Only the first set flag applies, checked in the order speed, time (10 extra), then
			// life.
			if(booster_speed) {
				multiplayerzombie.personcontrol.booster();
			}else if(booster_time) {
				multiplayerzombie.personcontrol.addExtraTime(10);
			}else if(booster_life) {
				multiplayerzombie.personcontrol.booster_life();
			}
			gameObject.SetActive(false);
		}
	}
}
