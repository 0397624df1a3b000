using System;
using UnityEngine;

/// <summary>
/// The equipment screen: a tab per kind of equipment, the list of owned items of the tab, the
/// bag, the specs of the item in view with the box that shows or hides them, and the close and
/// cancel buttons. Picking a tab is reported through OnNewCategory.
/// </summary>
public class EquipmentPanel : BasePanel
{
	public EquipmentSelectionPanel equipmentSelectionPanel;
	public EquipmentEquippedPanel equipmentEquippedPanel;
	public EquipmentSpecsPanel equipmentSpecsPanel;
	public EquipmentBannerPanel equipmentBannerPanel;
	public EquipmentPanelAnimation panelAnimation;
	public UIToggle showBenefitsCheckbox;

	[Header("Tabs")]
	public DynamicButton bagTab;
	public DynamicButton ballTab;
	public DynamicButton driverTab;
	public DynamicButton woodHybridTab;
	public DynamicButton ironSetTab;
	public DynamicButton pwTab;
	public DynamicButton wedgeTab;
	public DynamicButton putterTab;

	[Header("Buttons")]
	public UIButton ButtonClose;
	public UIButton ButtonCancel;

	public event Action<PlayerInventory.EquipmentType, EquipmentOption.OptionType> OnNewCategory;

	private bool buttonsActive = true;

	/// <summary>
	/// Opens on the given tab, drawn panelOffset above other panels. Without canCancel (rented
	/// clubs ran out) the screen can only be left by saving a full bag.
	/// </summary>
	public void Init(EquipmentCommand.OpenAs openAs, bool canCancel, EquipmentOption.OptionType option, int panelOffset)
	{
		OffsetDepth(panelOffset);
		ButtonCancel.gameObject.SetActive(canCancel);
		foreach (EquipmentOption.OptionType tabOption in Enum.GetValues(typeof(EquipmentOption.OptionType)))
		{
			EquipmentOption.OptionType picked = tabOption;
			EventDelegate.Set(TabFor(picked).button.onClick, delegate { PickTab(picked); });
		}
		SwitchTabTo(option);
		CheckboxVisibility(option != EquipmentOption.OptionType.Bag);
	}

	public ClickListener CreateClickListener()
	{
		ClickListener click = new ClickListener();
		click.Attach(ButtonClose);
		click.Attach(ButtonCancel);
		return click;
	}

	public void SwitchTabTo(EquipmentOption.OptionType option)
	{
		foreach (EquipmentOption.OptionType tabOption in Enum.GetValues(typeof(EquipmentOption.OptionType)))
		{
			if (tabOption == option)
			{
				TabFor(tabOption).SetActivated();
			}
			else
			{
				TabFor(tabOption).SetDeactivated();
			}
		}
	}

	public void CheckboxVisibility(bool visible)
	{
		showBenefitsCheckbox.gameObject.SetActive(visible);
	}

	public void LockSelection(bool locked)
	{
		equipmentSelectionPanel.Lock(locked);
	}

	/// <summary>
	/// Each call switches the close and cancel buttons off, or back on.
	/// </summary>
	public void ButtonsActive()
	{
		buttonsActive = !buttonsActive;
		ButtonClose.isEnabled = buttonsActive;
		ButtonCancel.isEnabled = buttonsActive;
	}

	private void PickTab(EquipmentOption.OptionType option)
	{
		if (OnNewCategory == null)
		{
			return;
		}
		switch (option)
		{
			case EquipmentOption.OptionType.Bag:
				OnNewCategory(PlayerInventory.EquipmentType.Bag, option);
				break;
			case EquipmentOption.OptionType.Ball:
				OnNewCategory(PlayerInventory.EquipmentType.Ball, option);
				break;
			default:
				OnNewCategory(PlayerInventory.EquipmentType.Club, option);
				break;
		}
	}

	private DynamicButton TabFor(EquipmentOption.OptionType option)
	{
		switch (option)
		{
			case EquipmentOption.OptionType.Bag:
				return bagTab;
			case EquipmentOption.OptionType.Ball:
				return ballTab;
			case EquipmentOption.OptionType.Driver:
				return driverTab;
			case EquipmentOption.OptionType.WoodHybrid:
				return woodHybridTab;
			case EquipmentOption.OptionType.IronSet:
				return ironSetTab;
			case EquipmentOption.OptionType.PW:
				return pwTab;
			case EquipmentOption.OptionType.Wedge:
				return wedgeTab;
			default:
				return putterTab;
		}
	}
}
