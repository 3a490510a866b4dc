/*
 * A box trigger, live for two seconds after Start, that gives a living layer-13 character
 * linkTransform as its movement link and copies linkRotation, then disables itself.
 */
using UnityEngine;

public class TriggerLinkMove : MonoBehaviour {

	BoxCollider mycollider;
	
	public Transform linkTransform;
	public bool linkRotation;
	float timetohide=2f;

	void Start () {
		// With no BoxCollider on the object, hidecollider does nothing.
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
				// The character links to linkTransform.
				m.linkMovementTransform = linkTransform;
				m.linkMovementBool = true;
				hidecollider();
			}

		}
	}
}
