using UnityEngine;

public class hideAction : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void hide()
    {
        DeadHunter.is_ui_window_opened = false;
        gameObject.SetActive(false);
    }
}
