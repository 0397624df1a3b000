/*
 * Base for a clickable option tile that shows a header, an icon and a state message for the
 * current choice of a setting. Subclasses call InitBase, which sets the header, asks the subclass
 * for its start value, subscribes to changes and starts a loop that advances the choice on each
 * click. The virtual hooks do nothing here. SetOption reads the entry of optionSettings.selections
 * at the index from OptionIndex, so that list needs an entry for every index a subclass returns.
 */
using System.Collections;
using UnityEngine;

public class OptionSelector : MonoBehaviour
{
	[Header("Sections")]
	public GameObject priceSection;

	[Header("Sprites")]
	public UISprite icon;

	public UISprite headerColor;

	[Header("Labels")]
	public UILabel header;

	public UILabel stateMessage;

	public UILabel priceLabel;

	[Header("Collider")]
	public BoxCollider boxCollider;

	[Header("Tweens")]
	public UIPlayTween playTween;

	/// <summary>
	/// Group numbers passed to PlayTweenHelper: subclasses use the icon pair to fade the icon, and
	/// SetActiveState uses the active pair.
	/// </summary>
	public int iconOpaqueTweenGroup = 10;

	public int iconDimTweenGroup = -10;

	public int activeTweenGroup = 20;

	public int inactiveTweenGroup = -20;

	protected OptionSetting optionSettings;

	/// <summary>
	/// Disabling the collider stops the tile from taking clicks; the matching tween group plays
	/// either way.
	/// </summary>
	public void SetActiveState(bool isActive)
	{
		if (boxCollider)
		{
			boxCollider.enabled = isActive;
		}
		int groupIndex = ((!isActive) ? inactiveTweenGroup : activeTweenGroup);
		PlayTweenHelper.PlayTweenGroup(playTween, groupIndex, false);
	}

	public void SetVisible(bool isVisible)
	{
		base.gameObject.SetActive(isVisible);
	}

	/// <summary>
	/// optionSettings must be stored first, because SetOptionBase and SetStartOption both read it.
	/// </summary>
	protected void InitBase(OptionSetting optionSettings)
	{
		this.optionSettings = optionSettings;
		SetOptionBase();
		SetStartOption();
		SubscribeToChange();
		StartCoroutine(ListenForClick());
	}

	/// <summary>
	/// Runs for the object's whole life: each pass waits on the click listener as a coroutine, pops
	/// it, then advances to the next choice.
	/// </summary>
	private IEnumerator ListenForClick()
	{
		ClickListener click = new ClickListener();
		click.Attach(base.gameObject);
		while (true)
		{
			yield return StartCoroutine(click);
			click.Pop();
			NextOption();
		}
	}

	private void SetOptionBase()
	{
		header.text = optionSettings.header;
		// With no header color set, the sprite keeps its current color.
		if (optionSettings.headerColor.HasValue)
		{
			headerColor.color = optionSettings.headerColor.Value;
		}
	}

	protected virtual void SetStartOption()
	{
	}

	protected virtual void SubscribeToChange()
	{
	}

	protected virtual void UnsubscribeFromChange()
	{
	}

	protected virtual void NextOption()
	{
	}

	protected virtual void ChangeOption()
	{
	}

	protected virtual void TweenOption()
	{
	}

	/// <summary>
	/// Returns 0 here, so a subclass that does not override this always shows the first selection.
	/// </summary>
	protected virtual int OptionIndex()
	{
		return 0;
	}

	protected virtual void SetOption()
	{
		int index = OptionIndex();
		icon.atlas = optionSettings.selections[index].atlas;
		icon.spriteName = optionSettings.selections[index].spriteName;
		stateMessage.text = optionSettings.selections[index].description;
		// hasFadeTween is true unless the settings turn it off.
		if (optionSettings.hasFadeTween)
		{
			TweenOption();
		}
	}

	protected void SetPrice()
	{
		// Hides the price section when no price is set; the label text is written only when a
		// price exists.
		bool hasPrice = optionSettings.price.HasValue;
		if (priceSection)
		{
			priceSection.gameObject.SetActive(hasPrice);
		}
		if (priceLabel && hasPrice)
		{
			priceLabel.text = optionSettings.price.Value.ToString();
		}
	}

	private void OnDestroy()
	{
		UnsubscribeFromChange();
	}
}
