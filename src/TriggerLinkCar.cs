/*
 * A box trigger, live for half a second after Start, that sets a living layer-13 character's link
 * fields to linkTransform and linkRotation, then disables itself.
 */
using UnityEngine;

public class TriggerLinkCar : MonoBehaviour {
			BoxCollider mycollider;

	public Transform linkTransform;
	public bool linkRotation;
	public bool linktoAICar;
	public AICar myAICar;
	float timetohide = 0.5f;
	 void Start () {
		mycollider = GetComponent<BoxCollider>();

		Invoke("hidecollider",timetohide);
	}
	 void Update () {
	
	}
	void hidecollider(){
		if (mycollider) {
			mycollider.enabled = false;

		}
	}
	 void OnTriggerEnter(Collider other) {
		int layer = other.gameObject.layer;
		if (layer==13) {
			PersonControl2 m = other.transform.root.GetComponent<PersonControl2>();
			if (m && (!m.isdead) && linkTransform) {
				m.linkRotationBool = linkRotation;
				m.linkMovementTransform = linkTransform;
				m.linkMovementBool = true;

				hidecollider();


								// myAICar must be assigned whenever linktoAICar is true, since the
								// character is added to its zombies_subidos list.
								if (linktoAICar){
									myAICar.zombies_subidos.Add(m);
								}
			}
			
		}
	}
}
