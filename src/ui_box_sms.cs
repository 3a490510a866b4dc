using UnityEngine;

/// <summary>
/// Warning box without an accept button; closing it frees the mission screen again.
/// </summary>
public class ui_box_sms : MonoBehaviour
{
    public Transform refpos;
    private MissionControl missioncontrol;

    // Use this for initialization
    private void Start()
    {
        DeadHunter.is_ui_window_opened = true;

        missioncontrol = FindObjectOfType<MissionControl>();
    }

    // Update is called once per frame
    private void Update()
    {
    }

    private void press_close()
    {
        DeadHunter.is_ui_window_opened = false;
        Destroy(this.gameObject);
    }

    private void press_gotoweaponimprove()
    {
        Application.LoadLevel("improveweapon");
    }

    private void press_gotoweaponstore()
    {
        Application.LoadLevel("tienda");
    }
}
