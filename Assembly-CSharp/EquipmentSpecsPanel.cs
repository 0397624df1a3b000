using UnityEngine;

/// <summary>
/// Shows the specs of the item in view on the equipment screen: one spec view for balls, one for
/// club sets and one for single clubs, or the comparison of two items.
/// </summary>
public class EquipmentSpecsPanel : MonoBehaviour
{
	/// <summary>
	/// Spec values run from 0 to 10; sliders show them as 0 to 1.
	/// </summary>
	public const float kMaxSpecValue = 10f;

	public EquipmentBallSpecs ballSpecs;
	public EquipmentClubSetSpecs clubSetSpecs;
	public EquipmentBaseSpecs clubSpecs;

	public static float ClampSpecSlider(float value)
	{
		return Mathf.Clamp01(value / kMaxSpecValue);
	}

	public void Visibility(bool visible)
	{
		gameObject.SetActive(visible);
	}

	/// <summary>
	/// Shows the item's own specs, or with another item given, the difference to it.
	/// </summary>
	public void UpdateSpecsView(PlayerInventory.InventoryData item, PlayerInventory.InventoryData otherItem)
	{
		HideAllSpecPanels();
		EquipmentBaseSpecs specs = SpecsFor(item);
		specs.gameObject.SetActive(true);
		if (otherItem == null)
		{
			specs.ShowSingleSpecs(item);
		}
		else
		{
			specs.ShowCompareSpecs(item, otherItem);
		}
	}

	public void HideAllSpecPanels()
	{
		ballSpecs.gameObject.SetActive(false);
		clubSetSpecs.gameObject.SetActive(false);
		clubSpecs.gameObject.SetActive(false);
	}

	private EquipmentBaseSpecs SpecsFor(PlayerInventory.InventoryData item)
	{
		if (item is PlayerInventory.BallData)
		{
			return ballSpecs;
		}
		if (item is PlayerInventory.ClubSetData)
		{
			return clubSetSpecs;
		}
		return clubSpecs;
	}
}
