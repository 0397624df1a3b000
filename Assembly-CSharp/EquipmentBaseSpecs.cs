/*
 * Base for equipment spec panels. It gives subclasses empty show hooks, colours stat labels while
 * remembering each label's first colour, and loads images tied to this component's lifetime.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class EquipmentBaseSpecs : MonoBehaviour
{
	[Serializable]
	public class BaseSpecs
	{
	}

	public GameObject singleSpecsGO;

	/// <summary>
	/// First colour per label, recorded once so later calls can restore it after red or clear.
	/// </summary>
	private Dictionary<UILabel, Color> labelColors = new Dictionary<UILabel, Color>();

	public virtual void ShowSingleSpecs(PlayerInventory.InventoryData itemData)
	{
	}

	public virtual void ShowCompareSpecs(PlayerInventory.InventoryData itemData, PlayerInventory.InventoryData otherItemData)
	{
	}

	public virtual void Image(Texture2D image, string url)
	{
	}

	public virtual void HideImage()
	{
	}

	/// <summary>
	/// Zero hides the label by colouring it clear. Negatives turn red.
	/// Positives get back the label's first colour and gain a leading plus.
	/// </summary>
	protected void SetLabelFormat(UILabel label, float val)
	{
		if (!labelColors.ContainsKey(label)) {
			labelColors[label] = label.color;
		}
		if (val == 0f) {
			label.color = Color.clear;
		} else if (val < 0f) {
			label.color = Color.red;
		} else {
			label.color = labelColors[label];
			// Prepends to the current text, so the text must be rewritten before each call.
			label.text = label.text.Insert(0, "+");
		}
	}
	
	protected void LoadImage(Action<Texture2D, string> Callback, string imageUrl)
	{
		// The callback passes the original imageUrl, not the resolved media URL the loader
		// reports.
		ImageLoader.instance.Load(this, MediaProvider.GetMediaUrl(imageUrl), new ImageLoader.TextureCallback((url, tex) => { Callback(tex, imageUrl); return; }));
	}

	private void OnDestroy()
	{
		ImageLoader.instance.Remove(this);
	}
}
