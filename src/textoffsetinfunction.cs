using UnityEngine;

public class textoffsetinfunction : MonoBehaviour {
	
	public tk2dTextMesh texto;
	public int maxlength;
	// Use this for initialization
	void Start () {
		int length = texto.text.Length;
		if (length > maxlength){
			// Moves one unit per extra character: 12 characters with a max of 10 shifts it by 2.
			this.transform.position += new Vector3(length-maxlength,0,0);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
