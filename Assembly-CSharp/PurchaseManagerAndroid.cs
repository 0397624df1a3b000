/*
 * Runs Google Play in-app purchases. Init hooks the billing plugin's events and the game server's
 * event stream, then waits until a billing-support callback sets initialized. PurchaseProduct gets
 * a transaction code from the server and starts the Google purchase with that code as its payload.
 * Purchases awaiting verification, and purchases still owned at inventory time, pass through
 * ConfirmPurchase, which records the order id and sends the receipt to the server. The server's
 * GooglePlayPurchaseEvent resolves the pending order and usually consumes the product. The consume
 * callback logs revenue only for order ids the server marked as awarded, then raises
 * OnPurchaseComplete.
 */
using UnityEngine;
using TORRIFEN.DAO.GameServer;
using TORRIFEN.DAO.GameServer.Events;
using System.Collections;
using System.Collections.Generic;
using Prime31;

/// <summary>
/// Manages the billing transaction sequence for Android
/// Uses: Prime31 - GoogleIABManager.cs
/// </summary>
public class PurchaseManagerAndroid
{
	/// <summary>
	/// Set only by the billing-support callbacks; it stays false in the editor and until one of
	/// them fires.
	/// </summary>
	bool canMakePayments;		
	MonoBehaviour purchaseManager;
	/// <summary>
	/// Set to true by either billing callback, which releases the loop in WaitForInitialization.
	/// </summary>
	bool initialized;

	/// <summary>
	/// Keyed by Google order id. An entry lives from ConfirmPurchase until a server purchase event
	/// or a suppressed confirmation error removes it, so the same receipt is not sent twice.
	/// </summary>
	Dictionary<string, GooglePurchase> pendingTransactions = new Dictionary<string, GooglePurchase>();
	
	/// <summary>
	/// Order ids the server reported as awarded; OnConsumeSuccessful removes each one as it logs
	/// revenue, so a purchase is counted once.
	/// </summary>
	List<string> successfulTransactionIds = new List<string>();

	public static event System.Action<string> OnProductListFailed;

	public static event System.Action OnProductListReceived;

	public static event System.Action<string> OnPurchaseComplete;
	
	public static event System.Action<string> OnPurchaseCancelled;
	
	public static event System.Action<string> OnPurchaseFailed;

	public PlatformId GetPurchasePlatform()
	{
		return PlatformId.Google;
	}
	
	/// <summary>
	/// Handlers are attached before GoogleIAB.init so the billing-support callback that sets
	/// initialized cannot be missed; the coroutine ends only after WaitForInitialization does.
	/// </summary>
	public IEnumerator Init(MonoBehaviour manager)  
	{
		purchaseManager = manager;
		
		GoogleIABManager.queryInventorySucceededEvent += OnGoogleProductListReceived;
		GoogleIABManager.queryInventoryFailedEvent += OnProductListFailed;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += OnProductPurchaseAwaitingConfirmation;
		GoogleIABManager.purchaseSucceededEvent += OnPurchaseSuccessful;
		GoogleIABManager.purchaseFailedEvent += OnGooglePurchaseFailed;
		GoogleIABManager.consumePurchaseSucceededEvent += OnConsumeSuccessful;
		GoogleIABManager.consumePurchaseFailedEvent += OnConsumeFailed;
		GoogleIABManager.billingSupportedEvent += OnBillingSupported;
		GoogleIABManager.billingNotSupportedEvent += OnBillingNotSupported;

		// Server events carry the result of the receipt check started in ConfirmPurchase.
		NeutronRequestHandler.instance.onEventReceived += OnGooglePlayPurchaseEventRecieved;	
		GoogleIAB.init(MobileConfigRepository.instance.MobileConfigVars.googleIABKey.key);
		
		yield return manager.StartCoroutine(WaitForInitialization());
	}

	public IEnumerator WaitForInitialization()
	{
		// can't purchase while in editor
		if (Application.isEditor)
		{
			yield break;
		}

		// Yields one frame at a time with no timeout, until OnBillingSupported or
		// OnBillingNotSupported runs.
		while (!initialized)
		{
			yield return null;
		}

		if (canMakePayments)
		{
            // Don't allow prime31 auto-verification - we verify in the neutron process
            GoogleIAB.setAutoVerifySignatures(false);
		}
	}

