/*
 * Drives a step-by-step editor tutorial: Start hides most editor buttons and panels and records in
 * PlayerPrefs that the tutorial was shown, then each tutorial_N hides the previous steps_tutorial
 * panel, shows the next and waits for the player. A wait is either a one-shot tk2dUIItem OnRelease
 * handler kept in button_item, or a 0.1-second polling loop over the editor's points_selected that
 * moves on once a given spawn id appears. During spawn waits only that spawn's collider is
 * enabled.
 */
using UnityEngine;

public class TutorialEditor : MonoBehaviour {
	public GameObject btn_addzombie;
	public GameObject btn_addhuman;
	public GameObject btn_savecharacter;


	ModeEditorLocal myeditor;
	tk2dUIItem button_item;
	
	/// <summary>
	/// Steps use indexes 0 to 9, so at least ten panels are needed.
	/// </summary>
	public GameObject[] steps_tutorial;
	public GameObject step0a;
	// Use this for initialization
	void Start () {
		GetComponentes ();
		// Set to 1 as soon as the tutorial opens, before any step is finished.
		PlayerPrefs.SetInt ("hidetutEditor",1);

	}
	void Update () {
	
	}
	/// <summary>
	/// With a ModeEditorLocal present it copies that editor's button references and hides its
	/// controls; otherwise it only looks buttons up by scene path, and the later steps that use
	/// myeditor need it set.
	/// </summary>
	void GetComponentes(){
				myeditor = FindObjectOfType<ModeEditorLocal>();

		if (myeditor) {
						btn_addzombie = myeditor.btn_addzombie;
			btn_addhuman = myeditor.btn_addhuman;
			btn_savecharacter = myeditor.btn_savecharacter;
			myeditor.btn_addzombie.SetActive(false);
			myeditor.btn_addhuman.SetActive(false);
			myeditor.btn_savemission.SetActive(false);
			myeditor.ui_infopanel.SetActive(false);
			myeditor.btn_back.SetActive(false);
			myeditor.ui_player_parameters.SetActive(false);
			myeditor.ui_zombielist_parameters.SetActive(false);
				} else {
			btn_addzombie = GameObject.Find("MODE_EDITOR/CameraGUIEditor/ui/upperleft/btn_newzombie");
			btn_addhuman = GameObject.Find("MODE_EDITOR/CameraGUIEditor/ui/upperleft/btn_newhuman");
			btn_savecharacter = GameObject.Find("MODE_EDITOR/CameraGUIEditor/ui/uidownright/ui_CHARACTER/btn_savezombie");
				}
	}
	/// <summary>
	/// Enables the collider of only the spawn whose name parses to activarspawn, e.g. 106, and
	/// disables the rest; each child of spawn_container must be named with an integer or int.Parse
	/// throws.
	/// </summary>
	void desactivarSpawnsMenos (int activarspawn)
	{
		foreach (Transform sp in myeditor.spawn_container) {
			int spid = int.Parse (sp.name);
			
			if (spid != activarspawn) {
				sp.collider.enabled = false;
			} else {
				
				sp.collider.enabled = true;
			}
		}
	}
	/// <summary>
	/// Re-enables every spawn collider, undoing desactivarSpawnsMenos.
	/// </summary>
	void activarSpawns(){
		foreach (Transform sp in myeditor.spawn_container) {
			
						sp.collider.enabled = true;
						
		}
	}
	void tutorial_1(){
		step0a.SetActive (false);
		steps_tutorial [0].SetActive (true);
		myeditor.btn_addhuman.SetActive (true);
		myeditor.CamEditorTBPan.FlyTo (new Vector3 (0, 0, 0));
		// button_item holds the one button being waited on, so the next step can unsubscribe its
		// handler.
		button_item = btn_addhuman.GetComponentInChildren<tk2dUIItem>();
		button_item.OnRelease += tutorial_2;
	}
	void tutorial_2(){
				// Unsubscribing first keeps this step from running again on later releases.
				button_item.OnRelease -= tutorial_2;
				button_item = null;
		steps_tutorial [0].SetActive (false);
		steps_tutorial [1].SetActive (true);

		desactivarSpawnsMenos (106);
		// Polls every 0.1 seconds until spawn 106 is among the selected points.
		InvokeRepeating ("checkpoints_selected_0", 0.1f, 0.1f);
	}

