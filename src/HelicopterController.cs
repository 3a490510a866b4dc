using UnityEngine;

// The helicopter of a helicopter mission: flies the route helicopter_path[n-1] (a Camera Path bezier with its
// animator); pause_helicopter holds it while a window is open.
public class HelicopterController : MonoBehaviour {

	public GameObject[] helicopter_path;
	CameraPathBezier path;
	CameraPathBezierAnimator animator;

	// Takes off on the route of the mission (LoadMission.helicopter, from 1), in helicopterTime seconds if set.
	void Start () {
		if(DeadHunter.MODE_LEVEL_LOCAL_EDITOR || LoadMission.helicopter < 1 || LoadMission.helicopter > helicopter_path.Length) return;
		GameObject route = helicopter_path[LoadMission.helicopter - 1];
		path = route.GetComponent<CameraPathBezier>();
		animator = route.GetComponent<CameraPathBezierAnimator>();
		if(!animator) return;
		if(LoadMission.helicopterTime > 0) animator.pathTime = LoadMission.helicopterTime;
		animator.Play();
	}

	public void pause_helicopter (bool pause) {
		if(animator) animator.enabled = !pause;
	}

	void Update () {
		if(path && animator) transform.position = path.GetPathPosition(animator.percentage);
	}
}
