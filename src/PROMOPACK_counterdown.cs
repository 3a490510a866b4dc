/*
 * Shows a countdown for a time-limited pack. When the IAP list is preloaded, it measures the
 * seconds since install. It then picks the first pack whose start–end window contains that moment
 * and whose title is not "STARTER PACK", and shows starter_obj with a timer. The counterdown
 * method reschedules itself every second with Invoke, redrawing the text until the time runs out
 * and the object is hidden.
 */
using UnityEngine;

public class PROMOPACK_counterdown : MonoBehaviour
{


    public GameObject starter_obj;
    public tk2dTextMesh countertext;

    public long diference_inseconds;
    public long diference_inseconds_left;

    int installdate;
    // Use this for initialization
    void Start()
    {
        // Hidden first, so it stays hidden when the list is not loaded or no pack matches.
        starter_obj.SetActive(false);
        if (IAPManager.IAPlist_PRE_loaded == false)
            return;

        installdate = EncryptedPlayerPrefs.GetInt("install_date");
        long now_seconds = ConvertTime.convert_seconds(System.DateTime.Now);
        diference_inseconds = now_seconds - installdate;

        for (int i = 0; i < IAPManager.NumPacks; i++)
        {
            // Both bounds are strict, so a pack is skipped exactly at its start or end second;
            // break keeps only the first match.
            if (IAPManager.StartIAP(i) < diference_inseconds && IAPManager.EndIAP(i) > diference_inseconds && IAPManager.GetTitle(i) != "STARTER PACK")
            {
                diference_inseconds_left = IAPManager.EndIAP(i) - diference_inseconds;
                Debug.Log("diference in seconds:" + diference_inseconds_left);
                if (diference_inseconds_left > 0)
                {
                    Invoke("counterdown", 0f);
                    starter_obj.SetActive(true);
                    break;
                }

            }
        }
    }
    void Update()
    {
    }



    void counterdown()
    {
        // Example: 3725 left becomes 3724, giving 1 hour, 2 minutes and 4 seconds and the text
        // "1:02:04"; hours are not padded.
        diference_inseconds_left = diference_inseconds_left - 1;
        int hours, minutes, seconds;
        hours = (int)diference_inseconds_left / 3600; //At this point we have our hours
        minutes = ((int)diference_inseconds_left % 3600) / 60;
        seconds = ((int)diference_inseconds_left % 3600) % 60;
        string secs_str;
        if (seconds <= 9)
            secs_str = "0" + seconds;
        else
            secs_str = "" + seconds;

        minutes = minutes <= 0 ? 0 : minutes;
        string minutes_str = minutes <= 9 ? "0" + minutes : "" + minutes;
        countertext.text = hours + ":" + minutes_str + ":" + secs_str;
        countertext.Commit();
        // Reaching zero hides the object and ends the chain, since no further Invoke is scheduled.
        if (diference_inseconds_left <= 0)
        {
            starter_obj.SetActive(false);
        }
        else
        {
            Invoke("counterdown", 1f);
        }
    }



    void show_starter_pack()
    {

        starter_obj.SetActive(false);
        HeartsControl heartscontorl = FindObjectOfType(typeof(HeartsControl)) as HeartsControl;
        heartscontorl.show_coins_shop();
    }
}
