/*
 * Looks up a camera for a spawn id through two parallel lists.
 */
using UnityEngine;
using System.Collections.Generic;

public class TriggerBulletCam : MonoBehaviour {
	public Camera camref_whenzombiemuerde;
	public List<int> spawns_with_camera;
	public List<Camera> camref;

	void Start () {
	}
	void Update () {
	
	}

	public Camera CameraFromSpawn(int id){
		if (spawns_with_camera.Contains(id)) {
			// If an id is listed twice, the first match wins.
			return camref[spawns_with_camera.IndexOf(id)];
		}
		return null;
	}
}
