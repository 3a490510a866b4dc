using System;
using System.Collections.Generic;
using UnityEngine;

// The pending timed weapon upgrades, from the future_weapon_<id>_<stat>_timestamp and _futurestatus keys that
// MejoraArmaMenuControl writes. An upgrade whose time has passed becomes the weapon's status
// (status_weapon_<id>_<stat>) and shows uibtn until it is closed (cerrar). Entry i of weapon_id, weapon_mejora
// and weapon_future_status is one pending upgrade.
public class CheckUpgradeWeapons : MonoBehaviour {
	static readonly string[] mejoras = { "power", "stability", "zoom", "capacity" };

	public List<int> weapon_id = new List<int>();
	public List<string> weapon_mejora = new List<string>();
	public List<int> weapon_future_status = new List<int>();
	public GameObject uibtn;

	void Awake () {
		uibtn.SetActive(false);
		updateCheckings();
	}

	void Start () {
		InvokeRepeating("checking", 1f, 1f);
	}

	void checking () {
		if (updateCheckings())
		{
			show_on_screen(true);
		}
		show_on_screen(false);
	}

	static string key(int id, string mejora, string dato) {
		return "future_weapon_" + id + "_" + mejora + "_" + dato;
	}

	public bool updateCheckings () {
		weapon_id.Clear();
		weapon_mejora.Clear();
		weapon_future_status.Clear();
		if (!WeaponsManager.weapons_loaded)
		{
			WeaponsManager.Load_armas();
		}
		long now = ConvertTime.convert_seconds(DateTime.Now);
		bool completed = false;
		for (int id = 0; id < WeaponsManager.numWeapons; id++)
		{
			foreach (string mejora in mejoras)
			{
				if (!SaveLoadData.exist(key(id, mejora, "timestamp")))
				{
					continue;
				}
				if (SaveLoadData.loadInt(key(id, mejora, "timestamp"), 0) <= now)
				{
					complete(id, mejora);
					completed = true;
				}
				else
				{
					weapon_id.Add(id);
					weapon_mejora.Add(mejora);
					weapon_future_status.Add(SaveLoadData.loadInt(key(id, mejora, "futurestatus"), 0));
				}
			}
		}
		if (completed)
		{
			Debug.Log("Weapon upgrade completed");
			uibtn.SetActive(true);
			DeadHunter.is_ui_window_opened = true;
		}
		return completed;
	}

	// The upgrade screen shows the time left of the selected weapon's pending upgrades, and is
	// redrawn when one of them is done.
	void show_on_screen (bool redraw) {
		MejoraArmaMenuControl screen = FindObjectOfType<MejoraArmaMenuControl>();
		if (!screen)
		{
			return;
		}
		if (redraw)
		{
			screen.update_show_hide_buttons();
			screen.updateWeaponTexts();
		}
		for (int i = 0; i < weapon_id.Count; i++)
		{
			if (weapon_id[i] != WeaponsManager.id_arma_selected)
			{
				continue;
			}
			tk2dTextMesh t = weapon_mejora[i] == "power" ? screen.txttime_power : weapon_mejora[i] == "stability" ? screen.txttime_stability
				: weapon_mejora[i] == "zoom" ? screen.txttime_zoom : screen.txttime_capacity;
			TimeSpan left = TimeSpan.FromSeconds(timeRemain(weapon_id[i], weapon_mejora[i]));
			string text = string.Format("{0:00}:{1:00}:{2:00}", (int)left.TotalHours, left.Minutes, left.Seconds);
			if (t.text != text)
			{
				t.text = text;
				t.Commit();
			}
		}
	}

	void complete (int id, string mejora) {
		SaveLoadData.saveInt("status_weapon_" + id + "_" + mejora, SaveLoadData.loadInt(key(id, mejora, "futurestatus"), 0), false);
		SaveLoadData.deleteKey(key(id, mejora, "timestamp"), false);
		SaveLoadData.deleteKey(key(id, mejora, "futurestatus"), true);
	}

	// Finishes a pending upgrade at once (paid in gold by the caller).
	public void upgrade_now (int id, string mejora) {
		if (SaveLoadData.exist(key(id, mejora, "timestamp")))
		{
			complete(id, mejora);
		}
		updateCheckings();
		show_on_screen(true);
	}

	// Seconds left of a pending upgrade, 0 when none.
	public long timeRemain (int id, string mejora) {
		if (!SaveLoadData.exist(key(id, mejora, "timestamp")))
		{
			return 0;
		}
		return Math.Max(0, SaveLoadData.loadInt(key(id, mejora, "timestamp"), 0) - ConvertTime.convert_seconds(DateTime.Now));
	}

	void cerrar () {
		uibtn.SetActive(false);
		DeadHunter.is_ui_window_opened = false;
	}
}