	public bool CanMakePayments()
	{
		return canMakePayments;
	}

	/// <summary>
	/// The result arrives later through OnGoogleProductListReceived; only a Java exception thrown
	/// by the plugin call itself is reported here, through OnProductListFailed.
	/// </summary>
	public void RequestProductList(string[] productArray)
	{
		try
		{
			GoogleIAB.queryInventory(productArray);
		}
		catch(AndroidJavaException e)
		{
			DebugUtils.LogError(e);
			OnProductListFailed(e.ToString());

		}
	}
	
	/// <summary>
	/// Runs on the manager MonoBehaviour passed to Init, so Init must have run first. The server
	/// round trip must succeed before Google is contacted, and cancel and failure are reported
	/// through different events.
	/// </summary>
	public IEnumerator PurchaseProduct(string productId)
	{
		Dictionary<string, string> event_data = new Dictionary<string, string>();
		event_data["product"] = productId;
		EventLogic.LogEvent("PurchaseInitialized", "Credits", "InAppPurchases", "PurchaseProcessEvents", null, event_data);
		
		InitiateInAppTransactionRequest productRequest = new InitiateInAppTransactionRequest();
		productRequest.clientType = GetPurchasePlatform();
		productRequest.productCode = productId;
		ExecuteRequestCommand erc = ExecuteRequestCommand.Create(null, productRequest, "Initiating purchase");
		yield return purchaseManager.StartCoroutine(erc.RunAndWait());
		erc.Destroy();
		
		if(erc.result == ExecuteRequestCommand.Result.Canceled)
		{
			this.HideActivityIndicator();
			OnPurchaseCancelled("User canceled purchase request");
			yield break;
		}
		
		if(erc.result != ExecuteRequestCommand.Result.Success)
		{
			this.HideActivityIndicator();
			OnPurchaseFailed("Purchase request failed");
			yield break;				
		}
		EventLogic.LogEvent("PurchaseStarted", "Credits", "InAppPurchases", "PurchaseProcessEvents", null, event_data);

		// The dialog stays up until a failure or consume callback calls HideActivityIndicator.
		EtceteraAndroid.showProgressDialog("Purchasing", "Contacting Google Play");
		// The server's response code is sent as the developer payload; it comes back as
		// purchase.developerPayload and is returned to the server as the request code in
		// ConfirmPurchase.
		GoogleIAB.purchaseProduct(productId, productRequest.response.Code);
}

	/// <summary>
	/// The signature is not used here; the JSON is parsed into a GooglePurchase and verified by the
	/// server instead.
	/// </summary>
	private void OnProductPurchaseAwaitingConfirmation(string product_json, string signature)
	{
		var purchase = new GooglePurchase((Dictionary<string, object>)product_json.dictionaryFromJson());
		ConfirmPurchase(purchase);
	}

	private void ConfirmPurchase(GooglePurchase purchase)
	{
		// The same order can arrive twice, for example from an inventory query and from the
		// awaiting-verification callback; only the first one is sent to the server, and later ones
		// are logged.
		if (!this.pendingTransactions.ContainsKey(purchase.orderId))
		{
			this.pendingTransactions[purchase.orderId] = purchase;
			
			Dictionary<string, string> event_data = new Dictionary<string, string>();
			event_data["product"] = purchase.productId;
			event_data["id"] = purchase.orderId;
			event_data["state"] = purchase.purchaseState.ToString();
			event_data["purchase_time"] = purchase.purchaseTime.ToString();
			EventLogic.LogEvent("PurchaseAwaitingConfirmation", "Credits", "InAppPurchases", "PurchaseProcessEvents", null, event_data);

			ContinueInAppTransactionRequest transactionRequest = new ContinueInAppTransactionRequest();
			transactionRequest.clientType = this.GetPurchasePlatform();
			transactionRequest.productCode = purchase.productId;
			transactionRequest.token = purchase.purchaseToken;
			transactionRequest.orderId = purchase.orderId;
            transactionRequest.code = purchase.developerPayload;
            
            // Started without waiting; if it fails, ConfirmPurchaseShouldShowError decides whether
            // the generic failure is shown.
            ExecuteRequestCommand erc = ExecuteRequestCommand.Create(null, transactionRequest, "Handle Transaction Receipt");
            erc.shouldShowFailure = ConfirmPurchaseShouldShowError;
			purchaseManager.StartCoroutine(erc.RunAndWait());
			// Adds a 2-second polling interval so the server's purchase event arrives sooner; the
			// matching removal happens when any GooglePlayPurchaseEvent is received.
			PollGameServerEventsCommand.instance.AddPollingInterval(2.0f);
		}
		else
		{
			Dictionary<string, string> event_data = new Dictionary<string, string>();
			event_data["product"] = purchase.productId;
			event_data["id"] = purchase.orderId;
			event_data["state"] = purchase.purchaseState.ToString();
			event_data["purchase_time"] = purchase.purchaseTime.ToString();
			EventLogic.LogEvent("PurchaseAlreadyAwaitingConfirmation", "Credits", "InAppPurchases", "PurchaseProcessEvents", null, event_data);

			DebugUtils.LogWarning("Receipt already queued for transaction identifier: " + purchase.productId + " with order id " + purchase.orderId);
		}
	}

