/*
 * Secret box placed in a mission. Start rolls the prize type and value from DeadHunter tables, and
 * some early missions force a money prize. desactivarCaja opens the UI once, 0.5 seconds after the
 * first hit, passing on the prize, the reload flag and the game status to restore.
 */
using UnityEngine;

public class boxhelp : MonoBehaviour {
	public GameObject boxhelp_ui_prefab;

	public bool isActive = true;
	public bool reload_after = false;
	public int oldstatus;

	private int tipo_premio;
	private int premio_valor;
	public Material mymaterial;
	public GameObject particles;

	void Start () {
		int index = UnityEngine.Random.Range(0,DeadHunter.secretbox_master_types_series.Length);
		tipo_premio =  DeadHunter.secretbox_master_types_series[index]; // 0 = dinero; 1 = oro; 2 = spankys; 3 = holowas; 4 = radar; 5 = perro

		// Money draws from its own value table; every other type shares secretbox_max_other.
		if(tipo_premio== 0) {
			premio_valor = DeadHunter.secretbox_money_values[UnityEngine.Random.Range(0,DeadHunter.secretbox_money_values.Length)];
		} else {
			premio_valor =  DeadHunter.secretbox_max_other[UnityEngine.Random.Range(0,DeadHunter.secretbox_max_other.Length)];
		}


		// Mission ids up to 1 of mission type 1 always give money, and mission number 2 gives
		// exactly 100.
		if( LoadMission.mission_id <=1 && LoadMission.mission_type == 1 ) {
			tipo_premio = 0;
			if(LoadMission.number_mission == 2) {
				premio_valor = 100;
			} else {
				premio_valor = DeadHunter.secretbox_money_values[UnityEngine.Random.Range(0,DeadHunter.secretbox_money_values.Length)];
			}
			Debug.Log("misionpremio");
		}
	}
	
	void Update () {
		
	}
	
	public void desactivarCaja (Vector3 fuerza,Vector3 punto,bool should_reload){
		// Only the first call schedules the UI; later hits still turn off the particles and push
		// the box.
		if(isActive){
			isActive = false;
			if(should_reload){
				reload_after = true;
			}
			Invoke("abrir_ui",0.5f);
		}


        if (particles) {
            particles.SetActive(false);
        }

		if(rigidbody){
            rigidbody.AddForceAtPosition(15.0f*fuerza,punto,ForceMode.Impulse);
        }
	}
	
	void abrir_ui () {
		GameObject createdui = (GameObject) Instantiate(boxhelp_ui_prefab);
		boxhelp_ui bui = createdui.GetComponent<boxhelp_ui>();
		if(bui){
			bui.tipo_premio = tipo_premio;
			bui.premio_valor = premio_valor;
			bui.reload_after = reload_after;
			bui.oldstatus = oldstatus;
		}
	}
}
