/*
 * Option tile for a true/false setting that flips on each click and shows selection 0 for false
 * and 1 for true, so its settings need at least two selections. Changes made elsewhere reach the
 * tile through the option's onChange event.
 */
using UnityEngine;

public class OptionSelectorBoolean : OptionSelector
{
	private OptionsLogic.BoolOption option;

	private bool currentOption;

	public void Init(OptionsLogic.BoolOption option, OptionSetting optionSettings)
	{
		this.option = option;
		InitBase(optionSettings);
	}

	protected override void SetStartOption()
	{
		currentOption = option.Get();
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
	/// The tile is redrawn before the new value is written; any change event that follows reads the
	/// same value back.
	/// </summary>
	protected override void NextOption()
	{
		currentOption = !currentOption;
		SetOption();
		option.Set(currentOption);
	}

	protected override void ChangeOption()
	{
		currentOption = option.Get();
		SetOption();
	}

	/// <summary>
	/// Dims the icon for false and makes it opaque for true.
	/// </summary>
	protected override void TweenOption()
	{
		int groupIndex = ((!currentOption) ? iconDimTweenGroup : iconOpaqueTweenGroup);
		PlayTweenHelper.PlayTweenGroup(playTween, groupIndex, false);
	}

	protected override int OptionIndex()
	{
		return currentOption ? 1 : 0;
	}

	private void OnDestroy()
	{
		option.onChange -= ChangeOption;
	}
}
