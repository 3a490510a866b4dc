/*
 * While activado is set, turns this object every frame to face the world point target.
 */
using UnityEngine;

public class CamLookAt : MonoBehaviour {
	public bool activado;
	public Vector3 target;
	private Transform tr;
	private float cameraSmoothing = 5.0f;
		


	public Vector3 currentCameraOffset = new Vector3(0,0,0);

	void Start () 
	{
		tr = transform;
	}
	
	void Update () {
		if(activado){
			tr.LookAt(target);
		}
	

	}
}
