/*
 * Fills a post-game prompt panel from config data: the three labels get expanded strings, and the
 * main image is requested from a URL and assigned when the loader calls back. Callers get one
 * click listener covering both buttons and read the opt-out toggle through DontShowThisAgain.
 */
using UnityEngine;
using System.Collections.Generic;

public class CoinRoomPostGamePanel : BasePanel
{
	#region public properties
	[Header("Labels")]
	public UILabel titleLabel;
	public UILabel bodyLabel;
	public UILabel buttonLabel;

	[Header("Buttons")]
	public UIButton linkButton;
	public UIButton closeButton;
	public UIToggle dontShowAgainToggle;

	[Header("Textures")]
	public UITexture mainTexture;
	#endregion

	#region class methods
	/// <summary>
	/// A new listener is created on each call and attached to both the link and close buttons.
	/// </summary>
	public ClickListener CreateClickListener()
	{
		ClickListener clickListener = new ClickListener ();
		clickListener.Attach (linkButton);
		clickListener.Attach (closeButton);

		return clickListener;
	}

	public void Init(MobileConfigVars.Advertisement.CoinRoomPostGamePrompt promptData, bool allowHidePromptToggle)
	{
		titleLabel.text = StringTable.GetExpandedString (promptData.titleTextStringId);
		bodyLabel.text = StringTable.GetExpandedString (promptData.bodyTextStringId);
		buttonLabel.text = StringTable.GetExpandedString (promptData.buttonTextStringId);

		// Reset on every Init, so while the toggle is hidden DontShowThisAgain returns false.
		dontShowAgainToggle.value = false;
		if (!allowHidePromptToggle)
		{
			//hide player's ability to hide this type of prompt
			dontShowAgainToggle.gameObject.SetActive (false);
		}

		LoadMainTexture (promptData.imageUrl);
	}

	public bool DontShowThisAgain()
	{
		return dontShowAgainToggle.value;
	}
	#endregion

	#region local methods
	private void LoadMainTexture(string url) 
	{
		// The panel passes itself to the loader along with the URL; OnDestroy calls Remove with
		// that same panel.
		ImageLoader.instance.Load(this, MediaProvider.GetTabletMediaUrl(url), OnLoadMainTexture);
	}

	private void OnLoadMainTexture(string url, Texture2D texture) 
	{
		// Runs when the loader delivers the texture, which can be after Init has returned.
		mainTexture.mainTexture = texture;
	}
	private void OnDestroy() 
	{
		ImageLoader.instance.Remove(this);
	}
	#endregion
}
