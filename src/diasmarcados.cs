/*
 * Shows one day slot. A completed day hides its number and shows the mark; otherwise the mark is
 * hidden and the day number is written and committed.
 */
using UnityEngine;

public class diasmarcados : MonoBehaviour {
    public tk2dTextMesh diatext;
    public GameObject marcado;
    // Use this for initialization
    void Start() {

    }
    void Update() {

    }
    public void marcar(string dia, bool diacumplido) {
        if (diacumplido) {
            diatext.gameObject.SetActive(false);
            marcado.SetActive(true);

        } else {
            marcado.SetActive(false);
            diatext.text = dia;
            diatext.Commit();

        }
    }

}
