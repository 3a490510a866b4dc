/*
 * Each frame spins the object around z by a random 20 to 80 degrees and jitters every trail along
 * local z by up to ±0.1 from the position recorded in Start.
 */
using UnityEngine;

public class bullettrails : MonoBehaviour {
	Transform tr;
	public Transform[] trails;
    Vector3[] initialpos;
	// Use this for initialization
	void Start () {
		tr = transform;
        this.initialpos = new Vector3[this.trails.Length];
        for (int i = 0; i < this.trails.Length; i++)
        {
            this.initialpos[i] = this.trails[i].localPosition;
        }
    }
	
	// Update is called once per frame
	void Update () {
        tr.eulerAngles += new Vector3(0, 0, Random.Range(20f, 80f));
        for (int i = 0; i < this.trails.Length; i++) {
            this.trails[i].localPosition = this.initialpos[i] + new Vector3(0, 0, Random.Range(-0.1f, 0.1f));
        }
    }
}
