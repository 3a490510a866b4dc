/*
 * Hides the tip panel unless tutorial_status is 99 and local test mission mode is off, then shows
 * the localized text for key "tip" plus a random index from 0 to lastTipNumber minus one.
 */
using System;
using UnityEngine;

public class tips : MonoBehaviour
{
    public GameObject tips_obj;
    public tk2dTextMesh consejo;


    // Use this for initialization
    private void Start()
    {
        if (DeadHunter.tutorial_status != 99 || DeadHunter.MODE_TEST_LOCALMISSION)
        {
            tips_obj.SetActive(false);
        }

        int rand = UnityEngine.Random.Range(0, DeadHunter.lastTipNumber);
        consejo.text = LoadLanguage.gettext("tip" + rand);
        consejo.Commit();
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
