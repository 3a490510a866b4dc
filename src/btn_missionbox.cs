/*
 * Sets up one mission-selection button in a tk2d menu. update_button reads saved progress and
 * static game state, then sets the locked, selected, completed or default look, the texts and the
 * button sprite. Daily missions (type 4) stay locked until enough games have been played since the
 * last unlock, and the unlock is saved per region. Secondary missions (type 3) get a localized
 * description chosen by their kind. updatingTime is a time-based countdown: it measures elapsed
 * seconds from last_date against DeadHunter.secondsNextDaily, then saves the unlock and calls
 * update_button.
 */
using UnityEngine;

public class btn_missionbox : MonoBehaviour
{
    public bool button_blocked = false;
    public bool button_selected = false;
    public int number_region = 0;                                   //indica en que región estamos
    public int type_mission = 0;                                    //indica el tipo de misión
    public int number_mission = 0;                                  //número de la misión
    public int number_total_missions = 0;
    public tk2dSpriteCollectionData tk2dcollectiondata;
    public tk2dSprite btn_box_sprite;
    public tk2dSprite btn_box_highlighted_sprite;

    public GameObject btn_description;
    public tk2dTextMesh text_description;
    public tk2dTextMesh tipo_misionsecundaria;
    public tk2dTextMesh btn_actual_mission_number;

    public GameObject blocked_object;
    public GameObject selected_object;

    public int[] sprite_id;

    public bool change_sprite_zombie = false;
    public int[] sprite_id_zombies;
    public tk2dTextMesh zombienametext;

    public tk2dTextMesh contador_tiempo;
    /// <summary>
    /// Start time in seconds since 1970; updatingTime subtracts it from the current time to get the
    /// elapsed wait.
    /// </summary>
    int last_date = 0;
    public int horas_last_played;
    public bool couldplay = false;
    /// <summary>
    /// Alpha given to both texts in the completed-mission state, so they look faded.
    /// </summary>
    byte alphavalue = 70;

    public int tipo_de_mision_secundaria = 0;

