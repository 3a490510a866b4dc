/*
 * Shows the stored gold count on the attached text mesh and saves changes through SaveLoadData
 * under 'gold'. sumacoins saves the new total at once, then counts the display up in steps of a
 * fifth of the amount until finalsuma shows the exact total. The overload with a frequency also
 * sets the step interval and pulses the text scale. restacoins saves and shows the lower total
 * immediately.
 */
using UnityEngine;
using System.Collections;

public class goldcontrol : MonoBehaviour {
    tk2dTextMesh money_text;
    int diference_coins;
    int temp_coins;
    public int actual_coins;
    Vector3 original_scale;
    

	// Use this for initialization
	void Start () {
        money_text = GetComponent<tk2dTextMesh>();
        original_scale = money_text.scale;

        updatecoins();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnDisable()
    {
        // Stops pending counting when the object is disabled. The saved total was already written
        // and is not affected.
        CancelInvoke();
    }

    public void updatecoins()
    {
       
         actual_coins = SaveLoadData.loadInt("gold", 0); 
       
        diference_coins = 0;
        money_text.text = actual_coins + "";
        money_text.Commit();
    }

    public void sumacoins(int counter, bool guardar)
    {
        actual_coins = SaveLoadData.loadInt("gold", 0);
        temp_coins = actual_coins;
        actual_coins+=counter;
        SaveLoadData.saveInt("gold", actual_coins, guardar);
        // Integer division: adding 23 gives steps of 4, so 4 up to 20 are shown, and the sixth
        // step overshoots to 24, which calls finalsuma to show 23. Amounts under 5 give a step of
        // 0, so the display only changes when finalsuma runs.
        diference_coins = counter / 5;
        InvokeRepeating("sumandoCoins", 0.05f, 0.05f);
        Invoke("finalsuma", 1f);
    }

    public void sumacoins(int counter, bool guardar, float frequency)
    {
        actual_coins = SaveLoadData.loadInt("gold", 0);
        temp_coins = actual_coins;
        actual_coins += counter;
        SaveLoadData.saveInt("gold", actual_coins, guardar);
        diference_coins = counter / 5;
        InvokeRepeating("sumandoCoins", 0.05f, frequency);
        // With frequency 0.2, counting ends after 2 seconds, and the text grows to 1.5 times its
        // size over 0.5 seconds, then shrinks back over 0.5 seconds.
        Invoke("finalsuma", 1f +5f*frequency);
       
        StartCoroutine(scaleTweenPingPong(2.5f*frequency, 1.5f));
    }

    void finalsuma()
    {
        CancelInvoke("sumandoCoins");
        diference_coins = 0;
        money_text.text = actual_coins + "";
        money_text.Commit();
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
            finalsuma();
        }
    }
    public void restacoins(int counter)
    {
        restacoins(counter, true);
    }

    public void restacoins(int counter, bool guardar)
    {
        actual_coins = SaveLoadData.loadInt("gold", 0);
        actual_coins -= counter;
        SaveLoadData.saveInt("gold", actual_coins, guardar);
        money_text.text = actual_coins + "";
        money_text.Commit();
    }

	IEnumerator scaleTweenPingPong(float time,float factor)
	{
		float timeLeft = time;

		Vector3 final = original_scale*factor;
		Vector3 original = original_scale;

		while(timeLeft>0)
		{
			// t goes from 0 to 1 as timeLeft falls, so the scale grows from the original to factor
			// times it.
			Vector3 scale = Vector3.Lerp(original,final,1-Mathf.Clamp01(timeLeft/time));
			money_text.scale = scale;
			timeLeft -= Time.deltaTime;
			yield return 0;
		}
		
		// The exact end scales are set after each loop because the last frame can stop short of
		// them.
		money_text.scale = final;
		timeLeft = time;
		
		while(timeLeft>0)
		{
			Vector3 scale = Vector3.Lerp(final,original,1-Mathf.Clamp01(timeLeft/time));
			money_text.scale = scale;
			timeLeft -= Time.deltaTime;
			yield return 0;
		}


		money_text.scale = original;

		yield break;
	}
}
