/*
 * Keeps this object at the offset from bullet taken in Start while isfollow is set; destroyOnTime
 * stops following and schedules destroy after the given seconds.
 */
using UnityEngine;

public class CamBullet : MonoBehaviour {
	
	public Transform bullet;
	private Vector3 initialpos;
	private Transform tr;
	private bool isfollow;

	void Start () 
	{
		tr = transform;
		initialpos = bullet.position - tr.position;
	}

	void Update () {
		if(isfollow){
			tr.position = bullet.position + initialpos;
		}
	}

	void changeposition(Vector3 newpos){

		transform.position = newpos;
	}

	void destroyOnTime(float counter){
		isfollow = false;
		Invoke ("destroy",counter);
	}

	void destroy(){
	}
}
