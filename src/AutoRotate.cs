/*
 * Each frame nudges every trail by a small random step, spins this object about its local z axis
 * by zvalue degrees per second, and moves it back one unit per second.
 */
using System;
using UnityEngine;

public class AutoRotate : MonoBehaviour {
	public float zvalue;
	public TrailRenderer[] Traile; 
	void Start () 
	{
    }
	// Update is called once per frame
	void Update () {
		foreach(TrailRenderer Trails in Traile){
			Trails.transform.Translate(new Vector3(UnityEngine.Random.Range(0.5f, -0.5f) * Time.deltaTime,UnityEngine.Random.Range(0.5f, -0.5f) * Time.deltaTime));
			if ((Trails.transform.localPosition.x > 0.5f) || (Trails.transform.localPosition.y > 0.5f)) {
				Trails.transform.localPosition.Normalize();
			}
		}
		transform.Rotate(Vector3.forward,zvalue*Time.deltaTime);
		transform.Translate(-Vector3.forward*Time.deltaTime);
	}
	
	
}
