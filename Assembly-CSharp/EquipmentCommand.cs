/*
 * Runs the equipment screen: fetches the player's inventory from the server, builds the equipment
 * panel, then loops reading clicks until the player closes or cancels. `OnEquipment` is the main
 * coroutine. Panel events for category change, equip, unequip, club selection and the benefits
 * checkbox are wired to handlers that switch tabs, refresh the specs and banner views, and send
 * equip-bag requests. `currentOption`, together with `playerInventory.selectedTab` and
 * `selectedType`, tracks the shown category. `selectedBagItem` carries an item id from the
 * equipped panel to the selection panel until it is recentred. Closing outside in-game mode first
 * saves the equipped set, and the panel closes only if that save succeeds. `OnDestroy` removes the
 * handlers and destroys the panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;
using TORRIFEN.DAO.ProShop;
using TORRIFEN.DAO.CallRouter;

public class EquipmentCommand : TypedBaseCommand<EquipmentCommand>
{
	public enum OpenAs
	{
		Menu,
		InGame,
		TeeOff
	}

	/// <summary>
	/// Built from the fetched response and shared with both sub-panels; the handlers write its
	/// `selectedTab` and `selectedType`.
	/// </summary>
	public PlayerInventory playerInventory;

	/// <summary>
	/// Decides close behaviour: `InGame` exits on close without saving, other modes save first.
	/// </summary>
	public OpenAs openAs;

	private EquipmentPanel equipmentPanel;

	/// <summary>
	/// Category currently shown; `OnCategoryChange` compares against it to skip switching to the
	/// same tab.
	/// </summary>
	private EquipmentOption.OptionType currentOption;

	/// <summary>
	/// Passed unchanged to the panel's `Init`.
	/// </summary>
	public int panelOffset;

	/// <summary>
	/// Item id waiting to be recentred on; `RecenterSelectionPanel` resets it to empty after use.
	/// </summary>
	public string selectedBagItem = string.Empty;

	/// <summary>
	/// Starts true so closing works if no save has run; a failed save sets it false, and the panel
	/// stays open.
	/// </summary>
	private bool wasBagSaved = true;

	protected override void OnRun()
	{
		StartCoroutine(RunWithSuspend(OnEquipment()));
	}

	private IEnumerator OnEquipment()
	{
		GetInventoryRequest getInventoryRequest = new GetInventoryRequest();
		ExecuteRequestCommand executeRequestCommand = ExecuteRequestCommand.Create(this, getInventoryRequest, StringTable.GetString("webrequest.getinventory"));
		yield return StartCoroutine(executeRequestCommand.RunAndWait());
		// The request is destroyed before its result is read; the result is still read from the
		// object.
		executeRequestCommand.Destroy();
		// A failed fetch exits with no dialog here, while a success with an empty response shows
		// an error dialog before exiting.
		if (executeRequestCommand.result != ExecuteRequestCommand.Result.Success)
		{
			Exit();
			yield break;
		}
		if (getInventoryRequest.response == null)
		{
			ErrorDialogCommand errorDialogCommand = ErrorDialogCommand.Create(this, StringTable.GetString("error"), StringTable.GetString("error.inventory"));
			yield return StartCoroutine(errorDialogCommand.RunAndWait());
			errorDialogCommand.Destroy();
			Exit();
			yield break;
		}
		// Updates the global player inventory before the local copy is built from the same
		// response.
		PlayerLogic.UpdatePlayerInventory(getInventoryRequest.response);
		playerInventory = new PlayerInventory(getInventoryRequest.response);
		// The opening tab is preselected only when opened from a purchase flow.
		if (parent is PurchaseFlowCommand)
		{
			SetOptionFromProshopSelection();
		}
		equipmentPanel = PanelFactory.Instance().CreateEquipmentPanel();
		// The second argument is true when the clubs have not expired.
		equipmentPanel.Init(openAs, !playerInventory.ExpiredClubs, currentOption, panelOffset);
		equipmentPanel.OnNewCategory += OnCategoryChange;
		equipmentPanel.equipmentSelectionPanel.OnEquip += OnEquipChange;
		equipmentPanel.equipmentSelectionPanel.OnClubChange += OnSelectionPanelClubChange;
		equipmentPanel.equipmentSelectionPanel.Init(openAs, playerInventory);
		equipmentPanel.equipmentEquippedPanel.OnClubSelection += OnEquippedClubChange;
		equipmentPanel.equipmentEquippedPanel.OnUnEquip += OnUnEquipChange;
		equipmentPanel.equipmentEquippedPanel.Init(playerInventory);
		equipmentPanel.showBenefitsCheckbox.value = OptionsLogic.EquipmentBenefits;
		EventDelegate.Add(equipmentPanel.showBenefitsCheckbox.onChange, OnBenefitsSelection);
		bool equipmentPanelActive = true;
		// Each pass builds a new listener, waits for one click and dispatches on the clicked
		// object's name; unlisted names are ignored and the loop waits again.
		while (equipmentPanelActive)
		{
			ClickListener click = equipmentPanel.CreateClickListener();
			click.EnableDeviceKeys();
			yield return StartCoroutine(click);
			GameObject clickTarget = click.Pop();
			click.DisableDeviceKeys();
			switch (clickTarget.name)
			{
				case "ButtonClose":
					// Outside `InGame`, the panel stays open when the save fails so the player can
					// retry; `InGame` exits at once without saving.
					if (openAs != OpenAs.InGame)
					{
						yield return StartCoroutine(CheckRequiredEquipped());
						if (wasBagSaved)
						{
							equipmentPanelActive = false;
						}
						break;
					}
					Exit();
					yield break;
	
				case "AndroidBackButton":
				case "ButtonCancel":
					// The first cancel or back press only leaves optional-club selection; the next
					// one closes without saving.
					if (equipmentPanel.equipmentEquippedPanel.selectingOptionalClub)
					{
						equipmentPanel.equipmentEquippedPanel.selectingOptionalClub = false;
						break;
					}
					equipmentPanelActive = false;
					break;
			}
		}
		Exit();
	}

	/// <summary>
	/// Maps the purchased item to its tab: for example, a club of class `SW` gives `Wedge`. An
	/// unlisted club class leaves `currentOption` as it was, a club with no def gives `IronSet`,
	/// and item types other than ball, bag or club change nothing.
	/// </summary>
	private void SetOptionFromProshopSelection()
	{
		if (ProShopLogic.purchaseItem.item.itemType == ItemType.Ball)
		{
			currentOption = EquipmentOption.OptionType.Ball;
			playerInventory.selectedTab = EquipmentOption.OptionType.Ball;
			playerInventory.selectedType = PlayerInventory.EquipmentType.Ball;
		}
		else if (ProShopLogic.purchaseItem.item.itemType == ItemType.Bag)
		{
			currentOption = EquipmentOption.OptionType.Bag;
			playerInventory.selectedTab = EquipmentOption.OptionType.Bag;
			playerInventory.selectedType = PlayerInventory.EquipmentType.Bag;
		}
		else if (ProShopLogic.purchaseItem.item.itemType == ItemType.Club)
		{
			ClubDef clubDef = EquipmentDefRepository.instance.Find<ClubDef>(ProShopLogic.purchaseItem.item.gameObjectID);
			if (clubDef != null)
			{
				switch (clubDef.clubClass)
				{
					case "Hybrid":
					case "Wood":
						currentOption = EquipmentOption.OptionType.WoodHybrid;
						break;
					case "P":
						currentOption = EquipmentOption.OptionType.Putter;
						break;
					case "Driver":
						currentOption = EquipmentOption.OptionType.Driver;
						break;
					case "PW":
						currentOption = EquipmentOption.OptionType.PW;
						break;
					case "SW":
					case "LW":
					case "AW":
						currentOption = EquipmentOption.OptionType.Wedge;
						break;
				}
			}
			else
			{
				currentOption = EquipmentOption.OptionType.IronSet;
			}
			playerInventory.selectedType = PlayerInventory.EquipmentType.Club;
			playerInventory.selectedTab = currentOption;
		}
	}

	/// <summary>
	/// Stores the preference, then animates the layout change.
	/// </summary>
	public void OnBenefitsSelection()
	{
		OptionsLogic.EquipmentBenefits = equipmentPanel.showBenefitsCheckbox.value;
		StartCoroutine(ChangeBenefits(equipmentPanel.showBenefitsCheckbox.value, true));
	}

	/// <summary>
	/// With `fade`, the selection elements fade out before and back in after the layout change. The
	/// specs view is refreshed only for non-bag tabs, and the checkbox is finally set to match
	/// `turnOn`.
	/// </summary>
	private IEnumerator ChangeBenefits(bool turnOn, bool fade = false)
	{
		if (fade)
		{
			yield return StartCoroutine(equipmentPanel.equipmentSelectionPanel.FadeOutElements());
		}
		equipmentPanel.equipmentSpecsPanel.Visibility(turnOn);
		if (turnOn && currentOption != EquipmentOption.OptionType.Bag)
		{
			UpdateSpecsPanel(equipmentPanel.equipmentSelectionPanel.ItemInView);
		}
		equipmentPanel.equipmentBannerPanel.PositionPanel(!turnOn);
		yield return StartCoroutine(equipmentPanel.panelAnimation.Position(!turnOn, equipmentPanel.equipmentSelectionPanel.currentSelectionGO));
		if (fade)
		{
			yield return StartCoroutine(equipmentPanel.equipmentSelectionPanel.FadeInElements(equipmentPanel.equipmentSelectionPanel.currentSelectionGO == null));
		}
		equipmentPanel.showBenefitsCheckbox.value = turnOn;
	}

	/// <summary>
	/// A null item hides every spec panel and skips the button and banner updates.
	/// </summary>
	private void OnSelectionPanelClubChange(PlayerInventory.InventoryData item)
	{
		if (item == null)
		{
			equipmentPanel.equipmentSpecsPanel.HideAllSpecPanels();
			return;
		}
		if (equipmentPanel.showBenefitsCheckbox.value && currentOption != EquipmentOption.OptionType.Bag)
		{
			UpdateSpecsPanel(item);
		}
		equipmentPanel.equipmentSelectionPanel.UpdateEquipButton(item);
		equipmentPanel.equipmentBannerPanel.UpdateView(item);
	}

	/// <summary>
	/// Same rule for each slot type: an empty slot switches to that slot's category. A filled slot
	/// stores its id, then recentres at once if its tab is already shown; otherwise it switches
	/// category and `ChangeCategory` recentres after the fade-in.
	/// </summary>
	private void OnEquippedClubChange(EquipmentBagItem bagItem)
	{
		if (bagItem is EquipmentBag)
		{
			EquipmentBag equipmentBag = bagItem as EquipmentBag;
			if (equipmentBag.bagData == null)
			{
				OnCategoryChange(equipmentBag.equipmentType, equipmentBag.type);
			}
			else
			{
				selectedBagItem = equipmentBag.bagData.id;
				if (playerInventory.selectedTab == equipmentBag.bagData.optionType)
				{
					RecenterSelectionPanel(selectedBagItem);
				}
				else
				{
					OnCategoryChange(equipmentBag.bagData.type, equipmentBag.bagData.optionType);
				}
			}
		}
		else if (bagItem is EquipmentBall)
		{
			EquipmentBall equipmentBall = bagItem as EquipmentBall;
			if (equipmentBall.ballData == null)
			{
				OnCategoryChange(equipmentBall.equipmentType, equipmentBall.type);
			}
			else
			{
				selectedBagItem = equipmentBall.ballData.id;
				if (playerInventory.selectedTab == equipmentBall.ballData.optionType)
				{
					RecenterSelectionPanel(selectedBagItem);
				}
				else
				{
					OnCategoryChange(equipmentBall.ballData.type, equipmentBall.ballData.optionType);
				}
			}
		}
		else if (bagItem is EquipmentClub)
		{
			EquipmentClub equipmentClub = bagItem as EquipmentClub;
			if (equipmentClub.clubData == null)
			{
				OnCategoryChange(equipmentClub.equipmentType, equipmentClub.type);
			}
			else
			{
				selectedBagItem = equipmentClub.clubData.id;
				if (playerInventory.selectedTab == equipmentClub.clubData.optionType)
				{
					RecenterSelectionPanel(selectedBagItem);
				}
				else
				{
					OnCategoryChange(equipmentClub.clubData.type, equipmentClub.clubData.optionType);
				}
			}
		}
		else if (bagItem is EquipmentClubSet)
		{
			EquipmentClubSet equipmentClubSet = bagItem as EquipmentClubSet;
			if (equipmentClubSet.clubSetData == null)
			{
				OnCategoryChange(equipmentClubSet.equipmentType, equipmentClubSet.type);
			}
			else
			{
				selectedBagItem = equipmentClubSet.clubSetData.id;
				if (playerInventory.selectedTab == equipmentClubSet.clubSetData.optionType)
				{
					RecenterSelectionPanel(selectedBagItem);
				}
				else
				{
					OnCategoryChange(equipmentClubSet.clubSetData.type, equipmentClubSet.clubSetData.optionType);
				}
			}
		}
	}

	/// <summary>
	/// `currentOption` changes before the animation runs, so a repeat event for the same tab during
	/// the fade is ignored.
	/// </summary>
	private void OnCategoryChange(PlayerInventory.EquipmentType equipmentType, EquipmentOption.OptionType newOption)
	{
		if (currentOption != newOption)
		{
			currentOption = newOption;
			StartCoroutine(ChangeCategory(equipmentType, newOption));
		}
	}

	/// <summary>
	/// The bag tab hides the benefits checkbox before the switch and keeps it hidden. Other tabs
	/// show it again only after the fade-in, and recentring waits until the new elements exist.
	/// </summary>
	private IEnumerator ChangeCategory(PlayerInventory.EquipmentType equipmentType, EquipmentOption.OptionType newOption)
	{
		if (newOption == EquipmentOption.OptionType.Bag)
		{
			equipmentPanel.CheckboxVisibility(false);
		}
		equipmentPanel.SwitchTabTo(newOption);
		playerInventory.selectedTab = newOption;
		playerInventory.selectedType = equipmentType;
		yield return StartCoroutine(equipmentPanel.equipmentSelectionPanel.FadeOutElements());
		equipmentPanel.equipmentSelectionPanel.CreateElements();
		equipmentPanel.showBenefitsCheckbox.gameObject.SetActive((newOption != EquipmentOption.OptionType.Bag) ? true : false);
		yield return StartCoroutine(equipmentPanel.equipmentSelectionPanel.FadeInElements(true));
		if (newOption != EquipmentOption.OptionType.Bag)
		{
			equipmentPanel.CheckboxVisibility(true);
		}
		if (!string.IsNullOrEmpty(selectedBagItem))
		{
			RecenterSelectionPanel(selectedBagItem);
		}
	}

	/// <summary>
	/// The parameter shadows the field; clearing the field afterwards makes each stored id recentre
	/// only once.
	/// </summary>
	private void RecenterSelectionPanel(string selectedBagItem)
	{
		equipmentPanel.equipmentSelectionPanel.RecenterOnItemWithId(selectedBagItem);
		this.selectedBagItem = string.Empty;
	}

	private void OnEquipChange(PlayerInventory.InventoryData itemData)
	{
		StartCoroutine(OnEquipChangeRoutine(itemData));
	}

	private void OnUnEquipChange(PlayerInventory.InventoryData itemData)
	{
		equipmentPanel.equipmentSelectionPanel.EquipOrUnEquip(itemData);
	}

	private void UpdateSpecsPanel(PlayerInventory.InventoryData item)
	{
		equipmentPanel.equipmentSpecsPanel.UpdateSpecsView(item, null);
	}

	/// <summary>
	/// Selection stays locked while the request runs. `requestSucceeded` starts true, so only a
	/// reported failure skips the selection-panel updates.
	/// </summary>
	private IEnumerator OnEquipChangeRoutine(PlayerInventory.InventoryData itemData)
	{
		equipmentPanel.LockSelection(true);
		equipmentPanel.ButtonsActive();
		bool requestSucceeded = true;
		yield return StartCoroutine(SetEquippedPanel(itemData, delegate(bool value)
		{
			requestSucceeded = value;
		}));
		if (requestSucceeded)
		{
			equipmentPanel.equipmentSelectionPanel.UpdateEquipButton(itemData);
			equipmentPanel.equipmentSelectionPanel.EquipOrUnEquip(itemData);
		}
		equipmentPanel.ButtonsActive();
		equipmentPanel.LockSelection(false);
	}

	/// <summary>
	/// Only equipping a bag whose def is a save setup sends an `EquipBagRequest`. On failure it
	/// reports false and leaves the equipped panel unchanged. Otherwise the callback is never
	/// called and the caller's default of true stands.
	/// </summary>
	private IEnumerator SetEquippedPanel(PlayerInventory.InventoryData itemData, System.Action<bool> result)
	{
		if (itemData.optionType == EquipmentOption.OptionType.Bag && EquipmentDefRepository.instance.Find<BagDef>(itemData.id).isSaveSetup && itemData.isEquipped)
		{
			ExecuteRequestCommand request = ExecuteRequestCommand.Create(this, new EquipBagRequest
			{
				bagId = itemData.id,
				bagSetNumber = EquipLogic.GetBagSetNumber(itemData.id, playerInventory)
			}, StringTable.GetString("webrequest.savebag"));
			yield return StartCoroutine(request.RunAndWait());
			request.Destroy();
			if (request.result != ExecuteRequestCommand.Result.Success)
			{
				result(false);
				yield break;
			}
		}
		yield return StartCoroutine(equipmentPanel.equipmentEquippedPanel.EquipOrUnEquip(itemData));
	}

	/// <summary>
	/// Builds a `SaveBagRequest` from the equipped panel: the bag id and set number (0 when the bag
	/// def is not a save setup), the ball, the putter, then the non-empty optional clubs and the
	/// non-empty clubs of the equipped iron set, looked up in `clubSets`.
	/// </summary>
	private IEnumerator CheckRequiredEquipped()
	{
		playerInventory.equippedClubs = equipmentPanel.equipmentEquippedPanel.EquippedClubs;
		SaveBagRequest saveBag = new SaveBagRequest();
		if (playerInventory.equippedClubs.equippedBag != null && !string.IsNullOrEmpty(playerInventory.equippedClubs.equippedBag.id))
		{
			saveBag.bagId = playerInventory.equippedClubs.equippedBag.id;
			saveBag.bagSetNumber = ((!EquipmentDefRepository.instance.Find<BagDef>(playerInventory.equippedClubs.equippedBag.id).isSaveSetup) ? 0 : EquipLogic.GetBagSetNumber(playerInventory.equippedClubs.equippedBag.id, playerInventory));
		}
		saveBag.ballId = playerInventory.equippedClubs.equippedBall.id;
		saveBag.clubIds.Add(playerInventory.equippedClubs.equippedPutter.id);
		foreach (PlayerInventory.ClubData cd in playerInventory.equippedClubs.optionalClubs)
		{
			if (cd != null && !string.IsNullOrEmpty(cd.id))
			{
				saveBag.clubIds.Add(cd.id);
			}
		}
		foreach (PlayerInventory.ClubData cd in playerInventory.clubSets[playerInventory.equippedClubs.equippedIronSet.id])
		{
			if (!string.IsNullOrEmpty(cd.id))
			{
				saveBag.clubIds.Add(cd.id);
			}
		}
		ExecuteRequestCommand erc = ExecuteRequestCommand.Create(this, saveBag, StringTable.GetString("webrequest.saveinventory"));
		yield return StartCoroutine(erc.RunAndWait());
		erc.Destroy();
		// On success it updates the player's equipped state, shows the saved panel for two seconds
		// and allows the close; on failure `wasBagSaved` false keeps the panel open.
		if (erc.result == ExecuteRequestCommand.Result.Success)
		{
			PlayerLogic.UpdatePlayerEquipped(saveBag);
			EquipmentSavedPanel savedPanel = PanelFactory.Instance().CreateEquipmentSavedPanel();
			savedPanel.Init(EquipmentSavedPanel.SaveType.Equipment);
			yield return new WaitForSeconds(2f);
			savedPanel.Destroy();
			wasBagSaved = true;
		}
		else
		{
			wasBagSaved = false;
		}
	}

	/// <summary>
	/// Removes exactly the handlers `OnEquipment` attached, which only exist once the panel was
	/// created, before destroying the panel.
	/// </summary>
	protected override void OnDestroy()
	{
		if (equipmentPanel != null)
		{
			equipmentPanel.OnNewCategory -= OnCategoryChange;
			equipmentPanel.equipmentSelectionPanel.OnClubChange -= OnSelectionPanelClubChange;
			equipmentPanel.equipmentSelectionPanel.OnEquip -= OnEquipChange;
			equipmentPanel.equipmentEquippedPanel.OnClubSelection -= OnEquippedClubChange;
			equipmentPanel.equipmentEquippedPanel.OnUnEquip -= OnUnEquipChange;
			EventDelegate.Remove(equipmentPanel.showBenefitsCheckbox.onChange, OnBenefitsSelection);
			equipmentPanel.Destroy();
		}
		base.OnDestroy();
	}
}
