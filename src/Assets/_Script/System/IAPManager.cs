/*
 * Wraps Unity IAP. Awake turns each configured item ID into a store product ID and starts store
 * initialization only while the static controller is unset, so the store connection is shared by
 * every instance. A purchase goes from BuyProductIndex to the store and back through
 * ProcessPurchase or OnPurchaseFailed, which invoke the item's buyFunction or cancelFunction
 * UnityEvent. OnInitialized re-validates stored receipts and replays buyFunction for products that
 * still hold a valid receipt, with IsRestoring reporting true during that replay.
 */
using System;

using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Events;

using Prime31;
using Ninepatch;


public class IAPManager:MonoBehaviour, IStoreListener{
	private static IStoreController m_StoreController = null;
	
	private static IExtensionProvider m_StoreExtensionProvider;

	[System.Serializable]
	public struct IAPItem{
		public ProductType type;
		public string ID;

		[HideInInspector]
		public string ProductID;
		public UnityEvent buyFunction;
		public UnityEvent cancelFunction;
	};

	public IAPItem[] IAPItemList = new IAPItem[1];

	public string buyText = "購入";
	public string restoreFinishText = "完了しました。";
	[Multiline]
	public string purchaseErrorText = string.Empty;
	[Multiline]
	public string connectErrorText = string.Empty;
	public string okButtonText = "OK";

	private bool isRestoring = false;

	void Awake(){
		for (int i = 0; i < IAPItemList.Length; i++) {
			// Example: identifier Com.Foo.Game and ID gem1 give com.foo.game.gem1; the identifier
			// is lowercased, the ID is kept as typed.
			IAPItemList[i].ProductID = Application.identifier.ToLower() + "." + IAPItemList[i].ID;
		}
		buyText = LocalizeManager.instance.GetString ("IAP_BUY");
		restoreFinishText = LocalizeManager.instance.GetString ("IAP_RESTORE_FINISH");
		purchaseErrorText = LocalizeManager.instance.GetString ("IAP_CONFIG_ERROR");
		connectErrorText = LocalizeManager.instance.GetString ("IAP_NETWORK_ERROR");
		okButtonText = LocalizeManager.instance.GetString ("IAP_OK_BUTTON");

		// The controller is static and survives scene changes, so later instances skip
		// initialization once the store is up.
		if (m_StoreController == null) {
			InitializePurchasing ();
        }
	}

	public void InitializePurchasing() 
	{
		if (IsInitialized()) 
		{
			return;
		}

		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		StandardPurchasingModule module = StandardPurchasingModule.Instance();
		module.useFakeStoreUIMode = FakeStoreUIMode.StandardUser;

        var google = builder.Configure<IGooglePlayConfiguration>();
        // The Google Play public key is the tangle data re-encoded as Base64.
        var key = System.Convert.ToBase64String(UnityEngine.Purchasing.Security.GooglePlayTangle.Data());
        google.SetPublicKey(key);

		for(int i = 0; i < IAPItemList.Length; i++) {
			// Each product is registered under the same ID for both the Apple and Google stores.
			builder.AddProduct(IAPItemList[i].ProductID, IAPItemList[i].type, new IDs
			{
				{IAPItemList[i].ProductID,"AppleAppStore"},
				{IAPItemList[i].ProductID,"GooglePlay"}
			});
		}

		// Initialization is asynchronous; the store later calls OnInitialized or
		// OnInitializeFailed on this object.
		UnityPurchasing.Initialize(this, builder);
	}

	public bool IsInitialized()
	{
		return (m_StoreController != null && m_StoreExtensionProvider != null);
	}

	public void BuyProductIndex(int productIndex)
	{
		string IAPID = IAPItemList[productIndex].ProductID;
		try 
		{
			if (IsInitialized()) 
			{
				// The purchase starts only when the product exists and is available; otherwise
				// only a log line is written and neither of the item's events runs.
				Product product = m_StoreController.products.WithID (IAPID);
				if (product != null && product.availableToPurchase) 
				{
					Debug.Log (string.Format ("Purchasing product asychronously: '{0}' - '{1}'", product.definition.id, product.definition.storeSpecificId));
					m_StoreController.InitiatePurchase (product);
				} else {
					Debug.Log ("なんか失敗BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
				}
			} else {
				Debug.Log ("BuyProductID FAIL. Not initialized.");
			}
		}
		catch (Exception e)
		{
			Debug.Log ("例外BuyProductID: FAIL. Exception during purchase. " + e);
		}
		
	}


	public void RestorePurchases()
	{
		Debug.Log("RestorePurchases()");
		
		if (!IsInitialized())
		{
			ShowConnectErrorDialog ();
			Debug.Log("RestorePurchases FAIL. Not initialized.");
			return;
		}
		
		// Restore is attempted only on iOS and macOS; other platforms just log.
		if (Application.platform == RuntimePlatform.IPhonePlayer || 
		    Application.platform == RuntimePlatform.OSXPlayer)
		{
			Debug.Log("RestorePurchases started ...");

			isRestoring = true;

			var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
			apple.RestoreTransactions((result) => {
				 Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
				// isRestoring is cleared and the finish dialog shown only when the store reports
				// success.
				if (result) {
					isRestoring = false;
					// This does not mean anything was restored,
					// merely that the restoration process succeeded.
                   NativeDialogs.Instance.ShowMessageBox(string.Empty, restoreFinishText,  new string[] { okButtonText }, false, (string button) => { });					
				}
			});
		}
		else
		{
			Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
		}
	}

	/// <summary>
	/// 初期化処理が成功すると呼ばれる
	/// </summary>
	/// <param name="controller">Controller.</param>
	/// <param name="extensions">Extensions.</param>
	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		Debug.Log("OnInitialized: PASS");
		
		m_StoreController = controller;
		m_StoreExtensionProvider = extensions;
		// Raised while receipts are replayed, so IsRestoring returns true during these buyFunction
		// calls.
		isRestoring = true;
		foreach (var product in controller.products.all) {
		       
			var validator = new UnityEngine.Purchasing.Security.CrossPlatformValidator(UnityEngine.Purchasing.Security.GooglePlayTangle.Data(),UnityEngine.Purchasing.Security.AppleTangle.Data(), Application.identifier);
		      
			try {
		         // On Google Play, result has a single product ID.
		         // On Apple stores, receipts contain multiple products.
		         var result = validator.Validate(product.receipt);
		         foreach (UnityEngine.Purchasing.Security.IPurchaseReceipt productReceipt in result) {
					// buyFunction runs once for each receipt entry whose product ID matches this
					// product, so a product missing from its own receipt gets nothing.
					if (product.definition.id == productReceipt.productID) {
		                BuyItem (product.definition.id);
		            }
		         }
		      } catch (UnityEngine.Purchasing.Security.IAPSecurityException) {
		         Debug.Log("Invalid receipt, not unlocking content");
		      }
		}
		isRestoring = false;
	}
	/// <summary>
	/// 初期化処理が失敗すると呼ばれる
	/// </summary>
	/// <param name="error">Error.</param>
	public void OnInitializeFailed(InitializationFailureReason error)
	{
		Debug.Log("初期化失敗OnInitializeFailed InitializationFailureReason:"+error);
	}
	
