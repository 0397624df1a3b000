/*
 * Base behaviour for one equipment slot. A subclass Init fills id, type and imageUrl and then
 * calls LoadImage, which shows the streamed texture, hides the empty-slot label and asks
 * ImageLoader for the image. OnImageLoaded then reveals the category label and swaps the loading
 * animation for the texture. ClearData undoes this by hiding the texture and showing the
 * empty-slot label. The colour methods tint background and gradient together and set the image
 * alpha, and only SetRequired shows the missing-item marker.
 */
using System.Collections.Generic;
using UnityEngine;

public class EquipmentBagItem : MonoBehaviour
{
	public PlayerInventory.EquipmentType equipmentType = PlayerInventory.EquipmentType.Club;

	public UILabel category;

	public UILabel noItemLabel;

	public UISprite background;

	public UISprite gradient;

	public GameObject missingItem;

	public GUIStreamedTexture streamedTexture;
	
	public EquipmentOption.OptionType type;
	
	public string id;
	
	public bool isRequired;

	protected string imageUrl;

	private void Awake()
	{
		// The missing-item marker starts hidden until SetRequired shows it.
		if (this.missingItem) {
			this.missingItem.gameObject.SetActive(false);
		}
	}

	public virtual void Init(PlayerInventory.InventoryData itemData)
	{
	}

	public virtual void ClearData()
	{
		this.imageUrl = string.Empty;
		if (this.category != null) {
			this.category.text = string.Empty;
			this.category.gameObject.SetActive(false);
		}
		this.streamedTexture.Clear();
		this.streamedTexture.gameObject.SetActive(false);
		if (this.noItemLabel != null) {
			this.noItemLabel.gameObject.SetActive(true);
		}
	}

	public void LoadImage()
	{
		this.streamedTexture.gameObject.SetActive(true);
		if (this.noItemLabel != null) {
			this.noItemLabel.gameObject.SetActive(false);
		}
		this.streamedTexture.ShowLoadingAnimation();
		// Removes the texture's earlier loader entry before the new request is queued.
		ImageLoader.instance.Remove(this.streamedTexture);
		ImageLoader.instance.Load(this.streamedTexture, MediaProvider.GetMediaUrl(this.imageUrl), new ImageLoader.TextureCallback(this.OnImageLoaded));
	}

	private void OnImageLoaded(string url, Texture2D texture)
	{
		if (this.category != null) {
			this.category.gameObject.SetActive(true);
		}
		this.streamedTexture.ReplaceLoadingWithStreamedImage(texture);
	}

	public void SetRequired(Color c)
	{
		this.SetBaseColor(c);
		this.missingItem.gameObject.SetActive(true);
		this.SetImageAlpha(1f);
	}

	public void SetHighlight(Color c)
	{
		this.SetBaseColor(c);
		if (this.missingItem) {
			this.missingItem.gameObject.SetActive(false);
		}
		this.SetImageAlpha(1f);
	}

	public void SetColorAndAlpha(Color c, float alpha)
	{
		this.SetBaseColor(c);
		if (this.missingItem) {
			this.missingItem.gameObject.SetActive(false);
		}
		this.SetImageAlpha(alpha);
	}

	private void SetBaseColor(Color c)
	{
		this.background.color = c;
		this.gradient.color = c;
	}

	private void SetImageAlpha(float alpha)
	{
		// Color is a struct, so it is copied, changed and written back.
		Color color = this.streamedTexture.baseTexture.color;
		color.a = alpha;
		this.streamedTexture.baseTexture.color = color;
	}

	private void OnDestroy()
	{
		// Destroying the slot takes its texture out of the loader.
		ImageLoader.instance.Remove(this.streamedTexture);
	}
}
