using UnityEngine;

public class samepos : MonoBehaviour {

	public Transform target;
	private Transform tr;
	public Vector3 initialoffset;
	// Use this for initialization
	void Start () {
		tr = transform;
	}
	
	// Update is called once per frame
	void Update () {
		// The offset comes from the inspector, not measured at start.
		tr.position= target.position + initialoffset;
	}
}
