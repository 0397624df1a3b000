using UnityEngine;

/// <summary>
/// Gear sponsors: their definitions (GearConfigRepository), the player's active sponsor (the
/// last one activated, PlayerPrefs "sponsor.lastSponsorCode") and their logos.
/// </summary>
public static class SponsorLogic
{
	private const string kLastSponsorCodeKey = "sponsor.lastSponsorCode";

	/// <summary>
	/// Set while the sponsorship introduction leads the player on to a coin game.
	/// </summary>
	public static bool ShowSponsorFTE { get; set; }

	public static SponsorDef ActiveSponsorDef
	{
		get { return FindSponsorDef(PlayerPrefs.GetString(kLastSponsorCodeKey, string.Empty)); }
	}

	public static SponsorDef FindSponsorDef(string code)
	{
		return GearConfigRepository.instance.GearConfig.sponsorDefs.Find(s => s.code == code);
	}

	/// <summary>
	/// The small logo of the gear's brand; empty for unbranded gear.
	/// </summary>
	public static string BrandLogoSmall(GearDef gearDef)
	{
		if (string.IsNullOrEmpty(gearDef.brand))
			return string.Empty;
		return MediaProvider.GetProShopLogoUrl("brands/" + gearDef.brand + "_small.png");
	}

	public static string SponsorLogoMedium(string code)
	{
		return MediaProvider.GetProShopLogoUrl("sponsors/" + code + "_medium.png");
	}
}
