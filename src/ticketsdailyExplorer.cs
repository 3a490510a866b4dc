/*
 * Shows the daily login reward window. Start displays the consecutive-day count and checks whether
 * DeadHunter.dayslogged is higher than the highest day already rewarded in PlayerPrefs. If it is,
 * Start keeps that day in dia_premiado and stores it as the new maximum. Start then ticks the
 * calendar marks up to that maximum and flags a UI window as open. cerrar later clears those
 * flags, grants the reward for dia_premiado through PlayerPrefs or SaveLoadData, and then either
 * reloads the main scene or hides the window.
 */
using UnityEngine;

public class ticketsdailyExplorer : MonoBehaviour
{
    public tk2dTextMesh daysleft_text;
    public GameObject[] checkdays;

    /// <summary>
    /// Day whose reward cerrar grants; it is set only when Start sees a new maximum, otherwise it
    /// keeps its default of 0 and case 0 runs.
    /// </summary>
    private int dia_premiado;
    private bool reloadscene;

    // Use this for initialization
    private void Start()
    {
        // The shown count is one more than dayslogged, so dayslogged 0 reads as 1.
        daysleft_text.text = LoadLanguage.gettext("Dias consecutivos jugados") + ":" + (DeadHunter.dayslogged + 1);
        daysleft_text.Commit();

        Debug.Log("TICKETDAILY:" + DeadHunter.dayslogged);

        int lastmaxdaylogged = PlayerPrefs.GetInt("lastMaxDayLogged", 0);

        // Example: dayslogged 3 with a stored maximum of 2 sets dia_premiado to 3 and saves 3;
        // with a stored maximum of 3 nothing is saved and no analytics event is sent.
        if (DeadHunter.dayslogged > lastmaxdaylogged)
        {
            dia_premiado = DeadHunter.dayslogged;
            lastmaxdaylogged = DeadHunter.dayslogged;
            PlayerPrefs.SetInt("lastMaxDayLogged", lastmaxdaylogged);

            if (DeadHunter.sendGA)
            {
                GameAnalyticsSDK.GA_Design.NewEvent("PremioDiario:" + dia_premiado);
            }
        }

        DeadHunter.is_ui_window_opened = true;

        // Marks are switched on for indices 0 through lastmaxdaylogged, so a maximum of 3 shows
        // the first four; marks beyond it are left as they are, not turned off.
        for (int i = 0; i < checkdays.Length; i++)
        {
            if (i <= lastmaxdaylogged)
            {
                checkdays[i].SetActive(true);
            }
        }

        if (DeadHunter.ALLOW_LOGGER)
        {
            ScreenCapture.logger_add_line("SE ABRE REGALO DIARIO. DIA LOGUEADO:" + DeadHunter.dayslogged);
        }
    }

    // Update is called once per frame
    private void Update()
    {
    }

    /// <summary>
    /// Both DeadHunter flags are cleared before the reward is granted, whatever the day; a
    /// dia_premiado outside 0 to 5 matches no case and grants nothing.
    /// </summary>
    private void cerrar()
    {
        DeadHunter.is_ui_window_opened = false;
        DeadHunter.show_daily_reward = false;
        Debug.Log("TICKETDAILY, dia premiado:" + dia_premiado);
        switch (dia_premiado)
        {
            // The ui_explorer prefab is created only when no object with that name exists yet, so
            // closing twice does not make a second copy.
            case 0:
                PlayerPrefs.SetInt("ExplorerAvailable1", 1);
                GameObject go = GameObject.Find("ui_explorer");
                if (go == null)
                {
                    GameObject ui_explorer = (GameObject)Instantiate((Resources.Load("Prefabs/ui_explorer")));
                }
                break;

            case 1:
                int spankys = SaveLoadData.loadInt("spankys", 0);
                spankys = spankys + 3;
                SaveLoadData.saveInt("spankys", spankys, false);
              
                upadte_consumibles_ui();
             
                break;

            case 2:
                PlayerPrefs.SetInt("ExplorerAvailable2", 1);
              
                break;

            case 3:
                int bullets_hollow = SaveLoadData.loadInt("bullets_hollow", 0);
                bullets_hollow = bullets_hollow + 3;
                SaveLoadData.saveInt("bullets_hollow", bullets_hollow, false);
               
                upadte_consumibles_ui();
             
                break;

            // Day 4 unlocks weapon 5, equips it as the secondary in both saved data and
            // WeaponsManager, and adds 8 missiles; reloadscene then makes the main scene load
            // instead of just hiding this window.
            case 4:

                //desbloquea arma 5
                SaveLoadData.saveInt("weapon_5_unlocked", 1, false);
                SaveLoadData.saveInt("id_arma_secundaria", 5, false); //la equipa
                WeaponsManager.id_arma_secundaria = 5;
               
                int missiles = SaveLoadData.loadInt("missiles", 0);
                missiles = missiles + 8;
                SaveLoadData.saveInt("missiles", missiles, true);
               
                reloadscene = true;
                break;

            case 5:
                PlayerPrefs.SetInt("ExplorerAvailable3", 1);
             
                break;
        }

        if (reloadscene)
        {
            Application.LoadLevel("main");
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// /busca los consumibles visibles en la pantalla y actualiza los valores
    /// </summary>
    private void upadte_consumibles_ui()
    {
        // Every active ui_consumibles in the scene rereads its stored count, so on-screen counters
        // show the amounts just added in cases 1 and 3.
        ui_consumibles[] consuambles = FindObjectsOfType<ui_consumibles>();

        foreach (ui_consumibles ui_co in consuambles)
        {
            if (ui_co)
            {
                ui_co.update_values();
            }
        }
    }
}
