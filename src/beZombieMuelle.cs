/*
 * Spring pad that launches a zombie along its own up axis, grants 10 extra time and pops up. After
 * 3 seconds it slides back and re-arms.
 */
using UnityEngine;

public class beZombieMuelle : MonoBehaviour {

	private Vector3 initialPos;
	private Vector3 targetPos;
	private bool activada = false;
	public iTween.EaseType efectomuelle;
	public float multiplicador=2.0f;
	public float desviacion = 1.0f;

	// Use this for initialization
	void Start () {
		initialPos = transform.position;
		// The raised position is one unit along the pad's local up direction.
		targetPos = initialPos + transform.up;

	}

	void Update () {
	}

	void OnTriggerEnter (Collider other){

		triggerMultiplayerZombie multiplayerzombie = other.GetComponent<triggerMultiplayerZombie>();
		// activada blocks new launches until activardenuevo runs 3 seconds later.
		if(multiplayerzombie && !activada){
			activada = true;
			multiplayerzombie.personcontrol.activaTrampa(transform.up,multiplicador,desviacion);
			multiplayerzombie.personcontrol.addExtraTime(10);
			iTween.MoveTo(transform.gameObject, iTween.Hash("position", targetPos,"time",0.25f,"easetype",efectomuelle));
			Invoke("activardenuevo",3.0f);
		}
	}

	void activardenuevo() {
		// Re-arming happens when the 1.5-second return starts, not when it finishes.
		iTween.MoveTo(transform.gameObject, iTween.Hash("position", initialPos,"time",1.5f,"easetype",iTween.EaseType.linear));
		activada = false;
	}
}
