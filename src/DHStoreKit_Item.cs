/*
 * Drives one in-app purchase tile in the shop. updateText fills in its title, price, amounts,
 * icons and deal badges from IAPManager data at IAPProductsList_index and from the storekit_loaded
 * fields. Special and double packs stop after the shared title, price, level and power-up part.
 * Coin amounts, icons and deal markers therefore apply only to other packs. For starter packs,
 * Update mirrors each frame the countdown of a starterpack_counterdown found in the scene.
 * press_button hands the currency, parsed price and product id to the DHStorekit found at Start,
 * which makes the purchase.
 */
using UnityEngine;
using System;

public class DHStoreKit_Item : MonoBehaviour {
	public bool storekit_loaded = false;
	public string storekit_loaded_title;
	public string storekit_loaded_formattedPrice;
	public string storekit_price;
	public string storekit_moneda;
	public DHStorekit storekit;
	
	
		/// <summary>
		/// Index into IAPManager's product list; updateText reads this tile's title, coin amount
		/// and icon number through it.
		/// </summary>
		public int IAPProductsList_index;


		public string productidentifier;
		public int type_product;// 0:dolares, 1:coins, 2:money
		
		public tk2dTextMesh pack_text;
		public tk2dTextMesh button_text;
		public tk2dTextMesh item_text;
		public tk2dTextMesh level_text;
		public tk2dTextMesh level2_text;
		public GameObject icon_money;
		public GameObject icon_gold;
	
	
		// starten pack data
		public bool starterpack;
		public GameObject starter_counter_obj;
		public tk2dTextMesh starterpack_countertext;
		public starterpack_counterdown starter_script;
		public tk2dTextMesh starterPack_power1_uds_text;
		public tk2dTextMesh starterPack_power2_uds_text;
		public tk2dTextMesh starterPack_power3_uds_text;
		
		
		// special pack data;
		public bool specialpack = false;
	
		public int special_pack_weapon_primary_id;
		public int special_pack_weapon_secundary_id;
		public int special_pack_weapon_level;
		public int special_pack_spankys;
		public int special_pack_hollowbullets;
		public int special_pack_radar;
		public int special_pack_dogs;
		public int special_pack_rockets;
		public int special_pack_gold;
		public int special_pack_money;
	
		//doublepack
		public bool doublepack;
	
		// todos los packs
		public bool dailyconsumiblespack;
		public GameObject[] packs_icons;

		// super powers pack
		public tk2dTextMesh powerpack_1_text;
		public tk2dTextMesh powerpack_2_text;
		public tk2dTextMesh powerpack_3_text;

		// todos los packs
	
		public int isDeal;
		public GameObject dealicon;
		
		public int porcentaje;
		public GameObject porcentageobj;
		public tk2dTextMesh porcentaje_value;
		
		public GameObject btn_buy;
	
		public bool isNEWSurvivalPack;
		public tk2dTextMesh ABvalue_money;
		public tk2dTextMesh ABvalue_gold;
	// Use this for initialization
	void Start () {
		if(storekit == null)
			storekit = FindObjectOfType<DHStorekit>();
	}
	
	// Update is called once per frame
	void Update () {
		// Copies the countdown text every frame. Once the last-chance flag or the starterlastoffer
		// preference is set, the tile shows 00:00:00 instead.
		if(starterpack && starter_script){
			if(DeadHunter.starterlastopportunidad || PlayerPrefs.GetInt("starterlastoffer",0) == 1){
				starterpack_countertext.text = "00:00:00";
			}else{
				starterpack_countertext.text = starter_script.countertext.text;
			}
				starterpack_countertext.Commit();
		}
	}
	
