/*
 * Makes a material flicker in bursts unless LoadMission.weather is sunny. Each flicker call picks
 * a random delay between minTime and maxTime, adds it to timer, sets a random grey between
 * minValue and maxValue, and schedules itself again with Invoke. Once timer reaches durationTime,
 * the grey goes back to maxValue, timer resets, and the next burst starts after waitTime.
 */
using System;
using UnityEngine;


public class EffectFlickering : MonoBehaviour {

	
	[Range ( 0.01f , 5.5f)] public float waitTime = 2.01f;
	[Range ( 0.01f , 3.5f)] public float durationTime = 2.01f;

	float timer = 0;

	[Range(0.01f, 0.5f)] public float minTime = 0.01f;
	[Range(0.01f, 0.5f)] public float maxTime = 0.1f;

	
	[Range(0.0f, 1.0f)] public float minValue = 0.3f;
	[Range(0.0f, 1.0f)] public float maxValue = 1.0f;

	Material mymaterial;
	// Use this for initialization
	void Start () {
		Renderer renderer = this.gameObject.GetComponent<Renderer>();
		if(renderer)
		{
			this.mymaterial = renderer.material;
		}

        if (LoadMission.weather != "sunny")
        {
            this.Invoke("flicker", UnityEngine.Random.Range(minTime, maxTime));
        }
	}

    void OnDisable()
    {
    }

	void flicker()
	{
		// Without a Renderer the chain stops at its first call.
		if(!this.mymaterial)
		{
			return;
		}
		float timetowait =  UnityEngine.Random.Range(minTime, maxTime);
		timer+= timetowait;
		if(timer>=this.durationTime)
		{
			timer = 0;
			this.Invoke("flicker", this.waitTime);
			this.mymaterial.color = new Color(maxValue, maxValue, maxValue , 1.0f);
			return;
		}
		float randomvalue = UnityEngine.Random.Range(minValue, maxValue);
		this.mymaterial.color = new Color(randomvalue, randomvalue, randomvalue , 1.0f);
		this.Invoke("flicker", timetowait);
	}

	
	// Update is called once per frame
	void Update () {
		
	}
}
