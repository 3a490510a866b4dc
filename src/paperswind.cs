/*
 * Plays a random gust every 2 to 14 seconds: smoke always, plus up to two paper particles sharing
 * the same speed and lifetime, then schedules the next gust until the object is disabled.
 */
using UnityEngine;

public class paperswind : MonoBehaviour {
	
	public ParticleSystem smoke;
	public ParticleSystem papers;
	
	// Use this for initialization
	void Start () {
		Invoke("activeWind", Random.Range(2,15));
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void activeWind(){
		
		int cuantaspapelitas = Random.Range (0, 3);
		float velpapelitas = Random.Range (2f, 5.0f);
		float tiempopapelitas = Random.Range (1.5f, 3.0f);
		
		papers.maxParticles = cuantaspapelitas;
		// With zero papers Play is skipped, so only smoke shows for that gust.
		if (cuantaspapelitas>0){
			papers.startSpeed = velpapelitas;
			papers.startLifetime = tiempopapelitas; 
			papers.Play();
		}
		
		smoke.startLifetime = tiempopapelitas;
		smoke.startSpeed = velpapelitas;
		smoke.Play();
		
		Invoke("activeWind", Random.Range(2,15));
	}
	void OnDisable(){
		CancelInvoke("activeWind");
	}
}