    /// <summary>
    /// Returns true to show the standard failure. For PRODUCT_UNKNOWN or
    /// PURCHASE_ALREADY_IN_PROGRESS it returns false and consumes the product on Google, but only
    /// if the order is still pending. A request of any other type always shows the error.
    /// </summary>
    private bool ConfirmPurchaseShouldShowError(Request r)
    {
        ContinueInAppTransactionRequest cr = r as ContinueInAppTransactionRequest;
        if (cr == null)
        {
            return true;
        }

        bool shouldConsume = false;
        switch (cr.errorCode)
        {
            case ContinueInAppTransactionError.PRODUCT_UNKNOWN:
                shouldConsume = true;
                break;
            case ContinueInAppTransactionError.PURCHASE_ALREADY_IN_PROGRESS:
                shouldConsume = true;
                break;
        }

        if (shouldConsume)
        {
            // An order id that is not pending is only logged, so nothing is consumed for receipts
            // this instance did not send.
            if (this.pendingTransactions.ContainsKey(cr.orderId))
            {
                this.pendingTransactions.Remove(cr.orderId);
                Dictionary<string, string> event_data = new Dictionary<string, string>();
                event_data["product"] = cr.productCode;
                event_data["id"] = cr.orderId;
                event_data["error_code"] = cr.errorCode.ToString();
                event_data["consume"] = shouldConsume.ToString();
                EventLogic.LogEvent("PurchaseComfirmationError", "Credits", "InAppPurchases", "PurchaseProcessEvents", null, event_data);

                GoogleIAB.consumeProduct(cr.productCode);
            }
            else
            {
                Dictionary<string, string> event_data = new Dictionary<string, string>();
                event_data["product"] = cr.productCode;
                event_data["id"] = cr.orderId;
                event_data["error_code"] = cr.errorCode.ToString();
                event_data["consume"] = shouldConsume.ToString();
                EventLogic.LogEvent("UnrecognizedPurchaseConfirmation", "Credits", "InAppPurchases", "PurchaseProcessEvents", null, event_data);

                Debug.LogWarning("Attempt to finalize unknown order id " + cr.orderId + " for product " + cr.productCode);
            }
        }

        // For example, PRODUCT_UNKNOWN sets shouldConsume to true and the method returns false, so
        // no error is shown; any other error code returns true.
        return !shouldConsume;
    }

