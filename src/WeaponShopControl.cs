/*
 * Runs the weapon shop screen: Start sorts every weapon index from WeaponsManager into primary,
 * secondary and consumable lists by display order, then a category choice, a deep link or a
 * recommended-weapon jump opens one list and shows its first model. Swipes and buttons step
 * through that list, instantiating each model from Resources the first time it is reached and
 * sliding models between three anchor transforms with iTween, while update_weapon_texts refreshes
 * buttons, prices, stats and any one-time offer for the shown ID_WEAPON. Buying goes through
 * purchase_weapon for the confirmation and purchase_weapon_2 for the charge, unlock, save and
 * metrics, and the static DeadHunter.is_ui_window_opened flag blocks navigation and back while a
 * dialog is up. The offer fields set in update_weapon_texts are read later by purchase_weapon_2
 * and atras, so the labels must have been refreshed for the current weapon before a purchase is
 * confirmed.
 */
#pragma warning disable 1591

using System;
using UnityEngine;
using System.Collections.Generic;

public class WeaponShopControl : MonoBehaviour
{
    /// <summary>
    /// Ease curve applied to every slide of a weapon model between the anchor transforms.
    /// </summary>
    public iTween.EaseType default_ease;
    moneycontrol moneycontroller;
    goldcontrol goldcontroller;
    public GameObject uiuppermenu_prefab;
    public GameObject ui_select_category;
    public GameObject ui_weapon_description;
    public int isselectprimary; //0 secundaria, 1 primaria, 2 consumibles
    /// <summary>
    /// Instantiated menu models for primary weapons, filled lazily in display order, so entry i
    /// always belongs to weapons_primary_loaded_idpos[i] and this list is never longer than that
    /// one.
    /// </summary>
    public List<GameObject> weapons_primary_loaded;
    /// <summary>
    /// WeaponsManager indices of primary weapons ordered by display position; built once in Start
    /// and kept across destroyArmas.
    /// </summary>
    public List<int> weapons_primary_loaded_idpos;
    /// <summary>
    /// Secondary counterpart of the primary model list, with the same lazy fill and the same
    /// pairing with its idpos list.
    /// </summary>
    public List<GameObject> weapons_secundary_loaded;
    public List<int> weapons_secundary_loaded_idpos;
    /// <summary>
    /// Consumable counterpart of the primary model list, with the same lazy fill and the same
    /// pairing with its idpos list.
    /// </summary>
    public List<GameObject> weapons_consumibles_loaded;
    public List<int> weapons_consumibles_loaded_idpos;
    public GameObject ui_container_weapon_descrp;
    public GameObject ui_container_consumibles_descrp;
    /// <summary>
    /// Model currently centered and spinning; the next navigation step slides it off to a side
    /// anchor.
    /// </summary>
    public GameObject selected_weapon;
    /// <summary>
    /// Position inside the active category's list, from 0 to its count minus one; it drives the
    /// next and previous buttons.
    /// </summary>
    public int pos_from_list_weapon_selected;
    /// <summary>
    /// Index into the WeaponsManager arrays (price, arma_name, is_primary and the rest), not the
    /// value stored in id_arma; go_directly converts one to the other with IndexOf. It also builds
    /// save keys such as "weapon_&lt;index&gt;_unlocked".
    /// </summary>
    public int ID_WEAPON=0;
    /// <summary>
    /// Center anchor for the shown model; arma_pos_ref_Left and arma_pos_ref_Right are the side
    /// slots used when stepping forward and back, and new models are spawned at the right one.
    /// </summary>
    public Transform arma_pos_ref;
    public Transform arma_pos_ref_Left;
    public Transform arma_pos_ref_Right;
    public GameObject btn_comprar;
    public GameObject btn_seleccionar;
    public GameObject estuseleccion;
    public GameObject ui_locked;
    /// <summary>
    /// buy_btn_text, weapon_money and the first icon pair belong to the weapon panel; the fields
    /// ending in 2 are their consumable-panel counterparts.
    /// </summary>
    public tk2dTextMesh buy_btn_text;
    public GameObject btn_money_icon;
    public GameObject btn_gold_icon;
    public tk2dTextMesh buy_btn_text2;
    public GameObject btn_money_icon2;
    public GameObject btn_gold_icon2;
    public tk2dTextMesh weapon_name;
    public tk2dTextMesh weapon_description;
    public tk2dTextMesh weapon_money;
    public tk2dTextMesh weapon_money2;
    public tk2dTextMesh weapon_description2;
    /// <summary>
    /// Latches to true the first time update_weapon_texts finds an offer for the shown weapon and
    /// is not reset anywhere in this class, so atras keeps showing the last-question prompt until a
    /// purchase sets aceptastelaoferta.
    /// </summary>
    public bool ofertalanzada = false;
    /// <summary>
    /// True while the shown weapon matches the current offer; recomputed on every
    /// update_weapon_texts and cleared after a purchase or when going back to the categories.
    /// </summary>
    public bool isoferta = false;
    /// <summary>
    /// Discounted or custom price computed by update_weapon_texts; purchase_weapon_2 charges this
    /// value instead of the list price while isoferta is set.
    /// </summary>
    public int preciofinalconoferta = 0;
    public GameObject oneTimesaleOBJ;
    public tk2dTextMesh weapon_money_before_sale;
    public tk2dTextMesh porcentaje_descuento_text;
    public tk2dTextMesh upgrade_level_text;
    public GameObject ObjectoPrecioAntiguo;
    /// <summary>
    /// Set by any successful purchase_weapon_2; once true the list price is shown again and atras
    /// stops prompting about the offer.
    /// </summary>
    public bool aceptastelaoferta;
    //prefab armas tipo 0
    public tk2dTextMesh power_value;
    public tk2dTextMesh power_min;
    public tk2dTextMesh power_max;
    public tk2dTextMesh zoom_value;
    public tk2dTextMesh zoom_min;
    public tk2dTextMesh zoom_max;
    public tk2dTextMesh stability_value;
    public tk2dTextMesh stability_min;
    public tk2dTextMesh stability_max;
    public tk2dTextMesh capacity_value;
    public tk2dTextMesh capacity_min;
    public tk2dTextMesh capacity_max;
    public tk2dTextMesh infrared_value;
    public tk2dTextMesh infrared_max;
    public tk2dTextMesh reload_time_value;
    public tk2dTextMesh fire_rate_value;
    public tk2dTextMesh criticalhitrate_value;
    //prefab armas tipo 1
    public tk2dTextMesh consumibles_actual_value;
    public tk2dTextMesh consumibles_description;
    public GameObject consumible_icon_spankys;
    public GameObject consumible_icon_bullets;
    public GameObject consumible_icon_missiles;
    public GameObject consumible_icon_radar;

    /// <summary>
    /// Receives ID_WEAPON at the start of every label refresh.
    /// </summary>
    public changeTextconditional texto_change;
    bool first_itween;
    public GameObject btn_next_weapon;
    public GameObject btn_previous_weapon;
    public GameObject ui_iap_prefab;
    public GameObject ui_confirmar_compra;
    public tk2dTextMesh ui_confirmar_compra_text;
    public GameObject ui_bg_metal;
    /// <summary>
    /// Spawn points for the purchase effect, one for weapons and one for consumables.
    /// </summary>
    public Transform fireexplosion_weaponpoint;
    public Transform fireexplosion_consumiblepoint;
    public tk2dTextMesh weapon_region_asociada_text;
    public GameObject weapon_region_asociada_obj;
    public GameObject getfreeoncomplete_obj;
    public tk2dTextMesh getfreeoncomplete_t;

