/*
 * Fades a black tk2d sprite over the view by stepping its alpha from InvokeRepeating every 0.01 s.
 * activar fades to black and then back, while activarfromblack only fades back from black. The
 * view camera is switched off once the sprite is fully clear.
 */
using UnityEngine;

public class CameraBlack : MonoBehaviour {
	public tk2dSprite blacksprite;
	private float coloralpha;

	void Start () {
	
	}

	public void activarfromblack() {
		camera.enabled = true;
		coloralpha = 1f;
		blacksprite.color = new Color(0,0,0,coloralpha);
		gameObject.SetActive(true);
		// Each step changes alpha by 0.025, so a full fade takes 40 ticks.
		InvokeRepeating("fadetoAlpha",0.01f,0.01f);
	}



	public void activar() {
		camera.enabled = true;
		coloralpha = 0f;
		blacksprite.color = new Color(0,0,0,coloralpha);
		gameObject.SetActive(true);
		InvokeRepeating("fadetoBlack",0.01f,0.01f);
	}
	
	public void fadetoBlack(){
		if(coloralpha<1){
			coloralpha += 0.025f;
			blacksprite.color = new Color(0,0,0,coloralpha);
		}else{
			CancelInvoke("fadetoBlack");
			// Holds full black for 0.2 s before the fade back starts.
			InvokeRepeating("fadetoAlpha",0.2f,0.01f);
		}
	}
	
	void fadetoAlpha(){
		if(coloralpha>0){
			coloralpha -= 0.025f;
			blacksprite.color = new Color(0,0,0,coloralpha);
		}else{
			CancelInvoke("fadetoAlpha");
			camera.enabled = false;
		}
	}

	/// <summary>
	/// The slow fades step by 0.005 and take 200 ticks instead of 40; unlike activar, this one
	/// stays black at the end.
	/// </summary>
	public void activar_SLOW() {
		Debug.Log ("cameraBLACK SLOW!");
		camera.enabled = true;
		coloralpha = 0f;
		blacksprite.color = new Color(0,0,0,coloralpha);
		gameObject.SetActive(true);
		InvokeRepeating("fadetoBlackSLOW",0.01f,0.01f);
	}
	
	public void fadetoBlackSLOW(){
		if(coloralpha<1){
			coloralpha += 0.005f;
			blacksprite.color = new Color(0,0,0,coloralpha);
		}else{
			CancelInvoke("fadetoBlackSLOW");
		}
	}


	public void activarfromblackSLOW() {
		camera.enabled = true;
		coloralpha = 1f;
		blacksprite.color = new Color(0,0,0,coloralpha);
		gameObject.SetActive(true);
		InvokeRepeating("fadetoAlphaSLOW",0.01f,0.01f);
	}
	
	void fadetoAlphaSLOW(){
		if(coloralpha>0){
			coloralpha -= 0.005f;
			blacksprite.color = new Color(0,0,0,coloralpha);
		}else{
			CancelInvoke("fadetoAlphaSLOW");
			camera.enabled = false;
		}
	}


	// Update is called once per frame
	void Update () {
	
	}


}
