/*
 * Waits for the game status to become PLAYING, then hides objecttohide. After half a second it
 * fades the radar material's alpha to 0 in 20 steps of 0.2 seconds, and finally deactivates and
 * unparents itself.
 */
using UnityEngine;

public class initialdetector : MonoBehaviour {
    public Material RadarMaterial;
    bool activar;
    public GameObject objecttohide;
    int counterRadar = 20;
	// Use this for initialization
	void Start () {
        if (RadarMaterial)
            RadarMaterial.color = new Color(RadarMaterial.color.r, RadarMaterial.color.g, RadarMaterial.color.b, 255);
	}
	
	// Update is called once per frame
	void Update () {
        if (DeadHunter.status_game == (int)GameLoopManager.GAME_STATUS.PLAYING && !activar)
        {
            activar = true;
            Invoke("Removing", 0.5f);
            if (objecttohide)
            {
                objecttohide.SetActive(false);
            }
        }
	
	}

    void Removing()
    {
        if (!RadarMaterial)
            return;
        if (counterRadar > 0)
        {
            counterRadar--;
            Invoke("Removing", 0.2f);
            // After each decrement, alpha is counter times 0.05: 19 gives 0.95, down to 0. The
            // call after that deactivates the object.
            float valColor = (float)counterRadar * 0.05f;
            RadarMaterial.color = new Color(RadarMaterial.color.r, RadarMaterial.color.g, RadarMaterial.color.b, valColor);
        }
        else
        {
            gameObject.SetActive(false);
            transform.parent = null;
        }
    }
}