	void checkpoints_selected_0(){

				foreach (int i in  myeditor.points_selected) {
			print("puntos:"+i);
						if (i == 106) {
								// Polling is cancelled before the next step starts.
								CancelInvoke ("checkpoints_selected_0");
								tutorial_3 ();
						}
				}
	}
	void tutorial_3(){
		steps_tutorial [1].SetActive (false);
		steps_tutorial [2].SetActive (true);
				myeditor.btn_cancelsavecharacter.SetActive (false);
				if (btn_savecharacter) {
			// If btn_savecharacter was not found, no handler is attached and the tutorial stays on
			// this step.
			button_item = btn_savecharacter.GetComponentInChildren<tk2dUIItem>();
			button_item.OnRelease += tutorial_4;
				}
		myeditor.btn_addhuman.SetActive (false);
	}
		void tutorial_4(){
			button_item.OnRelease -= tutorial_4;
			button_item = null;
		steps_tutorial [2].SetActive (false);
		steps_tutorial [3].SetActive (true);

		myeditor.btn_addzombie.SetActive (true);
		// The add-human button is hidden again 0.02 seconds later.
		Invoke ("tutorial_4b", 0.02f);
		// button_item is reused for the add-zombie button right after being cleared.
		button_item = btn_addzombie.GetComponentInChildren<tk2dUIItem>();
		button_item.OnRelease += tutorial_5;
	}
		void tutorial_4b(){
						myeditor.btn_addhuman.SetActive (false);			
				}
		void tutorial_5(){
		myeditor.CamEditorTBPan.FlyTo (new Vector3 (-13, 0, 10));
			button_item.OnRelease -= tutorial_5;
			button_item = null;
		steps_tutorial [3].SetActive (false);
		steps_tutorial [4].SetActive (true);
		// Hides the character parameters panel's parent until tutorial_8 shows it again.
		myeditor.ui_character_parameters.transform.parent.gameObject.SetActive(false);
		// Spawn 219 is now the only selectable one.
		desactivarSpawnsMenos (219);
		InvokeRepeating ("checkpoints_selected_1", 0.1f, 0.1f);
		}

	void checkpoints_selected_1(){
		
		foreach (int i in  myeditor.points_selected) {
			print("puntos:"+i);
			if (i == 219) {
				CancelInvoke ("checkpoints_selected_1");
				tutorial_6 ();
			}
		}
	}
	void tutorial_6(){
		myeditor.btn_cancelsavecharacter.SetActive (false);
		steps_tutorial [4].SetActive (false);
		steps_tutorial [5].SetActive (true);

		// Then spawn 26 is the target, and tutorial_7 targets spawn 106 again.
		desactivarSpawnsMenos (26);
		InvokeRepeating ("checkpoints_selected_2", 0.1f, 0.1f);
	}
	void checkpoints_selected_2(){
		
		foreach (int i in  myeditor.points_selected) {
			print("puntos:"+i);
			if (i == 26) {
				CancelInvoke ("checkpoints_selected_2");
				tutorial_7 ();
			}
		}
	}
	void tutorial_7(){
		steps_tutorial [5].SetActive (false);
		steps_tutorial [6].SetActive (true);

		desactivarSpawnsMenos (106);
		InvokeRepeating ("checkpoints_selected_3", 0.1f, 0.1f);
	}

	void checkpoints_selected_3(){
		
		foreach (int i in  myeditor.points_selected) {
			print("puntos:"+i);
			if (i == 106) {
				CancelInvoke ("checkpoints_selected_3");
				tutorial_8 ();
			}
		}
	}
	void tutorial_8(){
		myeditor.ui_character_parameters.transform.parent.gameObject.SetActive(true);
		steps_tutorial [6].SetActive (false);
		steps_tutorial [7].SetActive (true);
		// The cancel button's collider stays off until tutorial_9 runs on save release, so saving
		// is the way forward.
		myeditor.btn_cancelsavecharacter.collider.enabled = false;
		myeditor.btn_cancelsavecharacter.SetActive (false);
	
		if (btn_savecharacter) {
			button_item = btn_savecharacter.GetComponentInChildren<tk2dUIItem>();
			button_item.OnRelease += tutorial_9;
				}
	}
	void tutorial_9(){
		myeditor.btn_cancelsavecharacter.collider.enabled = true;
		button_item.OnRelease -= tutorial_9;
		button_item = null;
		myeditor.ui_player_parameters.SetActive (true);
		myeditor.ui_zombielist_parameters.SetActive (true);
		steps_tutorial [7].SetActive (false);
		steps_tutorial [8].SetActive (true);
	}
	/// <summary>
	/// Brings back the buttons hidden in GetComponentes.
	/// </summary>
	void tutorial_10(){
		myeditor.btn_back.SetActive (true);
			myeditor.btn_addzombie.SetActive (true);
			myeditor.btn_addhuman.SetActive (true);
			myeditor.btn_savemission.SetActive (true);
		steps_tutorial [8].SetActive (false);
		steps_tutorial [9].SetActive (true);
	}
	/// <summary>
	/// Final step: spawns become selectable again, the info panel returns and the last panel
	/// closes.
	/// </summary>
	void tutorial_11(){
		activarSpawns ();
		myeditor.ui_infopanel.SetActive (true);
		steps_tutorial [9].SetActive (false);
	}

 
}
