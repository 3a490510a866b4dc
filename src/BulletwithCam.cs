/*
 * Drives a bullet or missile that flies to targetpoint under iTween while a camera follows it. A
 * plain bullet starts in Start when no MainCam is set: time slows to 0.4 and the flight lasts
 * lifeTime after a 0.1 s delay. Update spins the mesh and faces the target. Once the lifetime
 * passes or the bullet is within 2 units of distance, it separates the camera once, may tween on
 * to nexttarget, and restores normal time after CamTime. A missile with MainCam waits from Awake
 * until activateCam is called.
 */
using UnityEngine;

public class BulletwithCam : MonoBehaviour {
	public bool isMisil;
	public bool isActive = true;
	public float speed = 50f;
	public float lifeTime = 0.5f;
	public GameObject misilTrigger_prefab;
	public Camera MainCam;
	public Transform bulletobj;
	public Transform zombieobj;
	public float CamTime = 1.5f;
	private Transform tr;
	private Vector3 initialpoint;
	public Vector3 targetpoint;
	private float spawnTime;
	public PersonControl2 zombiecontrol;
	public Vector3 newtargetpoint;
	public Transform bulletCam;
	private Vector3 initialCamPos;
	public float ActualDistance = -1f;
	public float distance;
	private bool iscamseparated;
	public GameObject trails;
	public Camera nexttarget;

	public AudioSource soundfx;
	public GameObject efectoaire;


	void Awake(){

		// Missile mode starts with its camera off, its trails hidden and Update idle; activateCam
		// turns the trails, flight and camera on.
		if(MainCam){
			if(isMisil){
				MainCam.enabled = false;
				isActive = false;
				trails.SetActive(false);
			}
		}
	}


	/// <summary>
	/// Time runs at normal speed for the first half of lifeTime, then drops to 0.4 as the cam turns
	/// on. At lifeTime time runs at normal speed again and the object is destroyed after spawning the
	/// trigger at the target point.
	/// </summary>
	public void activateCam(){
		Debug.Log("activa misil");
		disparo();
		Time.timeScale = 1f;
		trails.SetActive(true);
		// Invoke counts scaled time, so after the slowdown the rest runs longer in real time: with
		// lifeTime 0.5 the second half, 0.25 s of game time, takes 0.25/0.4 = 0.625 s.
		Invoke("activateCam2",lifeTime*0.5f);
		Invoke("destroyCam",lifeTime);
	}

	void activateCam2(){
		Time.timeScale = 0.4f;
		MainCam.enabled = true;
	}

	void destroyCam(){
		if(misilTrigger_prefab){
			GameObject misiltrigger = Instantiate(misilTrigger_prefab, targetpoint, Quaternion.identity) as GameObject;
		}
		Time.timeScale = 1f;
		Destroy(gameObject);
	}
	
	void Start () 
	{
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
			// The hit sound waits until after the flight: lifeTime 0.5 gives a 0.7 s delay, never
			// less than 0.1 s.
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

		bulletobj.Rotate(Vector3.forward,-15f);
		if(!nexttarget)
			transform.LookAt (targetpoint);

		ActualDistance = Vector3.Distance(tr.position,initialpoint);
		if(ActualDistance+2>=distance && !iscamseparated){
		}

		// Example: distance 30 separates once the bullet has travelled 28 units, or earlier when
		// lifeTime runs out; iscamseparated lets this block run only once.
		if(Time.time > (spawnTime + lifeTime) || ActualDistance+2>=distance){
			if(!iscamseparated){
				iscamseparated = true;

				bulletobj.renderer.enabled = false;

				if(efectoaire){
					efectoaire.SetActive(false);
				}

				if(nexttarget){
					Debug.Log("NEXT TARGET!!!!!!");
					// CamTime is doubled before it is passed on, so the camera's removal and the
					// time reset both wait twice as long.
					CamTime*=2;
					iTween.MoveTo(gameObject, iTween.Hash("position",nexttarget.transform.position,"time",1,"delay",0.1f,"easetype","linear"));
					iTween.RotateTo(gameObject, iTween.Hash("rotation",nexttarget.transform,"time",0.5f,"delay",0.1f,"easetype",iTween.EaseType.easeInOutCubic));
				}
				

				
				bulletCam.SendMessage("destroyOnTime",CamTime);
				trails.SetActive(false);
				speed = 0f;
				Invoke("destroyobject",CamTime);
			}

		}
	}

	void destroyobject(){

		Time.timeScale = 1;
	}

}
