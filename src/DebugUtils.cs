using UnityEngine;

public class DebugUtils : MonoBehaviour {

	// Use this for initialization
	void Awake () {
	}
}
