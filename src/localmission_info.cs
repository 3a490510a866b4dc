/*
 * Draws one entry in a list of locally stored maps and passes the player's presses to
 * ServerMapsRequest. update_info reads mymapainfo to set the description, region background, icon,
 * completion and lock marks, and the tag label and colour. Select, delete and tag presses call
 * back into myserverrequest. Deleting takes two presses: the first shows a confirmation and sets
 * suredelete, and cancel_delete clears it.
 */
using UnityEngine;
using UnityEngine.UI;

public class localmission_info : MonoBehaviour {
    public ServerMapsRequest myserverrequest;
    public ServerMaps.mapainfo mymapainfo;
    public tk2dTextMesh ui_description;
    public tk2dSlicedSprite bg_region;
    public GameObject ui_girl;
    public GameObject ui_helic;
    public GameObject ui_superz;
    public GameObject bgbt;
    public bool isselected;
    public GameObject ui_completed;
    public GameObject ui_downloaded;
    public GameObject ui_candado;

    public GameObject ui_sure_delete;
    bool suredelete;

    public tk2dBaseSprite tagBGsprite;
    public tk2dTextMesh tagText;
    public tk2dBaseSprite tagicon;
    /// <summary>
    /// Tag background colours, indexed by mymapainfo.tagtype, with alphas of 144, 120, 130, 117 and
    /// 255. A tagtype outside 0 to 4 throws an index error.
    /// </summary>
    Color[] tagColors={
                          new Color32(244,81,0,100+44),
                          new Color32(0,95,180,80+40),
                          new Color32(255,185,0,100+30),
                          new Color32(108,255,88,100+17),
                          new Color32(32,32,32,132+123)
                      };
    
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void update_info()
    {

        ui_description.text = mymapainfo.description.ToUpper()+"";
        ui_description.Commit();

        string spriteName = "btn_editmissions_" + mymapainfo.region;
        // The region background is found by name; for example, region 2 uses btn_editmissions_2.
        int spriteid = (int)bg_region.GetSpriteIdByName(spriteName);
        bg_region.spriteId=spriteid;

        // Only one icon is shown: the helicopter when helicopter is non-zero, otherwise the super
        // zombie when superzombies is above 0, otherwise the girl.
        if(mymapainfo.helicopter==0)
        {
            ui_helic.SetActive(false);
            if (mymapainfo.superzombies>0)
            {
                ui_girl.SetActive(false);
                ui_superz.SetActive(true);
            }else
            {
                ui_girl.SetActive(true);
                ui_superz.SetActive(false);
            }
        }else
        {
            ui_helic.SetActive(true);
            ui_girl.SetActive(false);
            ui_superz.SetActive(false);
        }

        if(isselected)
        {
            bgbt.SetActive(true);
        }
        else
        {
            bgbt.SetActive(false);
        }


        if(mymapainfo.istestedOK)
        {
            ui_completed.SetActive(true);
        }else
        {
            ui_completed.SetActive(false);
        }

        string editorplus = PlayerPrefs.GetString("editorplus", "A");
        // For region 1, an unlocked region, or the editorplus preference 'Z', the lock follows
        // hasZombiesBlocked. Any other region always shows the lock.
        if (SaveLoadData.loadInt("region_unlocked_"+mymapainfo.region, 0) == 1 || mymapainfo.region==1 || editorplus=="Z")
        {
            if(mymapainfo.hasZombiesBlocked)
            {
                ui_candado.SetActive(true);
            }
            else
            {
                ui_candado.SetActive(false);
            }
        }else
        {
            ui_candado.SetActive(true);     
              
        }

        //carga de tag!
        tagBGsprite.color = tagColors[mymapainfo.tagtype];
        // Tagtype 4 has a colour but no case here, so the text from the previous call stays.
        switch (mymapainfo.tagtype)
        {
            case 0:
                tagText.text = LoadLanguage.gettext("MY MISSION");
                break;
            case 1:

                tagText.text =  mymapainfo.fb_friendname.ToUpper();
		            
                break;
            case 2:
                tagText.text = LoadLanguage.gettext("DOWNLOADED");
     
                break;
            case 3:
                tagText.text = LoadLanguage.gettext("EXAMPLE");
                break;
        }
        tagText.Commit();
        // The tag icon is white while a tag filter is active, and dark and semi-transparent (alpha
        // 132) otherwise.
        if (myserverrequest.tagFiltered != -1)
        {
            tagicon.color = new Color32(255, 255, 255, 255);
        }
        else
        {
            tagicon.color = new Color32(0, 0, 0, 123 + 9);
        }


    } 

    /// <summary>
    /// Sets only this entry's flag before redrawing it.
    /// </summary>
    public void select_this_mission()
    {
        myserverrequest.select_local_map(mymapainfo);
        isselected = true;
        update_info();
    }

    public void delete_this_mission()
    {
        if(suredelete)
        {
            // On the second press, any pending cancel_delete call is cancelled and the mission is
            // deleted through myserverrequest.
            CancelInvoke("cancel_delete");
            myserverrequest.delete_local_mission(mymapainfo);
        }else
        {
            // The first press only shows the confirmation; cancel_delete hides it again.
            ui_sure_delete.SetActive(true);
            suredelete = true;
        }

    }

    public void cancel_delete()
    {
        ui_sure_delete.SetActive(false);
        suredelete = false;
    }

    public void pressTag()
    {
        Debug.Log("Press Filter by:" + mymapainfo.tagtype);
        myserverrequest.filterByTag(mymapainfo.tagtype);

    }
}