    public Color32 color_blocked = new Color32(255, 255, 255, 90);
    public Color32 color_selected = new Color32(255, 255, 255, 255);
    public Color32 color_not_selected = new Color32(197, 197, 197, 255);
    public Color32 color_text_not_selected = new Color32(255, 255, 255, 70);

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Every branch reads the public fields and the static LoadMission and DeadHunter data, so set
    /// them before calling this. The method also reads and writes saved keys, so a call can change
    /// later calls.
    /// </summary>
    public void update_button()
    {

        //buscamos si el boton tiene bloqueo de partidas tiempo
        if (type_mission == 4)
        {
            if (!button_blocked)
            {
                // The saved flag unlocks the daily mission only when it equals 1; any other value
                // or a missing key keeps it locked.
                couldplay = SaveLoadData.loadInt("couldplay_daily_" + number_region, 0) != 1 ? false : true;
                int total_partidas = SaveLoadData.loadInt("partidasjugadas_" + LoadMission.mission_map, 0);

                int last_total_partidas = SaveLoadData.loadInt("last_partidasjugadas_" + LoadMission.mission_map, 0);
                // diferencia is the number of games still needed. With a multiple of 5, a total of
                // 12 and a last total of 9: 5 - (12 - 9) = 2, so the text reads "Available in 2
                // missions". At a total of 14 it is 0 or less and the unlock is saved.
                int diferencia = DeadHunter.partidas_multiplo_daily_weapons - (total_partidas - last_total_partidas);

                // Once the flag is saved as 1, this check no longer runs, so the mission stays
                // available until something else resets the key.
                if (diferencia <= 0 && !couldplay)
                {
                    couldplay = true;
                    SaveLoadData.saveInt("couldplay_daily_" + number_region, 1, false);
                }

                if (!couldplay)
                {
                    // Clearing the selection sends the visual code below into the not-selected or
                    // completed branch for a locked daily mission.
                    button_selected = false; //empezamos a simular que este boton no esta seleccionado si nos han bloqueado la mision diaria
                    contador_tiempo.text = LoadLanguage.gettext("Available in") + " " + diferencia + " " + LoadLanguage.gettext("missions");
                    contador_tiempo.Commit();
                }
                else
                {
                    contador_tiempo.text = LoadLanguage.gettext("Available Now");
                    contador_tiempo.Commit();
                }
            }
            else
            {
                // A blocked daily button shows no counter at all.
                contador_tiempo.text = string.Empty;
                contador_tiempo.Commit();
            }
        }

        if (type_mission == 3 && !button_blocked)
        {
            // Only kinds 0 to 3 have a description; any other value leaves the text as it was.
            tipo_de_mision_secundaria = LoadMission.tipo3_mision_secundaria(number_region, 3, number_mission);
            Debug.Log("tiop miosino secundaria:" + tipo_de_mision_secundaria);

            switch (tipo_de_mision_secundaria)
            {
                case 0:
                    text_description.text = LoadLanguage.gettext("WHERE ARE THE ZOMBIES");
                    text_description.Commit();
                    break;
                case 1:
                    text_description.text = LoadLanguage.gettext("HELICOPTER");
                    text_description.Commit();
                    break;
                case 2:
                    text_description.text = LoadLanguage.gettext("PARTY ZOMBIE");
                    text_description.Commit();
                    break;
                case 3:
                    text_description.text = LoadLanguage.gettext("SPEEDY ZOMBIE");
                    text_description.Commit();
                    break;
            }
        }

        // The visual states have a fixed priority: blocked first, then selected, then completed
        // (number_mission equals DeadHunter.nivel_id_completado), then the default.
        if (button_blocked)
        {
            selected_object.SetActive(false);
            btn_box_sprite.color = color_blocked;
            blocked_object.SetActive(true);

            btn_description.SetActive(false);
            btn_actual_mission_number.text = string.Empty;
            btn_actual_mission_number.Commit();
        }
        else if (button_selected)
        {
            selected_object.SetActive(true);
            btn_box_sprite.color = color_selected;
            blocked_object.SetActive(false);

            btn_description.SetActive(true);

            text_description.color = new Color32(255, 255, 255, 255);
            text_description.textureGradient = 7;
            btn_actual_mission_number.color = new Color32(255, 255, 255, 255);
            btn_actual_mission_number.text = number_mission + "/" + number_total_missions;
            btn_actual_mission_number.Commit();

            // The secondary-type label is optional; Unity's object bool test skips it when it is
            // unassigned or destroyed.
            if (tipo_misionsecundaria)
            {
                tipo_misionsecundaria.color = new Color32(255, 255, 255, 255);
                tipo_misionsecundaria.textureGradient = 7;
            }
        }
        else if (number_mission == DeadHunter.nivel_id_completado)
        {
            // A completed mission dims both texts to alphavalue and replaces the "n/total" counter
            // with "COMPLETED".
            selected_object.SetActive(false);
            btn_box_sprite.color = color_not_selected;
            blocked_object.SetActive(false);

            btn_description.SetActive(true);

            text_description.color = new Color32(255, 255, 255, alphavalue);
            text_description.textureGradient = 5;
            btn_actual_mission_number.color = new Color32(255, 255, 255, alphavalue);
            btn_actual_mission_number.text = LoadLanguage.gettext("COMPLETED");
            btn_actual_mission_number.Commit();
        }
        else
        {
            selected_object.SetActive(false);
            btn_box_sprite.color = color_not_selected;
            blocked_object.SetActive(false);

            btn_description.SetActive(true);

            text_description.color = new Color32(255, 255, 255, 255);
            text_description.textureGradient = 5;
            btn_actual_mission_number.color = new Color32(220, 220, 220, 200);
            btn_actual_mission_number.text = number_mission + "/" + number_total_missions;
            btn_actual_mission_number.Commit();

            if (tipo_misionsecundaria)
            {
                tipo_misionsecundaria.color = new Color32(255, 255, 255, 255);
                tipo_misionsecundaria.textureGradient = 5;
            }
        }

        // One commit after all branches pushes the color and gradient changes above into the
        // description mesh.
        text_description.Commit();

        // Child text meshes copy the description color so they dim or brighten with it.
        tk2dTextMesh[] allsprItems = text_description.GetComponentsInChildren<tk2dTextMesh>();
        foreach (tk2dTextMesh spr in allsprItems)
        {
            spr.color = text_description.color;
        }

        tk2dcollectiondata = btn_box_sprite.Collection;

        // The normal sprite name comes from region and type: region 2, type 4 gives
        // "btn_missions_2_4". The normal and highlighted sprites share the same id.
        if (!change_sprite_zombie)
        {
            string spritename = "btn_missions_" + number_region + "_" + type_mission;
            int mispriteid = tk2dcollectiondata.GetSpriteIdByName(spritename);

            btn_box_sprite.spriteId = mispriteid;
            btn_box_highlighted_sprite.spriteId = mispriteid;
        }
        else if (number_mission != 0 && LoadMission.special_zombies_ID.Count > 0)
        {
            Debug.Log("boton zombie:  " + number_mission + " -  " + LoadMission.special_zombies_ID.Count);

            // 99 stands for the last special zombie. The list index is number_mission - 1, so with
            // 3 entries 99 becomes 3 and reads index 2. number_mission keeps the new value.
            if (number_mission == 99)
            {
                number_mission = LoadMission.special_zombies_ID.Count;
            }

            string spritename = "btn_missions_z_" + LoadMission.special_zombies_ID[number_mission - 1];
            // As a side effect, this sets which special zombie the room allows.
            DeadHunter.zombie_permitted_inRoom = LoadMission.special_zombies_ID[number_mission - 1];
            int mispriteid = btn_box_sprite.GetSpriteIdByName(spritename);

            btn_box_sprite.spriteId = mispriteid;
            btn_box_highlighted_sprite.spriteId = mispriteid;
            zombienametext.text = ZombiesNames.NombreDelZombie(LoadMission.special_zombies_ID[number_mission - 1]);
            zombienametext.Commit();
        }
        else
        {
            // Reached when number_mission is 0 or the list has no entries. It uses the first
            // special zombie id and leaves the name text and zombie_permitted_inRoom unchanged.
            string spritename = "btn_missions_z_" + LoadMission.special_zombies_ID[0];
            int mispriteid = btn_box_sprite.GetSpriteIdByName(spritename);

            btn_box_sprite.spriteId = mispriteid;
            btn_box_highlighted_sprite.spriteId = mispriteid;
        }

    }




