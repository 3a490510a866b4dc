/*
 * Turns finger drags into camera pitch and yaw. It also slides the object along x by 0.1 units per
 * frame after a StartMoveLeft or StartMoveRight message, until StopMove.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour {

	private Camera mycam;
		
	private int ismove = 0;

	private bool isfingerdown = false;
	private Vector2 initialpos;
	public Vector2 stability = new Vector2(0.5f,0.5f);

	void Start(){

		mycam = GetComponent<Camera>();
	}

	void Update () 
	{

		if(ismove!=0){
			transform.position += new Vector3(0.1f*ismove,0f,0f);
		}
	}
	
		
	void OnFingerDown (FingerDownEvent e)
	{
		initialpos = e.Finger.StartPosition;
		Debug.Log("finger:"+initialpos);
	}

	void OnFingerUp (FingerUpEvent e)
	{
	}
	
	void OnFingerMove (FingerMotionEvent e)
	{
		float vel = 0.2f;
		if(DeadHunter.iszoom){
			vel = 0.025f;
		}
		// Example: a 100-pixel vertical drag pitches by 20 degrees, or by 2.5 when zoomed; roll is
		// then set back to zero so the horizon stays level.
		mycam.transform.Rotate (Vector3.left, e.Finger.DeltaPosition.y*vel);
		mycam.transform.Rotate (Vector3.up, e.Finger.DeltaPosition.x*vel);
		mycam.transform.eulerAngles = new Vector3(mycam.transform.eulerAngles.x,mycam.transform.eulerAngles.y,0f);		
	}

	void StartMoveLeft(){
		ismove = -1;
	}

	void StartMoveRight(){
		ismove = 1;
	}

	void StopMove(){
		ismove = 0;
	}
}