    /// <summary>
    /// Ends by clearing the static dialog flag, which a previous screen may have left true and
    /// which would otherwise block every swipe and back press here.
    /// </summary>
    void Awake()
    {
        // Statistics are loaded from file only once per run, guarded by the static flag.
        if( ! Metricas.estadisticas_fileloaded) {
            Metricas.estadisticas_load_from_file();
        }

       // The language must be resolved before any label below calls LoadLanguage.gettext.
       LoadLanguage.check_language();
       //then build interface according to the language get

        DeadHunter.is_ui_window_opened = false;
    }

    void Start()   
    {
        // Records this screen as the last visited in the static DeadHunter state.
        DeadHunter.ultima_pantalla_visitada = "WeaponShop Screen";

        // The upper menu is looked up by name, so a new one is created only when none is already
        // in the scene.
        GameObject uiuppermenu_check = GameObject.Find("UIUpperMenu");
        if (!uiuppermenu_check)
        {
            Instantiate(uiuppermenu_prefab);
        }
        // Both currency controllers are expected in the scene; purchase_weapon_2 deducts through
        // them.
        moneycontroller = ((moneycontrol)FindObjectOfType(typeof(moneycontrol))).GetComponent<moneycontrol>(); ;
        goldcontroller = (goldcontrol)FindObjectOfType(typeof(goldcontrol));

        // The screen starts on the category chooser with the weapon panel and metal background
        // hidden.
        ui_select_category.SetActive(true);
        ui_weapon_description.SetActive(false);
        ui_bg_metal.SetActive(false);

        // Weapon data is loaded only once, or again when no selection is known; saved selections
        // default to index 0 for the selected and primary slots and index 1 for the secondary
        // slot.
        if (WeaponsManager.weapons_loaded==false || WeaponsManager.id_arma_selected == -1)
        {
            WeaponsManager.Load_armas();

            WeaponsManager.id_arma_selected = SaveLoadData.loadInt("id_arma_selected", 0);
            WeaponsManager.id_arma_primaria = SaveLoadData.loadInt("id_arma_primaria", 0);
            WeaponsManager.id_arma_secundaria = SaveLoadData.loadInt("id_arma_secundaria", 1);
        }

        Debug.Log("armas cargadas:" + WeaponsManager.id_arma.Count + " priamrias:" + WeaponsManager.armas_primarias_total);

        //guardamos las primarias y secundarias ordenadas
        weapons_primary_loaded = new List<GameObject>();
        weapons_secundary_loaded = new List<GameObject>();
        weapons_primary_loaded_idpos = new List<int>();
        weapons_secundary_loaded_idpos = new List<int>();
        weapons_consumibles_loaded = new List<GameObject>();
        weapons_consumibles_loaded_idpos = new List<int>();
        // First pass only sizes each category list by appending indices in WeaponsManager order; a
        // weapon whose is_primary is none of 0, 1 or 2 is left out of all three lists.
        for (int w = 0; w < WeaponsManager.is_primary.Count; w++)
        {
            if (WeaponsManager.is_primary[w] == 1)
            {
                weapons_primary_loaded_idpos.Add(w);
            }
            else if (WeaponsManager.is_primary[w] == 0)
            {
                weapons_secundary_loaded_idpos.Add(w);
            }
            else if (WeaponsManager.is_primary[w] == 2)
            {
                weapons_consumibles_loaded_idpos.Add(w);
            }
        }

        // Second pass overwrites slot orden_listado_arma[w] of the matching list with w, so each
        // list ends sorted by display order; the orders within a category must cover 0 to count
        // minus one without repeats, or an index falls out of range or a slot keeps its first-pass
        // value. Example: primary indices 3, 7, 9 with orders 2, 0, 1 give [3, 7, 9] after the
        // first pass and [7, 9, 3] after the second.
        for (int w = 0; w < WeaponsManager.is_primary.Count; w++)
        {
            int posorden = WeaponsManager.orden_listado_arma[w];

            if (WeaponsManager.is_primary[w] == 1)
            {
                weapons_primary_loaded_idpos[posorden] = w;
            }
            else if (WeaponsManager.is_primary[w] == 0)
            {
                weapons_secundary_loaded_idpos[posorden] = w;
            }
            else if (WeaponsManager.is_primary[w] == 2)
            {
                weapons_consumibles_loaded_idpos[posorden] = w;
            }
        }

        // A non-zero weapon value left in DeadHunter.shop_show_id_weapon opens the shop straight
        // on that weapon; the static is reset so the next visit starts on the categories.
        if (DeadHunter.shop_show_id_weapon != 0)
        {
            go_directly(DeadHunter.shop_show_id_weapon);
            DeadHunter.shop_show_id_weapon = 0;
        }

        // Same one-shot pattern for jumping to the weapon recommended for the last mission.
        if (DeadHunter.shop_show_best_weapon)
        {
            go_best_weapon();
            DeadHunter.shop_show_best_weapon=false;
        }

        string humap_name_played = LoadMission.last_map_played + "" + LoadMission.last_type_mission_played + "" + LoadMission.last_number_mission_played;

        if (DeadHunter.ALLOW_LOGGER)
        {
            ScreenCapture.logger_add_line("MENU TIENDA ARMAS");
        }
	}


    void Update()
    {

    }

	/// <summary>
	/// Takes a value from WeaponsManager.id_arma, converts it to an array index, opens that
	/// category at position 0 and then calls show_next_weapon once per display step, so every model
	/// in between is instantiated and the target ends centered. Example: a weapon with display
	/// order 3 triggers three steps, from position 0 to 3.
	/// </summary>
	public void go_directly (int idshow)
	{
		Debug.Log("ir a producto:" + idshow);
		int id = WeaponsManager.id_arma.IndexOf (idshow);
		switch (WeaponsManager.is_primary [id]) {
		case 1:
			select_primary ();
			break;
		case 0:
			select_secundary ();
			break;
		case 2:
			select_consumibles ();
			break;
		}
		ID_WEAPON = id;
		int iv = WeaponsManager.orden_listado_arma [id];
		for (int ix = 0; ix < iv; ix++) {
			show_next_weapon ();
		}
	}


    /// <summary>
    /// Passes the last mission's recommended power, stability, capacity and zoom, each 0 where none
    /// is set, to WeaponsManager.idweapon_minimum_requeriments; a result of 0 means no jump, any
    /// other result goes to go_directly as an id_arma value.
    /// </summary>
    public void go_best_weapon()
    {
        float recomendedpower = 0;
        float recomendedzoom = 0;
        float recomendedcapacity = 0;
        float recomendedstability = 0;
        if (LoadMission.mission_recomended_power != 0)
        {
            recomendedpower = LoadMission.mission_recomended_power;
        }
        if (LoadMission.mission_recomended_capacity != 0)
        {
            recomendedcapacity = LoadMission.mission_recomended_capacity;
        }
        if (LoadMission.mission_recomended_stability != 0)
        {
            recomendedstability = LoadMission.mission_recomended_stability;
        }
        if (LoadMission.mission_recomended_zoom != 0)
        {
            recomendedzoom = LoadMission.mission_recomended_zoom;
        }
        int idweapon=0;
        // Argument order here is power, stability, capacity, zoom, unlike the order the locals are
        // declared in.
        idweapon = WeaponsManager.idweapon_minimum_requeriments(recomendedpower, recomendedstability, recomendedcapacity, recomendedzoom);
        if (idweapon != 0)
        {
            go_directly(idweapon);
        }
    }


