/*
 * Does nothing: its Start and Update methods are empty.
 */
using UnityEngine;

public class InMobi : MonoBehaviour {

	void Start () {
	}
	
	void Update () {
	}
}
