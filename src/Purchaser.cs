using System;
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.Purchasing;
 
// Deriving the Purchaser class from IStoreListener enables it to receive messages from Unity Purchasing.
public class Purchaser : MonoBehaviour, IStoreListener
{
	private IStoreController m_StoreController;          // Reference to the Purchasing system.
	IExtensionProvider m_StoreExtensionProvider;  // Reference to store-specific Purchasing subsystems.

	public GameObject noAdsButtonObject;

	private Button noAdsButton;
 
	/// <summary>
	/// Must match the product identifier set up in the store, exactly and case-sensitively.
	/// </summary>
	static string kProductIdNoAds = "noads";

	private void Awake() {
		noAdsButton = noAdsButtonObject.GetComponent<Button>();
	}

	/// <summary>
	/// m_StoreController is set only in OnInitialized, so a new instance starts initialization
	/// here. The bought state is then restored from receipts.
	/// </summary>
	private void Start () {
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
        else
        {
			if (DataStore.Instance.HasNoAds) {
				SetBoughtState();
			}
        }
    }
 
 
    /// <summary>
    /// Returns at once when both purchasing references are set; otherwise each call starts another
    /// asynchronous initialization.
    /// </summary>
    public void InitializePurchasing() 
   	{
		// If we have already connected to Purchasing ...
		if (IsInitialized())
		{
			// ... we are done here.
			
			return;
		}
       
		// Create a builder, first passing in a suite of Unity provided stores.
		
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		
		// Add a product to sell / restore by way of its identifier, associating the general identifier
		// with its store-specific identifiers.
		
		builder.AddProduct(kProductIdNoAds, ProductType.NonConsumable);

		// Kick off the remainder of the set-up with an asynchrounous call, passing the configuration
		// and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
		UnityPurchasing.Initialize(this, builder);
		
    }

	private bool IsInitialized()
	{
		// Only say we are initialized if both the Purchasing references are set.
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}

	/// <summary>
	/// The click sound plays even when purchasing is not ready, because failures below are only
	/// logged.
	/// </summary>
	public void BuyNoAds() {
		SoundManager.Instance.PlayButtonSound();
		BuyProductID(kProductIdNoAds);
	}
 
	/// <summary>
	/// Every failure path, including exceptions, is only written to the log; nothing is shown to
	/// the player here.
	/// </summary>
	void BuyProductID(string productId)
	{
		// If Purchasing has been initialized ...
		try {

			if (IsInitialized())
			{
				// ... look up the Product reference with the general product identifier and the Purchasing 
				// system's products collection.
				Product product = m_StoreController.products.WithID(productId);
				// If the look up found a product for this device's store and that product is ready to be sold ... 
				if (product != null && product.availableToPurchase)
				{
					Debug.Log(string.Format("IAP Purchasing product asychronously: '{0}'", product.definition.id));
					// ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
					// asynchronously.
					m_StoreController.InitiatePurchase(product);
				}
				else
				{
					// ... report the product look-up failure situation  
					Debug.Log("IAP BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
				}
			}
			else {
				Debug.Log("IAP BuyProductID FAIL. Not initialized.");
			}
		} catch(Exception ex) {
			Debug.Log("IAP BuyProductID: FAIL. Exception during purchase. " + ex);
		}
	}
 
 
	// Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
	// Apple currently requires explicit purchase restoration for IAP.
	public void RestorePurchases()
	{
		// If Purchasing has not yet been set up ...
		if (!IsInitialized())
		{
			// ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
			Debug.Log("IAP RestorePurchases FAIL. Not initialized.");
			return;
		}
       
		// If we are running on an Apple device ... 
		if (Application.platform == RuntimePlatform.IPhonePlayer ||
			Application.platform == RuntimePlatform.OSXPlayer)
		{
			// ... begin restoring purchases
			Debug.Log("IAP RestorePurchases started ...");
           
			// Fetch the Apple store-specific subsystem.
			var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
			
			// Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
			// the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
			apple.RestoreTransactions((result) => {
				// The first phase of restoration. If no more responses are received on ProcessPurchase then 
				// no purchases are available to be restored.
				Debug.Log("IAP RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
			});
		}
		// Otherwise ...
		else
		{
			// We are not running on an Apple device. No work is necessary to restore purchases.
			Debug.Log("IAP RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
		}
	}
 
       
	//  
	// --- IStoreListener
	//

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		Debug.Log("IAP OnInitialized: PASS");
       
		// Purchasing has succeeded initializing. Collect our Purchasing references.
		m_StoreController = controller;
		m_StoreExtensionProvider = extensions;

		// Only noads is added to the builder, so any product with a receipt marks no-ads as
		// bought. This restores the state on each launch from store receipts.
		foreach (var v in controller.products.all)
		{
			Debug.Log("ID: " + v.definition.id + " can Buy: " + v.availableToPurchase + " has receipt: " + v.hasReceipt);
			if (v.hasReceipt) {
				SetBoughtState();
			}
		}
	}
 
 
	public void OnInitializeFailed(InitializationFailureReason error)
	{
		// Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
		Debug.Log("IAP OnInitializeFailed InitializationFailureReason:" + error);
	}
 
 
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		// Ordinal comparison, so the identifier must match character for character, including
		// case.
		if (String.Equals(args.purchasedProduct.definition.id, kProductIdNoAds, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("IAP ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			// HasNoAds is set before Complete is returned below; once Complete is returned, the
			// store does not deliver this purchase again.
			SetBoughtState();
		}
		else
		{
			Debug.Log(string.Format("IAP ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
		}
       
		// Return a flag indicating whether this product has completely been received, or if the application needs 
		// to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
		// saving purchased products to the cloud, and when that save is delayed. 
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		// A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
		// this reason with the user.
		Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", 
			product.definition.storeSpecificId, failureReason));
	}


	/// <summary>
	/// Saves the no-ads flag and greys the button's normal color.
	/// </summary>
	private void SetBoughtState() {
		DataStore.Instance.HasNoAds = true;
		// ColorBlock is a struct, so the copy must be assigned back for the grey color to show.
		ColorBlock colors = noAdsButton.colors;
		colors.normalColor = Color.gray;
		noAdsButton.colors = colors;
	}
}
