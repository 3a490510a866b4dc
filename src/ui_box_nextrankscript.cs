using UnityEngine;

public class ui_box_nextrankscript : MonoBehaviour
{
    public tk2dTextMesh nextranktext;

    // Use this for initialization
    private void Start()
    {
		// The label reads +13 when the extraHearts flag is 1 and +10 otherwise.
		if(PlayerPrefs.GetInt("extraHearts", 0)==1){
			nextranktext.text = "+13";
		}else{
        	nextranktext.text = "+10";
		}
        nextranktext.Commit();
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
