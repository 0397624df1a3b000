/*
 * Keeps a singleton that builds the purchasable product list and relays purchase results. The list
 * is built in stages tracked by ProductListState. The first stage initializes the platform
 * plug-in. Next, products are fetched from the game server and filtered by the configured id
 * prefixes. The platform is then asked for its product list, and the state advances when the
 * plug-in calls back. Plug-in purchase events are wrapped in PurchaseResult and raised through the
 * static onPurchaseComplete event.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class PurchaseManager : MonoBehaviour
{
	/// <summary>
	/// Assigned only by Create, so it stays null until Create has been called.
	/// </summary>
	public static PurchaseManager instance { get; private set; }
	public enum ProductListState
	{
		Initial,
		PlatformInitialized,
		ReceivedGameServerProducts,
		WaitingForPlatformProductList,
		ReceivedPlatformProductList
	};
	/// <summary>
	/// UpdateProductList tests this stage by stage, so one call can move through several states.
	/// The plug-in callbacks also write it.
	/// </summary>
	private ProductListState state = ProductListState.Initial;
	
	private PurchaseManagerAndroid platformManager = new PurchaseManagerAndroid();
	
	/// <summary>
	/// Lazily creates the single instance and parents it under the GameObject named "_Globals",
	/// which must already exist in the scene.
	/// </summary>
	public static PurchaseManager Create()
	{
		if (instance == null)
		{
			GameObject prefabInstance = new GameObject("PurchaseManager");
			instance = prefabInstance.AddComponent(typeof(PurchaseManager)) as PurchaseManager;
			instance.transform.parent = GameObject.Find("_Globals").transform;
		}
		return instance;
	}

	public ProductListState CurrentState
	{
		get { return state; }
	}

	/// <summary>
	/// Only the first call initializes the platform and subscribes to the plug-in events, so
	/// handlers are not added twice. The list update is started without being awaited, so yielding
	/// on Init does not wait for the product list.
	/// </summary>
	public IEnumerator Init()
	{
		if(state == ProductListState.Initial)
		{
			ProductRepository.Init();
			yield return StartCoroutine(platformManager.Init(this));

			state = ProductListState.PlatformInitialized;

			// Setup callbacks for our messages coming from the Java plug-in class.
			PurchaseManagerAndroid.OnProductListFailed += OnProductListFailed;
			PurchaseManagerAndroid.OnProductListReceived += OnProductListReceived;
			PurchaseManagerAndroid.OnPurchaseComplete += OnPurchaseSucceeded;
			PurchaseManagerAndroid.OnPurchaseCancelled += OnPurchaseCancelled;
			PurchaseManagerAndroid.OnPurchaseFailed += OnPurchaseFailed;
		}

		StartCoroutine(UpdateProductList(false));
	}

	/// <summary>
	/// Uses the same staged update as Init, but also waits for the platform list when a request is
	/// pending and payments are allowed.
	/// </summary>
	public IEnumerator VerifyPurchaseList()
	{
		return UpdateProductList(true);		
	}

	/// <summary>
	/// Each check sees the state left by the previous step. For example, from PlatformInitialized a
	/// successful server fetch sets ReceivedGameServerProducts, and RequestProductList then runs in
	/// the same call. A failed fetch leaves PlatformInitialized, so the later steps are skipped.
	/// </summary>
	private IEnumerator UpdateProductList(bool waitForProductList)
	{
		if(state == ProductListState.PlatformInitialized)
		{
			yield return StartCoroutine(GetAvailableProducts());
		}

		if(state == ProductListState.ReceivedGameServerProducts)
		{
			RequestProductList();
		}

		if(platformManager.CanMakePayments() && waitForProductList && state == ProductListState.WaitingForPlatformProductList)
		{
			yield return StartCoroutine(WaitForProductList());
		}
	}

	private IEnumerator GetAvailableProducts()
	{
		yield return null;

		GetAvailableProductsRequest productRequest = new GetAvailableProductsRequest();
		productRequest.clientType = platformManager.GetPurchasePlatform();
		ExecuteRequestCommand erc = ExecuteRequestCommand.Create(null, productRequest, "Getting available products");
		yield return StartCoroutine(erc.RunAndWait());
		erc.Destroy();
		if (erc.result == ExecuteRequestCommand.Result.Success)
		{
			// A product is kept if its id starts with any configured prefix. The break stops one
			// product from being added once per matching prefix: with prefixes "a" and "ab", the
			// id "abc" is added only once.
			foreach(GetAvailableProductsRequest.Product product in productRequest.response.products)
			{
				foreach(string prefix in EnvironmentConfig.instance.appStore.productPrefixes)
				{
					if(product.id.StartsWith(prefix))
					{
						ProductRepository.AddProduct(product);
						break;
					}
				}
			}
			// The state advances only on success, so a later update retries the server fetch.
			state = ProductListState.ReceivedGameServerProducts;
		}
	}

	private void RequestProductList()
	{
		// In the editor, or when no products passed the filter, the platform is not queried and
		// the state jumps straight to ReceivedPlatformProductList. Only the editor copies the
		// repository products into productList.
		if (ProductRepository.instance.products.Count > 0 && !Application.isEditor)
		{
			string[] productIds = new List<string>(ProductRepository.instance.products.Keys).ToArray();
			platformManager.RequestProductList(productIds);
			state = ProductListState.WaitingForPlatformProductList;
		}
		else
		{
			if(Application.isEditor)
			{
				foreach(KeyValuePair<string, ProductRepository.ProductDef> item in ProductRepository.instance.products)
				{
					ProductRepository.instance.productList.Add(item.Value);
				}
			}
			state = ProductListState.ReceivedPlatformProductList;
		}
	}
	
	/// <summary>
	/// Shows a cancellable progress panel and polls once per frame until a plug-in callback changes
	/// the state or Cancel is pressed. Cancelling leaves the state at
	/// WaitingForPlatformProductList.
	/// </summary>
	private IEnumerator WaitForProductList()
	{
		ProgressPanel progressPanel = PanelFactory.Instance().CreateProgressPanel();
		progressPanel.allowCancel = true;
		progressPanel.message = "Requesting product list";
		progressPanel.buttonLabel = "Cancel";
		progressPanel.Load();

		bool pressedCancel = false;
		UIEventListener.Get(progressPanel.cancelButton.gameObject).onClick = delegate{
			pressedCancel = true;
		};

		while(state == ProductListState.WaitingForPlatformProductList && !pressedCancel)
		{
			yield return null;
		}

		progressPanel.Destroy();
	}

	private void OnProductListReceived()
	{
		state = ProductListState.ReceivedPlatformProductList;
	}
	
	/// <summary>
	/// Falls back to ReceivedGameServerProducts, so the next UpdateProductList call sends the
	/// platform request again.
	/// </summary>
	private void OnProductListFailed(string error)
	{
		DebugUtils.LogWarning("productListRequestFailed: " + error);
		state = ProductListState.ReceivedGameServerProducts;
	}

	/// <summary>
	/// When payments are not allowed, the PURCHASE_NOT_ALLOWED result is raised immediately through
	/// the same event. Otherwise the result arrives later through one of the plug-in callbacks
	/// below.
	/// </summary>
	public void PurchaseProduct(string productId)
	{
		if(platformManager.CanMakePayments())
		{
			StartCoroutine(platformManager.PurchaseProduct(productId));
		}
		else
		{
			PurchaseResult result = new PurchaseResult();
			result.resultStatus = StatusEnum.PURCHASE_NOT_ALLOWED;
			result.resultText = "Your device does not allow In-App Purchases, sorry!";
			
	        if (onPurchaseComplete != null)
	        {
	            onPurchaseComplete(result);
	        }
		}
	}

	private void OnPurchaseSucceeded(string message)
	{
		PurchaseResult result = new PurchaseResult();
		result.resultStatus = StatusEnum.PURCHASE_SUCCESS;
		result.resultText = message;
		
        // The null check skips raising the event when nothing is subscribed.
        if (onPurchaseComplete != null)
        {
            onPurchaseComplete(result);
        }
	}

	private void OnPurchaseFailed(string error)
	{
		PurchaseResult result = new PurchaseResult();
		result.resultStatus = StatusEnum.PURCHASE_FAILED;
		result.resultText = error;
		
        if (onPurchaseComplete != null)
        {
            onPurchaseComplete(result);
        }
	}

	private void OnPurchaseCancelled(string error)
	{
		PurchaseResult result = new PurchaseResult();
		result.resultStatus = StatusEnum.PURCHASE_CANCELLED;
		result.resultText = error;
		
        if (onPurchaseComplete != null)
        {
            onPurchaseComplete(result);
        }
	}
	
    public class PurchaseResult
    {
    	public StatusEnum resultStatus;
    	public string resultText;
    };

	public enum StatusEnum 
	{
		PURCHASE_SUCCESS,
		PURCHASE_FAILED,
		PURCHASE_NOT_ALLOWED,
		PURCHASE_CANCELLED
	};
    /// <summary>
    /// A static event, so subscribers outlive any instance and have to unsubscribe themselves.
    /// </summary>
    public static event System.Action<PurchaseResult> onPurchaseComplete;
}
