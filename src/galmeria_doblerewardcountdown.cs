/*
 * Shows an H:MM:SS countdown to a saved end time in seconds. The key read depends on
 * isfirestormgif. The remaining time is computed once in Start. counterdown then runs every
 * second, decrementing and redrawing, and stops changing the text at zero.
 */
using UnityEngine;
using System;

public class galmeria_doblerewardcountdown : MonoBehaviour {

	public tk2dTextMesh countertext;
	private int diference_inseconds;
	public bool isfirestormgif;

	void Start () {
        if(!isfirestormgif) {
            diference_inseconds = PlayerPrefs.GetInt("galmeriadouble_datefin") - (int)ConvertTime.convert_seconds(DateTime.Now);
        } else {
            diference_inseconds = PlayerPrefs.GetInt("galmeriafirestorm_datefin") - (int)ConvertTime.convert_seconds(DateTime.Now);
        }
		InvokeRepeating("counterdown",0f,1f);
	}
	
	void Update () {

	}

    void counterdown() {
        
        // At zero or below the last drawn text stays; if the time was already past in Start, the
        // text is never set.
        if(diference_inseconds <= 0) {
            return;
        }

        diference_inseconds--;

        // Example: 3725 seconds gives 1 hour, 2 minutes and 5 seconds, shown as "1:02:05". Hours
        // are not padded.
        int horas = diference_inseconds / 3600;
        int minutos = (diference_inseconds % 3600) / 60;
        int segundos = (diference_inseconds % 3600) % 60;

		
		string segundosS = segundos <= 9 ? "0" + segundos : string.Empty + segundos;
        minutos = minutos <= 0 ? 0 : minutos;
        string minutosS = minutos <= 9 ? "0" + minutos : string.Empty + minutos;

        countertext.text = horas + ":" + minutosS + ":" + segundosS;
        countertext.Commit();

    }
}
