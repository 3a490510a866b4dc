using UnityEngine;

public class DebugConvertTime : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		// Removes only this component, not its GameObject, as soon as it wakes.
		Destroy(this);
	}
}
