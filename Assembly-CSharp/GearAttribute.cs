/*
 * Drives one gear stat row made of UI labels. Set shows a plain value, SetUpgrade shows the new
 * value beside the old one in the upgrade colour, and SetHidden or ShowAttribute hide the row. The
 * old value label is optional and null-checked on every use, while the description and current
 * value labels are required.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GearAttribute
{
	public UILabel description;
	public UILabel currentValue;
	public UILabel oldValue;
	public Color currentValueColor = Color.white;
	public Color upgradeValueColor = new Color(0.22352941f, 0.3019608f, 0.36862746f, 1f);
	
	public void Set(KeyValuePair<string, float> pair)
	{
		HideOldValue();
		SetDescription(pair.Key);
		SetValue(pair.Key, pair.Value);
		SetNormalColor();
	}
	
	public void SetUpgrade(KeyValuePair<string, float> pair, float oldValue)
	{
		SetOldValue(pair.Key, oldValue);
		SetValue(pair.Key, pair.Value);
		SetDescription(pair.Key);
		SetUpgradeColor();
		ShowOldValue();
	}
	
	public void SetHidden()
	{
		description.gameObject.SetActive(false);
		currentValue.gameObject.SetActive(false);
		HideOldValue();
	}
	
	public void ShowAttribute(bool show)
	{
		// Toggles the description label's parent, which shows or hides everything under it, unlike
		// SetHidden, which only deactivates the labels.
		description.gameObject.transform.parent.gameObject.SetActive(show);
	}
	
	public void HideOldValue()
	{
		if (oldValue != null)
		{
			oldValue.gameObject.SetActive(false);
		}
	}
	
	public void ShowOldValue()
	{
		if (oldValue != null)
		{
			oldValue.gameObject.SetActive(true);
		}
	}
	
	private void SetDescription(string text)
	{
		description.text = text;
	}
	
	private void SetOldValue(string attributeName, float value)
	{
		if (oldValue != null)
		{
			oldValue.text = string.Format("+{0}{1}", value, PercentageString(attributeName));
		}
	}
	
	private void SetValue(string attributeName, float value)
	{
		// The current value is rounded up but the old value is not, so 12.3 for a percentage
		// attribute shows here as +13% and in SetOldValue as +12.3%.
		currentValue.text = string.Format("+{0}{1}", Mathf.Ceil(value), PercentageString(attributeName));
	}
	
	private void SetNormalColor()
	{
		currentValue.color = currentValueColor;
	}
	
	private void SetUpgradeColor()
	{
		currentValue.color = upgradeValueColor;
	}
	
	private string PercentageString(string attributeName)
	{
		return GearLogic.IsAttributePercentage(attributeName) ? "%" : string.Empty;
	}
}
