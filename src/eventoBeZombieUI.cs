/*
 * Runs a timed offer in the menu to play as a zombie. Activar puts the panel back at pointA. It
 * starts a once-per-second Updating check only if the tutorial missions are passed and the
 * eventoBeZombie preference is 1. Updating counts the seconds since the last play stored in
 * lasteventoBeZombie: under 360 it shows a countdown, and at 360 or more it slides the panel to
 * pointB once, finds or creates the scene loader and sets the animators. PlayEvent stores the
 * current time, picks a multiplayer room and loads it through that loader.
 */
using UnityEngine;
using System;

public class eventoBeZombieUI : MonoBehaviour {
    public Animator anim_zombie;
    public Animator anim_human;

    public tk2dTextMesh coinstext;
    public tk2dTextMesh remembertext;
    /// <summary>
    /// Last play time, in the seconds unit that ConvertTime.convert_seconds returns.
    /// </summary>
    int lasttimeget;
    int monedas_actuales;
    public Transform pointA;
    public Transform pointB;
    public GameObject master;
    public GameObject masterRem;
    /// <summary>
    /// Set while the panel sits at pointB, so the slide-in runs only once per cycle.
    /// </summary>
    bool onPointB;
    ui_loading_scene myloader;
    private int multiplierCoins=10;
    private int MAXCoins=3000;
    private float coinsRateMinute = 1;
    void Start() {
        Activar();
    }

    /// <summary>
    /// Returns false when any last-played field is 0, or for missions up to 4 of map 1, type 1. For
    /// example, map 1, type 1, mission 5 passes.
    /// </summary>
    bool IsTutorialPassed()
    {
        if(LoadMission.last_map_played==0 || LoadMission.last_type_mission_played == 0 || LoadMission.last_number_mission_played == 0)
        {
            return false;
        }else if(LoadMission.last_map_played == 1 && LoadMission.last_type_mission_played == 1 && LoadMission.last_number_mission_played <= 4)
        {
            return false;
        }else
        {
            return true;
        }
    }
    public void Activar()
    {
        master.transform.position = pointA.position;
        master.SetActive(false);
        masterRem.SetActive(false);
        //Activo el evento solo si el usuario ha pasado minimo el tutorial
        bool next = IsTutorialPassed();
        if (!next)
        {
            return;
        }
        //evento puede ser activado por sv
        int can_evento = PlayerPrefs.GetInt("eventoBeZombie", 1);
        if(can_evento!=1)
        {
            return;
        }

        // Without a stored last play time the event is open at once.
        if (PlayerPrefs.HasKey("lasteventoBeZombie"))
        {
            lasttimeget = PlayerPrefs.GetInt("lasteventoBeZombie", (int)ConvertTime.convert_seconds(DateTime.Now));

        }
        else
        {
            lasttimeget = 0;
        }

        // Runs the first check at once, then repeats every second.
        InvokeRepeating("Updating", 0, 1f);
    }
    void Updating()
    {
        int timenow = (int)ConvertTime.convert_seconds(DateTime.Now);
        int delta = (timenow - lasttimeget);
        int timetoenable = 360;
        if (delta >= timetoenable && !onPointB)
        {
            master.SetActive(true);
            iTween.MoveTo(master, iTween.Hash("position", pointB.position, "time", 1, "delay", 0.1f, "easetype", iTween.EaseType.easeInBack));
            onPointB = true;
            // The loader is looked up, or instantiated from Resources, only when the panel
            // appears.
            myloader = FindObjectOfType<ui_loading_scene>();
            if (!myloader)
            {
                GameObject tempLoader = Instantiate(Resources.Load("Prefabs/UI_LOADING_SCENE")) as GameObject;
                myloader = tempLoader.GetComponent<ui_loading_scene>();
            }
            if (anim_zombie.isActiveAndEnabled)
            {
                print("iszombie_!!!");
                anim_zombie.SetBool("isZombie", true);
            }

            anim_human.SetBool("isRunning", true);
            anim_human.SetBool("isZombie", false);

        }
        if (delta < timetoenable)
        {
            masterRem.SetActive(true);
            // Splits the remaining time into minutes and seconds. With delta 100, 260 seconds are
            // left, which shows as 4' 20s.
            int minutes = Mathf.FloorToInt((timetoenable - delta) / 60);
            int seconds = Mathf.FloorToInt((timetoenable - delta - minutes * 60));
            remembertext.text = LoadLanguage.gettext("PLAY AS A ZOMBIE EVERY 4 HOURS") + " ( "+minutes+"' "+seconds+"s "+LoadLanguage.gettext("LEFT")+" )";
            remembertext.Commit();
        }
    }

    public void PlayEvent()
    {
        // The time is saved even when no loader exists yet; in that case no game starts.
        lasttimeget = (int)ConvertTime.convert_seconds(DateTime.Now);
        PlayerPrefs.SetInt("lasteventoBeZombie", lasttimeget);

        if (myloader)
        {
            DeadHunter.MODE_MULTIPLAYER =true;
            DeadHunter.MODE_MULTIPLAYER_ISZOMBIE = true;

            int room_num = 1;

            // With region 2 unlocked, Random.Range(0, 2) returns 0 or 1, so room 2 is chosen half
            // the time; otherwise room 1 is used.
            int region2_unlocked = SaveLoadData.loadInt("region_unlocked_2", 0);
            if (region2_unlocked == 1)
            {
                int rnd = UnityEngine.Random.Range(0, 2);
                if (rnd == 0)
                {
                    room_num = 2;
                }
            }
            if (DeadHunter.sendGA)
            {
                DeadHunter.counter_playbeZombie += 1;

                GameAnalyticsSDK.GA_Design.NewEvent("BeZombie:PlayXtimesSession" + DeadHunter.counter_playbeZombie);
            }

            DeadHunter.region_multiplayer = room_num;

            if (room_num == 1)
            {
                myloader.LoadScene("room");
            }
            else if (room_num == 2)
            {
                myloader.LoadScene("room2");
            }
            // Moves only the height back to pointA and clears onPointB. Because lasttimeget is now
            // current, Updating shows the countdown instead of sliding the panel in again.
            iTween.MoveTo(master, iTween.Hash("y", pointA.position.y, "time", 1, "delay", 0.1f, "easetype", iTween.EaseType.easeOutBack));
            onPointB = false;
        }


    }
}
