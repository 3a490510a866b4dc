/*
 * Runs an in-game shop screen on top of Google Play in-app billing. It builds a scrolling list of
 * pack items, fills in store prices when the inventory query returns, and grants a completed
 * purchase's rewards by writing saved game data. create_items makes one UI item per visible pack
 * and keeps itemskit aligned by index with IAPManager's pack list; queryInventorySucceededEvent
 * matches the returned SKUs to those items by product id. A purchase runs buyproduct, then
 * GoogleIAB.purchaseProduct, then purchaseSucceededEvent, then CompraRealizada. That grants the
 * rewards, shows the result panel, sends analytics and consumes the product, keeping its id under
 * "consumopendiente" until consumption is confirmed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using GameAnalyticsSDK;

/// <summary>
/// Shop controller, subscribed to the GoogleIABManager events only while the component is enabled;
/// closing the store destroys its GameObject.
/// </summary>
public class DHStorekit : MonoBehaviour {
	#region global_vars
	/// <summary>
	/// Results of the last successful inventory query. _skus stays null until the first one
	/// arrives, and requestIAP_items uses that to choose between replaying the cache and querying
	/// again.
	/// </summary>
	List<GooglePurchase> _purchases;
	List<GoogleSkuInfo> _skus;
	
	/// <summary>
	/// Category filters read by create_items; pre_load_store and the show_* methods set exactly one
	/// of the three (pre_load_store cases 3 and 4 set special packs only).
	/// </summary>
	public bool show_special_packs=true;
	public bool show_gold_packs=true;
	public bool show_money_packs=true;

	public GameObject categoriasOBJ;

	/// <summary>
	/// Set true by billingSupportedEvent or requestIAP_items and false by billingNotSupportedEvent;
	/// buyproduct opens a store purchase only while it is true.
	/// </summary>
	bool canMakePayments;

	public tk2dUIScrollableArea scrollableArea;
	public Transform content_list;
	public GameObject item_template;

	//unique packs
	public GameObject item_doublepack;
	public GameObject item_starterpack;
	public GameObject item_extremepack;
	public GameObject item_publi;
	public GameObject item_survivalpack;
	public GameObject item_dailypack;

	public GameObject ui_global_container;

	public GameObject ui_purchasing_process;
	public tk2dTextMesh ui_purchasing_mensaje_title;
	public tk2dTextMesh ui_purchasing_mensaje;
	public GameObject ui_purchasing_btn_close;
	public GameObject ui_loading_text;

	tk2dTextMesh loading_text;
	HeartsControl myheartcontrol;

	/// <summary>
	/// Prefab picked for the current pack inside create_items; null means the pack's prefab comes
	/// from IAPManager.InstantiateSKPrefab instead.
	/// </summary>
	GameObject item_to_show;

	/// <summary>
	/// One entry per IAPManager pack index, null where the pack is hidden, so itemskit[i] belongs
	/// to pack i; queryInventorySucceededEvent skips the nulls when applying prices.
	/// </summary>
	public List<DHStoreKit_Item> itemskit;
	
	public string temp_compra_moneda="USD";
	public List<GameObject> items_shop;
	public tk2dTextMesh ui_sms_text;
	public GameObject pre_loader_obj;

	/// <summary>
	/// Set by CompraRealizada so that dismissing the result panel closes the whole store instead of
	/// just the panel.
	/// </summary>
	bool purchased_succesfully_completed;

	public GameObject panel_dinero;	

	AutoFireCS myfirecs;
	/// <summary>
	/// Camera size saved in Start before it is changed to 80, and put back by close_store.
	/// </summary>
	float oldortographicvalue;
	public tk2dTextMesh coins_text;
	public tk2dTextMesh golds_text;
	/// <summary>
	/// Set when a purchase completes in the "main" scene; close_store then asks MenuControl to
	/// rebuild its weapons.
	/// </summary>
	bool resetscene;
	public GameObject boton_atras_arriba;
	bool restore_android;

	public double temp_compra_preciofinal;   

	string ga_currency = "USD";
	/// <summary>
	/// Filled from the purchase signature in purchaseSucceededEvent before CompraRealizada sends it
	/// to GA_Business.
	/// </summary>
	string ga_receipt=string.Empty;
	string ga_signature="YOUR_GOOGLE_PLAY_PUBLIC_KEY"; 

	int ga_amount;
	/// <summary>
	/// True when pre_load_store ran before Start: Start then builds the items at once, and
	/// close_store skips the return to the category menu.
	/// </summary>
	bool preload;
	public GameObject button_recover_extreme;
	/// <summary>
	/// Scroll position applied after the list is built; it stays 0 (no scroll) unless
	/// pre_load_store case 4 sets it to 0.9.
	/// </summary>
	float manual_scroll;

	public GameObject ItemsAnchorPoint;

	#endregion global_vars



	/// <summary>
	/// Prepares the store to open on one category, called with a numeric reason. 1 shows money
	/// packs with a "not enough money" note, 2 shows gold packs with a "not enough gold" note, 3
	/// shows special packs, and 4 also scrolls to 90%. Other values leave the filters unchanged.
	/// The calling window is hidden and reactivated by close_store.
	/// </summary>
	public void pre_load_store(int tipo, GameObject obj) {

		DeadHunter.is_ui_window_opened=true;
		preload=true;

		Debug.Log("preload store");

		if(obj) {
			pre_loader_obj=obj;
			obj.SetActive(false);
		}

		// The category menu is skipped because the filters are already chosen.
		categoriasOBJ.SetActive(false);

		switch(tipo) { 
		case 1:
			ui_sms_text.gameObject.SetActive(true);
			ui_sms_text.text=LoadLanguage.gettext("NO ENOUGH MONEY");
			ui_sms_text.Commit();
			show_special_packs=false;
			show_gold_packs=false;
			show_money_packs=true;
		break;
		case 2:
			ui_sms_text.gameObject.SetActive(true);
			ui_sms_text.text=LoadLanguage.gettext("NO ENOUGH GOLD");
			ui_sms_text.Commit();
			show_special_packs=false;
			show_gold_packs=true;
			show_money_packs=false;
		break;
		case 3:
			show_special_packs=true;
			show_gold_packs=false;
			show_money_packs=false;
		break;
		case 4:
			show_special_packs=true;
			show_gold_packs=false;
			show_money_packs=false;

			manual_scroll=0.9f;
		break;    
		}


	}

	/// <summary>
	/// Rebuilds the list with gold packs only. The old item objects must be destroyed first,
	/// because create_items only replaces the list reference and would otherwise leave them in the
	/// scene.
	/// </summary>
	void show_gold()
	{
        foreach (GameObject obj in items_shop) Destroy(obj);
        items_shop = new List<GameObject>();

		categoriasOBJ.SetActive(false);

		show_special_packs=false;
		show_gold_packs=true;
		show_money_packs=false;

		// The items must exist before requestIAP_items, since price data is applied to whatever is
		// in itemskit at that moment.
		create_items();
		requestIAP_items();
	}

	/// <summary>
	/// Same rebuild as show_gold, but with special packs only.
	/// </summary>
	void show_packs()
	{
        foreach (GameObject obj in items_shop) Destroy(obj);
        items_shop = new List<GameObject>();

		categoriasOBJ.SetActive(false);

		show_special_packs=true;
		show_gold_packs=false;
		show_money_packs=false;

		create_items();
		requestIAP_items();
	}

	/// <summary>
	/// Same rebuild as show_gold, but with coin packs only.
	/// </summary>
	void show_money()
	{
        foreach (GameObject obj in items_shop) Destroy(obj);
        items_shop = new List<GameObject>();

		categoriasOBJ.SetActive(false);

		show_special_packs=false;
		show_gold_packs=false;
		show_money_packs=true;

		create_items();
		requestIAP_items();
	}
    #region android
    /// <summary>
    /// Fills the newly built items with prices. With a cached SKU list it replays
    /// queryInventorySucceededEvent synchronously and makes no network call. Otherwise it queries
    /// every pack id, as billingSupportedEvent does, and shows the loading text until the answer
    /// arrives.
    /// </summary>
    private void requestIAP_items()
    {
        if (this._skus != null)
        {
            this.ui_loading_text.SetActive(false); 
            this.queryInventorySucceededEvent(this._purchases, this._skus);
        }
        else
        {
            Debug.Log("billingSupportedEvent");
            this.canMakePayments = true;
            string[] skus = new string[IAPManager.NumPacks];
            for (int i = 0; i < IAPManager.NumPacks; i++)
            {
                skus[i] = IAPManager.GetId(i);
                Debug.Log("GoogleIAB SKU:" + skus[i]);
            }
            this.ui_loading_text.SetActive(true);
            GoogleIAB.queryInventory(skus);
        }
    }

    /// <summary>
    /// Sets up the store when it first becomes active. IAPManager must be loaded before
    /// create_items, because the item list is built from its packs.
    /// </summary>
    void Start()
    {
        DeadHunter.press_android_button=false;

        DeadHunter.nopausestatus=true;

        purchased_succesfully_completed=false;
        Debug.Log("start store");

        DeadHunter.is_ui_window_opened=true;

        myheartcontrol=(HeartsControl)FindObjectOfType(typeof(HeartsControl));

        update_value_money();


        loading_text = ui_loading_text.GetComponent<tk2dTextMesh>();

        item_template.SetActive(false);

        ui_purchasing_process.SetActive(false);


        if (!IAPManager.IAPlist_PRE_loaded) IAPManager.Load_IAPs();

        // The matching unsubscribe is in OnDestroy.
        IAPManager.OnNewPacks+=NewPacksAvailable;

        // Without preload the category menu is shown first, and items are built only when a
        // category is picked.
        if (preload) { create_items(); }

        // The billing init leads to billingSupportedEvent or billingNotSupportedEvent, which
        // decides canMakePayments.
        GoogleIAB.init(DeadHunter.iabbillingid);
        GoogleIAB.setAutoVerifySignatures(true);


        // When an AutoFireCS is in the scene, the store is moved, the money panel is shown and the
        // UI camera is zoomed out to 80; close_store restores the saved size.
        AutoFireCS desktopremote=(AutoFireCS)FindObjectOfType(typeof(AutoFireCS));
        if(desktopremote)
        {
            myfirecs=desktopremote;
            transform.position=new Vector3(-412.62f,14.27f,50f);
            panel_dinero.SetActive(true);
            oldortographicvalue=myfirecs.camaraUI.orthographicSize;
            myfirecs.camaraUI.orthographicSize=80f;
            boton_atras_arriba.SetActive(false);
        }

        string ultima_mision=LoadMission.last_map_played+""+LoadMission.last_type_mission_played+""+LoadMission.last_number_mission_played;
        if (DeadHunter.ALLOW_LOGGER) ScreenCapture.logger_add_line("SE ABRE COMPRAS IAP");

        // With no network, the loading label shows a connection notice. A SetLanguageText on the
        // label is given the key so it translates the text itself; otherwise the text is
        // translated here.
        if(Application.internetReachability==NetworkReachability.NotReachable && loading_text){ 
            SetLanguageText myText=null;

            if(loading_text) 
                myText=loading_text.GetComponent<SetLanguageText>();

            if(myText) {
                myText.textKey="REQUIERE CONEXION A INTERNET";
                myText.updatetext();
            } else {
                loading_text.text=LoadLanguage.gettext("REQUIERE CONEXION A INTERNET");
                loading_text.Commit();
            }
        }
    }

    /// <summary>
    /// When IAPManager announces new packs, the open store closes instead of rebuilding its list.
    /// </summary>
    void NewPacksAvailable(int obj)
    {
        close_store();
    }

    void recover_bug_pack03() {
    }

    void Update()
    {
    }

    /// <summary>
    /// Copies the saved "gold" and "money" counts into the two labels; it runs after every add_gold
    /// or add_coins.
    /// </summary>
    void update_value_money() {
        int temp_oro=SaveLoadData.loadInt("gold",0);
        int temp_dinero=SaveLoadData.loadInt("money",0);

        coins_text.text=temp_dinero+"";
        coins_text.Commit();
        golds_text.text=temp_oro+"";
        golds_text.Commit();
    }

    /// <summary>
    /// Instantiates one UI item per shown pack along the x axis, 55 units apart from the hidden
    /// template. The ad item, when present, takes slot 0 and contador starts at 1; otherwise the
    /// first pack takes slot 0. With the ad item and two shown packs, the packs sit at +55 and
    /// +110, contador ends at 3, and ContentLength becomes 180. Every pack index adds exactly one
    /// itemskit entry, real or null.
    /// </summary>
    void create_items() {
        itemskit=new List<DHStoreKit_Item>();
        items_shop=new List<GameObject>();

        int contador=1;

        GameObject temp_item;

        // "extraHearts" is set to 1 by CompraRealizada after any purchase, so this item appears
        // only until the first purchase.
        if(PlayerPrefs.GetInt("extraHearts", 0)==0) {
            temp_item=Instantiate(item_publi,item_template.transform.position, Quaternion.identity) as GameObject;
            temp_item.transform.parent=content_list;
            temp_item.SetActive(true);
            items_shop.Add(temp_item);
        } else {
            contador = 0;
        }

        int actual_region=GetCurrentRegion();
        for(int i=0;i<IAPManager.NumPacks;i++)
        {
            // Packs IAPManager rejects, or whose category flag is off, still add a null to
            // itemskit to keep index i aligned.
            bool show=IAPManager.CanBeShowed(i);
            if(show)
            {
                switch(IAPManager.GetType(i))
                {
                        case Pack.PackType.StarterPack:
                            if (!show_special_packs) show = false;
                            item_to_show=item_starterpack;
                            break;
                        case Pack.PackType.DoublePack:
                            if (!show_special_packs) show = false;
                            item_to_show=item_doublepack;
                            break;
                        case Pack.PackType.ExtremePack:
                            if (!show_special_packs) show = false;
                            item_to_show=item_extremepack;
                            break;
                        case Pack.PackType.SurvivorPack:
                            if (!show_special_packs) show = false;
                            item_to_show=item_survivalpack;
                            break;
                        case Pack.PackType.DailyPack:
                            if (!show_special_packs) show = false;
                            item_to_show=item_dailypack;
                            break;

                        case Pack.PackType.Gold:
                        case Pack.PackType.Coin:
                            if (IAPManager.GetType(i) == Pack.PackType.Gold) {
                                if (!show_gold_packs) show = false;
                                item_to_show = item_template;
                            } else {
                                if (!show_money_packs) show = false;
                                item_to_show = item_template;
                            }
                            break;

                        case Pack.PackType.WeaponPack:
                        case Pack.PackType.RegionPack:
                        case Pack.PackType.OfferPack:
                            if (!show_special_packs) show = false;
                            item_to_show = null;
                            break;

                        default:
                            break;
                }

                if(show)
                {
                    var primary_weapon = IAPManager.GetPrimaryWeapon(i);
                    // A pack with a primary weapon is shown only in the region GetCurrentRegion
                    // returns. For example, a region 2 weapon pack is hidden while region 3 is the
                    // highest unlocked one.
                    if (primary_weapon >= 0 && IAPManager.GetRegion(i) != actual_region)
                        itemskit.Add(null);
                    else
                    {
                        temp_item = null;
                        if (item_to_show) {
                            temp_item=Instantiate(item_to_show,item_template.transform.position+new Vector3(55*contador, 0, 0), Quaternion.identity) as GameObject;  
                        } else { //pack is stored dynamically as prefab
                            temp_item = IAPManager.InstantiateSKPrefab(i);
                            temp_item.transform.position = item_template.transform.position + new Vector3(55*contador, 0, 0);
                            temp_item.transform.rotation = Quaternion.identity;
                        }
                        contador++;


                        temp_item.transform.parent=content_list;
                        temp_item.SetActive(true);

                        // The prefab must carry a DHStoreKit_Item. The pack index and product id
                        // stored here are what buyproduct and queryInventorySucceededEvent use
                        // later.
                        DHStoreKit_Item store=temp_item.GetComponent<DHStoreKit_Item>();
                        store.IAPProductsList_index=i;
                        var pack = IAPManager.GetPack(i);
                        store.productidentifier = pack.IDProduct;
                        store.type_product = pack.PType;
                        store.isDeal = (pack.Deal ? 1 : 0);
                        store.porcentaje = pack.Percentage;
                        store.updateText();
                        itemskit.Add(store);
                        items_shop.Add(temp_item);
                    }
                }
                else itemskit.Add(null);
            }
            else itemskit.Add(null);
        }

        // The scroll length allows 60 units per slot, a little more than the 55 spacing.
        scrollableArea.ContentLength = contador*60;

        if (manual_scroll>0) scrollableArea.SetScrollPercentWithoutEvent(manual_scroll);

        // The template is hidden again, because Instantiate copies its active state only for the
        // item objects made from it.
        item_template.SetActive(false);
        ui_loading_text.SetActive(false);
    }
    
    /// <summary>
    /// Shows the modal status panel. traducir chooses between passing both strings through
    /// LoadLanguage and using them as given. The close button is hidden while a store call is
    /// pending, so the player cannot dismiss it.
    /// </summary>
    void open_ui_purchasing_info(string title, string mensaje, bool botoncloseactivo, bool traducir) {

        if(traducir)
            ui_purchasing_mensaje_title.text=LoadLanguage.gettext(title);
        else
             ui_purchasing_mensaje_title.text=title;
        ui_purchasing_mensaje_title.Commit();

        if(traducir)
            ui_purchasing_mensaje.text=LoadLanguage.gettext(mensaje);
        else
            ui_purchasing_mensaje.text=mensaje;
        ui_purchasing_mensaje.Commit();

        ui_purchasing_process.SetActive(true);

        if(botoncloseactivo)
            ui_purchasing_btn_close.SetActive(true);
        else
            ui_purchasing_btn_close.SetActive(false);
    }

    /// <summary>
    /// After a successful purchase, dismissing the panel also closes the store; after a failure or
    /// a notice it only hides the panel.
    /// </summary>
    void close_ui_purchasing_info() {
        ui_purchasing_process.SetActive(false);

        if(purchased_succesfully_completed) {
            close_store();
            return;
        }
    }

    /// <summary>
    /// Refreshes every ui_consumibles in the scene, so consumable counts changed by a purchase
    /// appear at once.
    /// </summary>
    void upadte_consumibles_ui() {
        ui_consumibles[] scripts_con_consumibles=(ui_consumibles[])FindObjectsOfType(typeof(ui_consumibles));
        foreach(ui_consumibles script_con in scripts_con_consumibles) {
            if(script_con) {
                script_con.update_values();
            }
        }
    }

    /// <summary>
    /// Grants a weapon according to its WeaponsManager.is_primary value. 1 makes it the equipped
    /// and selected primary, 0 the saved secondary, and 2 adds cantidad to a stored count. For
    /// example, a type-2 item with 3 saved and cantidad 10 ends at 13. ID_WEAPON must be present in
    /// WeaponsManager.id_arma for the lookup to give a valid index.
    /// </summary>
    void purchase_Weapon(int ID_WEAPON, int cantidad, int level) {
        Debug.Log("purchasing weapon: "+ID_WEAPON);
        int temp_index=WeaponsManager.id_arma.IndexOf(ID_WEAPON);

        int tipoarma= WeaponsManager.is_primary[temp_index];
        // Both weapon branches also save the weapon as unlocked and selected; only the primary
        // branch updates id_arma_selected in memory.
        if(tipoarma == 1) { //primary
            WeaponsManager.id_arma_primaria=ID_WEAPON;
            SaveLoadData.saveInt("id_arma_primaria", ID_WEAPON, false);
            SaveLoadData.saveInt("id_arma_selected", ID_WEAPON, false);
            WeaponsManager.id_arma_selected=ID_WEAPON;
            SaveLoadData.saveInt("weapon_"+ID_WEAPON+"_unlocked",1, false);
        } else if(tipoarma == 0) { //secondary
            WeaponsManager.id_arma_secundaria=ID_WEAPON;
            SaveLoadData.saveInt("id_arma_secundaria", ID_WEAPON, false); 
            SaveLoadData.saveInt("id_arma_selected", ID_WEAPON, false);
            SaveLoadData.saveInt("weapon_"+ID_WEAPON+"_unlocked",1, false);
        } else if(tipoarma == 2) { //treasure
            int cantidad_actual=SaveLoadData.loadInt(WeaponsManager.arma_prefab_name[ID_WEAPON],0);
            cantidad_actual+=cantidad;
            SaveLoadData.saveInt(WeaponsManager.arma_prefab_name[ID_WEAPON], cantidad_actual, false);       
        } 

        //must be on doublepack
        if(tipoarma!=2 && level > 0) {
            string clave="status_weapon_"+ID_WEAPON+"_power";
            SaveLoadData.saveInt(clave,level, false);
            clave="status_weapon_"+ID_WEAPON+"_stability";
            SaveLoadData.saveInt(clave,level, false);
            clave="status_weapon_"+ID_WEAPON+"_zoom";
            SaveLoadData.saveInt(clave,level, false);
            clave="status_weapon_"+ID_WEAPON+"_capacity";
            SaveLoadData.saveInt(clave,level, false);
        }

        Debug.Log("purchased weapon: "+ID_WEAPON+" level:"+level);
    }

    /// <summary>
    /// Uses the scene's goldcontrol when one exists so its own total is updated; otherwise it adds
    /// to the saved "gold" value directly.
    /// </summary>
    void add_gold(int cantidad) {

        goldcontrol goldmanager=(goldcontrol)FindObjectOfType(typeof(goldcontrol));
        if(goldmanager) {
            goldmanager.sumacoins(cantidad, true);
        } else {
            int money_actual=SaveLoadData.loadInt("gold",0);
            money_actual+=cantidad;
            SaveLoadData.saveInt("gold",money_actual, false);
        }

        update_value_money();

        if (DeadHunter.ALLOW_LOGGER) ScreenCapture.logger_add_line("AHORA TIENES "+SaveLoadData.loadInt("gold",0)+" DE ORO");
    }

    /// <summary>
    /// Same pattern as add_gold, for the "money" value and moneycontrol.
    /// </summary>
    void add_coins(int cantidad) {

        moneycontrol moneymanager=(moneycontrol)FindObjectOfType(typeof(moneycontrol));
        if(moneymanager) {
            moneymanager.sumacoins(cantidad, true);
        } else {        
            int money_actual=SaveLoadData.loadInt("money",0);
            money_actual+=cantidad;
            SaveLoadData.saveInt("money",money_actual, false);
        }

        update_value_money();

        if (DeadHunter.ALLOW_LOGGER) ScreenCapture.logger_add_line("AHORA TIENES "+SaveLoadData.loadInt("money",0)+" DE DINERO");
    }

    void restoreAllPurchases() {
    }

    #endregion android

    // Triggered by the UI
    public void buyproduct(string productidentifier)
    {
        // Only one purchase may run at a time: while the status panel is open, further taps are
        // ignored.
        if (ui_purchasing_process.activeSelf)
        {
            Debug.Log("[DHStorekit:buyproduct] Purchasing process active");
            return;
        }
        DeadHunter.allow_temp_notifications=false;
        // Without billing support the panel explains the missing connection and can be closed; no
        // store call is made.
        if(canMakePayments) {
            open_ui_purchasing_info("PURCHASE PROCESS", "PLEASE WAIT, CONNECTING TO STORE", false, true); 
            GoogleIAB.purchaseProduct(productidentifier);
        } else {
            open_ui_purchasing_info("NO CONNECTION", "REQUIERE CONEXION A INTERNET", true, true);
        }

        if (DeadHunter.ALLOW_LOGGER) ScreenCapture.logger_add_line("QUIERE COMPRAR EL IAP "+productidentifier);
    }

    /// <summary>
    /// Closing runs in steps. It does nothing while the status panel is open. From a category's
    /// list opened through the menu, it returns to the category menu and destroys the items.
    /// Otherwise it reactivates the window that opened the store, restores the camera, rebuilds
    /// menu weapons if needed and destroys the store.
    /// </summary>
    private void close_store() {
        DeadHunter.nopausestatus=false; 

        if(ui_purchasing_process && ui_purchasing_process.activeSelf) return;

        if(categoriasOBJ && !categoriasOBJ.activeSelf && !preload) {
            categoriasOBJ.SetActive(true);
            foreach(GameObject obj in items_shop) Destroy(obj);
            items_shop=new List<GameObject>();
            itemskit=new List<DHStoreKit_Item>();
            return;
        }

        if(pre_loader_obj) {
            pre_loader_obj.SetActive(true);
        } else {
            DeadHunter.is_ui_window_opened=false;
        }
        // Leaving the store with the last-chance starter offer pending marks that offer as used.
        if(DeadHunter.starterlastopportunidad) {
            PlayerPrefs.SetInt("starterlastoffer", 1);
            DeadHunter.starterlastopportunidad=false;
        }
        if(gameObject) {
            gameObject.SetActive(false);
        }
        if(myfirecs) {
            myfirecs.camaraUI.orthographicSize=oldortographicvalue;
        }

        if(resetscene && Application.loadedLevelName=="main") {
            MenuControl mymenucontrol=(MenuControl)FindObjectOfType(typeof(MenuControl));
            if(mymenucontrol)
                mymenucontrol.create_weapons();
        }

        DeadHunter.press_android_button=false;

        //HE CAMBIADO ESTO, NO LO USO COMO OBJETO, LO BORRO SIEMPRE!!
        Destroy(gameObject); 
    }

    /// <summary>
    /// Handlers are attached only while enabled, so a disabled or destroyed store gets no billing
    /// callbacks.
    /// </summary>
    void OnEnable() {
        GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
        GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
        GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
        GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
    }


    void OnDisable() {
        GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
        GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
        GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
        GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
    }

    #region IABinterface

    /// <summary>
    /// Sent after GoogleIAB.init when billing works; it asks the store for every pack id, and the
    /// answer arrives in queryInventorySucceededEvent.
    /// </summary>
    void billingSupportedEvent()
    {
        Debug.Log("billingSupportedEvent");
        canMakePayments = true;
        string[] skus = new string[IAPManager.NumPacks];
        for (int i = 0; i < IAPManager.NumPacks; i++)
        {
            skus[i] = IAPManager.GetId(i);
            Debug.Log("GoogleIAB SKU:" + skus[i]);
        }
        GoogleIAB.queryInventory(skus);
    }


    void billingNotSupportedEvent(string error)
    {
        canMakePayments = false;
        Debug.Log("billingNotSupportedEvent: " + error);
    }


    /// <summary>
    /// Handles both a fresh inventory answer and the cached replay from requestIAP_items. It caches
    /// the lists, retries a pending consume, consumes owned purchases, and copies price, currency
    /// and title onto every item whose product id matches a SKU.
    /// </summary>
    void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        ui_loading_text.SetActive(false);
        Debug.Log(string.Format("queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count));

        _purchases = purchases;
        _skus = skus;

        // A product granted by CompraRealizada whose consume success never arrived is consumed
        // again here.
        if (PlayerPrefs.HasKey("consumopendiente"))
        {
            GoogleIAB.consumeProduct(PlayerPrefs.GetString("consumopendiente"));
        }

        // log purchases
        if (purchases.Count > 0)
        {
            restore_android=true;
            open_ui_purchasing_info(LoadLanguage.gettext("RESTORE PROCESS"), LoadLanguage.gettext("RESTORING TRANSACTIONS")+": "+purchases.Count, false, false);

            // Only entries in the Purchased state are stored, so the array's tail stays null. For
            // example, 3 purchases with 2 in that state give [a, b, null].
            string[] temp_consumibles=new string[purchases.Count];
            int contador=0;
            foreach (GooglePurchase purchase in purchases)
            {
                Debug.Log("COMPRAS: "+purchase.productId);
                Debug.Log("estado: "+purchase.purchaseState);
                if(purchase.purchaseState==GooglePurchase.GooglePurchaseState.Purchased) {
                    Debug.Log("VAS A CONSUMIR:"+purchase.productId);
                    temp_consumibles[contador]=purchase.productId;
                    contador=contador+1;
                }
            }

            // Owned products are consumed here without calling CompraRealizada; rewards come only
            // through purchaseSucceededEvent.
            if(restore_android) {
                GoogleIAB.consumeProducts(temp_consumibles);        
                open_ui_purchasing_info(LoadLanguage.gettext("RESTORE PROCESS"), LoadLanguage.gettext("RESTORE SUCCESFULLY")+": "+purchases.Count, true, false);
            }
        }

        // log SKUs
        Debug.Log("productListReceivedEvent. total products received: " + skus.Count);

        IAPManager.IAPlist_loaded=true;

        foreach (GoogleSkuInfo sku in skus) Debug.Log(string.Format("{0}", sku + "\n"));

        // Each SKU is compared with every item, so several items with the same product id all get
        // the price. ga_currency ends as the currency of the last matched SKU.
        for(int contador=0;contador<skus.Count;contador++){

            foreach(DHStoreKit_Item s in itemskit) {
                if(s!=null && s.productidentifier==(skus[contador].productId)) {

                    Debug.Log("Localizing iap title: " + s.productidentifier + "\n");
                    s.storekit_loaded_formattedPrice = skus[contador].price;
                    s.storekit_price = skus[contador].price;
                    s.storekit_moneda = skus[contador].priceCurrencyCode;
                    s.storekit_loaded_title = skus[contador].title;
                    s.storekit_loaded = true;
                    s.updateText();
                    ga_currency = skus[contador].priceCurrencyCode;
                }
            }
        }
    }

    void queryInventoryFailedEvent(string error)
    {
        Debug.Log("queryInventoryFailedEvent: " + error);
    }

    void purchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature) {
    }


    /// <summary>
    /// Grants the contents of a bought product. Each hard-coded pack accepts a store id and a test
    /// id. Unknown ids fall through to IAPManager's dynamic packs. After the grant, the shared
    /// bookkeeping always runs, even when the id matched nothing and the message is empty.
    /// </summary>
    public void CompraRealizada(string identificador) {
        string mensaje=string.Empty;
        string gaitem=string.Empty;

        switch(identificador) {
            //starter package
        case "com.peltara.zhunter.starterpack01":
        case "test.deadhunter.packs.pack01":
            purchase_Weapon(6, 0, 0);
            purchase_Weapon(27, 0, 0);
            // The "nIAP" key only selects the smaller consumable amounts (5 instead of 10); it is
            // not set in this class.
            if(!PlayerPrefs.HasKey("nIAP")) {
                purchase_Weapon(12, 10, 0);
                purchase_Weapon(13, 10, 0);
                purchase_Weapon(16, 10, 0);
                upadte_consumibles_ui();
            } else {
                purchase_Weapon(12, 5, 0);
                purchase_Weapon(13, 5, 0);
                purchase_Weapon(16, 5, 0);
                upadte_consumibles_ui();
            }
            mensaje=LoadLanguage.gettext("STARTER PACK PURCHASED!");
            PlayerPrefs.SetInt("starterlastoffer", 1);
            gaitem = "IAP_PackStarter";
            break;
            //double package
        case "com.peltara.zhunter.doublepack01":
        case "test.deadhunter.packs.pack02":
            DeadHunter.heart_every_minutes=5;
            SaveLoadData.saveInt("heart_every_minutes",5, false);
            // The double pack needs a HeartsControl in the scene; the hearts are refilled to its
            // maximum and heart regeneration is set to 5.
            HeartsControl m=(HeartsControl)FindObjectOfType(typeof(HeartsControl));
            m.update_hearts(m.maxHearts);
            EncryptedPlayerPrefs.SetInt("actual_hearts",10);
            SaveLoadData.saveInt("multiplier_coins",2, false);
            DeadHunter.multiplier_coins=2;
            SaveLoadData.saveInt("multiplier_secretbox",2, false);
            DeadHunter.multiplier_secretbox=2;
            mensaje=LoadLanguage.gettext("DOUBLE PACK PURCHASED!");
            gaitem = "IAP_PackDouble";
            break;
            //extreme package
        case "com.peltara.zhunter.extremepack01":
        case "test.deadhunter.packs.pack03":
            purchase_Weapon(25, 0, 0);
            purchase_Weapon(23, 0, 0);
            // The "itemspack03" flag lets the 15 consumables of each kind be granted only on the
            // first extreme pack purchase; the two weapons are granted every time.
            if(!PlayerPrefs.HasKey("itemspack03")) {
                purchase_Weapon(12, 15, 0);
                purchase_Weapon(13, 15, 0);
                purchase_Weapon(16, 15, 0);
                PlayerPrefs.SetInt("itemspack03",1);
                PlayerPrefs.SetInt("itemspack03_radarcells", 1);
                PlayerPrefs.SetInt("pack03_bug_recover", 1);
                upadte_consumibles_ui();
            }

            mensaje=LoadLanguage.gettext("EXTREME PACK PURCHASED!");
            gaitem="IAP_PackExtreme";
            break;
            //survival package
        case "com.peltara.zhunter.survivalpack":
        case "test.deadhunter.packs.pack05":
            // When "nPack" exists, the survival pack gives 10 gold and 1500 coins instead of 15
            // and 2000; the consumables and the 5 dogs are the same either way.
            if(PlayerPrefs.HasKey("nPack")) {
                add_gold(10);
                add_coins(1500);
            } else {
                add_gold(15);
                add_coins(2000);
            }
            purchase_Weapon(12, 5, 0);
            purchase_Weapon(13, 5, 0);
            purchase_Weapon(16, 5, 0);
            int temptotalperros=SaveLoadData.loadInt("dogs_received", 0);
            temptotalperros+=5;
            SaveLoadData.saveInt("dogs_received",temptotalperros,true);
            upadte_consumibles_ui();
            mensaje=LoadLanguage.gettext("SURVIVAL PACK PURCHASED!");
            gaitem="IAP_PackSurvival";
            break;
            //power pack
        case "com.peltara.zhunter.powerpack":
        case "test.deadhunter.packs.pack06":
            if(!PlayerPrefs.HasKey("nIAP")) {
                purchase_Weapon(12, 20, 0);
                purchase_Weapon(13, 20, 0);
                purchase_Weapon(16, 20, 0);
            } else {
                purchase_Weapon(12, 10, 0);
                purchase_Weapon(13, 10, 0);
                purchase_Weapon(16, 10, 0);
            }
            upadte_consumibles_ui();
            mensaje=LoadLanguage.gettext("POWER PACK PURCHASED!");
            gaitem="IAP_PowerPack";
            break;

        case "com.peltara.zhunter.goldpack01":
        case "test.deadhunter.gold.pack01":
            add_gold(100);
            mensaje=LoadLanguage.gettext("Has conseguido")+" 100 "+LoadLanguage.gettext("GOLD")+" "+LoadLanguage.gettext("mas");
            gaitem="IAP_goldpack01";
            break;

        case "com.peltara.zhunter.goldpack02":
        case "test.deadhunter.gold.pack02":
            add_gold(220);
            mensaje=LoadLanguage.gettext("Has conseguido")+" 220 "+LoadLanguage.gettext("GOLD")+" "+LoadLanguage.gettext("mas");
            gaitem="IAP_goldpack02";
            break;

        case "com.peltara.zhunter.goldpack03":
        case "test.deadhunter.gold.pack03":
            add_gold(520);
            mensaje=LoadLanguage.gettext("Has conseguido")+" 520 "+LoadLanguage.gettext("GOLD")+" "+LoadLanguage.gettext("mas");
            gaitem="IAP_goldpack03";
            break;

        case "com.peltara.zhunter.goldpack04":
        case "test.deadhunter.gold.pack04":
            add_gold(1120);
            mensaje=LoadLanguage.gettext("Has conseguido")+" 1120 "+LoadLanguage.gettext("GOLD")+" "+LoadLanguage.gettext("mas");
            gaitem="IAP_goldpack04";
            break;

        case "com.peltara.zhunter.goldpack05":
        case "test.deadhunter.gold.pack05":
            add_gold(2400);
            mensaje=LoadLanguage.gettext("Has conseguido")+" 2400 "+LoadLanguage.gettext("GOLD")+" "+LoadLanguage.gettext("mas");
            gaitem="IAP_goldpack05";
            // This flag later stops the purchase logger at the end of this method for every
            // following purchase.
            PlayerPrefs.SetInt("pirate", 1);
            break;

        case "com.peltara.zhunter.coinspack01":
        case "test.deadhunter.coins.pack01":
            add_coins(5000);
            mensaje=LoadLanguage.gettext("Has conseguido")+" 5000 "+LoadLanguage.gettext("COINS")+" "+LoadLanguage.gettext("mas");
            gaitem="IAP_coinspack01";
            break;

        case "com.peltara.zhunter.coinspack02":
        case "test.deadhunter.coins.pack02":
            add_coins(11000);
            mensaje=LoadLanguage.gettext("Has conseguido")+" 11000 "+LoadLanguage.gettext("COINS")+" "+LoadLanguage.gettext("mas");
            gaitem="IAP_coinspack02";
            break;

        case "com.peltara.zhunter.coinspack03":
        case "test.deadhunter.coins.pack03":
            add_coins(26000);
            mensaje=LoadLanguage.gettext("Has conseguido")+" 26000 "+LoadLanguage.gettext("COINS")+" "+LoadLanguage.gettext("mas");
            gaitem="IAP_coinspack03";
            break;

        case "com.peltara.zhunter.coinspack04":
        case "test.deadhunter.coins.pack04":
            add_coins(120000);
            mensaje=LoadLanguage.gettext("Has conseguido")+" 120000 "+LoadLanguage.gettext("COINS")+" "+LoadLanguage.gettext("mas");
            gaitem="IAP_coinspack04";
            break;

        case "com.peltara.zhunter.coinspack05":
        case "test.deadhunter.coins.pack05":
            add_coins(56000);
            mensaje=LoadLanguage.gettext("Has conseguido")+" 56000 "+LoadLanguage.gettext("COINS")+" "+LoadLanguage.gettext("mas");
            gaitem="IAP_coinspack05";
            break;
        case "com.peltara.zhunter.editorpack":
        case "test.deadhunter.packs.pack04":
            // This branch sets no message, so the success panel shows an empty body.
            PlayerPrefs.SetString("editorplus", "Z");
            break;
        default:
            // Dynamic packs grant up to two weapons, each only when its id is 0 or higher, and use
            // the translated pack name as the message.
            Pack pack = IAPManager.ObtainPackById(identificador);
            if (pack != null)
            {
                if (pack.WeaponId >= 0)
                {
                    purchase_Weapon(pack.WeaponId, 0, 0);
                }
                if (pack.Weapon2Id >= 0)
                {
                    purchase_Weapon(pack.Weapon2Id, 0, 0);
                }
                mensaje = LoadLanguage.gettext(pack.Name);
            }
            break;
        }

        // Any purchase removes the ad item from later lists built by create_items.
        PlayerPrefs.SetInt("extraHearts", 1);

        purchased_succesfully_completed=true;
        open_ui_purchasing_info(LoadLanguage.gettext("PURCHASE SUCCESFULLY"), mensaje, true, false);

        IAPManager.NotifyPurchase(identificador);

        PlayerPrefs.Save();
        SaveLoadData.saveInt("usuarioPago", 1, false);

        // The value read before the increment is the number of earlier purchases, so the first
        // purchase reports 0.
        int ordenPagoIAP=PlayerPrefs.GetInt("comprasIAP");
        PlayerPrefs.SetInt("comprasIAP", ordenPagoIAP+1);

        Metricas.flurry_logCompraIAP(identificador, DeadHunter.ultima_pantalla_visitada);

        DeadHunter.lastIAPPurchased=identificador;

        if(DeadHunter.sendGA) {

            int temp_compra;

            GoogleSkuInfo sku_google = null;

            if (_skus != null)
                _skus.Find(ac => ac.productId == identificador);

            // int.TryParse sets ga_amount to 0 when the price string is not a plain integer, for
            // example one with a currency symbol.
            if (sku_google != null)
                int.TryParse(sku_google.price, out ga_amount);
            else
                ga_amount = 1;
                
            GA_Business.NewEventGooglePlay(ga_currency, ga_amount, "Pack", identificador, "shop", ga_receipt, ga_signature);

            temp_compra=((int)(temp_compra_preciofinal*100));
 

            string ultima_mision=LoadMission.last_map_played+""+LoadMission.last_type_mission_played+""+LoadMission.last_number_mission_played;
            int sesiones_jugador=PlayerPrefs.GetInt("sesiones");
            string sesiones_jugador_cadena=sesiones_jugador+"";
            // Each design event puts the purchased id together with the day, the session count,
            // the last mission or the purchase order.
            GA_Design.NewEvent("PurchaseByDay:ByDay:"+DeadHunter.actualday+":"+identificador);
            GA_Design.NewEvent("PurchaseBySession:BySession:"+sesiones_jugador_cadena+":"+identificador);
            GA_Design.NewEvent("PurchaseByDay:ByIAP:"+identificador+":"+DeadHunter.actualday);
            GA_Design.NewEvent("PurchaseBySession:ByIAP:"+identificador+":"+sesiones_jugador_cadena);
            if(DeadHunter.openIAPforOffer) {
                GA_Design.NewEvent("PurchaseByOneTimeOffer:"+identificador+":"+DeadHunter.actualday);
            }
            GA_Design.NewEvent("PurchaseInfo:lastmissionplayed:"+ultima_mision+":"+identificador);
            GA_Design.NewEvent("PurchaseInfo:OrdenPagosIAP:"+ordenPagoIAP+":"+identificador);
        }

        if(Application.loadedLevelName=="main") {
            resetscene=true;
        }

        // The id is kept as pending until consumePurchaseSucceededEvent confirms it; if that never
        // arrives, the next inventory answer consumes it again. Only one id is kept, so a newer
        // purchase replaces it.
        GoogleIAB.consumeProduct(identificador);

        //control de consumos pendientes
        PlayerPrefs.SetString("consumopendiente", identificador);

        if (DeadHunter.ALLOW_LOGGER && PlayerPrefs.GetInt("pirate", 0) != 1) {
            ScreenCapture.logger_add_line("COMPRA SU "+ordenPagoIAP+" IAP:"+identificador);
            ScreenCapture.activaEnvioLogger(identificador);
        }

    }

    void purchaseSucceededEvent(GooglePurchase purchase)
    {
        // The signature must be stored before CompraRealizada, which reads ga_receipt when sending
        // the business event.
        ga_receipt = purchase.signature;
        CompraRealizada(purchase.productId);
    }

    void consumePurchaseSucceededEvent(GooglePurchase purchase)
    {
        Debug.Log("consumePurchaseSucceededEvent: " + purchase);

        // The pending id is cleared only when the confirmed product matches it, so a consume for
        // another product leaves it in place.
        if (PlayerPrefs.HasKey("consumopendiente") && PlayerPrefs.GetString("consumopendiente", string.Empty) == purchase.productId)
        {
            PlayerPrefs.DeleteKey("consumopendiente");
        }
    }

    /// <summary>
    /// purchased_succesfully_completed is left as it was, so after a first failure dismissing this
    /// panel keeps the store open for another try.
    /// </summary>
    void purchaseFailedEvent(string error, int response)
    {
        Debug.Log("purchaseFailedEvent: " + error + ", response: " + response);
        open_ui_purchasing_info("PURCHASE CANCELLED", "PURCHASING PROCESS HAS BEEN CANCELLED", true, true);
    }

    void consumePurchaseFailedEvent(string error)
    {
        Debug.Log("consumePurchaseFailedEvent: " + error);
    }

    void OnDestroy()
    {
        IAPManager.OnNewPacks-=NewPacksAvailable;
    }
    #endregion
    /// <summary>
    /// Returns the highest region from 1 to 5 whose unlock flag is 1, or 0 when none is. For
    /// example, regions 1, 2 and 4 unlocked give 4, even though 3 is locked.
    /// </summary>
    public int GetCurrentRegion()
    {
        int actual_region=0;
        for(int i=1;i<=5; i++) {
            if(SaveLoadData.loadInt("region_unlocked_"+i, 0)==1)
                actual_region=i;
        }
        return actual_region;
    }


}
