/*
 * Runs a direct-purchase offer for one Google Play product, the power pack. Start hides the price,
 * loads the IAP list if needed and initializes GoogleIAB. billingSupportedEvent then queries
 * inventory for every pack id from IAPManager. queryInventorySucceededEvent shows this product's
 * price and records its currency and amount for analytics. On a successful purchase of this
 * product, it adds ammo to three weapons, marks the user as paying, counts purchases, logs
 * metrics, and restarts the round through ui_resultado.
 */
using UnityEngine;
using System.Collections.Generic;

public class DHStoreKit_PowerPack : MonoBehaviour {
	private string preciotext;

	public GameObject precioobj;
	private bool canMakePayments = false;
	public tk2dTextMesh precioenpantalla;

	int ga_amount = 0;
	string ga_currency = "USD";
	string ga_signature = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

	string productidentifier = "com.peltara.zhunter.powerpack";


	// Use this for initialization
	void Start () {
		if(DeadHunter.ALLOW_LOGGER){
			ScreenCapture.logger_add_line("SE ABRE OFERTA DE POWERUP DE COMPRA DIRECTA");
		}
		precioobj.SetActive(false);
		// IAPManager is loaded here only when IAPlist_PRE_loaded is false; billingSupportedEvent
		// later reads NumPacks and GetId from it.
		if (!IAPManager.IAPlist_PRE_loaded) {
						IAPManager.Load_IAPs ();
				}
		GoogleIAB.init (DeadHunter.iabbillingid);
		GoogleIAB.setAutoVerifySignatures (true);
	}
	
	// Update is called once per frame
	void Update () {
	}
	void purchase_pack(){
		// canMakePayments becomes true only in billingSupportedEvent, so a call before billing is
		// confirmed, or after billingNotSupportedEvent, does nothing.
		if(canMakePayments){
			GoogleIAB.purchaseProduct(productidentifier);
		}
	}
	

	
	
	
	/// <summary>
	/// Handlers are subscribed on enable and removed in OnDisable, so the static GoogleIABManager
	/// events stop reaching this object once it is hidden.
	/// </summary>
	void OnEnable()
	{
		// Listen to all events for illustration purposes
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
	
	
	void OnDisable()
	{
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
	
	
	
	void billingSupportedEvent()
	{
		Debug.Log( "billingSupportedEvent" );
		canMakePayments = true;
		// Queries every pack id from IAPManager, not just the power pack, so the result lists all
		// SKUs; only the one matching productidentifier changes this screen.
		string[] productsArray = new string[IAPManager.NumPacks];
		
		for (int i=0; i<IAPManager.NumPacks; i++) {
			productsArray[i] = IAPManager.GetId(i);
			Debug.Log ("GoogleIAB SKU:" + productsArray[i]);
		}
		GoogleIAB.queryInventory( productsArray );
	}
	
	
	void billingNotSupportedEvent( string error )
	{
		canMakePayments = false;
		Debug.Log( "billingNotSupportedEvent: " + error );
	}
	
	
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		Debug.Log( string.Format( "queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
		Debug.Log( "productListReceivedEvent. total products received: " + skus.Count );
		IAPManager.IAPlist_loaded = true;
		
		foreach( GoogleSkuInfo sku in skus )
		{
			Debug.Log( sku + "\n" );
			if(sku.productId == productidentifier){
				preciotext = sku.price;
				precioobj.SetActive(true);
				precioenpantalla.text = sku.price;
				precioenpantalla.Commit ();
				ga_currency = sku.priceCurrencyCode;
				// int.TryParse sets ga_amount to 0 when the price text is not a plain whole
				// number, such as one that includes a currency symbol.
				int.TryParse(sku.price, out ga_amount);
				
			}
			
			Debug.Log ("CURRENCY: " + ga_currency + " AMOUNT:" + ga_amount);

		}
	}
	
	
	
	void queryInventoryFailedEvent( string error )
	{
		Debug.Log( "queryInventoryFailedEvent: " + error );
	}
	
	
	void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )
	{
	}
	
	
	void purchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( "productPurchaseAwaitingConfirmationEvent: " + purchase.productId );
		// Purchases of other products raised by the same event are ignored here.
		if (purchase.productId == productidentifier) {
			// Without the nIAP key, each of weapons 12, 13 and 16 gets 20 ammo; with it, each gets
			// 10.
			if(!PlayerPrefs.HasKey("nIAP")) {	
				purchase_Weapon(12, 20, 0);
				purchase_Weapon(13, 20, 0);
				purchase_Weapon(16, 20, 0);
			}
			else{
				purchase_Weapon(12, 10, 0);
				purchase_Weapon(13, 10, 0);
				purchase_Weapon(16, 10, 0);
			}
			SaveLoadData.saveInt("usuarioPago", 1);
			
			//DETECCION COMPRA / USUARIO
			int comprasIAP = PlayerPrefs.GetInt ("comprasIAP");
			PlayerPrefs.SetInt ("comprasIAP", comprasIAP + 1);

			Metricas.flurry_logCompraIAP(productidentifier, DeadHunter.ultima_pantalla_visitada);
			if(DeadHunter.sendGA){
				GameAnalyticsSDK.GA_Business.NewEventGooglePlay(ga_currency, ga_amount, "Pack", purchase.productId , "shop", purchase.signature, ga_signature);
				}
			
			if(DeadHunter.ALLOW_LOGGER){
				ScreenCapture.logger_add_line("HA COMPRADO LA OFERTA DE POWERUP DE COMPRA DIRECTA");
				ScreenCapture.activaEnvioLogger(productidentifier);
			}
			reiniciar_partida();
		}
	}
	
	void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( "consumePurchaseSucceededEvent: " + purchase );
	}
	
	
	void purchaseFailedEvent( string error, int response )
	{
		Debug.Log( "purchaseFailedEvent: " + error + ", response: " + response );
	}
	
	
	void consumePurchaseFailedEvent( string error )
	{
		Debug.Log( "consumePurchaseFailedEvent: " + error );
	}
	
	void purchase_Weapon(int ID_WEAPON, int cantidad, int level){
		//sumo la cantidad de municion que me habian indicado para comprar
		int actual_valor_ammo = SaveLoadData.loadInt(WeaponsManager.arma_prefab_name[ID_WEAPON],0);				
		actual_valor_ammo = actual_valor_ammo + cantidad;
		SaveLoadData.saveInt (WeaponsManager.arma_prefab_name[ID_WEAPON], actual_valor_ammo);
	}

	void reiniciar_partida(){
		// Clears the UI-open flag, hides this offer, and restarts the round through ui_resultado
		// when one is in the scene.
		DeadHunter.is_ui_window_opened = false;
		ui_resultado ui_res = FindObjectOfType<ui_resultado>();
		gameObject.SetActive(false);
		if(ui_res){
			ui_res.reiniciar();
		}
	}
}
