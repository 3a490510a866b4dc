/*
 * Settings toggle where each bool flag picks the setting this button controls. OnEnable loads
 * saved PlayerPrefs into the DeadHunter statics, change_value flips the setting and saves it, and
 * check_btn shows ui_ok for on or ui_nook for off. If several flags are set, each is handled in
 * turn and the same two objects end up showing the last one checked.
 */
using UnityEngine;

public class button_onoff : MonoBehaviour
{

    public GameObject ui_ok;
    public GameObject ui_nook;
    public bool invertireje = false;
    public bool music = false;
    public bool soundfx = false;
    public bool notifications = false;
    public bool shadows = false;
    public bool fov = false;
    public bool blood = false;
    bool estado = false;
    int valor = 0;
    float floatvalue = 0f;

    // Use this for initialization
    void OnEnable()
    {

        if (invertireje)
        {
            // valor is loaded only for the axis toggle: the saved value, or the current
            // DeadHunter.ejes when nothing was saved.
            valor = PlayerPrefs.GetInt("axis", DeadHunter.ejes);
        }

        if (music)
        {
            // The static is replaced only when a value was saved; otherwise DeadHunter keeps its
            // current value.
            if (PlayerPrefs.HasKey("music"))
            {
                DeadHunter.music_volumen = PlayerPrefs.GetFloat("music", 0.15f);
            }
        }

        if (soundfx)
        {
            if (PlayerPrefs.HasKey("soundfx"))
            {
                DeadHunter.effects_volumen = PlayerPrefs.GetFloat("soundfx", 1f);
            }
        }

        if (notifications)
        {
            if (PlayerPrefs.HasKey("allow_notifications"))
            {
                // A saved int of 0 or less means off; anything above means on.
                DeadHunter.ALLOW_NOTIFICATIONS = (PlayerPrefs.GetInt("allow_notifications", 1) <= 0) ? false : true;
            }
        }

        if (shadows)
        {
            if (PlayerPrefs.HasKey("allow_shadows"))
            {
                DeadHunter.show_shadows = (PlayerPrefs.GetInt("allow_shadows", 0) <= 0) ? false : true;
            }
        }

        if (fov)
        {
            if (PlayerPrefs.HasKey("fov_effect"))
            {
                DeadHunter.show_HIGH_EFFECTS = (PlayerPrefs.GetInt("fov_effect", 0) <= 0) ? false : true;
            }
        }

        if (blood)
        {
            if (PlayerPrefs.HasKey("show_bloodfx"))
            {
                DeadHunter.show_bloodfx = (PlayerPrefs.GetInt("show_bloodfx", 1) <= 0) ? false : true;
            }
        }

        check_btn();

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Flips every setting whose flag is set, writes the new value to PlayerPrefs, then refreshes
    /// the on/off indicator.
    /// </summary>
    void change_value()
    {

        if (invertireje)
        {
            // The axis toggles by sign: 1 becomes -1, and -1 becomes 1.
            valor *= -1;
            DeadHunter.ejes = valor;
            PlayerPrefs.SetInt("axis", valor);
        }

        if (music)
        {
            // Any positive volume counts as on; turning it back on always restores 0.15, not the
            // earlier level.
            if (DeadHunter.music_volumen > 0)
            {
                DeadHunter.music_volumen = 0f;
                PlayerPrefs.SetFloat("music", 0f);
            }
            else
            {
                DeadHunter.music_volumen = 0.15f;
                PlayerPrefs.SetFloat("music", 0.15f);
            }

            // Every active MusicVolume refreshes so the change is heard at once.
            MusicVolume[] myvolume = FindObjectsOfType<MusicVolume>();
            foreach (MusicVolume mm in myvolume)
            {
                mm.updateVolume();
            }
        }

        if (soundfx)
        {
            if (DeadHunter.effects_volumen > 0)
            {
                DeadHunter.effects_volumen = 0f;
                PlayerPrefs.SetFloat("soundfx", 0f);
            }
            else
            {
                DeadHunter.effects_volumen = 1f;
                PlayerPrefs.SetFloat("soundfx", 1);
            }
        }

        if (notifications)
        {
            if (DeadHunter.ALLOW_NOTIFICATIONS)
            {
                DeadHunter.ALLOW_NOTIFICATIONS = false;
                PlayerPrefs.SetInt("allow_notifications", 0);
                // Turning notifications off also cancels any already scheduled through
                // EtceteraAndroid.
                EtceteraAndroid.cancelAllNotifications();
            }
            else
            {
                DeadHunter.ALLOW_NOTIFICATIONS = true;
                PlayerPrefs.SetInt("allow_notifications", 1);
            }
        }

        if (shadows)
        {
            if (DeadHunter.show_shadows)
            {
                DeadHunter.show_shadows = false;
                PlayerPrefs.SetInt("allow_shadows", 0);
            }
            else
            {
                DeadHunter.show_shadows = true;
                PlayerPrefs.SetInt("allow_shadows", 1);
            }
        }

        if (fov)
        {
            if (DeadHunter.show_HIGH_EFFECTS)
            {
                DeadHunter.show_HIGH_EFFECTS = false;
                PlayerPrefs.SetInt("fov_effect", 0);
            }
            else
            {
                DeadHunter.show_HIGH_EFFECTS = true;
                PlayerPrefs.SetInt("fov_effect", 1);
            }

        }


        if (blood)
        {
            if (DeadHunter.show_bloodfx)
            {
                DeadHunter.show_bloodfx = false;
                PlayerPrefs.SetInt("show_bloodfx", 0);
            }
            else
            {
                DeadHunter.show_bloodfx = true;
                PlayerPrefs.SetInt("show_bloodfx", 1);
            }

        }

        check_btn();
    }

    void check_btn()
    {

        if (invertireje)
        {
            // For the axis, only a value of 1 shows ui_nook; any other value shows ui_ok.
            if (valor == 1)
            {
                ui_ok.SetActive(false);
                ui_nook.SetActive(true);
            }
            else
            {
                ui_ok.SetActive(true);
                ui_nook.SetActive(false);
            }
        }

        if (music)
        {
            if (DeadHunter.music_volumen > 0)
            {
                ui_ok.SetActive(true);
                ui_nook.SetActive(false);
            }
            else
            {
                ui_ok.SetActive(false);
                ui_nook.SetActive(true);
            }
        }

        if (soundfx)
        {
            if (DeadHunter.effects_volumen > 0)
            {
                ui_ok.SetActive(true);
                ui_nook.SetActive(false);
            }
            else
            {
                ui_ok.SetActive(false);
                ui_nook.SetActive(true);
            }
        }

        if (notifications)
        {
            if (DeadHunter.ALLOW_NOTIFICATIONS)
            {
                ui_ok.SetActive(true);
                ui_nook.SetActive(false);
            }
            else
            {
                ui_ok.SetActive(false);
                ui_nook.SetActive(true);
            }
        }

        if (shadows)
        {
            if (DeadHunter.show_shadows)
            {
                ui_ok.SetActive(true);
                ui_nook.SetActive(false);
            }
            else
            {
                ui_ok.SetActive(false);
                ui_nook.SetActive(true);
            }
        }

        if (fov)
        {
            if (DeadHunter.show_HIGH_EFFECTS)
            {
                ui_ok.SetActive(true);
                ui_nook.SetActive(false);
            }
            else
            {
                ui_ok.SetActive(false);
                ui_nook.SetActive(true);
            }
        }


        if (blood)
        {
            if (DeadHunter.show_bloodfx)
            {
                ui_ok.SetActive(true);
                ui_nook.SetActive(false);
            }
            else
            {
                ui_ok.SetActive(false);
                ui_nook.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Turns notifications on and saves the choice no matter what was set before; the string
    /// argument is ignored.
    /// </summary>
    public void AcceptNotifications(string _dump)
    {
        Debug.Log("Notifications allowed");
        DeadHunter.ALLOW_NOTIFICATIONS = true;
        PlayerPrefs.SetInt("allow_notifications", 1);
        check_btn();
    }

    /// <summary>
    /// Only logs; the stored setting is left as it was.
    /// </summary>
    public void RejectNotifications(string _dump)
    {
        Debug.Log("Notifications canceled");
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (!pauseStatus)
        {
        }
    }
}
