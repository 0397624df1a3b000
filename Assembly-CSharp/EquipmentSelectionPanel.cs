using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scrolling list of the items owned under the selected tab. The item centred is the one in
/// view; the equip button equips it, or takes an optional club out of the bag. Items in the bag
/// are highlighted.
/// </summary>
public class EquipmentSelectionPanel : MonoBehaviour
{
	public UIGrid grid;
	public UICenterOnChild centerOnChild;
	public GameObject bagPrefab;
	public GameObject ballPrefab;
	public GameObject clubPrefab;
	public GameObject clubSetPrefab;
	public UIButton equipButton;
	public UILabel equipButtonLabel;
	public UIPlayTween playTween;
	public int fadeInTweenGroup = 10;
	public int fadeOutTweenGroup = -10;
	public Color equippedColor = Color.white;
	public Color normalColor = Color.black;

	public event Action<PlayerInventory.InventoryData> OnEquip;
	public event Action<PlayerInventory.InventoryData> OnClubChange;

	public PlayerInventory.InventoryData ItemInView { get; private set; }

	public GameObject currentSelectionGO { get; private set; }

	private PlayerInventory inventory;
	private readonly Dictionary<GameObject, PlayerInventory.InventoryData> elements = new Dictionary<GameObject, PlayerInventory.InventoryData>();
	private bool locked;

	public void Init(EquipmentCommand.OpenAs openAs, PlayerInventory inventory)
	{
		this.inventory = inventory;
		centerOnChild.onCenter = OnCenter;
		EventDelegate.Set(equipButton.onClick, OnEquipClicked);
		CreateElements();
	}

	/// <summary>
	/// Builds the list for the inventory's selected tab; nothing is in view until one is centred.
	/// </summary>
	public void CreateElements()
	{
		foreach (GameObject element in elements.Keys)
		{
			NGUITools.Destroy(element);
		}
		elements.Clear();
		currentSelectionGO = null;
		ItemInView = null;
		foreach (PlayerInventory.InventoryData item in inventory.items)
		{
			if (item.optionType == inventory.selectedTab)
			{
				EquipmentBagItem view = CreateView(item);
				view.name = item.id;
				view.Init(item);
				elements[view.gameObject] = item;
				ShowEquipped(view, item);
			}
		}
		grid.Reposition();
	}

	public IEnumerator FadeOutElements()
	{
		yield return StartCoroutine(PlayTweenHelper.PlayTweenAndWaitForFinish(playTween, fadeOutTweenGroup, AnimationOrTween.Direction.Forward));
	}

	/// <summary>
	/// With centerFirst the first item is brought into view before the list fades in.
	/// </summary>
	public IEnumerator FadeInElements(bool centerFirst)
	{
		if (centerFirst && grid.transform.childCount > 0)
		{
			centerOnChild.CenterOn(grid.transform.GetChild(0));
		}
		yield return StartCoroutine(PlayTweenHelper.PlayTweenAndWaitForFinish(playTween, fadeInTweenGroup, AnimationOrTween.Direction.Forward));
	}

	public void RecenterOnItemWithId(string id)
	{
		Transform element = grid.transform.Find(id);
		if (element != null)
		{
			centerOnChild.CenterOn(element);
		}
	}

	/// <summary>
	/// Required items (bag, ball, putter, iron set) cannot be taken out of the bag, only replaced.
	/// </summary>
	public void UpdateEquipButton(PlayerInventory.InventoryData item)
	{
		equipButtonLabel.text = StringTable.GetString(item.isEquipped ? "Equipment.Unequip" : "Equipment.Equip");
		equipButton.isEnabled = !locked && !(item.isEquipped && IsRequired(item));
	}

	/// <summary>
	/// Shows whether the item is in the bag now.
	/// </summary>
	public void EquipOrUnEquip(PlayerInventory.InventoryData item)
	{
		foreach (KeyValuePair<GameObject, PlayerInventory.InventoryData> element in elements)
		{
			if (element.Value.id == item.id)
			{
				ShowEquipped(element.Key.GetComponent<EquipmentBagItem>(), item);
			}
		}
	}

	/// <summary>
	/// While locked the equip button takes no clicks.
	/// </summary>
	public void Lock(bool locked)
	{
		this.locked = locked;
		equipButton.isEnabled = !locked;
	}

	private EquipmentBagItem CreateView(PlayerInventory.InventoryData item)
	{
		if (item is PlayerInventory.BagData)
		{
			return NGUITools.AddChild(grid.gameObject, bagPrefab).GetComponent<EquipmentBag>();
		}
		if (item is PlayerInventory.BallData)
		{
			return NGUITools.AddChild(grid.gameObject, ballPrefab).GetComponent<EquipmentBall>();
		}
		if (item is PlayerInventory.ClubSetData)
		{
			return NGUITools.AddChild(grid.gameObject, clubSetPrefab).GetComponent<EquipmentClubSet>();
		}
		return NGUITools.AddChild(grid.gameObject, clubPrefab).GetComponent<EquipmentClub>();
	}

	private void ShowEquipped(EquipmentBagItem view, PlayerInventory.InventoryData item)
	{
		if (item.isEquipped)
		{
			view.SetHighlight(equippedColor);
		}
		else
		{
			view.SetColorAndAlpha(normalColor, 1f);
		}
	}

	private static bool IsRequired(PlayerInventory.InventoryData item)
	{
		switch (item.optionType)
		{
			case EquipmentOption.OptionType.Bag:
			case EquipmentOption.OptionType.Ball:
			case EquipmentOption.OptionType.Putter:
			case EquipmentOption.OptionType.IronSet:
				return true;
			default:
				return false;
		}
	}

	private void OnCenter(GameObject centered)
	{
		PlayerInventory.InventoryData item;
		currentSelectionGO = centered;
		ItemInView = centered != null && elements.TryGetValue(centered, out item) ? item : null;
		if (ItemInView != null)
		{
			UpdateEquipButton(ItemInView);
		}
		if (OnClubChange != null)
		{
			OnClubChange(ItemInView);
		}
	}

	/// <summary>
	/// The item is reported already marked with the state asked for: equipped, or out of the bag.
	/// </summary>
	private void OnEquipClicked()
	{
		if (!locked && ItemInView != null && OnEquip != null)
		{
			ItemInView.isEquipped = !ItemInView.isEquipped;
			OnEquip(ItemInView);
		}
	}
}
