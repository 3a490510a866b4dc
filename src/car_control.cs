/*
 * Blinks the car's indicator renderer and plays an alarm. activa_alarma starts a toggle that
 * reschedules itself every 0.5 s and schedules desactiva_alarma after 10 s. alarmaactiva makes
 * repeat calls do nothing in the meantime. With activadointermitentesOnStart, a separate 0.5 s
 * blink loop starts in Start and runs without end.
 */
using UnityEngine;



public class car_control : MonoBehaviour

{

    public Renderer intermitentes;

    AudioSource alarm_sound;

    bool alarmaactiva = false;

    public bool activadointermitentesOnStart = false;



    // Use this for initialization

    void Start()

    {

        alarm_sound = GetComponent<AudioSource>();

        intermitentes.enabled = false;

        if (activadointermitentesOnStart)
        {

            activate_intermitentes();

        }

    }



    // Update is called once per frame

    void Update()

    {



    }



    public void activa_alarma()
    {

        if (alarmaactiva == true)
        {

            return;

        }



        alarma();

        Invoke("desactiva_alarma", 10f);



        // The sound plays only when the effects volume is above zero.
        if (alarm_sound != null && DeadHunter.effects_volumen > 0)
        {

            alarm_sound.Play();

        }

    }



    void activate_intermitentes()
    {

        if (intermitentes.enabled == true)
        {

            intermitentes.enabled = false;

        }
        else
        {

            intermitentes.enabled = true;

        }



        Invoke("activate_intermitentes", 0.5f);

    }



    void alarma()
    {

        alarmaactiva = true;

        if (intermitentes.enabled == true)
        {

            intermitentes.enabled = false;

        }
        else
        {

            intermitentes.enabled = true;

        }



        Invoke("alarma", 0.5f);

    }



    public void desactiva_alarma()
    {

        alarmaactiva = false;

        // Only the "alarma" loop is cancelled, so a blink loop started from Start keeps running.
        CancelInvoke("alarma");

        intermitentes.enabled = false;

        if (alarm_sound != null && DeadHunter.effects_volumen > 0)
        {

            alarm_sound.Stop();

        }

    }



}
