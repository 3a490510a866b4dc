using UnityEngine;

// Upgrade level bar of the improve screen: the level reached and a yellow mark at the level a mission needs.
public class ProgressBar : MonoBehaviour {
	public tk2dUIProgressBar bar;
	public tk2dUIProgressBar bar_yellow;

	public void updateBar(int level) {
		bar.Value = (float)level / DeadHunter.num_max_status;
	}

	public void updateBarYellow(int level) {
		bar_yellow.Value = (float)level / DeadHunter.num_max_status;
	}
}