	/// <summary>
	/// Events that are not GooglePlayPurchaseEvent are ignored. For a pending order, the status
	/// decides whether it counts as a success and whether the product is consumed on Google.
	/// </summary>
	private void OnGooglePlayPurchaseEventRecieved(BaseEvent ev)
	{
		GooglePlayPurchaseEvent purchaseEvent = ev as GooglePlayPurchaseEvent;
		
		if (purchaseEvent != null)
		{
            if (this.pendingTransactions.ContainsKey(purchaseEvent.orderId))
            {
                GooglePurchase purchase = this.pendingTransactions[purchaseEvent.orderId];
                // Consuming is the default; only AlreadyConsumed and InvalidProduct leave the
                // purchase unconsumed.
                bool shouldConsume = true;

                // Removed before the status switch, so every status ends the pending state,
                // including errors.
                this.pendingTransactions.Remove(purchaseEvent.orderId);
                switch (purchaseEvent.status)
                {
                    case GooglePurchaseStatus.Success:
                        // Membership in successfulTransactionIds is what lets OnConsumeSuccessful
                        // log revenue for this order.
                        this.successfulTransactionIds.Add(purchaseEvent.orderId);
                        break;
                    // Cancelled, InvalidPayload, UnexpectedError and unknown statuses are still
                    // consumed, but they are not added to the success list, so the consume
                    // callback raises OnPurchaseComplete without logging revenue.
                    case GooglePurchaseStatus.Cancelled:
                        break;
                    // Counted as a success, but it is not consumed from here, so this path
                    // triggers no consume callback.
                    case GooglePurchaseStatus.AlreadyConsumed:
                        this.successfulTransactionIds.Add(purchaseEvent.orderId);
                        shouldConsume = false;
                        DebugUtils.LogError("ProductCode: " + purchaseEvent.productCode + " already consumed");
                        break;
                    // Counted as a success and consumed again, so revenue is logged when the
                    // consume callback arrives.
                    case GooglePurchaseStatus.AlreadyAwarded:
                        this.successfulTransactionIds.Add(purchaseEvent.orderId);
                        DebugUtils.LogError("ProductCode: " + purchaseEvent.productCode + " already awarded");
                        break;
                    case GooglePurchaseStatus.InvalidPayload:
                        DebugUtils.LogError("ProductCode: " + purchaseEvent.productCode + " has invalid payload");
                        break;
                    case GooglePurchaseStatus.InvalidProduct:
                        DebugUtils.LogError("ProductCode: " + purchaseEvent.productCode + " product id did not match google purchase");
                        // don't consume the event if the product id really was invalid from google's perspective -- want to keep it around in case they update
                        // their list of in app products later......
                        shouldConsume = false;
                        break;
                    case GooglePurchaseStatus.UnexpectedError:
                        DebugUtils.LogError("ProductCode: " + purchaseEvent.productCode + " returned unexpected error for orderID: " + purchaseEvent.orderId);
                        break;
                    default:
                        DebugUtils.LogError("Unrecognized response code " + purchaseEvent.status.ToString() + " for receipt: " + purchaseEvent.orderId);
                        break;
                }
                
                Dictionary<string, string> event_data = new Dictionary<string, string>();
                event_data["id"] = purchase.orderId;
                event_data["status"] = purchaseEvent.status.ToString();
                event_data["product"] = purchaseEvent.productCode;
                event_data["complete"] = shouldConsume.ToString();
                event_data["state"] = purchase.purchaseState.ToString();
                EventLogic.LogEvent("PurchaseConfirmationReceived", "Credits", "InAppPurchases", "PurchaseProcessEvents", null, event_data);

                if (shouldConsume)
                {
                    GoogleIAB.consumeProduct(purchaseEvent.productCode);
                }
            }
            else
            {
                Dictionary<string, string> event_data = new Dictionary<string, string>();
                event_data["status"] = purchaseEvent.status.ToString();
                event_data["product"] = purchaseEvent.productCode;
                EventLogic.LogEvent("UnrecognizedPurchaseConfirmation", "Credits", "InAppPurchases", "PurchaseProcessEvents", null, event_data);

                DebugUtils.LogWarning("received GooglePlayPurchaseEvent with unknown order id");
                DebugUtils.LogWarning(purchaseEvent.orderId);
                DebugUtils.LogWarning(purchaseEvent.productCode);
            }
		
			// Removes the interval added in ConfirmPurchase, whether or not the order id was
			// pending.
			PollGameServerEventsCommand.instance.RemovePollingInterval(2.0f);
		}
    }

    private void OnPurchaseSuccessful(GooglePurchase transaction)
    {
    }

