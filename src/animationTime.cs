/*
 * Starts the named Animation clip from pointToStart seconds instead of zero; updatePoint can be
 * called again to re-seek.
 */
using UnityEngine;

public class animationTime : MonoBehaviour {

	public float pointToStart;
	public string animationstring= "recorrido";

	void Awake () {

	}
	
	void Start () {
		updatePoint();
	}

	
	void Update () {
	
	}

	public void updatePoint () {
		Animation anim = GetComponent<Animation>();
		anim[animationstring].time = pointToStart;
	}
}
