using UnityEngine;

public class DailyAchievementUI : MonoBehaviour {

	// UI linked objects
	[SerializeField]
	GameObject achPanel;
	[SerializeField]
	GameObject achBtn;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The panel and the button are always shown in opposite states. When achPanel is unassigned
	/// nothing changes, including DeadHunter.is_ui_window_opened.
	/// </summary>
	public void OpenAchievementsPanel() {
		if (achPanel) {
			achPanel.SetActive (true);
			if (achBtn) {
				achBtn.SetActive(false);
			}
            DeadHunter.is_ui_window_opened = true;
		}
	}

	public void CloseAchievementsPanel() {
		if (achPanel) {
			achPanel.SetActive (false);
			if (achBtn) {
				achBtn.SetActive(true);
			}
            DeadHunter.is_ui_window_opened = false;
		}
	}



}