    /// <summary>
    /// Opens the primary list: switches to the weapon stats view, instantiates the first model at
    /// the right anchor and slides it to the center after a short delay. It reads entry 0 right
    /// after adding one, so it expects weapons_primary_loaded to be empty, which atras ensures
    /// through destroyArmas.
    /// </summary>
    private void select_primary()
    {
        isselectprimary = 1; //1 es el tipo primaria
        ui_select_category.SetActive(false);
        ui_weapon_description.SetActive(true);
        ui_container_weapon_descrp.SetActive(true);
        ui_container_consumibles_descrp.SetActive(false);
        ui_bg_metal.SetActive(true);


        pos_from_list_weapon_selected = 0;
        instantiate_weapon(weapons_primary_loaded_idpos[pos_from_list_weapon_selected]);
        selected_weapon = weapons_primary_loaded[pos_from_list_weapon_selected];
        iTween.MoveTo(selected_weapon, iTween.Hash(
            "x",arma_pos_ref.position.x, "time", 1, "delay", 0.1f, "easetype", default_ease));
        ID_WEAPON = weapons_primary_loaded_idpos[pos_from_list_weapon_selected];
        // ID_WEAPON must be set before update_weapon_texts, which reads it for every label.
        check_btn_next_previous();
        update_weapon_texts();
        rotate_weapon();
    }

    /// <summary>
    /// Same flow as select_primary, for the secondary list.
    /// </summary>
    private void select_secundary()
    {
        isselectprimary = 0; //0 es el tipo secundaria
        ui_select_category.SetActive(false);
        ui_weapon_description.SetActive(true);
        ui_container_weapon_descrp.SetActive(true);
        ui_container_consumibles_descrp.SetActive(false);
        ui_bg_metal.SetActive(true);

        pos_from_list_weapon_selected = 0;
        instantiate_weapon(weapons_secundary_loaded_idpos[pos_from_list_weapon_selected]);
        selected_weapon = weapons_secundary_loaded[pos_from_list_weapon_selected];
        iTween.MoveTo(selected_weapon, iTween.Hash(
            "x",   arma_pos_ref.position.x, "time", 1, "delay", 0.1f, "easetype", default_ease));
        ID_WEAPON = weapons_secundary_loaded_idpos[pos_from_list_weapon_selected];
        check_btn_next_previous();
        update_weapon_texts();
        rotate_weapon();
    }

    /// <summary>
    /// Consumable variant: hides the one-time sale banner and shows the consumable panel instead of
    /// the stats panel, and the panel left active decides which branch update_weapon_texts takes.
    /// </summary>
    private void select_consumibles()
    {
        isselectprimary = 2; //2 es el tipo consumibles
        if (oneTimesaleOBJ.activeSelf)
        {
            oneTimesaleOBJ.SetActive(false);
        }
        ui_select_category.SetActive(false);
        ui_weapon_description.SetActive(true);
        ui_container_weapon_descrp.SetActive(false);
        ui_container_consumibles_descrp.SetActive(true);
        ui_bg_metal.SetActive(true);

        pos_from_list_weapon_selected = 0;
        instantiate_weapon(weapons_consumibles_loaded_idpos[pos_from_list_weapon_selected]);
        selected_weapon = weapons_consumibles_loaded[pos_from_list_weapon_selected];
        iTween.MoveTo(selected_weapon, iTween.Hash(
            "x", arma_pos_ref.position.x, "time", 1, "delay", 0.1f, "easetype", default_ease));
        ID_WEAPON = weapons_consumibles_loaded_idpos[pos_from_list_weapon_selected];
        check_btn_next_previous();
        update_weapon_texts();
        rotate_weapon();
    }



    /// <summary>
    /// Loads the prefab named "Prefabs/&lt;arma_prefab_name&gt;_menu" from Resources, spawns it at
    /// the right anchor with a fixed tilt and appends it to its category's model list; callers rely
    /// on this append order matching the idpos list order.
    /// </summary>
    void instantiate_weapon(int idpos)
    {
        string arma_obj_name = "Prefabs/" + WeaponsManager.arma_prefab_name[idpos] + "_menu";
        GameObject armaselected_go = Instantiate(Resources.Load(arma_obj_name), arma_pos_ref_Right.position, Quaternion.Euler(new Vector3(9, 223, 16))) as GameObject;

        if (WeaponsManager.is_primary[idpos] == 1)
        {
            weapons_primary_loaded.Add(armaselected_go);
        }
        else if (WeaponsManager.is_primary[idpos] == 0)
        {
            weapons_secundary_loaded.Add(armaselected_go);
        }
        else if (WeaponsManager.is_primary[idpos] == 2)
        {
            weapons_consumibles_loaded.Add(armaselected_go);
        }
    }

    /// <summary>
    /// Starts an endless linear 360 degree spin around y, one turn every 15 seconds, on the
    /// centered model; each call adds the tween to whichever model is current.
    /// </summary>
    void rotate_weapon()
    {
        if (selected_weapon != null)
        {
            iTween.RotateAdd(selected_weapon, iTween.Hash(
            "name", "rotateweapon",
            "y", 360,
            "time", 15,
            "easetype", "linear",
            "looptype", iTween.LoopType.loop
            ));
        }
    }

    /// <summary>
    /// Hides previous at position 0 and next at the last position of the active category; with a
    /// single item both are hidden.
    /// </summary>
    public void check_btn_next_previous()
    {
        if (pos_from_list_weapon_selected == 0)
        {
            btn_previous_weapon.SetActive(false);
        }
        else
        {
            btn_previous_weapon.SetActive(true);
        }
        int count = 0;
        switch (isselectprimary)
        {
            case 1:
                count = weapons_primary_loaded_idpos.Count;
                break;
            case 0:
                count = weapons_secundary_loaded_idpos.Count;
                break;
            case 2:
                count = weapons_consumibles_loaded_idpos.Count;
                break;
        }
        if (pos_from_list_weapon_selected == (count - 1))
        {
            btn_next_weapon.SetActive(false);
        }
        else
        {
            btn_next_weapon.SetActive(true);
        }
    }

    /// <summary>
    /// FingerGestures swipe handler, ignored on the category chooser and while a dialog is open; a
    /// right swipe goes back and a left swipe goes forward.
    /// </summary>
    void OnSwipe(SwipeGesture gesture)
    {
        if (ui_select_category.activeSelf)
        {
            return;
        }
        if (DeadHunter.is_ui_window_opened)
        {
            return;
        }
        if (gesture.Direction == FingerGestures.SwipeDirection.Right) //Right
        {
            show_previous_weapon();
        }
        else if (gesture.Direction == FingerGestures.SwipeDirection.Left) //left
        {
            show_next_weapon();
        }
    }

