using UnityEngine;

/// <summary>
/// Loading screen (prefab Prefabs/UI_LOADING_SCENE): hidden until LoadScene shows it and starts
/// loading the scene.
/// </summary>
public class ui_loading_scene : MonoBehaviour {

	public GameObject loading_screen;

	void Awake () {
		if(loading_screen){
			loading_screen.SetActive(false);
		}
	}

	public void LoadScene(string scenename){
		if(loading_screen){
			loading_screen.SetActive(true);
		}
		Application.LoadLevelAsync(scenename);
	}
}
