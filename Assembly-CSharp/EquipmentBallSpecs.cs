/*
 * Fills the ball stat panel. ShowSingleSpecs puts one ball's distance, feel, spin and durability
 * on sliders and signed labels. ShowCompareSpecs puts the other ball's values on the sliders,
 * writes this-minus-other differences to the labels, and has SetLabelFormat colour them. Both keep
 * the balls they were given in the single and compare fields. Only the singleSpecs widget group is
 * filled, and a durability of -1 is treated as unlimited in both views.
 */
using System;
using UnityEngine;

public class EquipmentBallSpecs : EquipmentBaseSpecs 
{
	[Serializable]
	public class SingleBallSpecs
	{
		public UISlider distanceSlider;

		public UISlider spinSlider;

		public UISlider feelSlider;

		public UISlider durabilitySlider;

		public UILabel distanceLabel;

		public UILabel spinLabel;

		public UILabel feelLabel;

		public UILabel durationLabel;
	}

	[Serializable]
	public class CompareBallSpecs : EquipmentBallSpecs.SingleBallSpecs
	{
		public UILabel distanceComparison;

		public UILabel spinComparison;

		public UILabel feelComparison;

		public UILabel durationComparison;
	}
	
	[Serializable]
	public class SingleSpecs : EquipmentBaseSpecs.BaseSpecs
	{
		public EquipmentBallSpecs.SingleBallSpecs ballSpecsSingle;
	}

	[Serializable]
	public class CompareSpecs : EquipmentBaseSpecs.BaseSpecs
	{
		public EquipmentBallSpecs.CompareBallSpecs ballSpecsCompare;
	}

	/// <summary>
	/// The one widget group that both show methods write to.
	/// </summary>
	public EquipmentBallSpecs.SingleSpecs singleSpecs;

	public PlayerInventory.BallData single;

	public PlayerInventory.BallData compare;

	public override void ShowSingleSpecs(PlayerInventory.InventoryData itemData)
	{
		// itemData must be BallData, since the as-cast gives null for any other type and the stats
		// are read straight off it.
		PlayerInventory.BallData ball = this.single = (itemData as PlayerInventory.BallData);
		if (this.singleSpecs.ballSpecsSingle.distanceSlider) {
			this.singleSpecs.ballSpecsSingle.distanceSlider.value = EquipmentSpecsPanel.ClampSpecSlider(ball.ballSetDef.inventoryDisplay.Distance);
		}
		if (this.singleSpecs.ballSpecsSingle.feelSlider) {
			this.singleSpecs.ballSpecsSingle.feelSlider.value = EquipmentSpecsPanel.ClampSpecSlider(ball.ballSetDef.inventoryDisplay.Feel);
		}
		if (this.singleSpecs.ballSpecsSingle.spinSlider) {
			this.singleSpecs.ballSpecsSingle.spinSlider.value = EquipmentSpecsPanel.ClampSpecSlider(ball.ballSetDef.inventoryDisplay.Spin);
		}
		if (this.singleSpecs.ballSpecsSingle.durabilitySlider) {
			// A durability of -1 hides the slider rather than clamping it; any other value sets
			// and shows it.
			if (this.single.ballSetDef.inventoryDisplay.Durability == -1f) {
				this.singleSpecs.ballSpecsSingle.durabilitySlider.gameObject.SetActive(false);
			} else {
				this.singleSpecs.ballSpecsSingle.durabilitySlider.value = EquipmentSpecsPanel.ClampSpecSlider(ball.ballSetDef.inventoryDisplay.Durability);
				this.singleSpecs.ballSpecsSingle.durabilitySlider.gameObject.SetActive(true);
			}
		}
		this.singleSpecs.ballSpecsSingle.distanceLabel.text = StringHelper.FloatToMathSignString(this.single.ballSetDef.inventoryDisplay.Distance);
		this.singleSpecs.ballSpecsSingle.spinLabel.text = StringHelper.FloatToMathSignString(this.single.ballSetDef.inventoryDisplay.Spin);
		this.singleSpecs.ballSpecsSingle.feelLabel.text = StringHelper.FloatToMathSignString(this.single.ballSetDef.inventoryDisplay.Feel);
		// Durability -1 shows the string-table text under UNLIM instead of a number.
		this.singleSpecs.ballSpecsSingle.durationLabel.text = ((this.single.ballSetDef.inventoryDisplay.Durability != -1f) ? StringHelper.FloatToMathSignString(this.single.ballSetDef.inventoryDisplay.Durability) : StringTable.GetString("UNLIM"));
	}