    /// <summary>
    /// Steps forward in the active category unless already at its end. A model is instantiated only
    /// when the new position is past the loaded list, so revisited items reuse their object; the
    /// old model slides to the left anchor and the new one slides from the right to the center.
    /// Labels, spin and buttons are refreshed even when no step was possible.
    /// </summary>
    public void show_next_weapon()
    {
        if (DeadHunter.is_ui_window_opened)
        {
            return;
        }
        if (isselectprimary == 1)
        {
            if (pos_from_list_weapon_selected + 1 <= (weapons_primary_loaded_idpos.Count - 1))
            {
                pos_from_list_weapon_selected++;
                // Example: with models loaded for positions 0 and 1, stepping from 1 to 2 gives 2
                // > 1, so the third model is created before index 2 is read.
                if (pos_from_list_weapon_selected > (weapons_primary_loaded.Count - 1))
                {
                    instantiate_weapon(weapons_primary_loaded_idpos[pos_from_list_weapon_selected]);
                }

                if (selected_weapon != null)
                {
                    							iTween.MoveTo(selected_weapon, iTween.Hash(
							"x",arma_pos_ref_Left.position.x, "time", 1, "delay", 0.1f, "easetype", default_ease)); 
                }
                selected_weapon = weapons_primary_loaded[pos_from_list_weapon_selected];
                iTween.MoveTo(selected_weapon, iTween.Hash(
							"x",arma_pos_ref.position.x, "time", 1, "delay", 0.1f, "easetype", default_ease));

                ID_WEAPON = weapons_primary_loaded_idpos[pos_from_list_weapon_selected];
            }
        }
        // These are separate ifs rather than else-ifs, but only the block matching isselectprimary
        // runs because nothing inside changes it.
        if (isselectprimary == 0) 
        {
            if (pos_from_list_weapon_selected + 1 <= (weapons_secundary_loaded_idpos.Count - 1))
            {
                pos_from_list_weapon_selected++;
                if (pos_from_list_weapon_selected > (weapons_secundary_loaded.Count - 1))
                {
                    instantiate_weapon(weapons_secundary_loaded_idpos[pos_from_list_weapon_selected]);
                }
                if (selected_weapon != null)
                {
							iTween.MoveTo(selected_weapon, iTween.Hash(
							"x",arma_pos_ref_Left.position.x, "time", 1, "delay", 0.1f, "easetype", default_ease)); 
                }
                selected_weapon = weapons_secundary_loaded[pos_from_list_weapon_selected];
                iTween.MoveTo(selected_weapon, iTween.Hash(
							"x",arma_pos_ref.position.x, "time", 1, "delay", 0.1f, "easetype", default_ease));

                ID_WEAPON = weapons_secundary_loaded_idpos[pos_from_list_weapon_selected];
            }
        }
        if (isselectprimary == 2) 
        {
            if (pos_from_list_weapon_selected + 1 <= (weapons_consumibles_loaded_idpos.Count - 1))
            {
                pos_from_list_weapon_selected++;
                if (pos_from_list_weapon_selected > (weapons_consumibles_loaded.Count - 1))
                {
                    instantiate_weapon(weapons_consumibles_loaded_idpos[pos_from_list_weapon_selected]);
                }
                if (selected_weapon != null)
                {
							iTween.MoveTo(selected_weapon, iTween.Hash(
							"x",arma_pos_ref_Left.position.x, "time", 1, "delay", 0.1f, "easetype", default_ease)); 
                }
                selected_weapon = weapons_consumibles_loaded[pos_from_list_weapon_selected];
                iTween.MoveTo(selected_weapon, iTween.Hash(
							"x",arma_pos_ref.position.x, "time", 1, "delay", 0.1f, "easetype", default_ease));

                ID_WEAPON = weapons_consumibles_loaded_idpos[pos_from_list_weapon_selected];
            }
        }
        update_weapon_texts();
        rotate_weapon();
        check_btn_next_previous();
    }

    /// <summary>
    /// Steps back unless at position 0. No instantiation is needed because every lower position was
    /// loaded on the way forward; the old model slides to the right anchor and the previous one
    /// returns from the left to the center.
    /// </summary>
    public void show_previous_weapon()
    {
        if (DeadHunter.is_ui_window_opened)
        {
            return;
        }
        if (isselectprimary == 1)
        {
            if (pos_from_list_weapon_selected > 0)
            {
                pos_from_list_weapon_selected--;
                if (selected_weapon != null)
                {
							iTween.MoveTo(selected_weapon, iTween.Hash(
							"x",arma_pos_ref_Right.position.x, "time", 1, "delay", 0.1f, "easetype", default_ease)); 
                }
                selected_weapon = weapons_primary_loaded[pos_from_list_weapon_selected];
                iTween.MoveTo(selected_weapon, iTween.Hash(
							"x",arma_pos_ref.position.x, "time", 1, "delay", 0.1f, "easetype", default_ease));

                ID_WEAPON = weapons_primary_loaded_idpos[pos_from_list_weapon_selected];
            }
        }
        if (isselectprimary == 0) 
        {
            if (pos_from_list_weapon_selected > 0)
            {
                pos_from_list_weapon_selected--;
                if (selected_weapon != null)
                {
							iTween.MoveTo(selected_weapon, iTween.Hash(
							"x",arma_pos_ref_Right.position.x, "time", 1, "delay", 0.1f, "easetype", default_ease)); 
                }
                selected_weapon = weapons_secundary_loaded[pos_from_list_weapon_selected];
                iTween.MoveTo(selected_weapon, iTween.Hash(
							"x",arma_pos_ref.position.x, "time", 1, "delay", 0.1f, "easetype", default_ease));

                ID_WEAPON = weapons_secundary_loaded_idpos[pos_from_list_weapon_selected];
            }
        }
        if (isselectprimary == 2) 
        {
            if (pos_from_list_weapon_selected > 0)
            {
                pos_from_list_weapon_selected--;
                if (selected_weapon != null)
                {
							iTween.MoveTo(selected_weapon, iTween.Hash(
							"x",arma_pos_ref_Right.position.x, "time", 1, "delay", 0.1f, "easetype", default_ease)); 
                }
                selected_weapon = weapons_consumibles_loaded[pos_from_list_weapon_selected];
                iTween.MoveTo(selected_weapon, iTween.Hash(
							"x",arma_pos_ref.position.x, "time", 1, "delay", 0.1f, "easetype", default_ease));

                ID_WEAPON = weapons_consumibles_loaded_idpos[pos_from_list_weapon_selected];
            }
        }
        check_btn_next_previous();
        update_weapon_texts();
        rotate_weapon();
    }

    /// <summary>
    /// Equips the shown weapon only when its save flag "weapon_&lt;index&gt;_unlocked" is 1;
    /// primary and secondary each write their own slot plus the selected key, while any other
    /// category only updates the in-memory selection before the labels are refreshed.
    /// </summary>
    void select_weapon()
    {
        int value = SaveLoadData.loadInt("weapon_" + ID_WEAPON + "_unlocked", 0);
        if (value == 1)
        { 
            if (isselectprimary == 1)
            {
                WeaponsManager.id_arma_primaria = ID_WEAPON;
                SaveLoadData.saveInt("id_arma_primaria", ID_WEAPON, false);
                SaveLoadData.saveInt("id_arma_selected", ID_WEAPON, true);
            }
            else if (isselectprimary == 0)
            {
                WeaponsManager.id_arma_secundaria = ID_WEAPON;
                SaveLoadData.saveInt("id_arma_secundaria", ID_WEAPON, false);
                SaveLoadData.saveInt("id_arma_selected", ID_WEAPON, true);
            }
            WeaponsManager.id_arma_selected = ID_WEAPON;
            update_weapon_texts();
        }
    }

    /// <summary>
    /// Opens the confirmation dialog and sets the static dialog flag, which stops swipes, stepping
    /// and back until close_purchase_question or purchase_weapon_2 clears it. For consumables the
    /// question names the pack size from DeadHunter.shop_pack_consumibles_count.
    /// </summary>
    void purchase_weapon()
    {
        DeadHunter.is_ui_window_opened = true;
        ui_confirmar_compra.SetActive(true);
        if (isselectprimary != 2)
        {
            ui_confirmar_compra_text.text = LoadLanguage.gettext("Do you want to buy the weapon ") + " " + WeaponsManager.arma_name[ID_WEAPON] + "?";
        }
        else
        {
            ui_confirmar_compra_text.text = LoadLanguage.gettext("Do you want to buy ") + DeadHunter.shop_pack_consumibles_count + " " + LoadLanguage.gettext("items of") + " " + WeaponsManager.arma_name[ID_WEAPON] + "?";
        }
        ui_confirmar_compra_text.Commit();

        if (DeadHunter.ALLOW_LOGGER)
        {
            ScreenCapture.logger_add_line("QUIERES COMPRAR EL ARMA " + WeaponsManager.arma_name[ID_WEAPON]+"?");
        }
    }
    /// <summary>
    /// Cancel path of the confirmation dialog; nothing is charged or saved.
    /// </summary>
    void close_purchase_question()
    {
        ui_confirmar_compra.SetActive(false);
        DeadHunter.is_ui_window_opened = false;
    }

