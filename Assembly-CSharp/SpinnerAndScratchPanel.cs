using UnityEngine;
using TORRIFEN.DAO.GameServer;

/// <summary>
/// Inbox view for the coin spinner and scratcher notices: the notice's text and how many spins
/// and scratchers the player holds.
/// </summary>
public class SpinnerAndScratchPanel : MonoBehaviour
{
	public UILabel messageLabel;
	public UILabel spinCountLabel;
	public UILabel scratcherCountLabel;

	/// <summary>
	/// The notice's text is the string table entry for its code.
	/// </summary>
	public void Render(ItemInboxServerGameEntity itemInboxServerGameEntity, ItemInboxStaticNotificationComponentData notification)
	{
		messageLabel.text = StringTable.GetString("Inbox.notification." + notification.Code);
		spinCountLabel.text = PlayerLogic.CurrentPlayer.CoinSpinCount.ToString();
		scratcherCountLabel.text = PlayerLogic.CurrentPlayer.CoinScratcherCount.ToString();
	}
}
