/*
 * Drives a car along a waypoint route chosen by LoadMission.CarPathId, steering and applying
 * torque to the front WheelColliders each frame while both arranca and activo are set. Start
 * places the car and builds the waypoint array. Each Update then computes steering and throttle,
 * derives engine rpm, shifts gears and applies the results. Reaching the end of the route checks
 * for live passengers, then restarts from the first waypoint. Public methods let other scripts
 * start, stop, pause, slow down and control the engine sound.
 */
using System.Collections.Generic;
using UnityEngine;


public class AICar : MonoBehaviour
{
	/// <summary>
	/// Indexed by LoadMission.CarPathId minus one; path id 0 leaves the car where the scene placed
	/// it.
	/// </summary>
	public Transform[] posicionesNacimiento;
	
    public WheelCollider FrontLeftWheel;
    public WheelCollider FrontRightWheel;
    public WheelCollider BackLeftWheel;
    public WheelCollider BackRightWheel;

    /// <summary>
    /// CurrentGear indexes this array and starts at 0.
    /// </summary>
    public float[] GearRatio;
    private int CurrentGear;

	private float EngineTorque = 300.0f;
	private float MaxEngineRPM = 300.0f;
    private float MinEngineRPM = 100.0f;
    private float EngineRPM;

    public GameObject[] waypointContainers;
    private GameObject waypointContainer;

    private Transform[] waypoints;
    private int currentWaypoint;
    private int initialWaypoint;

    private float inputSteer;
    private float inputTorque;

    public bool activo;

    public bool arranca = true;

    public AudioSource myaudio;

    float old_timescale;

    bool ultimopunto;

    float multiplier_slowmotion = 1;

	public List<PersonControl2> zombies_subidos = new List<PersonControl2>();
	
    void Start()
    {
		if(LoadMission.CarPathId != 0 && posicionesNacimiento.Length > 0){
			transform.position = posicionesNacimiento[LoadMission.CarPathId - 1].position;
			transform.rotation = posicionesNacimiento[LoadMission.CarPathId - 1].rotation;
		}
		
        // Moving the center of mass 1.5 units below the origin makes the body less prone to
        // tipping over.
        rigidbody.centerOfMass = new Vector3(0, -1.5f, 0);

        currentWaypoint = initialWaypoint;

        GetWaypoints();
    }

    void Update()
    {
        // activo is raised by start_car_game and cleared by stop_car.
        if (arranca && activo)
        {
			// Drag grows with speed: at 25 units/s it is 0.1, or 1.0 while slow motion sets the
			// multiplier to 10.
			rigidbody.drag = multiplier_slowmotion * rigidbody.velocity.magnitude / 250;
            NavigateTowardsWaypoint();
			
			// ShiftGears reads this value, and the torque below then uses the gear it may have
			// changed.
			EngineRPM = (FrontLeftWheel.rpm + FrontRightWheel.rpm) / 2 * GearRatio[CurrentGear];
		
			ShiftGears();
            // Dividing by the ratio gives less torque in gears with a larger ratio.
            FrontLeftWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * inputTorque;
            FrontRightWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * inputTorque;
			
			FrontLeftWheel.steerAngle = 25 * inputSteer;
            FrontRightWheel.steerAngle = 25 * inputSteer;
        }
    }
	
	void ShiftGears()
    {
        int AppropriateGear = CurrentGear;

        // Above the maximum, the scan from index 0 takes the first gear that keeps front-left rpm
        // under the limit; if none does, the gear stays.
        if (EngineRPM >= MaxEngineRPM)
        {
			for (int i = 0; i < GearRatio.Length; i++)
            {
                if (FrontLeftWheel.rpm * GearRatio[i] < MaxEngineRPM)
                {
                    AppropriateGear = i;
                    break;
                }
            }
            CurrentGear = AppropriateGear;
        }

        // Below the minimum, the scan runs from the last gear down and takes the first that keeps
        // rpm above the limit.
        if (EngineRPM <= MinEngineRPM)
        {
            AppropriateGear = CurrentGear;

            for (int j = GearRatio.Length - 1; j >= 0; j--)
            {
                if (FrontLeftWheel.rpm * GearRatio[j] > MinEngineRPM)
                {
                    AppropriateGear = j;
                    break;
                }
            }
			CurrentGear = AppropriateGear;
        }
    }

    public void start_car_game()
    {
        activo = true;
    }

    public void stop_car()
    {
        if(DeadHunter.effects_volumen > 0 && myaudio){
			myaudio.Stop();
		}
        activo = false;

        rigidbody.velocity = Vector3.zero;

        rigidbody.angularVelocity = Vector3.zero;
    }