    /// <summary>
    /// Confirm path: compares the balance in the weapon's currency, or in the offer's own currency,
    /// against the list price or the offer price, then charges through the matching controller,
    /// unlocks or adds stock, saves, logs metrics and spawns an effect. When the balance is short
    /// it opens the in-app store for that currency instead. On both paths the dialog flag is
    /// cleared at the end.
    /// </summary>
    void purchase_weapon_2()
    {
		// An unlock flag of 1 stops the same weapon from being bought twice by the check below.
		int value = SaveLoadData.loadInt("weapon_" + ID_WEAPON + "_unlocked", 0);
        int precioproducto = WeaponsManager.price[ID_WEAPON];
        int actualmoneytypegolds = SaveLoadData.loadInt("money", 0);

        // ismoneyorgold 0 means coins; gold (1) and "$" (2) are paid in gold. The balance to check
        // is read from save data, not from the controllers.
        if (WeaponsManager.ismoneyorgold[ID_WEAPON]!=0)
        {
            actualmoneytypegolds = SaveLoadData.loadInt("gold", 0);
        }

        ui_confirmar_compra.SetActive(false);
        // Consumables can be bought again and again, so their unlock flag is ignored.
        if (isselectprimary == 2) { value = 0; }

        // preciofinalconoferta comes from the last update_weapon_texts run, which also set
        // isoferta for the same ID_WEAPON.
        if (isoferta)
        {
            precioproducto = preciofinalconoferta;
            //comprobamos el tipo moneda de la oferta..
                IOffer offer_purchase = OffersManager.GetOfferToShow();
                Debug.Log("oferta con moneda propia:" + offer_purchase.CustomCoin);
                // An offer with its own currency overrides which balance is checked: MoneyOrGold 0
                // reads coins, any other value reads gold.
                if (offer_purchase.CustomCoin)
                {
                    if (offer_purchase.MoneyOrGold == 0)
                    {
                        actualmoneytypegolds = SaveLoadData.loadInt("money", 0);
                    }
                    else
                    {
                        actualmoneytypegolds = SaveLoadData.loadInt("gold", 0);
                    }
                }
        }

		// idmoneda picks the controller to charge and, on failure, the store type to open; it
		// follows the same offer rule as the balance check above and as update_weapon_texts.
		int idmoneda = 0;
        if (!isoferta)
        {
            idmoneda = WeaponsManager.ismoneyorgold[ID_WEAPON];
        }
        else
        {
                IOffer offer_purchase = OffersManager.GetOfferToShow();
                if (offer_purchase.CustomCoin)
                {
                    idmoneda = offer_purchase.MoneyOrGold;
                }
                else
                {
                    idmoneda = WeaponsManager.ismoneyorgold[ID_WEAPON];
                }
        }

        // Example: a list price of 999 with a 10% offer gives an offer price of 900; a gold
        // balance of 950 passes and the local value drops to 50, a subtraction that is not written
        // anywhere here, since the charge itself goes through restacoins below.
        if (actualmoneytypegolds >= precioproducto && value == 0)
        {

            actualmoneytypegolds = actualmoneytypegolds - precioproducto;
            // Set on any successful purchase, offer or not.
            aceptastelaoferta = true;
            if (idmoneda==0)
            {
                //descontamos las monedas
                moneycontroller.restacoins(precioproducto, false);
            }
            else
            {
                //descontamos las monedas
                goldcontroller.restacoins(precioproducto, false);
            }

            if (isoferta)
            {
                //igualamos a nivel de ataque
                IOffer offer = OffersManager.GetOfferToShow();
                // An offer with an upgrade level writes that level into the four stat keys (power,
                // stability, capacity, zoom) of offer.WeaponID rather than ID_WEAPON; isoferta is
                // only true when the two match.
                if (offer.WeaponUpgradeLevel>0)
                {
                    string name_statuspower = "status_weapon_" + offer.WeaponID + "_power";
                    string name_statusstability = "status_weapon_" + offer.WeaponID + "_stability";
                    string name_statuscapacity = "status_weapon_" + offer.WeaponID + "_capacity";
                    string name_statusadvantage = "status_weapon_" + offer.WeaponID + "_zoom";

                    SaveLoadData.saveInt(name_statuspower, offer.WeaponUpgradeLevel, true);
                    SaveLoadData.saveInt(name_statusstability, offer.WeaponUpgradeLevel, true);
                    SaveLoadData.saveInt(name_statuscapacity, offer.WeaponUpgradeLevel, true);
                    SaveLoadData.saveInt(name_statusadvantage, offer.WeaponUpgradeLevel, true);
                }

                string iap_purchased = string.Empty;
                // When the store was opened from this offer and a product was bought since, its
                // identifier is attached to the offer metric.
                if (DeadHunter.openIAPforOffer && DeadHunter.lastIAPPurchased != string.Empty)
                {
                    iap_purchased = DeadHunter.lastIAPPurchased;
                }
                Metricas.flurry_logOfertaOneTime(WeaponsManager.arma_name[ID_WEAPON], offer.PercentageOffered + "", "OfertaComprada", iap_purchased);
                if (DeadHunter.sendGA)
                {
                    string offer_tag = WeaponsManager.arma_name[ID_WEAPON] + "_" + offer.PercentageOffered;
                    GameAnalyticsSDK.GA_Design.NewEvent("OfertaOneTime:" + WeaponsManager.arma_name[ID_WEAPON] + ":Comprada:" + offer_tag);
                }
            }

            // The effect spawns at the weapon point unless the consumable branch below moves it.
            Vector3 v3_effect_pos = fireexplosion_weaponpoint.position;
            //asignamos el arma 
            if (isselectprimary == 1)
            {
                // Buying a primary or secondary weapon also equips it in its slot and marks it
                // unlocked in save data.
                WeaponsManager.id_arma_primaria=ID_WEAPON;
                SaveLoadData.saveInt("id_arma_primaria", ID_WEAPON, false);
                SaveLoadData.saveInt("id_arma_selected", ID_WEAPON, false);
                WeaponsManager.id_arma_selected = ID_WEAPON;
                value = 1;
                SaveLoadData.saveInt("weapon_" + ID_WEAPON + "_unlocked", value, false);
            }
            else if (isselectprimary == 0)
            {
                WeaponsManager.id_arma_secundaria=ID_WEAPON;
                SaveLoadData.saveInt("id_arma_secundaria", ID_WEAPON, false);
                SaveLoadData.saveInt("id_arma_selected", ID_WEAPON, false);
                value = 1;
                SaveLoadData.saveInt("weapon_" + ID_WEAPON + "_unlocked", value, false);
            }

            else if (isselectprimary == 2) 
            {
                // Stock is saved under the prefab name as key; index 14 always adds 20, others add
                // the shop pack size. Example: stock 3 with a pack size of 5 becomes 8.
                int val_consumibles = SaveLoadData.loadInt(WeaponsManager.arma_prefab_name[ID_WEAPON],0);
                if (ID_WEAPON == 14)
                {
                    val_consumibles = val_consumibles + 20;
                }
                else
                {
                    val_consumibles = val_consumibles + DeadHunter.shop_pack_consumibles_count;
                }
                SaveLoadData.saveInt(WeaponsManager.arma_prefab_name[ID_WEAPON], val_consumibles, false);
                v3_effect_pos = fireexplosion_consumiblepoint.position;
            }

            int missiles = 0;
            // Index 5 also adds the pack size to the separate "missiles" counter, whatever the
            // category.
            if (ID_WEAPON==5)
            {
                missiles = SaveLoadData.loadInt("missiles", 0);
                missiles = missiles + DeadHunter.shop_pack_consumibles_count;
                SaveLoadData.saveInt("missiles", missiles, false);
            }
 
            //lanzar fireworks
            GameObject go=Instantiate(Resources.Load("Prefabs/fireExplosionFX"), v3_effect_pos , Quaternion.identity) as GameObject;
          
            // The refresh shows the new owned or equipped state; aceptastelaoferta is already
            // true, so the list price is displayed even while isoferta is still set.
            update_weapon_texts();

            // Metrics go to a local file only when enabled, to Flurry always, and to GameAnalytics
            // only when DeadHunter.sendGA is set.
            if (DeadHunter.REGISTRY_METRICAS_LOCALLY)
            {
                Metricas.add_compra_arma_to_file(WeaponsManager.arma_name[ID_WEAPON], precioproducto);
            }

            Metricas.flurry_logCompraArma(WeaponsManager.arma_name[ID_WEAPON], WeaponsManager.is_primary[ID_WEAPON]);

            if (DeadHunter.sendGA)
            {
                string weaponname = WeaponsManager.arma_name[ID_WEAPON] + "";
                GameAnalyticsSDK.GA_Design.NewEvent("CompraArma:" + weaponname);
                string humap_name_played = LoadMission.last_map_played + "" + LoadMission.last_type_mission_played + "" + LoadMission.last_number_mission_played;
                // PlayerPrefs.GetInt returns 0 when "sesiones" is missing, so that count is logged
                // as 0.
                string session_count = PlayerPrefs.GetInt("sesiones").ToString();

                GameAnalyticsSDK.GA_Design.NewEvent("CompraArma:ByDay:" + DeadHunter.actualday + ":" + weaponname);
                GameAnalyticsSDK.GA_Design.NewEvent("CompraArma:BySession:" + session_count + ":" + weaponname);
                GameAnalyticsSDK.GA_Design.NewEvent("CompraArma:ByLastMissionPlayed:" + weaponname + ":" + humap_name_played);
            }

            // Clears the offer so later labels and purchases use list prices until
            // update_weapon_texts finds the offer again.
            if (isoferta)
            {
                isoferta = false;
            }

            if (DeadHunter.ALLOW_LOGGER)
            {
                ScreenCapture.logger_add_line("HAS COMPRADO EL ARMA " + WeaponsManager.arma_name[ID_WEAPON]);
            }
        }
        else
        {
            // Nothing is bought here; the store opens with type 2 for any non-coin currency and
            // type 1 for coins.
            Debug.Log("no tienes dinero para comprar este articulo");
            //mostramos la pantalla de compra para que pueda comprar las monedas.
            if (idmoneda != 0)
            {
                open_IAP(2);
            }
            else
            {
                open_IAP(1);
            }
        }
        // Cleared on both paths; open_IAP does not set it, so navigation stays possible under the
        // store.
        DeadHunter.is_ui_window_opened = false;
    }

