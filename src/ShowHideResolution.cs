/*
 * Deactivates its GameObject in Awake when DeadHunter.resolucion equals hideOnCalidad.
 */
using UnityEngine;

public class ShowHideResolution : MonoBehaviour {

		public DeadHunter.calidad hideOnCalidad;

		void Awake () {
				if (DeadHunter.resolucion == hideOnCalidad) {
						gameObject.SetActive(false);
				}
		}

		void Start () {		
		}
	

		void Update () {
		
		}

}