    void GetWaypoints()
    {
        // The result includes the container itself, which is skipped, so the last array slot stays
        // null.
        // Path id 0 keeps the scene position and follows the first route.
        int pathIndex = Mathf.Max(LoadMission.CarPathId - 1, 0);
        Transform[] potentialWaypoints = waypointContainers[pathIndex].GetComponentsInChildren<Transform>();
        waypoints = new Transform[potentialWaypoints.Length];

        int ctr = 0;

        foreach (Transform potentialWaypoint in potentialWaypoints)
        {
			if (potentialWaypoint != waypointContainers[pathIndex].transform)
            {
                waypoints[ctr] = potentialWaypoint;
                ctr++;
            }
        }
    }

    void NavigateTowardsWaypoint()
    {

        Transform targetWaypoint = waypoints[currentWaypoint];

        Vector3 tmpTarget = targetWaypoint.transform.position;

        // The target is flattened to the car's height, so height differences affect neither
        // steering nor the arrival distance.
        Vector3 targetAngle = new Vector3(tmpTarget.x, transform.position.y, targetWaypoint.transform.position.z);
        Vector3 target = transform.InverseTransformPoint(targetAngle);

        // For a local target at (0.2, 0, 1), the magnitude is about 1.02 and steering is about
        // 0.59; torque is then 0.98 minus 0.59, or about 0.39.
        inputSteer = (target.x / target.magnitude) * 3;

        if (Mathf.Abs(inputSteer) < 1.0f)
        {
            inputTorque = (target.z / target.magnitude) - Mathf.Abs(inputSteer);
        }
        else
        {
			inputTorque = 0.5f;
        }
        
		// A waypoint counts as reached within 5 units.
		if (target.magnitude < 5.0f)
        {
            currentWaypoint++;

            // With four waypoints the array has five slots, so stepping from index 3 to 4 ends the
            // route.
            if (currentWaypoint >= waypoints.Length - 1)
            {
				print("final: " + currentWaypoint);
				final_trayecto();
				
                currentWaypoint = 0;
            }
        }
    }
	
	void final_trayecto(){
		
		bool vivo_subido = false;
		
		// Null entries and dead passengers are ignored; any single live one is enough.
		foreach(PersonControl2 pj in zombies_subidos){
			if(pj && !pj.isdead){
				if(!vivo_subido){
					vivo_subido = true;
				}
			}
		}
		
		if(vivo_subido){
			Debug.Log("existe zombie en el coche!");
			AutoFireCS autofire = FindObjectOfType(typeof(AutoFireCS)) as AutoFireCS; 
			if(autofire){
				autofire.final(false);
			}
		}else{
			Debug.Log("NO existe zombie en el zombie!");
		}
		
	}
	
	public void start_audio(){
		
		// Each audio method does nothing when the effects volume is zero or no source is assigned.
		if(DeadHunter.effects_volumen > 0 && myaudio){
			myaudio.volume = (DeadHunter.effects_volumen) * 0.75f;
        	
			myaudio.Play();
		}
	}
	
	public void pause_audio(){
		if(DeadHunter.effects_volumen > 0 && myaudio){
	        myaudio.Pause();
		}
	}
	
	public void audio_slowly_off (){
		if(DeadHunter.effects_volumen > 0 && myaudio){
			iTween.AudioTo(gameObject, iTween.Hash("volume", 0, "time", 1, "easetype", iTween.EaseType.linear));
		}
	}
	
	public void slowmotion_ON(){
		
		Debug.Log("enga a ver si quiere pararase....");
		
		multiplier_slowmotion = 10;
		
		// Slow motion cuts the current motion to 5 percent and lowers the torque and rpm limits.
		rigidbody.velocity = rigidbody.velocity * 0.05f;
        rigidbody.angularVelocity = rigidbody.angularVelocity * 0.05f;
		
		EngineTorque = 100.0f;
		MaxEngineRPM = 100.0f;
    	MinEngineRPM = 50.0f;
		
		if(myaudio){
			myaudio.pitch = 0.5f;
		}
	}
	
	public void slowmotion_OFF(){
		multiplier_slowmotion = 1;
		
		// Leaving slow motion doubles the current motion and restores a torque of 250.
		rigidbody.velocity = rigidbody.velocity * 2;
        rigidbody.angularVelocity = rigidbody.angularVelocity * 2;
		
		EngineTorque = 250.0f;
		MaxEngineRPM = 250.0f;
    	MinEngineRPM = 100.0f;
		
		if(myaudio){
			myaudio.pitch = 1f;
		}
	}
	
	/// <summary>
	/// Sleep stops the body's simulation until WakeUp is called.
	/// </summary>
	public void pause_car(bool pausar){
		
		if(pausar){
			rigidbody.Sleep();
			pause_audio();
		}else{
			rigidbody.WakeUp();
			start_audio();	
		}
		
	}
	
}