    /// <summary>
    /// Rebuilds every label and button for ID_WEAPON and recomputes the offer state (isoferta,
    /// ofertalanzada, preciofinalconoferta) that purchase_weapon_2 and atras read. Weapons show
    /// buy, select or equipped state, offer pricing and the stats panel; consumables show pack
    /// size, price, stock and an icon, and return early.
    /// </summary>
    void update_weapon_texts()
    {
        texto_change.UpdateText(ID_WEAPON);

        int value = SaveLoadData.loadInt("weapon_" + ID_WEAPON + "_unlocked", 0);
        // The lock overlay is hidden first and shown again further down only for a locked weapon
        // outside its region.
        ui_locked.SetActive(false);

        bool isweaponavailable = WeaponsManager.CheckRegionAvailability(ID_WEAPON);

        if (WeaponsManager.is_primary[ID_WEAPON] != 2)
        {
            if (value == 1)
            {
                // A weapon counts as equipped if it sits in either slot, so both the primary and
                // the secondary show the equipped marker.
                if (ID_WEAPON == WeaponsManager.id_arma_primaria || ID_WEAPON == WeaponsManager.id_arma_secundaria )
                {
                    estuseleccion.SetActive(true);
                    btn_seleccionar.SetActive(false);
                    btn_comprar.SetActive(false);
                }
                else
                {
                    estuseleccion.SetActive(false);
                    btn_seleccionar.SetActive(true);
                    btn_comprar.SetActive(false);
                }
            }
            else
            {
                estuseleccion.SetActive(false);
                btn_seleccionar.SetActive(false);
                btn_comprar.SetActive(true);
            }
            buy_btn_text.text = LoadLanguage.gettext("COMPRAR");
            buy_btn_text.Commit();


            //comprobation of is offer to show.
            isoferta = false;
            // The offer applies only when offers are loaded, an offer index is set and its weapon
            // matches ID_WEAPON; isoferta is reset just before, so moving to another weapon drops
            // it.
            if (OffersManager.OffersLoaded && OffersManager.OfferToShow >= 0)
            {
                IOffer offer = OffersManager.GetOfferToShow();
                if (ID_WEAPON == offer.WeaponID)
                {
                    isoferta = true;
                    ofertalanzada = true;
                }
            }

            // Once the offer has been accepted the banner hides and the list price shows again.
            if (!isoferta || aceptastelaoferta)
            {
                oneTimesaleOBJ.SetActive(false);

                weapon_money.text = "" + WeaponsManager.price[ID_WEAPON]; ;
                weapon_money.Commit();
            }
            else if (isoferta)
            {
                oneTimesaleOBJ.SetActive(true);
                IOffer offer = OffersManager.GetOfferToShow();
                int offer_percent = offer.PercentageOffered;

                // An offer with its own currency has a fixed price and no crossed-out old price;
                // otherwise the list price is reduced by the percentage and rounded up. Example:
                // 999 at 10% gives CeilToInt(999 * 90 * 0.01) = CeilToInt(899.1) = 900.
                if (offer.CustomCoin)
                {
                    ObjectoPrecioAntiguo.SetActive(false);
                    preciofinalconoferta = offer.CustomCoinPrice;
                }
                else
                {
                    ObjectoPrecioAntiguo.SetActive(true);
                    weapon_money_before_sale.text = "" + WeaponsManager.price[ID_WEAPON];
                    preciofinalconoferta = Mathf.CeilToInt((WeaponsManager.price[ID_WEAPON]) * (100 - offer_percent) * (0.01f));
                    weapon_money_before_sale.Commit();
                }

                weapon_money.text = "" + preciofinalconoferta;
                weapon_money.Commit();
                porcentaje_descuento_text.text = offer_percent + "%";
                porcentaje_descuento_text.Commit();

                // The label shows the offered upgrade level plus one.
                upgrade_level_text.text = LoadLanguage.gettext("WEAPON")+"+"+LoadLanguage.gettext("FREE UPGRADE LEVEL") + " " + (1 + offer.WeaponUpgradeLevel);
                upgrade_level_text.Commit(); 
            }
        }
        else
        {
            // Consumables always show the buy button; the pack label uses the shop pack size
            // except for index 14, matching the 20 that purchase_weapon_2 adds for it.
            estuseleccion.SetActive(false);
            btn_seleccionar.SetActive(false);
            btn_comprar.SetActive(true);
            Debug.Log("tipo 2");
            if (ID_WEAPON != 14)
            {
                buy_btn_text2.text = LoadLanguage.gettext("COMPRAR") + " " + DeadHunter.shop_pack_consumibles_count + " " + LoadLanguage.gettext("ITEMS");
            }
            else
            {
                buy_btn_text2.text = LoadLanguage.gettext("COMPRAR") + " " + 20 + " " + LoadLanguage.gettext("ITEMS");
            }
            buy_btn_text2.Commit();
            weapon_money2.text = "" + WeaponsManager.price[ID_WEAPON]; ;
            weapon_money2.Commit();
            weapon_description2.text = "" + WeaponsManager.arma_name[ID_WEAPON];
            weapon_description2.Commit();
        }

        weapon_name.text = "" + WeaponsManager.arma_name[ID_WEAPON];
        weapon_name.Commit();

        weapon_description.text = "" + LoadLanguage.gettext(WeaponsManager.weapon_description[ID_WEAPON]);
        weapon_description.Commit();

        // Same currency rule as purchase_weapon_2, so the icon matches the currency that would be
        // charged.
        int idmoneda = 0;
        if (!isoferta)
        {
            idmoneda = WeaponsManager.ismoneyorgold[ID_WEAPON];
        }
        else
        {
            IOffer offer_purchase = OffersManager.GetOfferToShow();
            if (offer_purchase.CustomCoin)
            {
                idmoneda = offer_purchase.MoneyOrGold;
            }
            else
            {
                idmoneda = WeaponsManager.ismoneyorgold[ID_WEAPON];
            }
        }
        //MONEDA normal
        if (idmoneda == 0)
        {
            btn_money_icon.SetActive(true);
            btn_gold_icon.SetActive(false);
            weapon_money.textureGradient = 0; //uso el 0 cuando quiero dejar el color dinero predefinido en el widget monedas
			btn_money_icon2.SetActive(true);
			btn_gold_icon2.SetActive(false);
			weapon_money2.textureGradient = 0;
		}
        else if (idmoneda == 1)  //MONEDA ORO
        {
            btn_money_icon.SetActive(false);
            btn_gold_icon.SetActive(true);
            weapon_money.textureGradient = 2; //es el color del widget monedas
			btn_money_icon2.SetActive(false);
			btn_gold_icon2.SetActive(true);
			weapon_money2.textureGradient = 2;
        }
		else if (idmoneda == 2)
		{
			btn_money_icon.SetActive(false);
			btn_gold_icon.SetActive(false);
			weapon_money.textureGradient = 5; //uso el 5 cuando quiero dejar el color verde del widget monedas
			btn_money_icon2.SetActive(false);
			btn_gold_icon2.SetActive(false);
			weapon_money2.textureGradient = 5;
		}

        // The shop_actual_* values read below come from these calls; with an upgrade offer the
        // second call receives the offered weapon and level.
        WeaponsManager.update_parameters_shop(ID_WEAPON);
        if (isoferta)
        {
            IOffer offer = OffersManager.GetOfferToShow();
            if (offer.WeaponUpgradeLevel > 0)
            {
                WeaponsManager.update_parameters_shop_for_offerts(offer.WeaponID, offer.WeaponUpgradeLevel);
            }
        }

        // The stats panel is active only for the primary and secondary categories; otherwise the
        // consumable branch runs and the method returns.
        if (ui_container_weapon_descrp.activeSelf)
        {
            power_value.text = "" + WeaponsManager.shop_actual_power;
            power_min.text = "" + WeaponsManager.damageShoot[ID_WEAPON];
            power_min.Commit();
            power_max.text = "" + WeaponsManager.damageShoot_max[ID_WEAPON];
            power_max.Commit();

            // Zoom is shown as the distance from DeadHunter.zoom_max_value, halved and kept to one
            // decimal. Example: a difference of 3 gives Round(10 * 3 * 0.5) * 0.1 = 1.5, shown as
            // "1.5x".
            zoom_value.text = string.Format("{0:0.#}", Mathf.Round(10*(DeadHunter.zoom_max_value - WeaponsManager.shop_actual_zoom) * 0.5f) * 0.1f) + "x";
            zoom_min.text = "" + (Mathf.Round(10*(DeadHunter.zoom_max_value - WeaponsManager.zoom_min[ID_WEAPON]) * 0.5f)*0.1f) + "x";
            zoom_min.Commit();
            zoom_max.text = "" + (Mathf.Round(10 * (DeadHunter.zoom_max_value - WeaponsManager.zoom_max[ID_WEAPON]) * 0.5f) * 0.1f) + "x";
            zoom_max.Commit();
            // Stability is shown as 100 minus the amplitude's share of
            // DeadHunter.stability_max_value, rounded up. Example: 0.25 against a maximum of 1
            // gives 100 - 25, shown as "75%".
            stability_value.text = "" + (100 - Mathf.CeilToInt(100 * (WeaponsManager.shop_actual_stability / (DeadHunter.stability_max_value)))) + "%";
            stability_min.text = "" + (100 - Mathf.CeilToInt(100 * (WeaponsManager.stability_amplitude[ID_WEAPON].x / (DeadHunter.stability_max_value)))) + "%";
            stability_min.Commit();
            stability_max.text = "" + (100 - Mathf.CeilToInt(100 * (WeaponsManager.stability_amplitude_max[ID_WEAPON].x / (DeadHunter.stability_max_value)))) + "%";
            stability_max.Commit();

            capacity_value.text = "" + WeaponsManager.shop_actual_capacity;
            capacity_min.text = "" + WeaponsManager.bullets_max[ID_WEAPON];
            capacity_min.Commit();
            capacity_max.text = "" + WeaponsManager.bullets_max_max[ID_WEAPON];
            capacity_max.Commit();

            infrared_value.text = "" + WeaponsManager.time_infrared_min[ID_WEAPON]+"s";
            infrared_value.Commit();
            infrared_max.text = "" + WeaponsManager.time_infrared_max[ID_WEAPON] + "s";
            infrared_max.Commit();


            // For reload type 1 the per-step reload time is multiplied by the current capacity;
            // example: 0.5 with a capacity of 6 shows 3.
            if (WeaponsManager.tipo_recarga[ID_WEAPON] == 1)
            {
                reload_time_value.text = "" + (WeaponsManager.time_next_recarga[ID_WEAPON] * WeaponsManager.shop_actual_capacity);
            }
            else
            {
                reload_time_value.text = "" + WeaponsManager.time_next_recarga[ID_WEAPON];
            }
            reload_time_value.Commit();
            fire_rate_value.text = "" + WeaponsManager.time_next_fire[ID_WEAPON];
            fire_rate_value.Commit();
            // Shown as a whole percentage rounded up; a rate of 0.25 shows 25.
            criticalhitrate_value.text = "" + Mathf.CeilToInt(WeaponsManager.criticalhit_rate[ID_WEAPON] * 100);
            criticalhitrate_value.Commit();
            //igualamos a cero sino esta desbloqueado
            if (WeaponsManager.is_primary[ID_WEAPON] != 2 && value == 0 && !isoferta)
            {
                // A weapon neither owned nor on offer shows dashes for its current values; if
                // WeaponsManager.CheckRegionAvailability rejects it, the buy button is replaced by
                // the lock and a region label built from the first character of its region string.
                power_value.text = "-";
                zoom_value.text = "-";
                stability_value.text = "-";
                capacity_value.text = "-";
                if (!isweaponavailable)
                {
                    btn_comprar.SetActive(false);
                    ui_locked.SetActive(true);
                    weapon_region_asociada_text.text = string.Format(" {0} {1}", LoadLanguage.gettext("REGION_LOCKED"), WeaponsManager.region_asociada[ID_WEAPON][0]);
                    weapon_region_asociada_obj.SetActive(true);
                    weapon_region_asociada_text.Commit();
                }
            }
            zoom_value.Commit();
            stability_value.Commit();
            capacity_value.Commit();
            zoom_value.Commit();

            // Region "0" means no associated region and hides the label; an available weapon shows
            // the full region string, while an unavailable one keeps whatever the lock branch
            // above set.
            if (WeaponsManager.region_asociada[ID_WEAPON] != "0")
            {
                if (isweaponavailable)
                {
                    weapon_region_asociada_text.text = WeaponsManager.region_asociada[ID_WEAPON];
                    weapon_region_asociada_text.Commit();
                    weapon_region_asociada_obj.SetActive(true);
                }
            }
            else
            {
                weapon_region_asociada_obj.SetActive(false);
            }
        }
        else
        {
            // Stock is read from the same save key purchase_weapon_2 increments, the prefab name.
            consumibles_actual_value.text = "" + SaveLoadData.loadInt(WeaponsManager.arma_prefab_name[ID_WEAPON],0);
            consumibles_actual_value.Commit();
            consumibles_description.text = LoadLanguage.gettext(WeaponsManager.arma_prefab_name[ID_WEAPON] + "description");
            consumibles_description.Commit();
            // All four icons are hidden first, so an index without a case shows none.
            consumible_icon_spankys.SetActive(false);
            consumible_icon_bullets.SetActive(false);
            consumible_icon_missiles.SetActive(false);
            consumible_icon_radar.SetActive(false);
            switch (ID_WEAPON)
            {
                case 12:
                    consumible_icon_spankys.SetActive(true);
                    break;
                case 13:
                    consumible_icon_bullets.SetActive(true);
                    break;
                case 14:
                    consumible_icon_missiles.SetActive(true);
                    break;
                case 16:
                    consumible_icon_radar.SetActive(true);
                    break;
            }
            // The early return skips the superzombie counter below, which applies only to the
            // weapon panel.
            return;
        }
        //comprobacion del item:GET FREE WHEN COMPLETE ALL SUPERZOMBIES
        if (ID_WEAPON == 26 && PlayerPrefs.HasKey("nIAP")==false)
        {
            // For index 26, when the "nIAP" key is absent and extreme mode is off, shows progress
            // toward getting it free.
            if (!DeadHunter.MODE_EXTREMEv2)
            {
                getfreeoncomplete_obj.SetActive(true);
                //obtenemos los datos para comprobar que esta completo.

                int d1 = Mathf.Min(4, SaveLoadData.loadInt("last_zombie_day_unblocked_1", 0));
                int d2 = Mathf.Min(4, SaveLoadData.loadInt("last_zombie_day_unblocked_2", 0));
                int d3 = Mathf.Min(4, SaveLoadData.loadInt("last_zombie_day_unblocked_3", 0));
                int d4 = Mathf.Min(4, SaveLoadData.loadInt("last_zombie_day_unblocked_4", 0));
                int d5 = Mathf.Min(4, SaveLoadData.loadInt("last_zombie_day_unblocked_5", 0));
                // Each of the five progress values counts at most 4. Example: 6, 2, 4, 0, 4 become
                // 4, 2, 4, 0, 4 for a total of 14, shown as "(14/18)".
                int total = d1 + d2 + d3 + d4 + d5;


                getfreeoncomplete_t.text = LoadLanguage.gettext("GET FREE WHEN COMPLETE ALL SUPERZOMBIES") + " (" + (total) + "/18)";
                getfreeoncomplete_t.Commit();
            }
            else
            {
                getfreeoncomplete_obj.SetActive(false);
            }
        }
        else
        {
            getfreeoncomplete_obj.SetActive(false);
        }
    }


