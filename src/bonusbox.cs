/*
 * Breakable prize box, opened once through activarCaja. It pushes the rigidbody and rolls a drop
 * type and amount, scaled by the player's logged days. It then shows a result sign facing a fixed
 * point and reports the prize to MODEBONUS.addpremio. The box hides after 2 seconds and the sign
 * after 3.
 */
using UnityEngine;

public class bonusbox : MonoBehaviour {
	public MODEBONUS mymodebonus;

	private bool isActived = false;
	public tk2dTextMesh value_text;
	public tk2dSprite icon_sprite;
	public GameObject cajaobj;
	public GameObject resultobj;

	void Start () {
	
	}
	
	void Update () {	
	}

	public void activarCaja (Vector3 fuerza,Vector3 punto){
		if(isActived){
			return;
		}
		isActived = true;

		if(rigidbody){
			rigidbody.AddForceAtPosition(15.0f*fuerza,punto,ForceMode.Impulse);
		}


		// Weighted pick table in which most entries are 1 (coins), so special drops are rare.
		int[] sdropstouse = new int[] {1,1,1,1,1,1,1,1,1,1, 1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1
			,2,2,2 // spankys
			,3 // 2% // ahorcado
			,4 // 2% // madera
			,5 // 2% // cohete
			,6,6,6}; // dron

		int[] valuestouse = new int[] {10,10,10,10,10,10,10,25,25,25,25,50,50,50,75,75,100,125,200};

		// The tier is logged days plus one, capped at 5; for example, 7 days gives tier 5. Higher
		// tiers use richer coin tables and allow more special items.
		int quemision = Mathf.Min(5,DeadHunter.dayslogged+1);
		int maximo_especiales = 1;
        
		switch(quemision) {
			case 1: valuestouse = new int[] {10,10,10,25,25,25,25,25,50,50,50,50,75,75,75,100,100,125,200}; break;
			case 2: valuestouse = new int[] {15,15,25,25,25,25,50,50,50,50,50,75,75,75,100,100,100,125,300}; break;
			case 3: valuestouse = new int[] {25,25,25,25,25,50,50,50,50,50,75,75,75,100,100,100,125,150,300}; maximo_especiales = 2; break;
			case 4: valuestouse = new int[] {30,30,30,50,50,50,50,50,50,50,75,75,75,100,100,125,150,175,350}; maximo_especiales = 2;  break;
			case 5: valuestouse = new int[] {35,35,35,50,50,50,50,50,50,75,75,75,100,125,125,150,175,175,350}; maximo_especiales = 3;  break;
        }
		
		int drop = 1;
		// Once the special-item cap is reached or gold reaches 6, every box gives coins.
		if(mymodebonus.counter_specialitems < maximo_especiales && mymodebonus.gold < 6) {
			drop = sdropstouse[UnityEngine.Random.Range(0,sdropstouse.Length)];
		}

		int cantidad = 1;

		switch(drop) {
			case 1: 
				icon_sprite.spriteId = 18;
				// Only coins roll an amount; the other drops report a quantity of 1.
				cantidad = valuestouse[UnityEngine.Random.Range(0,valuestouse.Length)];
			break;
			case 2: 
				icon_sprite.spriteId = 20;
			break;
			case 3: 
				icon_sprite.spriteId = 13;
				mymodebonus.counter_specialitems++;
			break;
			case 4:
				icon_sprite.spriteId = 14;
				mymodebonus.counter_specialitems++;
			break;
			case 5: 
				icon_sprite.spriteId = 21;
				mymodebonus.counter_specialitems++;
			break;
			case 6: 
				icon_sprite.spriteId = 4;
				mymodebonus.counter_specialitems++;
			break;
		}
		
		value_text.text = cantidad+string.Empty;
		value_text.Commit();
		// The sign is detached so it stays still while the box tumbles, then its rotation is reset
		// before it turns to face the fixed point.
		resultobj.transform.parent = null;
		resultobj.transform.eulerAngles = Vector3.zero;
		resultobj.SetActive(true);
		
		resultobj.transform.LookAt(new Vector3(0,9.55f,-26.01f));
		
		Invoke("hideCartel",3.0f);
		Invoke("hideCaja",2.0f);
		
		mymodebonus.addpremio(drop,cantidad);
	}
	
	void hideCaja () {
		cajaobj.renderer.enabled = false;
		cajaobj.collider.enabled = false;
	}
	
	void hideCartel () {
		resultobj.SetActive(false);
	}
}
