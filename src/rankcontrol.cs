/*
 * Shows the saved rank value: its integer part is the displayed rank and its fraction fills the
 * progress bar. suma saves the new total, then steps a local counter toward it every 0.1 seconds,
 * and it triggers the level-up panel when the integer part rises.
 */
using UnityEngine;

public class rankcontrol : MonoBehaviour {

	public tk2dTextMesh rank_text;//la referencia del texto a modificar
	private float diference;
	private float temp;
	public float actual;
	public tk2dUIProgressBar progressbar;
	public GameObject panel_levelup_template;
	private GameObject panel_levelup;
	
	private string variabletoload="rank";
	void Awake () {
	}
	 
	// Use this for initialization
	void Start () {
		updatevalue();
	}
	
	// Update is called once per frame
	void Update () {
	}
	public void updatevalue(){
		actual = SaveLoadData.loadFloat(variabletoload,0);
		diference=0;
		updateprogressbar(actual);
	}
	public void updateprogressbar(float valor){
		rank_text.text=Mathf.FloorToInt(valor)+string.Empty;
		rank_text.Commit();
		// Example: 3.4 shows "3" and sets the bar to 0.4, while an exact 3.0 leaves the bar empty.
		if (valor >=1){
			valor -= Mathf.FloorToInt(valor);
		}
		if (valor<1){
			progressbar.Value= valor;
		}
	}
	
	public void suma(float counter, float timetostart, bool guardar){
		actual = SaveLoadData.loadFloat(variabletoload, 0);
		temp= actual;
		actual+=counter;
		
		updateprogressbar(temp);
		if (!DeadHunter.MODE_LEVEL_TEST){
			SaveLoadData.saveFloat(variabletoload, actual, guardar);
		}
		// Example: 2.7 plus 0.6 gives 3.3, a difference of 1, so pasadenivel runs after
		// timetostart seconds.
		int diferencia = Mathf.FloorToInt(actual) - Mathf.FloorToInt(temp);
		if (diferencia >= 1) {
			Invoke ("pasadenivel", timetostart);
		}
		// One thirtieth of the gain per tick, at 0.1 seconds a tick, spreads the animation over
		// about three seconds.
		diference= counter/30;
		InvokeRepeating("sumando", 0, 0.1f);
	}
	
	void pasadenivel(){
		Debug.Log ("pasa de NIVEL!!!");
		if (DeadHunter.MODE_LEVEL_TEST) return;
		
		// Refills the hearts to their maximum, gives 2 gold, and points the panel button's target
		// at this object.
		HeartsControl hearts = FindObjectOfType<HeartsControl>();
		 panel_levelup = Instantiate (panel_levelup_template) as GameObject;
		tk2dAssignTargetToButton tk2dbutton = panel_levelup.GetComponent<tk2dAssignTargetToButton>();
		tk2dbutton.newtarget= gameObject;
		tk2dbutton.updatetarget ();
		DeadHunter.is_ui_window_opened=true;
		hearts.update_hearts(hearts.maxHearts);
		
		goldcontrol gold_personaje = FindObjectOfType<goldcontrol>();
		gold_personaje.sumacoins(2, true); //DAMOS 2 X NIVEL
		
		if (DeadHunter.ALLOW_LOGGER){
			ScreenCapture.logger_add_line("PASA DE RANGO:" + actual);
		}
	}
	
	void hide_nivel(){
		DeadHunter.is_ui_window_opened=false;
		panel_levelup.SetActive(false);
	}
	
	void sumando(){
		temp += diference;
		if(temp <= actual ){
			updateprogressbar(temp);
		} else {
			updateprogressbar(actual);
			diference=0;
			updatevalue();
			CancelInvoke("sumando");
		}
	}
	
}