	public override void ShowCompareSpecs(PlayerInventory.InventoryData itemData, PlayerInventory.InventoryData otherItemData)
	{
		PlayerInventory.BallData ball = this.single = (itemData as PlayerInventory.BallData);
		// otherItemData must also be BallData; the sliders show its values, not those of itemData.
		PlayerInventory.BallData otherBall = this.compare = (otherItemData as PlayerInventory.BallData);
		if (this.singleSpecs.ballSpecsSingle.distanceSlider) {
			this.singleSpecs.ballSpecsSingle.distanceSlider.value = EquipmentSpecsPanel.ClampSpecSlider(otherBall.ballSetDef.inventoryDisplay.Distance);
		}
		if (this.singleSpecs.ballSpecsSingle.feelSlider) {
			this.singleSpecs.ballSpecsSingle.feelSlider.value = EquipmentSpecsPanel.ClampSpecSlider(otherBall.ballSetDef.inventoryDisplay.Feel);
		}
		if (this.singleSpecs.ballSpecsSingle.spinSlider) {
			this.singleSpecs.ballSpecsSingle.spinSlider.value = EquipmentSpecsPanel.ClampSpecSlider(otherBall.ballSetDef.inventoryDisplay.Spin);
		}
		// For example, distance 5 against 3 gives 2, whose formatted text SetLabelFormat prefixes
		// with a plus; 3 against 5 gives -2 and turns red, and equal values give 0 and go clear.
		float difference = ball.ballSetDef.inventoryDisplay.Distance - otherBall.ballSetDef.inventoryDisplay.Distance;
		this.singleSpecs.ballSpecsSingle.distanceLabel.text = StringHelper.FloatToMathSignString(difference);
		this.SetLabelFormat(this.singleSpecs.ballSpecsSingle.distanceLabel, difference);
		// If either ball is unlimited, the label reads the unlimited text and the difference is 0, so
		// SetLabelFormat makes the label clear.
		bool unlimited = ball.ballSetDef.inventoryDisplay.Durability == -1f || otherBall.ballSetDef.inventoryDisplay.Durability == -1f;
		difference = (unlimited ? 0f : (ball.ballSetDef.inventoryDisplay.Durability - otherBall.ballSetDef.inventoryDisplay.Durability));
		this.singleSpecs.ballSpecsSingle.durationLabel.text = (unlimited ? StringTable.GetString("UNLIM") : StringHelper.FloatToMathSignString(difference));
		this.SetLabelFormat(this.singleSpecs.ballSpecsSingle.durationLabel, difference);
		// Feel and spin follow the same subtract, format and colour steps as distance.
		difference = ball.ballSetDef.inventoryDisplay.Feel - otherBall.ballSetDef.inventoryDisplay.Feel;
		this.singleSpecs.ballSpecsSingle.feelLabel.text = StringHelper.FloatToMathSignString(difference);
		this.SetLabelFormat(this.singleSpecs.ballSpecsSingle.feelLabel, difference);
		difference = ball.ballSetDef.inventoryDisplay.Spin - otherBall.ballSetDef.inventoryDisplay.Spin;
		this.singleSpecs.ballSpecsSingle.spinLabel.text = StringHelper.FloatToMathSignString(difference);
		this.SetLabelFormat(this.singleSpecs.ballSpecsSingle.spinLabel, difference);
	}
}