    /// <summary>
    /// Destroys every instantiated model and replaces the three model lists with empty ones, so the
    /// next category choice starts again at position 0 with fresh models; the idpos lists are kept
    /// because they depend only on the WeaponsManager data read in Start.
    /// </summary>
    void destroyArmas()
    {
        foreach (GameObject g in weapons_primary_loaded)
        {
            Destroy(g);
        }
        foreach (GameObject g in weapons_secundary_loaded)
        {
            Destroy(g);
        }
        foreach (GameObject g in weapons_consumibles_loaded)
        {
            Destroy(g);
        }

        weapons_primary_loaded = new List<GameObject>();
        weapons_secundary_loaded = new List<GameObject>();
        weapons_consumibles_loaded = new List<GameObject>();
    }

    /// <summary>
    /// Spawns a new store prefab on each call and preloads it with the currency type; when the
    /// shortfall happened on an offer it clears DeadHunter.lastIAPPurchased and sets
    /// openIAPforOffer, which purchase_weapon_2 reads to tag a later offer purchase with the bought
    /// product.
    /// </summary>
    void open_IAP(int tipomoneda)
    {
        GameObject main_store = Instantiate(ui_iap_prefab) as GameObject;
        DHStorekit storescript = main_store.GetComponent<DHStorekit>();
        if (storescript)
        {
            storescript.pre_load_store(tipomoneda, null);
            if (isoferta)
            {
                DeadHunter.lastIAPPurchased = string.Empty;
                DeadHunter.openIAPforOffer = true;
            }
        }
        if (DeadHunter.ALLOW_LOGGER)
        {
            ScreenCapture.logger_add_line("NO TIENES MONEDA TIPO " + tipomoneda+" PARA COMPRAR EL ARMA "+ WeaponsManager.arma_name[ID_WEAPON]);
        }
    }

