/*
 * Option tile for the language setting, stored as an integer index into the languages known to
 * LocalizationLogic. Each click moves to the next index, wrapping to zero, and the tile shows the
 * language's display name and its short name with capitalized first letters.
 */
using UnityEngine;

public class OptionSelectorLanguage : OptionSelector
{
	[Header("Labels")]
	public UILabel stateLabel;

	private OptionsLogic.IntOption option;

	private int currentOption;

	public void Init(OptionsLogic.IntOption option, OptionSetting optionSettings)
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

	protected override void NextOption()
	{
		// Example with three languages: index 2 becomes 3, which is not below the count, so it
		// wraps to 0.
		currentOption++;
		if (currentOption >= LocalizationLogic.numberOfLanguages)
		{
			currentOption = 0;
		}
		option.Set(currentOption);
		SetOption();
	}

	protected override void ChangeOption()
	{
		currentOption = option.Get();
		SetOption();
	}

	/// <summary>
	/// Skips the base icon and selections lookup, so this tile needs no selections list.
	/// </summary>
	protected override void SetOption()
	{
		SetText(OptionIndex());
	}

	protected override int OptionIndex()
	{
		return currentOption;
	}

	private void SetText(int optionIndex)
	{
		LanguageConfig.LanguageAssetDef languageDefByIndex = LocalizationLogic.GetLanguageDefByIndex(optionIndex);
		stateMessage.text = languageDefByIndex.displayName;
		stateLabel.text = StringHelper.CapitalizeFirstLetters(languageDefByIndex.shortName);
	}

	private void OnDestroy()
	{
		option.onChange -= ChangeOption;
	}
}
