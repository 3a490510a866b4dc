/*
 * On start, sets the loading label to the localized "LOADING" text plus an ellipsis, then loads
 * the "intro" scene.
 */
using UnityEngine;

public class Intro : MonoBehaviour {
	
    public tk2dTextMesh loading_text;

    // Use this for initialization
    void Start()
    { 
        LoadLanguage.check_language();

        loading_text.text = LoadLanguage.gettext("LOADING") + "...";
        loading_text.Commit();

        Application.LoadLevel("intro");
    }

    void Update () {
	}
}
