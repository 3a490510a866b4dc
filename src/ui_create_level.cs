using UnityEngine;

// The window that creates a local mission (prefab Prefabs/ui_create_level, opened by ServerMapsRequest.open_create_ui):
// its create button sets a new empty mission up and opens the editor on it; its close button shuts the window.
public class ui_create_level : MonoBehaviour {

	void Start () {
		DeadHunter.is_ui_window_opened = true;
	}

	void create_level () {
		DeadHunter.is_ui_window_opened = false;
		FindObjectOfType<ServerMapsRequest> ().create_new_local_mission ();
	}

	void close () {
		DeadHunter.is_ui_window_opened = false;
		Destroy (gameObject);
	}
}
