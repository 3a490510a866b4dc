/*
 * Shows a push notice and hides the linked object unless a push id longer than two characters
 * exists or push is active; RecuperaMensaje rewrites the text with the stored push details.
 */
using UnityEngine;

public class push_sample : MonoBehaviour {

	public tk2dTextMesh mytext;
	public GameObject obj;
	// Use this for initialization
	void Start () {
		mytext.text="PUSH RECEIVED!!";
		mytext.Commit();

		if (DeadHunter.push_message_id.Length>2 || DeadHunter.PUSH_active){
		} else {
			
			obj.SetActive(false);
		}
	}
	
	public void RecuperaMensaje(){
		mytext.text = "PUSH RECEIVED!!! TODO A MITAD DE PRECIO?:" + DeadHunter.PUSH_GIFT + "(Mensaje:"+ DeadHunter.push_message_description + ") ( Abierto?:" + DeadHunter.push_message_opened+ " ) ";
		mytext.Commit();
	}

	// Update is called once per frame
	void Update () {
	}
}
