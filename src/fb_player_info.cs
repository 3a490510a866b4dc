/*
 * Fills one player row from its string fields and passes selection to the DHFacebook object.
 * update_info writes the position, name and score, marks the local player's own row, shows request
 * bubbles according to situation, and finally applies the selected highlight. select_this_player
 * flips isselected and tells myfacebook, but does not redraw the row itself.
 */
using UnityEngine;

public class fb_player_info : MonoBehaviour {
    public DHFacebook myfacebook;
    public string ui_id_string;
    public string ui_pos_string;
    public string ui_name_string;
    public string ui_score_string;
    public int situation;//0-nada 1-te ha enviado 2-le has enviado
    public string notification_id;
    public tk2dTextMesh ui_pos;
    public tk2dTextMesh ui_name;
    public tk2dTextMesh ui_score;
    public GameObject bubble_received_dog;
    public GameObject bubble_request_dog;
    public GameObject bgbt;
    public bool isselected;
    public GameObject plus;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void update_info()
    {
        ui_pos.text = ui_pos_string;
        ui_pos.Commit();

        // The row whose id equals FBParameters.userId is the local player. Its name gets a
        // translated 'YOU' marker, gradient 0 is used and the plus button is hidden.
        if(ui_id_string==FBParameters.userId)
        {
            ui_name.text = ui_name_string + " < " + LoadLanguage.gettext("YOU")+"";
            ui_name.textureGradient = 0;
            ui_score.textureGradient = 0;
            plus.SetActive(false);
        }
        else
        {
            ui_name.text = ui_name_string;
            ui_name.textureGradient = 5;
            ui_score.textureGradient = 5;
            plus.SetActive(true);
        }
        
        ui_name.Commit();
        ui_score.text = ui_score_string;
        ui_score.Commit();

        // Runs after the own-row check, so situations 1 and 2 hide the plus button on other
        // players' rows too. Values other than 0, 1 and 2 leave the bubbles as they were.
        switch(situation)
        {
            case 0:
                bubble_received_dog.SetActive(false);
                bubble_request_dog.SetActive(false);
            break;

            case 1:
                bubble_received_dog.SetActive(false);
                bubble_request_dog.SetActive(true);
            plus.SetActive(false);
            break;

            case 2:
                bubble_received_dog.SetActive(true);
                bubble_request_dog.SetActive(false);
            plus.SetActive(false);
            break;
        }


        // Applied last, so a selected row's gradient 7 overrides the 0 or 5 set above.
        if (isselected)
        {
            ui_name.textureGradient = 7;
            ui_score.textureGradient = 7;
            bgbt.SetActive(true);
        }else
        {
            bgbt.SetActive(false);
        }

    }

    /// <summary>
    /// Only changes the flag and notifies myfacebook; update_info must be called to show the
    /// change.
    /// </summary>
    public void select_this_player()
    {
        if(!isselected)
        {
            isselected = true;
            myfacebook.selected_player(ui_id_string);
            Debug.Log("has seleccionado" + ui_name_string);
        }else
        {
            isselected = false;
            myfacebook.de_selected_player();
        }
        
    }



}
