using UnityEngine;

/// <summary>
/// The pause window that AutoFireCS opens (Prefabs/UIPause): reanudar puts the round back in motion and closes it.
/// </summary>
public class ControlPause : MonoBehaviour {
	public tk2dTextMesh titulo_text;

	void Start () {
		titulo_text.text = LoadLanguage.gettext("PAUSE");
		titulo_text.Commit();
	}

	void reanudar () {
		Time.timeScale = 1;
		DeadHunter.is_ui_window_opened = false;
		Destroy(gameObject);
	}
}
