using UnityEngine;

public class UIDragPosition : MonoBehaviour {

	public string ui_name;
	public Camera CameraUI;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Saves the control's viewport position, 0 to 1 inside the camera view, under ui_name. An
	/// empty name saves nothing.
	/// </summary>
	void updatePos(){
		Vector3 rp = CameraUI.WorldToViewportPoint (transform.position);

		print(ui_name+"_x:"+rp.x);		
		print(ui_name+"_y:"+rp.y);

		
		if (ui_name.Length > 0) {
			SaveLoadData.saveFloat (ui_name + "_x", rp.x, false);
			SaveLoadData.saveFloat (ui_name + "_y", rp.y, false);

		}
	
	}
}
