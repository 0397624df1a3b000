using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The bag: a slot each for the bag, the ball, the putter and the iron set, which must be
/// filled, and slots for the optional clubs. Clicking a slot reports it; equipping an item puts
/// it in its slot and takes out the one it replaces.
/// </summary>
public class EquipmentEquippedPanel : MonoBehaviour
{
	public EquipmentBag bagSlot;
	public EquipmentBall ballSlot;
	public EquipmentClub putterSlot;
	public EquipmentClubSet ironSetSlot;
	public List<EquipmentClub> optionalSlots;
	public Color requiredColor = Color.red;
	public Color filledColor = Color.white;

	public event Action<EquipmentBagItem> OnClubSelection;
	public event Action<PlayerInventory.InventoryData> OnUnEquip;

	public PlayerInventory.Equipped EquippedClubs { get; private set; }

	/// <summary>
	/// Set while the player picks an optional club for the slot clicked.
	/// </summary>
	public bool selectingOptionalClub { get; set; }

	public void Init(PlayerInventory inventory)
	{
		EquippedClubs = inventory.equippedClubs;
		SetSlot(bagSlot, EquipmentOption.OptionType.Bag, PlayerInventory.EquipmentType.Bag);
		SetSlot(ballSlot, EquipmentOption.OptionType.Ball, PlayerInventory.EquipmentType.Ball);
		SetSlot(putterSlot, EquipmentOption.OptionType.Putter, PlayerInventory.EquipmentType.Club);
		SetSlot(ironSetSlot, EquipmentOption.OptionType.IronSet, PlayerInventory.EquipmentType.Club);
		foreach (EquipmentClub slot in optionalSlots)
		{
			SetSlot(slot, EquipmentOption.OptionType.Driver, PlayerInventory.EquipmentType.Club);
		}
		ShowSlots();
	}

	/// <summary>
	/// An item marked out of the bag comes out (only optional clubs are offered for that); one
	/// marked equipped goes in, replacing the bag, ball, putter or iron set in its slot, or taking a
	/// free optional slot.
	/// </summary>
	public IEnumerator EquipOrUnEquip(PlayerInventory.InventoryData item)
	{
		PlayerInventory.InventoryData replaced = null;
		if (!item.isEquipped)
		{
			EquippedClubs.optionalClubs.Remove(item as PlayerInventory.ClubData);
		}
		else
		{
			switch (item.optionType)
			{
				case EquipmentOption.OptionType.Bag:
					replaced = EquippedClubs.equippedBag;
					EquippedClubs.equippedBag = (PlayerInventory.BagData)item;
					break;
				case EquipmentOption.OptionType.Ball:
					replaced = EquippedClubs.equippedBall;
					EquippedClubs.equippedBall = (PlayerInventory.BallData)item;
					break;
				case EquipmentOption.OptionType.Putter:
					replaced = EquippedClubs.equippedPutter;
					EquippedClubs.equippedPutter = (PlayerInventory.ClubData)item;
					break;
				case EquipmentOption.OptionType.IronSet:
					replaced = EquippedClubs.equippedIronSet;
					EquippedClubs.equippedIronSet = (PlayerInventory.ClubSetData)item;
					break;
				default:
					// A full bag gives up its last optional club.
					if (EquippedClubs.optionalClubs.Count >= optionalSlots.Count && EquippedClubs.optionalClubs.Count > 0)
					{
						replaced = EquippedClubs.optionalClubs[EquippedClubs.optionalClubs.Count - 1];
						EquippedClubs.optionalClubs.Remove((PlayerInventory.ClubData)replaced);
					}
					EquippedClubs.optionalClubs.Add((PlayerInventory.ClubData)item);
					break;
			}
		}
		if (replaced != null)
		{
			replaced.isEquipped = false;
			if (OnUnEquip != null)
			{
				OnUnEquip(replaced);
			}
		}
		selectingOptionalClub = false;
		ShowSlots();
		yield return null;
	}

	/// <summary>
	/// Gives the slot its tab and reports clicks on it.
	/// </summary>
	private void SetSlot(EquipmentBagItem slot, EquipmentOption.OptionType optionType, PlayerInventory.EquipmentType equipmentType)
	{
		slot.type = optionType;
		slot.equipmentType = equipmentType;
		UIEventListener.Get(slot.gameObject).onClick += delegate { OnSlotClicked(slot); };
	}

	private void OnSlotClicked(EquipmentBagItem slot)
	{
		selectingOptionalClub = optionalSlots.Contains(slot as EquipmentClub);
		if (OnClubSelection != null)
		{
			OnClubSelection(slot);
		}
	}

	/// <summary>
	/// An empty required slot is marked missing.
	/// </summary>
	private void ShowSlots()
	{
		ShowSlot(bagSlot, EquippedClubs.equippedBag, true);
		ShowSlot(ballSlot, EquippedClubs.equippedBall, true);
		ShowSlot(putterSlot, EquippedClubs.equippedPutter, true);
		ShowSlot(ironSetSlot, EquippedClubs.equippedIronSet, true);
		for (int i = 0; i < optionalSlots.Count; i++)
		{
			ShowSlot(optionalSlots[i], i < EquippedClubs.optionalClubs.Count ? EquippedClubs.optionalClubs[i] : null, false);
		}
	}

	private void ShowSlot(EquipmentBagItem slot, PlayerInventory.InventoryData item, bool required)
	{
		if (item == null)
		{
			slot.ClearData();
			if (required)
			{
				slot.SetRequired(requiredColor);
			}
			return;
		}
		slot.Init(item);
		slot.SetColorAndAlpha(filledColor, 1f);
	}
}