	/// <summary>
	/// 購入処理が成功すると呼ばれる
	/// </summary>
	/// <param name="args">Arguments.</param>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		// Shop buttons are re-enabled before validation, so this happens on both the valid and
		// invalid paths.
		var clickBlockEffect = GameObject.Find("Canvas-shop/ViewObserver");
		if (clickBlockEffect) {
			clickBlockEffect.SendMessage ("EnableButton");
		}
		var validator = new UnityEngine.Purchasing.Security.CrossPlatformValidator(UnityEngine.Purchasing.Security.GooglePlayTangle.Data(),UnityEngine.Purchasing.Security.AppleTangle.Data(), Application.identifier);
	      
		try {
	         // On Google Play, result has a single product ID.
	         // On Apple stores, receipts contain multiple products.
	         var result = validator.Validate(args.purchasedProduct.receipt);
	         Debug.Log("Receipt is valid. Contents:");
	         foreach (UnityEngine.Purchasing.Security.IPurchaseReceipt productReceipt in result) {
	         }
	      } catch (UnityEngine.Purchasing.Security.IAPSecurityException) {
	         Debug.Log("Invalid receipt, not unlocking content");
	         // An invalid receipt still returns Complete, which closes the transaction without any
	         // buyFunction call.
	         return PurchaseProcessingResult.Complete;
	      }

		return BuyItem (args.purchasedProduct.definition.id);
	}
	PurchaseProcessingResult BuyItem(string id)
	{
		// Every entry with a matching ProductID is invoked, not just the first; an unknown id
		// invokes nothing and still returns Complete.
		for(int i = 0; i < IAPItemList.Length;i++){
			if(IAPItemList[i].ProductID == id){
				IAPItemList[i].buyFunction.Invoke();
			}
		}

		return PurchaseProcessingResult.Complete;
	}

	
	/// <summary>
	/// 購入処理が失敗すると呼ばれる
	/// </summary>
	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		var clickBlockEffect = GameObject.Find("Canvas-shop/ViewObserver");
		if (clickBlockEffect) {
			clickBlockEffect.SendMessage ("EnableButton");
		}
		// Only PurchasingUnavailable shows a dialog: the connection message when offline or not
		// initialized, the purchase error text otherwise. Other reasons only trigger
		// cancelFunction.
		if (failureReason.ToString () == "PurchasingUnavailable") {
            if (Application.internetReachability == NetworkReachability.NotReachable || !IsInitialized()) {
				ShowConnectErrorDialog ();
			} else {
                NativeDialogs.Instance.ShowMessageBox(string.Empty, purchaseErrorText,  new string[] { okButtonText }, false, (string button) => { });
			}
		}
		for(int i = 0; i < IAPItemList.Length;i++){
			if(IAPItemList[i].ProductID == product.definition.id){
				IAPItemList[i].cancelFunction.Invoke();
			}
		}
		Debug.Log(product.transactionID + "===product.transactionID購入失敗"+string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason.ToString()));
	}

	public string GetPrice(int index)
	{
		// Returns a single space when the store is not ready or there is no network.
		if (!IsInitialized()||(Application.internetReachability == NetworkReachability.NotReachable)
		   ) {
			return " ";
		}
		// Indexes the controller's product list, not IAPItemList. Text from the first dot on is
		// dropped, e.g. "$0.99" becomes "$0" while "¥120" stays whole.
		string[] splitedPrice = m_StoreController.products.all [index].metadata.localizedPriceString.Split('.');
		Debug.Log ("Price : "+ splitedPrice[0]);
		Debug.Log ("Price : "+ m_StoreController.products.all [index].metadata.localizedPriceString);
		return splitedPrice[0];

	}
    public void ShowConnectErrorDialog()
    {
		Debug.LogError("------------------09-28-----------ShowConnectErrorDialog");
		NativeDialogs.Instance.ShowMessageBox(string.Empty, connectErrorText,  new string[] { okButtonText }, false, (string button) => { });
    }

	/// <summary>
	/// True while OnInitialized replays receipts, and from the start of an Apple restore until it
	/// reports success.
	/// </summary>
	public bool IsRestoring(){
		return isRestoring;
	}
}
