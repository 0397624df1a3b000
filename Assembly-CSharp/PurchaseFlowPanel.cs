/*
 * Switches the purchase flow between its six step views by activating the view matching a
 * requested panel type and hiding the rest. A new instance comes from the shared panel factory,
 * and Init is then called with the step to show.
 */
using System;
using UnityEngine;

public class PurchaseFlowPanel : BasePanel
{
	public GameObject ballsPanel;
	public GameObject clubsAccessoriesPanel;
	public GameObject creditsPanel;
	public GameObject giftingPanel;
	public GameObject rentalPanel;
	public GameObject confirmationPanel;
	
	public SponsorPayChoicePanel freeCreditsPanel;

	public static PurchaseFlowPanel Create()
	{
		return PanelFactory.Instance().CreatePurchaseFlowPanel();
	}
	
	/// <summary>
	/// The match uses exact type equality, so a subclass type, an unlisted type or null leaves all
	/// six views hidden; with a listed type, exactly one view is shown.
	/// </summary>
	public void Init(Type activePanel)
	{
		NGUITools.SetActive(this.ballsPanel, activePanel == typeof(PurchaseFlowBallsPanel));
		NGUITools.SetActive(this.clubsAccessoriesPanel, activePanel == typeof(PurchaseFlowClubsAccessoriesPanel));
		NGUITools.SetActive(this.creditsPanel, activePanel == typeof(PurchaseFlowCreditsPanel));
		NGUITools.SetActive(this.giftingPanel, activePanel == typeof(PurchaseFlowGiftingPanel));
		NGUITools.SetActive(this.rentalPanel, activePanel == typeof(PurchaseFlowRentalPanel));
		NGUITools.SetActive(this.confirmationPanel, activePanel == typeof(PurchaseFlowConfirmationPanel));
		
		// set the discount of a clubs accessory item on PurchaseFlowClubsAccessoriesPanel
		if (activePanel == typeof(PurchaseFlowClubsAccessoriesPanel))
		{
			// This runs after the view was activated above, so the discount is refreshed on the
			// view being shown.
			this.clubsAccessoriesPanel.GetComponent<PurchaseFlowClubsAccessoriesPanel>().UpdateDiscountedItem();
		}
	}
}
