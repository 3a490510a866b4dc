/*
 * Shows the translated text for textKey on a tk2d text mesh and shrinks the text horizontally when
 * it is longer than maxCharacters, so it keeps the width it had at Awake.
 */
using UnityEngine;

public class SetLanguageText : MonoBehaviour {
		public string textKey;
		public tk2dTextMesh tk2dtext;

		public bool repeatontime;
		/// <summary>
		/// Renderer bounds captured in Awake, before any text is applied; they serve as the target
		/// width.
		/// </summary>
		Bounds mybound;

		public float maxCharacters = 70;

		void OnEnable(){
				updatetext ();
				if (repeatontime) {
						// When repeatontime is set, the text is applied once more 0.1 s after
						// enabling.
						Invoke ("updatetext", 0.1f);		
				}
		}

		void Awake(){
				mybound = tk2dtext.renderer.bounds;
		}

		void Start () {
				updatetext ();
		}
	
		public void updatetext(){
				string myvalue = LoadLanguage.gettext (textKey);
				var length = myvalue.Length;

				if (tk2dtext) {
						tk2dtext.text = myvalue;
						tk2dtext.Commit ();

						if(myvalue.Length > maxCharacters){
								float myscale; 
								// Scales x so the new width matches the stored one: stored width 2
								// and rendered width 4 at scale 1 give a scale of 0.5.
								myscale = ((mybound.size.x) * tk2dtext.scale.x) / tk2dtext.renderer.bounds.size.x;
								tk2dtext.scale = new Vector3 (myscale, tk2dtext.scale.y, tk2dtext.scale.z);
								tk2dtext.Commit ();
						}
				}
		}

}
