/*
 * Drives the in-app purchase screen. It first runs a product-list verification, then shows the
 * panel and loops on clicks. Close or back exits, tab buttons switch the sub-panel, and a click on
 * a product entry starts a purchase. The purchase result is turned into a localized title and
 * message, kept in two fields, shown in a dialog, and click handling then restarts. Only one
 * WaitForClick coroutine runs at a time, because each one stops before a purchase and
 * ShowPurchaseResult starts the next.
 */
using System.Collections;
using System.Collections.Generic;

//----------------------------------------------------------------------
public class InAppPurchaseCommand : TypedBaseCommand<InAppPurchaseCommand> {

	private InAppPurchasePanel inAppPurchasePanel;
	/// <summary>
	/// Only ever assigned here, so Init always receives this initial value.
	/// </summary>
	private string subPanelCategory = string.Empty;
	private string purchaseResultTitle;
	private string purchaseResultMessage;

	//----------------------------------------------------------------------
	protected override void OnRun() {
		VerifyProductList();
	}

	//----------------------------------------------------------------------
	private void VerifyProductList() {
		BaseCommand verifyProductListCommand = PurchaseLogic.createVerifyProductListCommand(this);
		verifyProductListCommand.OnComplete += VerifyProductListComplete;
		verifyProductListCommand.Run();
	}

	//----------------------------------------------------------------------
	private void VerifyProductListComplete(BaseCommand obj) {
		// The verification outcome is not checked; the panel is created either way.
		obj.Destroy();
		CreatePanel();
	}

	//----------------------------------------------------------------------
	private void CreatePanel() {
		inAppPurchasePanel = PanelFactory.Instance().CreateInAppPurchasePanel();
		inAppPurchasePanel.Init(subPanelCategory);
		StartCoroutine(WaitForClick());
	}

	//----------------------------------------------------------------------
	private IEnumerator WaitForClick() {

		while (true) {
			// A new listener is made on each pass, so device keys are enabled before every wait
			// and disabled after it.
			var click = inAppPurchasePanel.CreateClickListener();
			click.EnableDeviceKeys();
			yield return StartCoroutine(click);
			var clickTarget = click.Pop();
			click.DisableDeviceKeys();
			switch (clickTarget.name) {
			case "Button_Close":
			case "AndroidBackButton":
				Exit();
				yield break;
			case "ButtonCredits":
			case "ButtonCoins":
			case "ButtonMini":
				inAppPurchasePanel.SelectSubPanel(clickTarget.name);
				break;
			default:
				// Clicks that do not resolve to an entry return null and are ignored, and the loop
				// waits again.
				PurchaseFlowCreditsButtonEntry entry = inAppPurchasePanel.GetSelectedEntry(clickTarget);
				if (entry != null) {
					DoProductPurchase(entry.ProductId);
					// Waiting stops while the purchase runs; ShowPurchaseResult resumes it.
					yield break;
				}
				break;
			}
		}
	}

	//----------------------------------------------------------------------
	private void DoProductPurchase(string productId) {
		BaseCommand command = PurchaseLogic.createPurchaseCommand(this, productId);
		command.OnComplete += ProductPurchaseComplete;
		command.Run();
	}

	//----------------------------------------------------------------------
	private void ProductPurchaseComplete(BaseCommand purchaseCommand) {
		// The result is read before Destroy, while the command is still intact.
		PurchaseResult purchaseResult = PurchaseLogic.getPurchaseCommandResult(purchaseCommand);
		purchaseCommand.Destroy();
		HandlePurchaseResult(purchaseResult);
		// HandlePurchaseResult must run first because the dialog reads the title and message it
		// sets.
		StartCoroutine(ShowPurchaseResult());
	}

	//----------------------------------------------------------------------
	private IEnumerator ShowPurchaseResult() {
		ErrorDialogCommand dialog = ErrorDialogCommand.Create(this, purchaseResultTitle, purchaseResultMessage);
		yield return StartCoroutine(dialog.RunAndWait());
		dialog.Destroy();
		StartCoroutine(WaitForClick());
	}

	//----------------------------------------------------------------------
	private void HandlePurchaseResult(PurchaseResult result) {
		switch (result.state) {
		case PurchaseResult.State.Success:
			purchaseResultTitle = StringTable.GetString("PurchaseSuccessTitle");
			purchaseResultMessage = string.Format(StringTable.GetString("PurchaseSuccessMessage"), result.message);
			break;
			
		case PurchaseResult.State.Failed:
			purchaseResultTitle = StringTable.GetString("PurchaseFailTitle");
			// The message key is built from the platform string: a platform value P gives the key
			// "PurchaseFail" + P + "Message".
			purchaseResultMessage = string.Format(StringTable.GetString("PurchaseFail"+TORRIFENUtilities.GetPlatform()+ "Message"), result.message);
			break;
			
		case PurchaseResult.State.Canceled:
			purchaseResultTitle = StringTable.GetString("PurchaseCancelledTitle");
			purchaseResultMessage = StringTable.GetString("PurchaseCancelledMessage");
			break;
			
		// Any other state leaves both texts empty, yet the dialog is still shown.
		default:
			purchaseResultTitle = string.Empty;
			purchaseResultMessage = string.Empty;
			break;
		}
	}

	//----------------------------------------------------------------------
	protected override void OnDestroy() {
		// The null check covers destruction before CreatePanel has run.
		if (inAppPurchasePanel != null) {
			inAppPurchasePanel.Destroy();
		}
	}

}
