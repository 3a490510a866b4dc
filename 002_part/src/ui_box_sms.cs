using UnityEngine;

/// <summary>
/// Unlike the mission box, its buttons leave is_ui_window_opened as it is.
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
