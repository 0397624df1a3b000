/*
 * Builds the promo panel used by SkytrakBillboardCommand. It anchors itself, loads a course image
 * from the promo asset's URL through ImageLoader, then shows itself. It hands out a click listener
 * over its play, return and join buttons, whose names are set on Awake so the command can tell
 * taps apart.
 */
using UnityEngine;
using TORRIFEN.DAO.ProShop;

public class SkytrakBillboardEntry : TopHomeMenuBillboard
{
	[Header("GameObjects")]
	public GameObject 	newIcon;
	
	[Header("Textures")]
	public UITexture  	courseGFX;
	public UITexture	logo;
	
	[Header("Buttons")]
	public UIButton		playButton;
	public UIButton		mobileModeButton;
	public UIButton		joinButton;
	
	[Header("Labels")]
	public UILabel 		courseName;
	public UILabel 		courseLocation;
	
	public GameObject 	promoContainer;	

	/// <summary>
	/// The buttons carry the names SkytrakBillboardCommand tells taps apart by.
	/// </summary>
	private void Awake()
	{
		playButton.name = "ButtonPlay";
		joinButton.name = "Button_JoinTournament";
		mobileModeButton.name = "ButtonReturn";
	}

	public void Init(Transform anchor)
	{
		// Anchors to the given transform first, then strips the clone suffix from the instantiated
		// object's name.
		Anchor(anchor);
		RemoveCloneFromName();
	}

	public void PopulatePanel(PromoAsset promoAsset)
	{
		// With no promo, nothing is loaded into courseGFX, the promo container is hidden, yet the
		// panel itself is still activated.
		if (promoAsset != null)
		{
			string url = MediaProvider.GetPromoUrl(promoAsset.assetUrl);
			ImageLoader.instance.Load(this, url, courseGFX, ImageLoader.Flags.None);
		}
		
		promoContainer.SetActive(promoAsset != null);
		gameObject.SetActive(true);
	}

	public ClickListener CreateClickListener()
	{
		// The listener watches all three buttons; the command yields on it and Pop returns the
		// tapped button.
		ClickListener click = new ClickListener();
		click.Attach(playButton);
		click.Attach(mobileModeButton);
		click.Attach(joinButton);
		return click;
	}
}
