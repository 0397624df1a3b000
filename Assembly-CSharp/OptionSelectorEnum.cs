/*
 * Option tile for a setting with a list of choices, identified by the option's index into
 * optionSettings.selections. A choice with an atlas shows its sprite; a choice without one hides
 * the icon and shows its spriteName as text in stateLabel instead. Each redraw also shows or hides
 * the price section.
 */
using UnityEngine;

public class OptionSelectorEnum : OptionSelector
{
	[Header("Labels")]
	public UILabel stateLabel;

	private OptionsLogic.EnumBaseOption option;

	private int currentOption;

	public void Init(OptionsLogic.EnumBaseOption option, OptionSetting optionSettings)
	{
		this.option = option;
		InitBase(optionSettings);
	}

	protected override void SetStartOption()
	{
		currentOption = option.GetIndex();
		SetOption();
	}

	protected override void SubscribeToChange()
	{
		option.onChange += ChangeOption;
	}

	protected override void UnsubscribeFromChange()
	{
		option.onChange -= ChangeOption;
	}

	/// <summary>
	/// currentOption is not changed here; the new index reaches the tile only when onChange runs
	/// ChangeOption, so this SetOption call redraws the index already held.
	/// </summary>
	protected override void NextOption()
	{
		option.Next();
		SetOption();
	}

	protected override void ChangeOption()
	{
		currentOption = option.GetIndex();
		SetOption();
	}

	protected override void SetOption()
	{
		int optionIndex = OptionIndex();
		SetIcon(optionIndex);
		SetText(optionIndex);
		SetPrice();
	}

	protected override int OptionIndex()
	{
		return currentOption;
	}

	/// <summary>
	/// The icon object is hidden when the choice has no atlas, and the sprite is set only when one
	/// exists.
	/// </summary>
	private void SetIcon(int optionIndex)
	{
		bool hasAtlas = optionSettings.selections[optionIndex].atlas != null;
		base.icon.gameObject.SetActive(hasAtlas);
		if (hasAtlas)
		{
			base.icon.atlas = optionSettings.selections[optionIndex].atlas;
			base.icon.spriteName = optionSettings.selections[optionIndex].spriteName;
		}
	}

	/// <summary>
	/// stateLabel is the text fallback for a choice without an atlas, so it is shown exactly when
	/// the icon is hidden.
	/// </summary>
	private void SetText(int optionIndex)
	{
		stateMessage.text = optionSettings.selections[optionIndex].description;
		bool active = optionSettings.selections[optionIndex].atlas != null;
		stateLabel.gameObject.SetActive(!active);
		if (!active)
		{
			stateLabel.text = optionSettings.selections[optionIndex].spriteName;
		}
	}

	private void OnDestroy()
	{
		option.onChange -= ChangeOption;
	}
}
