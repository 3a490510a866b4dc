/*
 * Runs a multi-bullet shot that flies to targetpoint with a following camera. Without MainCam,
 * Start slows time to 0.4 and starts an iTween move that lasts lifeTime after a 0.1 s delay.
 * Update spins each bullet mesh until the lifetime passes or the shot is within 2 units of
 * distance. It then separates once: bullets hide one by one, trails detach and fade through a
 * shared material, the camera stops following, and normal time returns after CamTime.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class BulletSecundariawithCam : MonoBehaviour {
	
	public Camera MainCam;
	public Transform[] bulletobjs;
	public Transform zombieobj;
	private Transform tr;
	private Vector3 initialpoint;
	public Vector3 targetpoint;
	private float spawnTime;
	public Transform bulletCam;
	private Vector3 initialCamPos;
	public float distance;
	private bool iscamseparated;
	public GameObject[] trails;
	public Camera nexttarget;
	public Material trails_sharedMaterial;
	public GameObject efectoaire;

	public AudioSource soundfx;



	public bool isActive = true;
	public float speed = 50f;
	public float lifeTime = 0.5f;
	public float CamTime = 1.5f;
	public float ActualDistance = -1;
	private float alpha = 1;

	
	void Start () 
	{
		// The trail material is edited in place and shared, so its alpha is set back to opaque
		// here and in destroyobject, undoing the fade from an earlier shot.
		trails_sharedMaterial.color = new Color(1f,1f,1f,1f);

		tr = transform;
		if(!MainCam){
			Time.timeScale = 0.4f;
			disparo();
		}
		
	}

	void OnUpdateTimeScale(float newtimescale){
		Time.timeScale = newtimescale;
	}
	
	void disparo(){
		initialpoint = tr.position;
		spawnTime = Time.time;
		if(soundfx){
			soundfx.volume = DeadHunter.effects_volumen;
			// lifeTime 0.5 delays the sound by 0.7 s, past the end of the flight; the delay is
			// never below 0.1 s.
			float startDelay = Mathf.Max(0.1f,lifeTime+0.2f);
			soundfx.PlayDelayed(startDelay);
		}
		iTween.MoveTo(gameObject, iTween.Hash("position",targetpoint,"time",lifeTime,"delay",0.1f,"easetype","linear"));
		
	}
	
	void changeFoV() {
	}
	
	void Update () {
		if(!isActive)
			return;
		foreach(Transform bulletobj in bulletobjs){
			// Each frame every mesh turns a random 10 to 15 degrees in the negative direction
			// around its forward axis.
			bulletobj.Rotate(Vector3.forward,UnityEngine.Random.Range(-10f,-15f));
		}

		ActualDistance = Vector3.Distance(tr.position,initialpoint);
		if(ActualDistance+2>=distance && !iscamseparated){
		}

		// Example: distance 30 separates once the shot has travelled 28 units, or earlier when
		// lifeTime runs out; iscamseparated lets this block run only once.
		if(Time.time > (spawnTime + lifeTime) || ActualDistance+2>=distance){
			if(!iscamseparated){
				iscamseparated = true;

				if(efectoaire){
					efectoaire.SetActive(false);
				}
				StartCoroutine("hide_bullets");

				if(nexttarget){
					Debug.Log("NEXT TARGET!!!!!!");
					// Doubling CamTime delays both the camera's removal and the time reset while
					// the shot moves on to nexttarget.
					CamTime*=2;
					iTween.MoveTo(gameObject, iTween.Hash("position",nexttarget.transform.position,"time",1,"delay",0.1f,"easetype","linear"));
					iTween.RotateTo(gameObject, iTween.Hash("rotation",nexttarget.transform,"time",0.5f,"delay",0.1f,"easetype",iTween.EaseType.easeInOutCubic));
				}
				

				
				StartCoroutine("hide_trails");
				bulletCam.SendMessage("destroyOnTime",CamTime);
				speed = 0f;
				Invoke("destroyobject",CamTime);
			}

		}
	}

	void destroyobject(){
		
		Debug.Log ("destruyebala");
		trails_sharedMaterial.color = new Color(1f,1f,1f,1f);

		Time.timeScale = 1;
	}

	IEnumerator hide_bullets(){
		foreach(Transform bulletobj in bulletobjs){
			bulletobj.renderer.enabled = false;
			yield return new WaitForSeconds(0.025f);
		}
	}

	IEnumerator hide_trails(){
		foreach(GameObject trail in trails){
			// Trails are unparented so they stay in place while the object moves on; alpha then
			// falls by 0.05 every 0.02 s, roughly 20 steps from opaque.
			trail.transform.parent = null;
		}

		while(alpha>0){
			alpha-=0.05f;
			trails_sharedMaterial.color = new Color(1f,1f,1f,alpha);
			yield return new WaitForSeconds(0.02f);
		}

		foreach(GameObject trail in trails){
			trail.SetActive(false);
		}
	}

}
