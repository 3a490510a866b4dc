/*
 * Pulses the alpha of a material's _TintColor using either the red or the freeze colour. activared
 * and activafreeze cancel any running pulse and restart it every 0.05 seconds. After
 * DeadHunter.tiempo_para_consumibles seconds, cancelfreeze stops the pulse and deactivates the
 * object.
 */
using UnityEngine;

public class fxfreezeloop : MonoBehaviour {
    public Material mymaterial;
    private float valor;
    Color myfinalcolor;
    public Color myfreezecolor,myredcolor;
    int factor = 1;
    int signo=1;
	// Use this for initialization
	void Start () {
	
	}

    void activared()
    {
        CancelInvoke();
        InvokeRepeating("updating", 0.05f, 0.05f);
        Invoke("cancelfreeze", DeadHunter.tiempo_para_consumibles);
        myfinalcolor = myredcolor;
    }

    void activafreeze()
    {
        CancelInvoke();

        InvokeRepeating("updating", 0.05f, 0.05f);
        Invoke("cancelfreeze", DeadHunter.tiempo_para_consumibles);
        myfinalcolor = myfreezecolor;

    }
    void updating()
    {
        // Alpha is |sin(time × factor)|, rising from 0 to 1 and back every pi seconds when factor
        // is 1.
        valor = Mathf.Abs(Mathf.Sin(Time.time * factor));
        Color newcolor = new Color(myfinalcolor.r, myfinalcolor.g, myfinalcolor.b, valor);
        mymaterial.SetColor("_TintColor", newcolor);
    }

    void cancelfreeze()
    {
        CancelInvoke("updating");
        gameObject.SetActive(false);
    }
	// Update is called once per frame
	void Update () {
	
	}
}
