/*
 * Readies a bonus-event button and loads the bonus room once six hours have passed since the last
 * play. Activar hides the panel at pointA, checks the stored flag, reads the last play time and
 * schedules a single Updating call. Updating then either slides the panel in and finds or creates
 * the scene loader, or shows the time left. GetCoins stores the new play time and depends on
 * Updating having set myloader first.
 */
using UnityEngine;
using System;

/// <summary>
/// Bonus event button: after six hours since the last play it slides in and can load the bonus
/// room.
/// </summary>
public class generatorCoins : MonoBehaviour
{
    public tk2dTextMesh coinstext;
    public tk2dTextMesh remembertext;
    int lasttimeget;
    int monedas_actuales;
    public Transform pointA;
    public Transform pointB;
    public GameObject master;
    public GameObject masterRem;
    bool onPointB;
    ui_loading_scene myloader;
    private int multiplierCoins = 10;
    private int MAXCoins = 3000;
    private float coinsRateMinute = 1;
    void Start()
    {
        Activar();
    }

    public void Activar()
    {
        master.transform.position = pointA.position;
        master.SetActive(false);
        masterRem.SetActive(false);

        
        // Only works when the stored flag equals 1.
        int salida = PlayerPrefs.GetInt("newnewRewards", 0);
        if(salida!=1)
        {
            return;
        }

        // With no stored time the wait counts from 0.
        if (PlayerPrefs.HasKey("lastgencoins"))
        {
            lasttimeget = PlayerPrefs.GetInt("lastgencoins", (int)ConvertTime.convert_seconds(DateTime.Now));

        }else
        {
            lasttimeget = 0;
        }

        // Called only once, so the countdown text is set once and does not tick.
        Invoke("Updating", 0.1f);
    }
    void Updating()
    {
        int timenow = (int)ConvertTime.convert_seconds(DateTime.Now);
        int delta = (timenow - lasttimeget);
        // 21600 seconds is six hours.
        int timetoenable = 21600;
        if (delta >= timetoenable && !onPointB)
        {
            master.SetActive(true);
            // Only y is tweened, so the panel keeps pointA's x and z.
            iTween.MoveTo(master, iTween.Hash("y", pointB.position.y, "time", 1, "delay", 0.1f, "easetype", iTween.EaseType.easeInBack));
            onPointB = true;
            // The loader is looked up only here, when the button appears.
            myloader = FindObjectOfType<ui_loading_scene>();
            if (!myloader)
            {
                GameObject tempLoader = Instantiate(Resources.Load("Prefabs/UI_LOADING_SCENE")) as GameObject;
                myloader = tempLoader.GetComponent<ui_loading_scene>();
            }

        }
        if (delta < timetoenable)
        {
            masterRem.SetActive(true);
            // Example: 5000 seconds left shows 1h 23'.
            int hours = Mathf.FloorToInt((timetoenable-delta) / 3600);
            int minutes = Mathf.FloorToInt((timetoenable - delta - hours * 3600) / 60);
            remembertext.text = LoadLanguage.gettext("PLAY A BONUS EVENT EVERY 6 HOURS") + " ( "+ hours + "h " + minutes + "' "+ LoadLanguage.gettext("LEFT") + " )";
            remembertext.Commit();
        }
    }

    public void GetCoins()
    {
        lasttimeget = (int)ConvertTime.convert_seconds(DateTime.Now);
        PlayerPrefs.SetInt("lastgencoins", lasttimeget);

        // Without a loader only the new time is saved, and no mode is set or scene loaded.
        if (myloader)
        {
            DeadHunter.MODE_BONUS = true;
            myloader.LoadScene("room");
            iTween.MoveTo(master, iTween.Hash("y", pointA.position.y, "time", 1, "delay", 0.1f, "easetype", iTween.EaseType.easeOutBack));
            // Clearing onPointB lets a later Updating call slide the panel in again.
            onPointB = false;
        }
        

    }
    

} //end class
