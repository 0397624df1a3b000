// Stand-in for NGUI's controls: buttons and their colour states, toggles, text inputs, and the
// progress bar with the slider and scroll bar built on it. Each keeps its value; a click on a
// button fires its onClick and a click on a toggle flips it.
using System.Collections.Generic;
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	public enum State
	{
		Normal,
		Hover,
		Pressed,
		Disabled
	}

	/// <summary>Sets the state the button shows; nothing is drawn, so nothing is kept.</summary>
	public void SetState(State state, bool instant)
	{
	}
}

public class UIButton : UIButtonColor
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	private bool clickable = true;

	/// <summary>Whether a click reaches onClick: the button takes clicks and the component is enabled.</summary>
	public bool isEnabled
	{
		get { return clickable && enabled; }
		set
		{
			clickable = value;
			SetState(value ? State.Normal : State.Disabled, true);
		}
	}

	private void OnClick()
	{
		if (isEnabled)
			EventDelegate.Execute(onClick);
	}

	internal override Object CloneObject()
	{
		UIButton copy = (UIButton)base.CloneObject();
		copy.onClick = new List<EventDelegate>(onClick);
		return copy;
	}
}

public class UIToggle : MonoBehaviour
{
	/// <summary>The toggle whose onChange is firing.</summary>
	public static UIToggle current;

	public List<EventDelegate> onChange = new List<EventDelegate>();
	private bool state;

	public bool value
	{
		get { return state; }
		set { Set(value, true); }
	}

	/// <summary>Sets the state; when it changes and notify is true, onChange fires with this toggle as current.</summary>
	public void Set(bool state, bool notify)
	{
		if (this.state == state)
			return;
		this.state = state;
		if (!notify)
			return;
		UIToggle previous = current;
		current = this;
		try
		{
			EventDelegate.Execute(onChange);
		}
		finally
		{
			current = previous;
		}
	}

	private void OnClick()
	{
		if (enabled)
			value = !value;
	}

	internal override Object CloneObject()
	{
		UIToggle copy = (UIToggle)base.CloneObject();
		copy.onChange = new List<EventDelegate>(onChange);
		return copy;
	}
}

public class UIInput : MonoBehaviour
{
	/// <summary>The text shown while the input is empty.</summary>
	public string defaultText = "";

	/// <summary>The most characters the input holds; 0 for no limit.</summary>
	public int characterLimit;

	private string typed = "";

	/// <summary>The text typed in, cut to the character limit.</summary>
	public string value
	{
		get { return typed; }
		set
		{
			typed = value ?? "";
			if (characterLimit > 0 && typed.Length > characterLimit)
				typed = typed.Substring(0, characterLimit);
		}
	}
}

public class UIProgressBar : MonoBehaviour
{
	/// <summary>The widget that shows the filled part.</summary>
	public UIWidget foregroundWidget;

	public List<EventDelegate> onChange = new List<EventDelegate>();
	private float amount;

	/// <summary>The fill from 0 to 1; a change fires onChange.</summary>
	public float value
	{
		get { return amount; }
		set
		{
			float clamped = Mathf.Clamp01(value);
			if (clamped == amount)
				return;
			amount = clamped;
			EventDelegate.Execute(onChange);
		}
	}

	/// <summary>Brings the bar's look up to its value at once; nothing is drawn, so there is nothing to do.</summary>
	public void ForceUpdate()
	{
	}

	internal override Object CloneObject()
	{
		UIProgressBar copy = (UIProgressBar)base.CloneObject();
		copy.onChange = new List<EventDelegate>(onChange);
		return copy;
	}
}

public class UISlider : UIProgressBar
{
}

public class UIScrollBar : UIProgressBar
{
}
