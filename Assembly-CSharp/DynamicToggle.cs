using UnityEngine;

/// <summary>
/// A toggle that can be offered or withheld: while this component is disabled the toggle takes
/// no clicks and its label is greyed.
/// </summary>
public class DynamicToggle : MonoBehaviour
{
	public UIToggle toggle;
	public UILabel label;
	public Color enabledColor = Color.white;
	public Color disabledColor = new Color(0.5f, 0.5f, 0.5f);

	public void Enable()
	{
		enabled = true;
		Show(true);
	}

	public void Disable()
	{
		enabled = false;
		Show(false);
	}

	public void SetLabel(string text)
	{
		label.text = text;
	}

	private void OnEnable()
	{
		Show(true);
	}

	private void OnDisable()
	{
		Show(false);
	}

	private void Show(bool offered)
	{
		toggle.enabled = offered;
		label.color = offered ? enabledColor : disabledColor;
	}
}
