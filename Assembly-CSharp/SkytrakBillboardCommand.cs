/*
 * Shows the SkyTrak billboard panel and waits for the player to tap one of its three buttons,
 * recording the choice in result. RunInternal creates the panel hidden, starts the inherited promo
 * request with one of two promo names picked by SwingDeviceManager.IsEvritixMode, then blocks on
 * the panel's click listener. When the request completes, the overridden population step fills and
 * reveals the panel.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SkytrakBillboardCommand : SpecialBillboardCommand
{
	public enum Result
	{
		Return,
		Play,
		Tournament
	}	
	
	private SkytrakBillboardEntry skytrakBillboardEntry;
	public string clickName;
	public Result result;
	
	private readonly string kSkyTrakPromo = "Unity_SkyTrak_A";
	private readonly string kEvriTixPromo = "Unity_EvriTix_A";
	
	
	public static SkytrakBillboardCommand Create(BaseCommand parent, Transform anchor)
	{
		// The generic base Create returns the instance typed as BaseCommand, hence the cast.
		SkytrakBillboardCommand instance = BaseCommand.Create<SkytrakBillboardCommand>(parent) as SkytrakBillboardCommand;

		instance.anchor = anchor;
		return instance;
	}
		
	protected override IEnumerator RunInternal()
	{		
		skytrakBillboardEntry = PanelFactory.Instance().CreateSkytrakBillboardPanel();
		skytrakBillboardEntry.Init(anchor);
		// Kept hidden until PopulatePanel activates it, which runs once the promo request
		// completes, whether or not a promo came back.
		skytrakBillboardEntry.gameObject.SetActive(false);
		
		LoadPromo(SwingDeviceManager.IsEvritixMode ? kEvriTixPromo : kSkyTrakPromo);
		
		ClickListener click = skytrakBillboardEntry.CreateClickListener();
		yield return StartCoroutine(click);
		
		GameObject clickTarget = click.Pop();
		clickName = clickTarget.name;
		// The names are assigned in SkytrakBillboardEntry.Awake; a name matching no case leaves
		// result unchanged.
		switch(clickName)
		{
		case "ButtonReturn":
			result = Result.Return;
			break;
		case "ButtonPlay":
			result = Result.Play;
			break;
		case "Button_JoinTournament":
			result = Result.Tournament;
			break;
		}
	}
	
	/// <summary>
	/// Replaces the base step entirely: no null check and no tournament lookup, so a null
	/// promoAsset still shows the panel with its promo container hidden.
	/// </summary>
	protected override IEnumerator PopulatePromoAssetsAux()
	{
		while (!gameObject.activeInHierarchy)
		{
			yield return null;
		}
		
		skytrakBillboardEntry.PopulatePanel(promoAsset);
	}
	
	protected override void OnDestroy()
	{
		if (skytrakBillboardEntry != null)
		{
			skytrakBillboardEntry.Destroy();
		}
	}
}
