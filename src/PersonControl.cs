/*
 * Drives one person in the scene. Start caches the clip names and applies the behaviour for
 * person_actual_type. Update walks the person toward targetOfthePerson and picks idle clips for
 * type 0, and activaBody adds up hit damage. Once damage would reach 100, it turns the listed
 * bones into a jointed ragdoll, pushes the body that was hit and marks the person dead. It freezes
 * the bodies four seconds later and destroys the object three seconds after that.
 */
using UnityEngine;

public class PersonControl : MonoBehaviour {

	public int person_actual_type;
	public float speed = 2f;
	public Transform targetOfthePerson;
	public float damage;
	public bool ishuman;
	public bool isdead;
	Animation anim;
	string[] animations_names;
	//Huesos
	public Transform centro;
	public Transform cadera1;
	public Transform cadera2;
	public Transform pierna1;
	public Transform pierna2;
	public Transform pecho;
	public Transform cuello;
	public Transform hombro1;
	public Transform hombro2;
	/// <summary>
	/// Indices into animations_names, so a type 0 person needs at least six clips.
	/// </summary>
	int[] default_anims_type_0 = new int[] {1,3,5};
	public bool isRigidbodyActivated;
	public tk2dUIProgressBar progressBar; 
	Transform tr;
	void Start () {
		tr = transform;
		anim = GetComponent<Animation>();
		// Names are stored in the Animation component's enumeration order, which is the order
		// these numeric indices refer to.
		animations_names = new string[anim.GetClipCount()];
		int i =0;
		foreach (AnimationState state in anim) {
			animations_names[i] = state.name;
			i++;
		}
		progressBar.Value = 1f;
		progressBar.gameObject.SetActive(false);
		check_person_type();
	}
	
	// Update is called once per frame
	void Update () {
		if(targetOfthePerson && !isdead){
			// Uses the person's own height, so movement and facing stay horizontal.
			Vector3 target = new Vector3(targetOfthePerson.position.x,tr.position.y,targetOfthePerson.position.z);
			transform.position = Vector3.MoveTowards(transform.position, target,Time.deltaTime * speed);
			transform.LookAt(target);
		}

		// A new random clip is queued only when nothing is playing.
		if(person_actual_type == 0 && !isdead && !anim.isPlaying){
			int index = Random.Range(0,default_anims_type_0.Length);
			int anim_play = default_anims_type_0[index];
			anim.PlayQueued(animations_names[anim_play]);
		}
	}
	void check_person_type(){
		switch(person_actual_type){
		// Types 0 and 1 stand still; type 2 walks toward its target at 0.5 units per second.
		case 0:
			speed = 0;
			ishuman = true;
			break;
		case 1:
			speed = 0;
			anim.Play("humano_cabezazombie");
			anim.PlayQueued("idle");
			break;
		case 2:
			speed = 0.5f;
			anim.Play("zombie_anda");
			break;
		}

	}
	void changespeed(float newspeed){
		speed = newspeed;
	}
	public void tellme(string mytext){
		Debug.Log("Herido en: " + mytext);
	}
	public void changeSpeedAndAnimation(float newspeed, float speedanimation){
		changespeed(newspeed);
		// Sets the playback speed on every clip, not only the one playing.
		foreach (AnimationState state in anim) {
			state.speed = speedanimation;
		}
	}
	void desactivaBody(){
		Rigidbody[] bodys = this.gameObject.GetComponentsInChildren<Rigidbody>();
		foreach(Rigidbody body in bodys){
			body.transform.rigidbody.Sleep();
			body.transform.rigidbody.isKinematic = true;
		}
		Invoke("hidemutante",3f);
	}
	void hidemutante(){
		Destroy(this.gameObject);
	}

	public void activaBody(float damageShoot, float multiplier, Vector3 fuerza, Transform objeto, Vector3 punto){
		// Example: damage 40, multiplier 2 and damageShoot 15 give 70, which is below 100, so
		// damage becomes 70 and the bar shows 0.3.
		float tempDamage = multiplier * damageShoot + damage;
		if(tempDamage < 100){
			damage+= multiplier * damageShoot;
			progressBar.gameObject.SetActive(true);
			progressBar.Value = 1 - (damage * 0.01f);
		}else{
			progressBar.Value = 0;
			// The flag stops a later lethal hit from adding the components a second time.
			if(!isRigidbodyActivated){
			isRigidbodyActivated = true;
			centro.gameObject.AddComponent("Rigidbody");
			cadera1.gameObject.AddComponent("Rigidbody");
			// Hips, chest and shoulders join to centro, legs to their hip and the neck to the
			// chest, so centro's Rigidbody must be added first.
			CharacterJoint cadera1Join = cadera1.gameObject.AddComponent("CharacterJoint") as CharacterJoint;
			cadera1Join.connectedBody = centro.rigidbody;
			cadera2.gameObject.AddComponent("Rigidbody");
			CharacterJoint cadera2Join = cadera2.gameObject.AddComponent("CharacterJoint") as CharacterJoint;
			cadera2Join.connectedBody = centro.rigidbody;
			pierna1.gameObject.AddComponent("Rigidbody");
			CharacterJoint pierna1Join = pierna1.gameObject.AddComponent("CharacterJoint") as CharacterJoint;
			pierna1Join.connectedBody = cadera1.rigidbody;
			pierna2.gameObject.AddComponent("Rigidbody");
			CharacterJoint pierna2Join = pierna2.gameObject.AddComponent("CharacterJoint") as CharacterJoint;
			pierna2Join.connectedBody = cadera2.rigidbody;
			pecho.gameObject.AddComponent("Rigidbody");
			CharacterJoint pechoJoin = pecho.gameObject.AddComponent("CharacterJoint") as CharacterJoint;
			pechoJoin.connectedBody = centro.rigidbody;
			cuello.gameObject.AddComponent("Rigidbody");
			CharacterJoint cuelloJoin  = cuello.gameObject.AddComponent("CharacterJoint") as CharacterJoint;
			cuelloJoin.connectedBody = pecho.rigidbody;
			hombro1.gameObject.AddComponent("Rigidbody");
			CharacterJoint hombro1Join = hombro1.gameObject.AddComponent("CharacterJoint") as CharacterJoint;
			hombro1Join.connectedBody = centro.rigidbody;
			hombro2.gameObject.AddComponent("Rigidbody");
			CharacterJoint hombro2Join = hombro2.gameObject.AddComponent("CharacterJoint") as CharacterJoint;
			hombro2Join.connectedBody = centro.rigidbody;
			// objeto must have a Rigidbody by this point; the impulse is twenty times fuerza,
			// applied at punto.
			objeto.rigidbody.AddForceAtPosition(20f*fuerza, punto,ForceMode.Impulse);
            anim.Stop();
			isdead = true;
			Invoke("desactivaBody",4);
			}
		}


    }
}
