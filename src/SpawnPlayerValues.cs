/*
 * Holds per-spawn inspector settings: X and Z offset ranges, yaw and pitch limits, an X inversion
 * sign and a zoom factor.
 */
using UnityEngine;

public class SpawnPlayerValues : MonoBehaviour {
	public bool ladooPuesto;
	public int invertX=1;
	public float offsetX_min= -3.4f;
	public float offsetX_max= 18.4f;
	public float offsetZ_min;
	public float offsetZ_max;

	public float yaw_min= 75f;
	public float yaw_max= 280f;
	public float pitch_min= 43f;
	public float pitch_max= 350f;


	public float corrector_zoom=1f;

	void Start () {
	
	}
	
 
 
}
