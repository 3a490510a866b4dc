/*
 * Shows the ui object for 1.5 seconds, on request or at start when checkOnStart and
 * DeadHunter.CriticalHit are both true.
 */
using UnityEngine;


public class CriticalHitUI : MonoBehaviour
{
    public bool checkOnStart;
    public GameObject ui;


    void Start()
    {
        if (ui)
        {
            ui.SetActive(false);
        }

        Debug.Log("check critial:" + DeadHunter.CriticalHit);

        if (checkOnStart && DeadHunter.CriticalHit)
            show();
    }
	
	// Update is called once per frame
	void Update () {
        
	
	}


  
    public void show()
    {
        ui.SetActive(true);
        // Invoke finds hide by name, so renaming it silently stops the ui from hiding.
        Invoke("hide", 1.5f);

    }
    void hide()
    {
        if (ui)
        {
            ui.SetActive(false);
        }
    }
}
