/*
 * Mirrors a gearConfig XML document read by XmlSerializer: sponsorship settings, per-level upgrade
 * cost tables, set bonuses, sponsor and gear definitions and the default gear codes.
 * GearConfigRepository.Add sorts the set bonus and sponsor lists after loading. That sort expects
 * setBonuses, each setBonusEntries list and sponsorDefs to be present.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

[XmlRoot("gearConfig")]
public class GearConfig
{
	public class SponsorshipSettings
	{
		[XmlAttribute("duration")]
		public int duration;

		[XmlAttribute("cooldown")]
		public int cooldown;

		[XmlAttribute("activationCost")]
		public int activationCost;

		[XmlAttribute("proratedCostMin")]
		public int proratedCostMin;

		[XmlAttribute("proratedCostMax")]
		public int proratedCostMax;

		[XmlAttribute("weeklyWinResetDay")]
		public int weeklyWinResetDay;

		[XmlAttribute("weeklyWinResetHour")]
		public int weeklyWinResetHour;

		[XmlAttribute("apparelAppearanceCredits")]
		public int apparelAppearanceCredits;
	}

	public class UpgradeCost
	{
		[XmlAttribute("level")]
		public int level;

		[XmlAttribute("coinCost")]
		public int coinCost;

		[XmlAttribute("cardCost")]
		public int cardCost;
	}

	public class SetBonusEntry : IXmlSerializable
	{
		public System.Xml.Schema.XmlSchema GetSchema()
		{
			return null;
		}

		/// <summary>
		/// ReadXml hands attribute reading to XmlHelper.ReadAttributes instead of the default
		/// mapping, and WriteXml throws, so these entries can be read but never written back.
		/// </summary>
		public void ReadXml(System.Xml.XmlReader reader)
		{
			XmlHelper.ReadAttributes(this, reader);
		}

		public void WriteXml(System.Xml.XmlWriter writer)
		{
			throw new System.NotSupportedException();
		}

		[XmlAttribute("levelRequirement")]
		public int levelRequirement;
		
		/// <summary>
		/// Each bonus is nullable, so an entry can leave it unset rather than carry a zero.
		/// </summary>
		[XmlAttribute("entryFeeRefundChance")]
		public float? entryFeeRefundChance;

		[XmlAttribute("triggerXpBoostChance")]
		public float? triggerXpBoostChance;

		[XmlAttribute("saveLostBallChance")]
		public float? saveLostBallChance;

		[XmlAttribute("bonusPackChance")]
		public float? bonusPackChance;

		[XmlAttribute("allStatsBoost")]
		public float? allStatsBoost;
	}

	public class SetBonus
	{
		[XmlAttribute("id")]
		public string id;

		[XmlArray("setBonusEntries"), XmlArrayItem("setBonusEntry")]
		public List<SetBonusEntry> setBonusEntries;
	}

	public class DefaultGear
	{
		[XmlAttribute("gearCode")]
		public string gearCode;
	}

	[XmlElement("sponsorshipSettings")]
	public SponsorshipSettings sponsorshipSettings;
	/// <summary>
	/// Three separate cost tables share the upgradeCost element, and each row pairs a level with
	/// its coin and card cost.
	/// </summary>
	[XmlArray("upgradeCosts"), XmlArrayItem("upgradeCost")]
	public List<UpgradeCost> upgradeCosts;
	[XmlArray("upgradeCostsRare"), XmlArrayItem("upgradeCost")]
	public List<UpgradeCost> upgradeCostsRare;
	[XmlArray("upgradeCostsEpic"), XmlArrayItem("upgradeCost")]
	public List<UpgradeCost> upgradeCostsEpic;
	[XmlArray("setBonuses"), XmlArrayItem("setBonus")]
	public List<SetBonus> setBonuses;
	[XmlArray("sponsorDefs"), XmlArrayItem("sponsorDef")]
	public List<SponsorDef> sponsorDefs;
	[XmlArray("gearDefs"), XmlArrayItem("gearDef")]
	public List<GearDef> gearDefs;
	[XmlArray("defaultGearItems"), XmlArrayItem("defaultGearItem")]
	public List<DefaultGear> defaultGear;
}
