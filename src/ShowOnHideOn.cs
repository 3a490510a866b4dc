/*
 * Hides its renderer at Start, shows it after timeonShow seconds and hides it again after
 * timeonHide seconds; whichever of the two timers fires last decides the final state.
 */
using UnityEngine;

public class ShowOnHideOn : MonoBehaviour {

		Renderer myrenderer;

		public float timeonShow;
		public float timeonHide = 10;
	
		void Start () {
				myrenderer = this.GetComponent<Renderer> ();
				myrenderer.enabled	 = false;

				Invoke ("show", timeonShow);
				Invoke ("hide", timeonHide);
		}

		void show(){
				myrenderer.enabled = true;
		}

		void hide(){
				myrenderer.enabled = false;
		}
	

		void Update () {
	
		}
}
