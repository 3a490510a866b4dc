/*
 * Shows the 'money' value from SaveLoadData on the attached text mesh. sumacoins and restacoins
 * load the stored value, apply the change and save it unless DeadHunter.MODE_LEVEL_TEST is set, so
 * in that mode this class leaves the saved amount unchanged. Additions count the display up every
 * 0.05 seconds in steps of a tenth of the amount. Subtractions start a repeating restandoCoins
 * call that writes the new total.
 */
using UnityEngine;

public class moneycontrol : MonoBehaviour {
    tk2dTextMesh money_text;
    int diference_coins;
    int temp_coins;
    public int actual_coins;
    private string variabletoload = "money";

	// Use this for initialization
	void Start () {
        money_text = GetComponent<tk2dTextMesh>();

        updatecoins();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void updatecoins()
    {
       
         actual_coins= SaveLoadData.loadInt(variabletoload, 0); 
       
        diference_coins = 0;
        money_text.text = actual_coins + "";
        money_text.Commit();
    }
    
    public void sumacoins(int counter, bool guardar)
    {
        actual_coins = SaveLoadData.loadInt(variabletoload, 0);
        temp_coins = actual_coins;
        actual_coins+=counter;
        if (!DeadHunter.MODE_LEVEL_TEST)
        {
            SaveLoadData.saveInt(variabletoload, actual_coins, guardar);
        }
        // The step rounds up. Adding 25 gives a step of 3, so the display shows 3 up to 24; then
        // 27 overshoots, so the exact 25 is shown and counting stops. Any positive amount gives a
        // step of at least 1.
        diference_coins = Mathf.CeilToInt(counter / 10f);
        InvokeRepeating("sumandoCoins", 0.05f, 0.05f);
    }


    void sumandoCoins()
    {
        temp_coins += diference_coins;

        if (temp_coins <= actual_coins)
        {
            money_text.text = temp_coins + "";
            money_text.Commit();
        }else
        {
            money_text.text = actual_coins + "";
            money_text.Commit();
            diference_coins = 0;
            CancelInvoke("sumandoCoins");
        }
    }
    public void restacoins(int counter)
    {
        restacoins(counter, true);
    }

    public void restacoins(int counter, bool guardar)
    {
        actual_coins = SaveLoadData.loadInt(variabletoload, 0);
        actual_coins -= counter;
        if (!DeadHunter.MODE_LEVEL_TEST)
        {
            SaveLoadData.saveInt(variabletoload, actual_coins, guardar);
        }
        // Integer division, so removing less than 30 gives a step of 0.
        diference_coins = counter/30;
        InvokeRepeating("restandoCoins", 0.02f, 0.02f);
    }
    void restandoCoins()
    {
        temp_coins -= diference_coins;

        if (temp_coins > actual_coins)
        {
            money_text.text = actual_coins + "";
            money_text.Commit();
        }else
        {
            money_text.text = actual_coins + "";
            money_text.Commit();
            diference_coins = 0;
            CancelInvoke("restandoCoins");
        }
    }

}
