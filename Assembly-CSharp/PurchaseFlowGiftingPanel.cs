/*
 * Holds the two text inputs used by the gifting step of the purchase flow.
 */
using UnityEngine;

public class PurchaseFlowGiftingPanel : PurchaseFlowBasePanel
{
	public UIInput playerNameInput;
	public UIInput personalMessageInput;
}
