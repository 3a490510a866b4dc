/*
 * Keeps this object at the offset from the target that it had at Start, moving with it every
 * frame.
 */
using UnityEngine;

public class progressbarfollow : MonoBehaviour {
	
	public Transform target;
	private Transform tr;
	private Vector3 initialdiff;
	// Use this for initialization
	void Start () {
		tr = transform;
		initialdiff= target.position - tr.position;
	}
	void Update () {
		tr.position = target.position - initialdiff;
	}
}
