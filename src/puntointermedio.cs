/*
 * Keeps a list of unique labels, each flagged zombie or not, and rebuilds one tinted text line
 * from them after every add or delete.
 */
using UnityEngine;
using System.Collections.Generic;

public class puntointermedio : MonoBehaviour {

	public tk2dTextMesh mytext;
	public List<string> mistextos;
	public List<bool> mistextos_iszombie;
	private string textototal=string.Empty;
	
	void Start () {
	}
	
	void Update () {
	}
	
	public void addtexto(string nuevotexto, bool zombie){
		// The text is empty on first use and after every entry has been deleted, so the lists
		// start over then.
		if (textototal == string.Empty) {
			mistextos = new List<string>();
			mistextos_iszombie = new List<bool>();
		}
		// Duplicate texts are ignored, and the flag list stays aligned with the text list by
		// index.
		if (!mistextos.Contains(nuevotexto)) {
			mistextos.Add(nuevotexto);
			mistextos_iszombie.Add(zombie);
			update_text();
		}
	}
	
	public void deletetexto(string textoborrar, bool zombie){
		if (mistextos.Contains(textoborrar)) {
			int indice = mistextos.IndexOf(textoborrar);
			mistextos.RemoveAt(indice);
			mistextos_iszombie.RemoveAt(indice);
			update_text();
		}
	}
	
	private void update_text(){
		
		textototal= string.Empty;
		for (int i=0;i<mistextos.Count;i++){
			
			if (mistextos_iszombie[i]){
				textototal += "^c9009" + mistextos[i] + " ";
			} else {
				textototal += "^c0909" + mistextos[i] + " ";
			}
		}
		
		mytext.text = textototal;
		mytext.Commit();
	}
}
