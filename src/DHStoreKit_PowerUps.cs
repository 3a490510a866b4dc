/*
 * Sells one unlockable pack through Google Play billing and shows its price on a tk2d label.
 * OnEnable attaches the handlers to the static GoogleIABManager events before Start runs init. A
 * billing-supported event enables buying and queries the inventory of every pack IAPManager lists.
 * The inventory result fills the price label and slides the banner in. A successful purchase of
 * this product stores the unlock in PlayerPrefs, reports analytics and loads the ServerMaps scene.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class DHStoreKit_PowerUps : MonoBehaviour {
	

	/// <summary>
	/// Stays false until billingSupportedEvent fires, so purchase_pack does nothing before billing
	/// is confirmed.
	/// </summary>
	bool canMakePayments = false;

	
/// <summary>
/// Sent with the analytics purchase event. It keeps its defaults, 0 here and "USD" below, until the
/// inventory query returns a SKU matching productidentifier.
/// </summary>
private int ga_amount;

private string ga_currency = "USD";

/// <summary>
/// The only SKU this component acts on: price display, purchase and unlock all compare against it.
/// </summary>
private string productidentifier="com.peltara.zhunter.editorpack";

private string ga_signature = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

	private string preciotext;
	public GameObject precioobj;
	public GameObject master;
	public tk2dTextMesh precioenpantalla;



	public GameObject banner;



	// Initialization

	void Start() {
		// Hidden until the inventory query supplies a price for this product.
		precioobj.SetActive(false);
		// "Z" is written by purchaseSucceededEvent, so once the pack is bought the offer hides
		// itself on later loads; a missing key reads as "A" and the offer stays.
		string iseditorpack = PlayerPrefs.GetString("editorplus","A");
		if (iseditorpack=="Z"){
			this.gameObject.SetActive(false);
			return;
		}
		
		// billingSupportedEvent reads NumPacks and GetId, so the pack list must be loaded first.
		if (!IAPManager.IAPlist_PRE_loaded){
			IAPManager.Load_IAPs();
		}



		
		// Unity calls OnEnable before Start, so the handlers below are already attached when
		// billing starts.
		GoogleIAB.init(DeadHunter.iabbillingid);
		GoogleIAB.setAutoVerifySignatures(true);
	}
	void Update () {
	}
	void open_purchasepack(){ 
		// Shared flag that other code reads to know a UI window is open; close_purchasepack clears
		// it.
		DeadHunter.is_ui_window_opened = true;
		master.SetActive(true);
	}
	
	void close_purchasepack(){
		DeadHunter.is_ui_window_opened = false;
		master.SetActive(false);
	}
	
	void purchase_pack(){
		// Silently ignored until billing support is confirmed.
		if (canMakePayments){
			GoogleIAB.purchaseProduct(productidentifier );	
		}
		
	}
	

	
	void OnEnable() {
		// Listen to  all events for illustration purposes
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
	
	
	/// <summary>
	/// Also runs when Start deactivates the object for an owner of the pack, and when the scene is
	/// unloaded, so no handler stays attached to the static events.
	/// </summary>
	void OnDisable() {
		// Remove all event handlers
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
	
	
	void billingSupportedEvent() {
		Debug.Log("billingSupportedEvent");
		canMakePayments = true;
		// Queries every pack IAPManager knows, not only productidentifier, so the inventory result
		// can mark the shared list as loaded.
		string[] _products = new string[IAPManager.NumPacks];
		for (int i=0;i < IAPManager.NumPacks;i++) {
			_products[i] = IAPManager.GetId(i);
			Debug.Log("GoogleIAB SKU:" + _products[i]);
		}
		GoogleIAB.queryInventory( _products );
	}
	
	
	void billingNotSupportedEvent( string error ) {
		canMakePayments = false;
		Debug.Log( "billingNotSupportedEvent: " + error );
	}
	
	
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus ) {
		Debug.Log( string.Format( "queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
		Debug.Log("productListReceivedEvent. total products received: " + skus.Count);
		
		// Set on any successful reply, even if this product is not among the returned SKUs.
		IAPManager.IAPlist_loaded = true;



		foreach (var sku in skus) {
				Debug.Log(sku.ToString() + "\n");
				// Only the matching SKU updates the label, the banner and the analytics values.
				if (sku.productId == productidentifier){
				preciotext = sku.price;
				precioobj.SetActive(true);

				precioenpantalla.text = sku.price;
				precioenpantalla.Commit();



				// Slides the banner to local y 21.65 over 1 second after a 1 second delay.
				iTween.MoveTo(banner, iTween.Hash("y",21.65f,"islocal",true,"time",1,"delay",1, "easetype",iTween.EaseType.easeOutCubic));
				
				ga_currency = sku.priceCurrencyCode;
				// TryParse sets ga_amount to 0 when the price string is not a plain whole number.
				int.TryParse(sku.price, out ga_amount);
				}
			}
	}
	
	
	void queryInventoryFailedEvent( string error ) {
		Debug.Log( "queryInventoryFailedEvent: " + error );
	}
	
	
	void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature ) {
	}
	
	
	/// <summary>
	/// Purchases of other products are only logged.
	/// </summary>
	void purchaseSucceededEvent( GooglePurchase purchase ) {
		Debug.Log( "productPurchaseAwaitingConfirmationEvent: " + purchase.productId );
		
		
		if (purchase.productId==productidentifier){
			// Persists the unlock that Start checks.
			PlayerPrefs.SetString("editorplus","Z");
			PlayerPrefs.SetInt("extraHearts",1);
			SaveLoadData.saveInt("usuarioPago",1);
			// Running count of purchases: with no key stored it reads 0 and becomes 1.
			int totalCompras = PlayerPrefs.GetInt("comprasIAP",0);
			PlayerPrefs.SetInt("comprasIAP",totalCompras+1);
			
			Metricas.flurry_logCompraIAP(productidentifier,DeadHunter.ultima_pantalla_visitada);
			
			// Uses the currency and amount captured from the inventory, or their defaults if no
			// inventory arrived.
			if (DeadHunter.sendGA){
			GameAnalyticsSDK.GA_Business.NewEventGooglePlay(this.ga_currency,this.ga_amount,"Pack", purchase.productId, "shop", purchase.signature,ga_signature);
			}
			
			DeadHunter.is_ui_window_opened = false;
			// Loading the scene removes this object, which unsubscribes the handlers through
			// OnDisable.
			Application.LoadLevel("ServerMaps");
		}

	}
	
	
	void consumePurchaseSucceededEvent( GooglePurchase purchase ) {
		Debug.Log( "consumePurchaseSucceededEvent: " + purchase );
		// Clears the pending-consume key only when it names the product just consumed, so a
		// different pending product stays recorded.
		if (PlayerPrefs.HasKey("consumopendiente")){
			if (PlayerPrefs.GetString("consumopendiente",string.Empty)==purchase.productId){
				PlayerPrefs.DeleteKey("consumopendiente");
				
			}
		}
	}
	
	
	void purchaseFailedEvent( string error, int response ) {
		Debug.Log( "purchaseFailedEvent: " + error + ", response: " + response );
	}
	
	
	void consumePurchaseFailedEvent( string error ) {
		Debug.Log( "consumePurchaseFailedEvent: " + error );
	}
	
}
