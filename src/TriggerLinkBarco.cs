/*
 * A box trigger that, within about two seconds of Start, gives a living layer-13 character a new
 * child object of linkTransform as barcotransf, then disables itself.
 */
using UnityEngine;

public class TriggerLinkBarco : MonoBehaviour {
		BoxCollider mycollider;
	void Start () {
		mycollider = GetComponent<BoxCollider>();
		Invoke("hidecollider",timetohide);
	}
	 void Update () {
	
	}
	float timetohide=2f;
	void hidecollider(){
		mycollider.enabled = false;
	}
	public Transform linkTransform;
	void OnTriggerEnter(Collider other) {
		int layer = other.gameObject.layer;
		if (layer==13) {
			PersonControl2 m = other.transform.root.GetComponent<PersonControl2>();
			if (m && (!m.isdead) && linkTransform) {


				GameObject link_movement = new GameObject();
				link_movement.name = "linkbarco";
				link_movement.transform.position = transform.position;
				m.barcotransf = link_movement.transform;

				m.islinktobarco = true;
				// Parenting makes the new object move with linkTransform, so the character's
				// barcotransf follows it.
				link_movement.transform.root.parent = linkTransform;

				// Disabling the collider stops further trigger events after the first link.
				hidecollider();
			}
			
		}
	}
}
