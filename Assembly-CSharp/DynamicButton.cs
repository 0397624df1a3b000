using UnityEngine;

/// <summary>
/// A tab button that shows whether its tab is the selected one; it sits on the button's object.
/// </summary>
public class DynamicButton : MonoBehaviour
{
	public GameObject activatedState;
	public GameObject deactivatedState;

	public UIButton button
	{
		get { return GetComponent<UIButton>(); }
	}

	public void SetActivated()
	{
		activatedState.SetActive(true);
		deactivatedState.SetActive(false);
	}

	public void SetDeactivated()
	{
		activatedState.SetActive(false);
		deactivatedState.SetActive(true);
	}
}
