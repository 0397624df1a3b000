using System.Collections;

/// <summary>
/// Buys credits or coins: runs the in-app purchase store and ends when the player closes it.
/// </summary>
public class PurchaseFlowCommand : TypedBaseCommand<PurchaseFlowCommand>
{
	public enum InAppSubPanel
	{
		Credits,
		Coins
	}

	public InAppSubPanel subPanel;
	public bool disableParentOnSaveAccountPrompt = true;

	public static PurchaseFlowCommand Create(BaseCommand parent, InAppSubPanel subPanel)
	{
		PurchaseFlowCommand command = Create(parent);
		command.subPanel = subPanel;
		return command;
	}

	protected override IEnumerator RunInternal()
	{
		InAppPurchaseCommand store = TypedBaseCommand<InAppPurchaseCommand>.Create(this);
		yield return StartCoroutine(store.RunAndWait());
		store.Destroy();
	}
}