    /// <summary>
    /// Sends a GameAnalytics event for an offer declined after being seen, only when
    /// DeadHunter.sendGA is set.
    /// </summary>
    public void rechazarofertatrasverla()
    {
        if (DeadHunter.sendGA)
        {
            string s_arma_name = WeaponsManager.arma_name[ID_WEAPON];
            GameAnalyticsSDK.GA_Design.NewEvent("OfertaOneTime:" + WeaponsManager.arma_name[ID_WEAPON]+":RechazadaDespuesVerOferta:" + s_arma_name);
        }
    }

    /// <summary>
    /// Back button with three levels: on the category chooser it loads the "main" scene; with an
    /// offer shown but not accepted it spawns the last-question prompt and stays; otherwise it
    /// drops the offer state, destroys the models and returns to the category chooser. It is
    /// ignored while a dialog is open.
    /// </summary>
    public void atras()
    {
        if (DeadHunter.is_ui_window_opened)
        {
            return;
        }
        if (ui_select_category.activeSelf)
        {
            Application.LoadLevel("main");
        }
        else if(ofertalanzada && !aceptastelaoferta)
        {
            GameObject quedsega_last_question = Instantiate(Resources.Load("Prefabs/ui_ontimeoffer_lastquestion")) as GameObject;
        }
        else
        {
            isoferta = false;
            DeadHunter.openIAPforOffer = false;
            destroyArmas();
            ui_select_category.SetActive(true);
            ui_weapon_description.SetActive(false);
            ui_container_weapon_descrp.SetActive(false);
            ui_container_consumibles_descrp.SetActive(false);
            ui_bg_metal.SetActive(false);
        }
    }

    /// <summary>
    /// Reuses a store object found by the name "uiIAPurchases"; a new one is renamed to that name
    /// so a later call finds it instead of creating another, and the store is then preloaded with
    /// type 3.
    /// </summary>
    void open_purchasepacks()
    {
        GameObject main_store = GameObject.Find("uiIAPurchases");
        if (!main_store)
        {
            main_store = Instantiate(Resources.Load("Prefabs/uiIAPurchases")) as GameObject;
            main_store.name = "uiIAPurchases";
        }

        DHStorekit storescript = main_store.GetComponent<DHStorekit>();
        if (storescript)
        {
            storescript.pre_load_store(3, null);
        }
    }
}
