using System.Collections;

/// <summary>
/// In-app purchases as commands, run through PurchaseManager. A purchase succeeds only when the
/// store reports it succeeded; anything else (no store, a failure, a cancel) is not a purchase.
/// </summary>
public static class PurchaseLogic
{
	/// <summary>
	/// Waits for the store's product list.
	/// </summary>
	private class VerifyProductListCommand : BaseCommand
	{
		protected override IEnumerator RunInternal()
		{
			if (PurchaseManager.instance != null)
				yield return StartCoroutine(PurchaseManager.instance.VerifyPurchaseList());
		}
	}

	/// <summary>
	/// Asks the store to sell one product and ends with the store's answer.
	/// </summary>
	private class PurchaseCommand : BaseCommand
	{
		public string productId;
		public PurchaseResult result;
		private PurchaseManager.PurchaseResult storeResult;

		protected override IEnumerator RunInternal()
		{
			if (PurchaseManager.instance == null)
			{
				result = CreateResult(PurchaseResult.State.Failed, StringTable.GetString("PurchaseUnavailable"));
				yield break;
			}
			PurchaseManager.onPurchaseComplete += OnPurchaseComplete;
			PurchaseManager.instance.PurchaseProduct(productId);
			while (storeResult == null)
				yield return null;
			PurchaseManager.onPurchaseComplete -= OnPurchaseComplete;

			switch (storeResult.resultStatus)
			{
				case PurchaseManager.StatusEnum.PURCHASE_SUCCESS:
					result = CreateResult(PurchaseResult.State.Success, storeResult.resultText);
					break;
				case PurchaseManager.StatusEnum.PURCHASE_CANCELLED:
					result = CreateResult(PurchaseResult.State.Canceled, storeResult.resultText);
					break;
				default:
					result = CreateResult(PurchaseResult.State.Failed, storeResult.resultText);
					break;
			}
		}

		private void OnPurchaseComplete(PurchaseManager.PurchaseResult purchaseResult)
		{
			storeResult = purchaseResult;
		}

		protected override void OnDestroy()
		{
			PurchaseManager.onPurchaseComplete -= OnPurchaseComplete;
			base.OnDestroy();
		}
	}

	public static BaseCommand createVerifyProductListCommand(BaseCommand parent)
	{
		return BaseCommand.Create<VerifyProductListCommand>(parent);
	}

	public static BaseCommand createPurchaseCommand(BaseCommand parent, string productId)
	{
		PurchaseCommand command = BaseCommand.Create<PurchaseCommand>(parent);
		command.productId = productId;
		return command;
	}

	/// <summary>
	/// The outcome of a command from createPurchaseCommand; Failed while it has none.
	/// </summary>
	public static PurchaseResult getPurchaseCommandResult(BaseCommand command)
	{
		PurchaseCommand purchaseCommand = command as PurchaseCommand;
		if (purchaseCommand == null || purchaseCommand.result == null)
			return CreateResult(PurchaseResult.State.Failed, string.Empty);
		return purchaseCommand.result;
	}

	public static string GetNoCreditsString()
	{
		return StringTable.GetExpandedString("NoCreditsAvailable");
	}

	/// <summary>
	/// The store has answered with its product list and lists at least one product.
	/// </summary>
	public static bool AreProductsAvailable()
	{
		return PurchaseManager.instance != null
			&& PurchaseManager.instance.CurrentState == PurchaseManager.ProductListState.ReceivedPlatformProductList
			&& ProductRepository.instance.productList.Count > 0;
	}

	private static PurchaseResult CreateResult(PurchaseResult.State state, string message)
	{
		PurchaseResult result = new PurchaseResult();
		result.state = state;
		result.message = message;
		return result;
	}
}
