/*
 * Sets a localized label to "RANGO" when the weapon id matches 5 and to "CAPACIDAD" otherwise. The
 * overload without arguments compares against WeaponsManager.id_arma_selected; the other compares
 * against the id it is given.
 */
using UnityEngine;

public class changeTextconditional : MonoBehaviour {
    public tk2dTextMesh texto_to_change;
    private string texto1 = "CAPACIDAD"; 
    private string texto2 = "RANGO"; 
    private int weapon_id = 5;
    // Use this for initialization
    void Start () {
        UpdateText();
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void UpdateText() {

        if (weapon_id == WeaponsManager.id_arma_selected) {
            texto_to_change.text = LoadLanguage.gettext(texto2);
        } else {
            texto_to_change.text = LoadLanguage.gettext(texto1);
        }
        texto_to_change.Commit();
    }

    public void UpdateText(int valor)
    {
        if (weapon_id == valor) {
            texto_to_change.text = LoadLanguage.gettext(texto2);
        } else {
            texto_to_change.text = LoadLanguage.gettext(texto1);
        }
        texto_to_change.Commit();
    }
}
