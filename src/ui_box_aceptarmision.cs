/*
 * Runs a mission confirmation box whose accept button starts play through MissionControl. Start
 * flags a UI window as open, finds MissionControl and defers updatedatos, which lays copies of
 * every not-recommended indicator in a row under refpos. Each button clears the window flag and
 * then closes the box, changes scene, or accepts the mission.
 */
using UnityEngine;

public class ui_box_aceptarmision : MonoBehaviour
{
    public Transform refpos;
    private MissionControl missioncontrol;

    // Use this for initialization
    private void Start()
    {
        DeadHunter.is_ui_window_opened = true;

        missioncontrol = FindObjectOfType<MissionControl>();

        // updatedatos is run through Invoke rather than called directly inside Start.
        Invoke("updatedatos", 0f);
    }

    private void updatedatos()
    {
        float offsetx = 0;
        // i starts at 1 and ends at the copy count plus one; it is used only for the final shift.
        int i = 1;

        if (missioncontrol.ui_NOT_recomended.Count > 0)
        {
            foreach (GameObject ui in missioncontrol.ui_NOT_recomended)
            {
                GameObject nuevo = (GameObject)Instantiate(ui, refpos.position + new Vector3(offsetx, 0f, 0f), Quaternion.identity);
                // Copies are spaced 25 units apart along x.
                offsetx += 25f;
                i++;
                nuevo.transform.parent = refpos;
            }

            // All sliced sprites, sprites and texts under refpos, including children that were
            // there before, get sorting order 2.
            tk2dSlicedSprite[] tk2dsprites = refpos.GetComponentsInChildren<tk2dSlicedSprite>();
            foreach (tk2dSlicedSprite spr in tk2dsprites)
            {
                spr.SortingOrder = 2;
            }

            tk2dSprite[] tk2dsprites2 = refpos.GetComponentsInChildren<tk2dSprite>();
            foreach (tk2dSprite spr2 in tk2dsprites2)
            {
                spr2.SortingOrder = 2;
            }
            tk2dTextMesh[] tk2dtextos = refpos.GetComponentsInChildren<tk2dTextMesh>();
            foreach (tk2dTextMesh spr3 in tk2dtextos)
            {
                spr3.SortingOrder = 2;
            }

            // Example: 3 copies at offsets 0, 25 and 50 leave i at 4, so refpos moves left by 4 *
            // 12.5 - 12.5 = 37.5.
            refpos.position -= new Vector3(i * 12.5f - 12.5f, 0f, 0f);
        }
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
        DeadHunter.is_ui_window_opened = false;
        Application.LoadLevel("improveweapon");
    }

    private void press_gotoweaponstore()
    {
        DeadHunter.is_ui_window_opened = false;
        DeadHunter.shop_show_best_weapon = true;
        Application.LoadLevel("tienda");
    }

    private void press_accept()
    {
        DeadHunter.is_ui_window_opened = false;
        // no_recomended_values is zeroed before play is called on MissionControl.
        missioncontrol.no_recomended_values = 0;
        missioncontrol.play();
        Destroy(this.gameObject);
    }
}
