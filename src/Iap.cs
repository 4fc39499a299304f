/*
 * Buys one SKU through Google Play billing via the GoogleIAB plugin, driven entirely by its
 * events. Launch stores the SKU, then either starts billing initialisation or, once initialised,
 * queries the inventory; billing support triggers the same query. If the inventory holds the SKU
 * in the Purchased state, the purchase is granted; otherwise a purchase is started, and a
 * successful purchase of the same SKU also grants it. Granting saves a PlayerPrefs flag, sets
 * Config.NOADS and reports to the CamGarage on the same object.
 */
using UnityEngine;
using System.Collections.Generic;

public class Iap : MonoBehaviour {	

	public bool isInit = false;

	private CamGarage myGarage;
	
	private string publicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

	public string currentSKU = string.Empty;

	void Start (){
		myGarage = GetComponent<CamGarage>();
	}

	public void Launch(string SKU){

		currentSKU = SKU;

		if(isInit == false){
			GoogleIAB.init(publicKey);
		}else{
			iapRestore();
		}
	}

	/// <summary>
	/// Handlers are attached only while enabled and removed in OnDisable, so a disabled object
	/// receives no plugin events.
	/// </summary>
	private void OnEnable()
	{
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
	}

	
	private void OnDisable()
	{
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
	}

	void billingSupportedEvent ()
	{
		iapRestore();
		// Once isInit is set, later Launch calls skip initialisation and go straight to the
		// inventory query.
		isInit = true;
	}

	void billingNotSupportedEvent( string error )
	{
		showInfo("Error : Billing not supported");
		isInit = false;
	}

	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		bool havePurchased = false;

		// Every matching entry is checked. Cancelled or Refunded entries are only logged, so
		// unless some entry is Purchased a new purchase is started.
		for (int cont = 0; cont < purchases.Count; cont++) {
			if(purchases[cont].productId == currentSKU){
				if(purchases[cont].purchaseState == GooglePurchase.GooglePurchaseState.Purchased){
					havePurchased = true;
					setAchat();	
					Debug.Log( " purchased " + purchases[cont].packageName + " | " + purchases[cont].productId ); 
				}else if(purchases[cont].purchaseState == GooglePurchase.GooglePurchaseState.Cancelled){
					Debug.Log( " Cancelled " + purchases[cont].packageName + " | " + purchases[cont].productId ); 
				}else if(purchases[cont].purchaseState == GooglePurchase.GooglePurchaseState.Refunded){
					Debug.Log( " Refunded " + purchases[cont].packageName + " | " + purchases[cont].productId ); 
				}
			}
		}

		if(havePurchased == false){
			iapBuy();
		}
	}

	void queryInventoryFailedEvent( string error )
	{
		showInfo("Error : Connection Failed");
	}

	void purchaseSucceededEvent( GooglePurchase purchase )
	{
		if(purchase.productId ==  currentSKU){
			setAchat();
		}
	}

	void purchaseFailedEvent( string error, int response )
	{
		showInfo("Error : Purchase Failed");
	}

	void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( "consumePurchaseSucceededEvent: " + purchase );
	}

	private void iapBuy(){
		GoogleIAB.purchaseProduct(currentSKU);
	}

	private void iapRestore(){
		// Asks the plugin about the current SKU only.
		string[] SKUs = { currentSKU };
		GoogleIAB.queryInventory( SKUs );
	}


	private void setAchat(){

		showInfo("Thank you very much !");
		
		PlayerPrefs.SetInt("nosda",1);
		// Saves straight away instead of waiting for the application to exit.
		PlayerPrefs.Save();

		Config.NOADS = true;
		
		myGarage.retourPurchaseOK(currentSKU);

	}

	private void showInfo(string msg){
		Config.myToast.showToast(msg);
		if(Config.DEBUG){Debug.Log(msg);}
	}
}
