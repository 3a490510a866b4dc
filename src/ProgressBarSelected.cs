using UnityEngine;

// Upgrade level bar of one stat ("power", "stability", "zoom", "capacity") of the selected weapon
// (WeaponsManager.selected_status_upgrade_*), e.g. the lent weapon of a daily mission.
public class ProgressBarSelected : MonoBehaviour {
	public string stat = "power";
	public tk2dUIProgressBar bar;

	public void updateValues() {
		int level = WeaponsManager.selected_status_upgrade_power;
		switch(stat){
			case "stability": level = WeaponsManager.selected_status_upgrade_stability; break;
			case "zoom": level = WeaponsManager.selected_status_upgrade_zoom; break;
			case "capacity": level = WeaponsManager.selected_status_upgrade_capacity; break;
		}
		bar.Value = (float)level / DeadHunter.num_max_status;
	}
}