    /// <summary>
    /// Registers only SKUs that also appear in the config's active product list; for example,
    /// config [a,b] and SKUs [a,c] register only a, and a null list registers none. Purchases that
    /// are still owned are then sent through ConfirmPurchase again, after listeners have been told
    /// the list is ready.
    /// </summary>
    private void OnGoogleProductListReceived(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        List<MobileConfigVars.Product> products = MobileConfigRepository.instance.MobileConfigVars.activeInAppProducts;
        List<string> productNames = new List<string>();
        
        if (products != null)
        {
            foreach (var product in products)
            {
                productNames.Add(product.id);
            }
        }

        foreach (GoogleSkuInfo sku in skus)
        {
            if (productNames.Contains(sku.productId))
            {
                ProductRepository.RegisterProduct(sku.productId, sku.description, sku.price, sku.price, sku.priceCurrencyCode);
            }
        }

        OnProductListReceived();

        foreach (GooglePurchase purchase in purchases)
        {
            this.ConfirmPurchase(purchase);
        }
    }

    /// <summary>
    /// The description stays empty when the product was never registered, but OnPurchaseComplete is
    /// raised either way. Revenue is logged only if the order id was in successfulTransactionIds,
    /// and the id is removed as it is logged.
    /// </summary>
    private void OnConsumeSuccessful(GooglePurchase purchase)
    {
        string description = string.Empty;
        ProductRepository.ProductDef product = ProductRepository.GetProduct(purchase.productId);
        if (product != null)
        {
            description = product.Description;

            bool isSuccessTransaction = this.successfulTransactionIds.Contains(purchase.orderId);
            if (isSuccessTransaction)
            {
                this.successfulTransactionIds.Remove(purchase.orderId);
                EventLogic.LogPurchase(product.Price, product.CurrencyCode, 1, product.Id, product.Description);
            }

            Dictionary<string, string> event_data = new Dictionary<string, string>();
            event_data["id"] = purchase.orderId;
            event_data["product"] = purchase.productId;
            event_data["state"] = purchase.purchaseState.ToString();
            event_data["success"] = isSuccessTransaction.ToString();
            EventLogic.LogEvent("ConsumeSuccessful", "Credits", "InAppPurchases", "PurchaseProcessEvents", null, event_data);
        }
        else
        {
            Dictionary<string, string> event_data = new Dictionary<string, string>();
            event_data["id"] = purchase.orderId;
            event_data["product"] = purchase.productId;
            event_data["state"] = purchase.purchaseState.ToString();
            EventLogic.LogEvent("UnrecognizedConsume", "Credits", "InAppPurchases", "PurchaseProcessEvents", null, event_data);

            DebugUtils.LogWarning("Purchase success received on unknown product: " + purchase.productId);
        }

        this.HideActivityIndicator();
        OnPurchaseComplete(description);
    }

    /// <summary>
    /// A Google-side failure hides the dialog and forwards Google's message to OnPurchaseFailed.
    /// </summary>
    private void OnGooglePurchaseFailed(string error, int code)
    {
        Dictionary<string, string> event_data = new Dictionary<string, string>();
        event_data["code"] = code.ToString();
        event_data["message"] = error;
        EventLogic.LogEvent("PurchaseFailed", "Credits", "InAppPurchases", "PurchaseProcessEvents", null, event_data);

        this.HideActivityIndicator();
        OnPurchaseFailed(error);
    }

    /// <summary>
    /// A failed consume is reported to listeners as a failed purchase.
    /// </summary>
    private void OnConsumeFailed(string error)
    {
        Dictionary<string, string> event_data = new Dictionary<string, string>();
        event_data["message"] = error;
        EventLogic.LogEvent("ConsumeFailed", "Credits", "InAppPurchases", "PurchaseProcessEvents", null, event_data);

        this.HideActivityIndicator();
        OnPurchaseFailed(error);
    }

    private void OnBillingSupported()
    {
        Debug.Log("Billing is supported on this device.");
        this.canMakePayments = true;
        this.initialized = true;
    }

    private void OnBillingNotSupported(string error)
    {
        Debug.Log("Billing not supported on this device: " + error);
        this.canMakePayments = false;
        this.initialized = true;
    }

    private void HideActivityIndicator()
    {
        EtceteraAndroid.hideProgressDialog();
    }
}
