/*
 * Manages the layout of draggable on-screen controls: enabling it hides othercam, and close brings
 * othercam back and deactivates this object. reset_positions deletes each control's saved _x and
 * _y keys and config1 writes a preset for the current aspect ratio; both then have every AdjustPos
 * on the controls re-apply its layout.
 */
using UnityEngine;

public class UICONFIGURATOR : MonoBehaviour {
	public UIDragPosition[] uis;
	public GameObject othercam;
	// Use this for initialization
	void Start () {
	
	}
	
	void OnEnable () {
				// othercam must be assigned, or enabling this object throws.
				othercam.SetActive (false);
		}
	// Update is called once per frame
	void Update () {
	
	}
	void reset_positions(){
		foreach (UIDragPosition ui in uis) {
		// Keys are ui_name plus _x and _y, the same form as the preset keys below.
		SaveLoadData.deleteKey(ui.ui_name+"_x",false);
		SaveLoadData.deleteKey(ui.ui_name+"_y",false);

		}
		updatePositions ();
	}
	void close(){
		othercam.SetActive (true);
		gameObject.SetActive (false);
	}

	void config1(){
		// E.g. 1024x768 gives 1.333 and takes the first preset, 1920x1080 gives 1.778 and takes
		// the second; any other ratio saves nothing and only refreshes.
		float asp = (float)Screen.width / (float)Screen.height;
		print ("aspect ratio:" + asp);
		// The 1.5 test is exact, which 960x640 meets since 960/640 is exactly 1.5.
		if ((asp > 1.3f && asp < 1.34f) || (asp==1.5f) ) {
						SaveLoadData.saveFloat ("btn_fire_x", 1.009f, false);
						SaveLoadData.saveFloat ("btn_fire_y", 0.025f, false);
						SaveLoadData.saveFloat ("btn_swap_x", 0.992f, false);
						SaveLoadData.saveFloat ("btn_swap_y", 0.178f, false);
						SaveLoadData.saveFloat ("btn_zoom_x", 0.443f, false);
						SaveLoadData.saveFloat ("btn_zoom_y", -0.108f, false);
						SaveLoadData.saveFloat ("btn_extras_x", 0.655f, false);
						SaveLoadData.saveFloat ("btn_extras_y", 0.047f, false);
						SaveLoadData.saveFloat ("btn_slider_x", 0.714f, false);
						SaveLoadData.saveFloat ("btn_slider_y", 0.504f, false);
						SaveLoadData.saveFloat ("ui_panelbalas_x", 1.011f, false);
						SaveLoadData.saveFloat ("ui_panelbalas_y", 0.025f, false);		
				} else if (asp > 1.7f && asp < 1.8f) {

						SaveLoadData.saveFloat ("btn_fire_x", 0.997f, false);
						SaveLoadData.saveFloat ("btn_fire_y", -0.005f, false);
						SaveLoadData.saveFloat ("btn_swap_x", 1.006f, false);
						SaveLoadData.saveFloat ("btn_swap_y", -0.01f, false);
						SaveLoadData.saveFloat ("btn_zoom_x", 0.361f, false);
						SaveLoadData.saveFloat ("btn_zoom_y", -0.117f, false);
						SaveLoadData.saveFloat ("btn_extras_x", 0.641f, false);
						SaveLoadData.saveFloat ("btn_extras_y", -0.005f, false);
						SaveLoadData.saveFloat ("btn_slider_x", 0.682f, false);
						SaveLoadData.saveFloat ("btn_slider_y", 0.492f, false);
						SaveLoadData.saveFloat ("ui_panelbalas_x", 0.994f, false);
						SaveLoadData.saveFloat ("ui_panelbalas_y", 0.004f, false);		
				}
		updatePositions ();
	}
	void updatePositions(){
				print ("updatepositions");
			foreach (UIDragPosition ui in uis) {
					AdjustPos ap = ui.transform.GetComponent<AdjustPos>();
					if (ap) {
					ap.resetUpdateAdjust();
					}
			}
	}
}