	public void updateText(){
		Debug.Log ("DHStoreKit_Item:updateText " + storekit_loaded_title);
		// Until product data is loaded, the buy button is hidden and the price label shows a dash,
		// while the title key still comes from IAPManager.
		if(!storekit_loaded){
			if (btn_buy != null) {
					btn_buy.SetActive (false);
				}
			storekit_loaded_title = IAPManager.GetTitle(IAPProductsList_index);
			storekit_loaded_formattedPrice = "-";
			// A SetLanguageText on the pack label receives the key and translates it itself;
			// otherwise the key is translated here.
			SetLanguageText setlang = pack_text.GetComponent<SetLanguageText>();
			if(setlang != null){
				setlang.textKey = storekit_loaded_title;
				setlang.updatetext();
			}else{
				pack_text.text = LoadLanguage.gettext(storekit_loaded_title);
			}
		}else{
			
			SetLanguageText setlang = pack_text.GetComponent<SetLanguageText>();
			if(setlang != null){
				setlang.textKey = IAPManager.GetTitle(IAPProductsList_index);
				setlang.updatetext();
			}else{
				pack_text.text = LoadLanguage.gettext(IAPManager.GetTitle(IAPProductsList_index));
			}
			if (btn_buy != null) {
					btn_buy.SetActive (true);
				}		
		}
		
		button_text.text = storekit_loaded_formattedPrice;
		button_text.Commit();
		
		
		// The level is shown one higher than stored: a special_pack_weapon_level of 2 appears as
		// LEVEL 3, and 0 leaves the labels untouched.
		if(specialpack && level_text!=null && level2_text!=null && special_pack_weapon_level!=0){
			level_text.text = LoadLanguage.gettext("LEVEL") + " " + (special_pack_weapon_level+1);
			level2_text.text = LoadLanguage.gettext("LEVEL") + " " + (special_pack_weapon_level+1);
			level_text.Commit();
			level2_text.Commit();
		}
		
		if (specialpack && powerpack_1_text != null) {
			// Without the nIAP key, the special pack's three power-up amounts are set to 20 each,
			// both in the fields and on the labels.
			if(!PlayerPrefs.HasKey("nIAP")) {		
				special_pack_spankys = 20;
				special_pack_radar = 20;
				special_pack_hollowbullets = 20;
				powerpack_1_text.text = "20";
				powerpack_1_text.Commit();
				powerpack_2_text.text = "20";
				powerpack_2_text.Commit();
				powerpack_3_text.text = "20";
				powerpack_3_text.Commit();
			}
		}
		
		if(starterpack){
			// The starter countdown is looked up again on each call, and the counter object is
			// shown only while such a component exists in the scene.
			starter_script = FindObjectOfType<starterpack_counterdown>();
			if(starter_script){
				if(starter_counter_obj)
					starter_counter_obj.SetActive(true);
				
				if(!PlayerPrefs.HasKey("nIAP")) {	
					if(starterPack_power1_uds_text){
						starterPack_power1_uds_text.text = "10";
						starterPack_power1_uds_text.Commit();
						starterPack_power2_uds_text.text = "10";
						starterPack_power2_uds_text.Commit();
						starterPack_power3_uds_text.text = "10";
						starterPack_power3_uds_text.Commit();
					}
				}
				
			}else{
				if(starter_counter_obj)
					starter_counter_obj.SetActive(false);
			}
			
		}
		
		// todos los packs excepto starten

		if(specialpack && isNEWSurvivalPack){
			// With the nPack key, a new survival pack both shows and stores 1500 money and 10
			// gold.
			if(PlayerPrefs.HasKey("nPack")){
				ABvalue_money.text = "+1500";
				ABvalue_gold.text = "+10";
				ABvalue_money.Commit();
				ABvalue_gold.Commit();
				special_pack_gold = 10;
				special_pack_money = 1500;
			}
		}
		
		// Special and double packs end here, so their coin text, icons and deal badges are never
		// set by this method.
		if(specialpack)
			return;
		if(doublepack)
			return;
		
		item_text.text =  IAPManager.GetCoins(IAPProductsList_index) + string.Empty;
		item_text.Commit();
		
		// Type values other than 1, 2 and 3 leave the icons and text gradient as they were.
		switch(type_product){
		case 2: //money
			icon_money.SetActive(true);
			icon_gold.SetActive(false);
			item_text.textureGradient = 0;
			item_text.Commit();
			break;
		case 1 : // gold
			icon_money.SetActive(false);
			icon_gold.SetActive(true);
			item_text.textureGradient = 7;
			item_text.Commit();
			break;
		case 3: // supercarbine
			icon_money.SetActive(false);
			icon_gold.SetActive(false);
			item_text.gameObject.SetActive(false);
			break;
		}
		
		int icono = IAPManager.GetIcon(IAPProductsList_index);
		// Icon numbers start at 1: icon 3 enables packs_icons[2], while 0 or a number past the
		// array length enables none.
		if (icono>0 && icono <= packs_icons.Length) {
			packs_icons[icono-1].SetActive(true);
		}
		
		
		
		// las de oferta
		if(isDeal==1){
			if(dealicon)
				dealicon.SetActive(true);
		}
		else{
			if(dealicon)
				dealicon.SetActive(false);
		}
		
		// A percentage of 0 or less hides the badge; a value of 25 shows "25%".
		if(porcentaje>0){
			if(porcentageobj){
				porcentageobj.SetActive(true);
				porcentaje_value.text = porcentaje + "%";
				porcentaje_value.Commit();
			}
		}else{
			if(porcentageobj)
				porcentageobj.SetActive(false);
		}
		
	}
	
	
	public void press_button(){
		storekit.temp_compra_moneda = storekit_moneda;
		// TryParse leaves dd at 0 when storekit_price is not a number, so temp_compra_preciofinal
		// becomes 0 for that purchase.
		Double dd = 0;
		Double.TryParse(storekit_price, out dd);
		storekit.temp_compra_preciofinal = dd;
		storekit.buyproduct(productidentifier);
	}
}
