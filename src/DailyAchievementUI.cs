/*
 * Shows and hides the daily achievements panel, swapping it with its open button, and fills the
 * panel's text mesh with one line per entry in the manager's current list. Opening sets
 * DeadHunter.is_ui_window_opened to true, and closing clears it.
 */
using UnityEngine;

public class DailyAchievementUI : MonoBehaviour {

	// UI linked objects
	[SerializeField]
	GameObject achPanel;
	[SerializeField]
	GameObject achBtn;
	[SerializeField]
	tk2dTextMesh achText;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OpenAchievementsPanel() {
		// Without a panel reference nothing happens: the flag is not set and the text is not
		// rebuilt.
		if (achPanel) {
			achPanel.SetActive (true);
			if (achBtn) {
				achBtn.SetActive(false);
			}
            DeadHunter.is_ui_window_opened = true;
			show_achievements();
		}
	}

	// One line an achievement: its goal, its progress and its prize.
	void show_achievements() {
		string texto = string.Empty;
		foreach (DailyAchievement ach in DailyAchievementsManager.CurrentAchievements) {
			KillZombiesReward kill = ach as KillZombiesReward;
			TimesPlayedReward played = ach as TimesPlayedReward;
			ObjectUsedReward used = ach as ObjectUsedReward;
			if (kill != null) texto += LoadLanguage.gettext("Mata zombies") + " " + kill.ZombiesKilled + "/" + kill.ZombiesToKill;
			if (played != null) texto += LoadLanguage.gettext("Juega misiones") + " " + played.MissionsPlayed + "/" + played.NumMissionsToPlay;
			if (used != null) texto += LoadLanguage.gettext("Usa") + " " + used.ObjectToUse + " " + used.CurrentUses + "/" + used.Uses;
			// Shared suffix for every line. For example, a kill challenge at 3/5 paying 2 radar
			// reads "Mata zombies 3/5: 2 radar" before translation, and a taken prize adds the
			// COMPLETED label.
			texto += ": " + ach.Prize + " " + ach.RewardName + (ach.PrizeTook ? " " + LoadLanguage.gettext("COMPLETED") : "") + "\n";
		}
		achText.text = texto;
		achText.Commit();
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
