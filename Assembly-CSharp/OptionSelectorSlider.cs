/*
 * Two-way binding between a UI slider and a float option: moving the slider writes the option, and
 * a change of the option moves the slider.
 */
using UnityEngine;

public class OptionSelectorSlider : MonoBehaviour
{
	[Header("Slider")]
	public UISlider slider;

	private OptionsLogic.FloatOption option;

	private float currentOption;

	/// <summary>
	/// The slider handler is added before the start value is set, so setting slider.value here may
	/// already write the same value back to the option.
	/// </summary>
	public void Init(OptionsLogic.FloatOption option)
	{
		this.option = option;
		SubscribeToSliderValue();
		SetStartOption();
		SubscribeToChange();
	}

	private void SetStartOption()
	{
		slider.value = option.Get();
	}

	private void OnSliderChange()
	{
		option.Set(slider.value);
	}

	private void SubscribeToSliderValue()
	{
		EventDelegate.Add(slider.onChange, OnSliderChange);
	}

	private void UnsubscribeFromSliderValue()
	{
		EventDelegate.Remove(slider.onChange, OnSliderChange);
	}

	private void SubscribeToChange()
	{
		option.onChange += ChangeOption;
	}

	private void UnsubscribeFromChange()
	{
		option.onChange -= ChangeOption;
	}

	private void ChangeOption()
	{
		slider.value = option.Get();
	}

	/// <summary>
	/// Removes both handlers so neither the slider nor the shared option keeps calling into a
	/// destroyed object.
	/// </summary>
	private void OnDestroy()
	{
		UnsubscribeFromSliderValue();
		UnsubscribeFromChange();
	}
}