    void updatingTime()
    {
        long actual_time_seconds = convert_seconds(System.DateTime.Now);
        long restasegundos = actual_time_seconds - last_date;
        // Remaining seconds are the wait minus the time elapsed since last_date. For 86400 - 3661
        // = 82739 the code gives 22 h, 58 min, 59 s, shown as "22:58:59". Only seconds are padded
        // to two digits, so 5 minutes prints as "5".
        long quedansegundos = DeadHunter.secondsNextDaily - (actual_time_seconds - last_date);

        int horas = (int)quedansegundos / 3600;
        int minutos = (int)quedansegundos % 3600 / 60;
        int segundos = (int)quedansegundos % 3600 % 60;
        string segundos_to_s = (segundos <= 9) ? ("0" + segundos) : (string.Empty + segundos);
        minutos = (minutos <= 0) ? 0 : minutos;

        contador_tiempo.text = LoadLanguage.gettext("Available in") + " " + horas + ":" + minutos + ":" + segundos_to_s;
        contador_tiempo.Commit();

        // When the wait has passed, the current time becomes the new start, the mission is saved
        // as playable and the button is redrawn.
        if (restasegundos > DeadHunter.secondsNextDaily)
        {
            SaveLoadData.saveInt("last_daily_" + number_region, (int)ConvertTime.convert_seconds(System.DateTime.Now), false);
            SaveLoadData.saveInt("couldplay_daily_" + number_region, 1, false);
            update_button();
        }

    }

    /// <summary>
    /// Converts the date to whole seconds since 1970-01-01 by summing days, hours, minutes and
    /// seconds and dropping the fraction. 1 day 2 h 3 min 4 s gives 86400 + 7200 + 180 + 4 = 93784.
    /// </summary>
    long convert_seconds(System.DateTime mytime)
    {

        System.DateTime diasinicio = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
        System.TimeSpan diferencia = mytime.Subtract(diasinicio);

        long segundos = diferencia.Days * 86400 + diferencia.Hours * 3600 + diferencia.Minutes * 60 + diferencia.Seconds;
        return segundos;
    }

}
