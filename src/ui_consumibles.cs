/*
 * Shows how many of one consumable remain in storage and toggles a low-stock warning. Start fills
 * the value once, and update_values can be called again after the stock changes, as the daily
 * reward window does.
 */
using UnityEngine;

/// <summary>
/// Se pone en botones de consumibles , para saber cuantos quedan de cada uno en el almacen
/// </summary>
public class ui_consumibles : MonoBehaviour
{
    public bool spankys;
    public bool hollow_bullets;
    public bool missiles;
    public bool dogs;
    public bool radarcells;
    public tk2dTextMesh ui_value;
    public bool activawarningifzero;
    public GameObject warningzero;

    // Use this for initialization
    private void Start()
    {
        update_values();
    }

    public void update_values()
    {
        // The checks run in order and each overwrites loadnum, so when several flags are set the
        // last matching one wins; with no flag set the shown value is 0.
        int loadnum = 0;

        if (spankys)
        {
            loadnum = SaveLoadData.loadInt("spankys", 0);
        }

        if (hollow_bullets)
        {
            loadnum = SaveLoadData.loadInt("bullets_hollow", 0);
        }

        if (missiles)
        {
            // Missiles show 0 until weapon 5 is unlocked.
            if (SaveLoadData.loadInt("weapon_5_unlocked", 0) != 0)
            {
                loadnum = SaveLoadData.loadInt("missiles", 0);
            }
        }

        if (dogs)
        {
            loadnum = SaveLoadData.loadInt("dogs_received", 0);
        }

        if (radarcells)
        {
            loadnum = SaveLoadData.loadInt("radarcells", 0);
        }

        ui_value.text = "" + loadnum;
        ui_value.Commit();

        // The warning shows at a count of 1 or 0, not just 0; otherwise it is hidden, including
        // whenever activawarningifzero is off.
        if (loadnum <= 1 && activawarningifzero)
        {
            if (warningzero)
            {
                warningzero.SetActive(true);
            }
        }
        else
        {
            if (warningzero)
            {
                warningzero.SetActive(false);
            }
        }
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
