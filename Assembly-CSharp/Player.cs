using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using TORRIFEN.DAO.ProShop;

/// <summary>
/// A player's profile, as the game server's profile reply gives it: identity, level, settings,
/// gear, power-ups and country club state. PlayerUpdate tells listeners that it changed.
/// </summary>
[XmlRoot("response")]
public class Player
{
	/// <summary>
	/// A power-up the player holds, such as a slow meter boost, until it expires.
	/// </summary>
	public class PowerUpItem
	{
		[XmlAttribute("Id")]
		public string Id;

		[XmlAttribute("RemoveWhenExpired")]
		public bool removeWhenExpired;

		[XmlIgnore]
		public DateTime? Expires;

		[XmlAttribute("Expires")]
		public string ExpiresString
		{
			get { return Expires.HasValue ? Expires.Value.ToString("o") : null; }
			set { Expires = string.IsNullOrEmpty(value) ? (DateTime?)null : DateTime.Parse(value, null, System.Globalization.DateTimeStyles.AdjustToUniversal | System.Globalization.DateTimeStyles.AssumeUniversal); }
		}

		public bool ShouldRemoveWhenExpired()
		{
			return removeWhenExpired;
		}
	}

	[XmlAttribute("UserId")]
	public string UserId;

	[XmlAttribute("Username")]
	public string Username;

	[XmlAttribute("CsUserId")]
	public int CsUserId;

	[XmlAttribute("CsCountryClubId")]
	public int CsCountryClubId;

	/// <summary>
	/// The player's country, as the name of its flag file.
	/// </summary>
	[XmlAttribute("Region")]
	public string Region;

	[XmlAttribute("Tier")]
	public SubscriptionTier Tier;

	[XmlAttribute("MemberSince")]
	public DateTime MemberSince;

	[XmlElement("PlayerSegment")]
	public PlayerSegment playerSegment;

	[XmlAttribute("CountryClub")]
	public string CountryClub;

	[XmlAttribute("CountryClubLogoImageUrl")]
	public string CountryClubLogoImageUrl;

	[XmlAttribute("MobileAvatarAssetId")]
	public string MobileAvatarAssetId;

	/// <summary>
	/// The language id the player chose.
	/// </summary>
	[XmlAttribute("PreferredLanguage")]
	public TORRIFEN.DAO.GameServer.LanguageId prefferedLanguage;

	[XmlAttribute("Experience")]
	public int Experience;

	[XmlAttribute("ExperienceRequiredThisLevel")]
	public int ExperienceRequiredThisLevel;

	[XmlAttribute("ExperienceRequiredNextLevel")]
	public int ExperienceRequiredNextLevel;

	[XmlAttribute("Level")]
	public int Level;

	[XmlAttribute("CountShotPalShots")]
	public bool CountShotPalShots;

	[XmlAttribute("CountPutterPalPutts")]
	public bool CountPutterPalPutts;

	/// <summary>
	/// 1 when a country club pass is used by itself, 0 when not, null when the player never chose.
	/// </summary>
	[XmlElement("AutoActivateCCPass")]
	public int? autoActivateCCPass;

	[XmlElement("AutoAllowCCPassFund")]
	public int? autoAllowCCPassFund;

	[XmlElement("AutoActivateSponsorship")]
	public int? autoActivateSponsorship;

	[XmlElement("AutoAllowSponsorshipFund")]
	public int? autoAllowSponsorshipFund;

	/// <summary>
	/// True when the player uses the advanced equipment screen.
	/// </summary>
	[XmlAttribute("CustomEquipment")]
	public bool customEquipment;

	[XmlIgnore]
	public bool hasChangedToAdvancedEquipment;

	[XmlIgnore]
	public bool hasChangedToNormalEquipment;

	/// <summary>
	/// Gear codes the player has equipped.
	/// </summary>
	[XmlArray("PlayerEquippedGear"), XmlArrayItem("GearCode")]
	public List<string> playerEquippedGear = new List<string>();

	/// <summary>
	/// Gear codes worn for looks only.
	/// </summary>
	[XmlArray("PlayerAppearanceGear"), XmlArrayItem("GearCode")]
	public List<string> playerAppearanceGear = new List<string>();

	[XmlArray("PowerUpItems"), XmlArrayItem("PowerUpItem")]
	public List<PowerUpItem> PowerUpItems = new List<PowerUpItem>();

	[XmlAttribute("CoinSpinCount")]
	public int CoinSpinCount;

	[XmlAttribute("CoinScratcherCount")]
	public int CoinScratcherCount;

	[XmlArray("TurfWarState"), XmlArrayItem("e")]
	public TurfWarData[] turfWarState;

	[XmlArray("TurfWarLastMatchState"), XmlArrayItem("e")]
	public TurfWarData[] turfWarLastMatchState;

	[XmlIgnore]
	public int CurrentWeeklyDivision;

	[XmlIgnore]
	public int CurrentDivisionGroup;

	[XmlIgnore]
	public int WeeklyCoinEarnings;

	/// <summary>
	/// Set once this week's coin leaderboard standing has been read into the fields above.
	/// </summary>
	[XmlIgnore]
	public bool CoinsPlayerUpdatedDone;

	public event Action<Player> onPlayerUpdate;

	/// <summary>
	/// Tells every listener that the player changed.
	/// </summary>
	public void PlayerUpdate()
	{
		if (onPlayerUpdate != null)
			onPlayerUpdate(this);
	}
}
