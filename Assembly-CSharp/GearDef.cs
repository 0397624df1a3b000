/*
 * Describes a gear item as read from XML: its identifying attributes, rarity, set bonus ids and a
 * list of per-level entries, each with its own stat block and asset unlock ids. GearStats holds
 * optional float stats, where a missing attribute stays null, and can be copied with every present
 * value scaled by one multiplier. GearLogic computes the display name and shop descriptions from
 * this object when they are read. SponsorLogic supplies sponsor details. The set bonus wildcard
 * check compares this gear's ids against the global gear configuration held by
 * GearConfigRepository.instance.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using TORRIFEN.DAO;

public class GearDef
{
    /// <summary>
    /// Every stat is a nullable float, so a stat absent from the XML is kept as null rather than
    /// zero, and the scaling constructor preserves that distinction.
    /// </summary>
    public class GearStats : IXmlSerializable
    {
        [XmlAttribute("percentCoinEarnings")]
        public float? percentCoinEarnings;
        [XmlAttribute("percentXP")]
        public float? percentXp;
        [XmlAttribute("puttForgiveness")]
        public float? puttForgiveness;
        [XmlAttribute("puttPrecision")]
        public float? puttPrecision;
        [XmlAttribute("sweetSpotPutters")]
        public float? sweetSpotPutters;
        [XmlAttribute("distanceDrivers")]
        public float? distanceDrivers;
        [XmlAttribute("distanceWoods")]
        public float? distanceWoods;
        [XmlAttribute("distanceHybrids")]
        public float? distanceHybrids;
        [XmlAttribute("distanceIrons")]
        public float? distanceIrons;
        [XmlAttribute("distanceWedges")]
        public float? distanceWedges;
        [XmlAttribute("surfacePowerRough")]
        public float? surfacePowerRough;
        [XmlAttribute("surfacePowerBrush")]
        public float? surfacePowerBrush;
        [XmlAttribute("surfacePowerDirt")]
        public float? surfacePowerDirt;
        [XmlAttribute("surfacePowerBunker")]
        public float? surfacePowerBunker;
        [XmlAttribute("surfacePowerSand")]
        public float? surfacePowerSand;
        [XmlAttribute("meterSpeedDrivers")]
        public float? meterSpeedDrivers;
        [XmlAttribute("meterSpeedHybrids")]
        public float? meterSpeedHybrids;
        [XmlAttribute("meterSpeedIrons")]
        public float? meterSpeedIrons;
        [XmlAttribute("meterSpeedWedges")]
        public float? meterSpeedWedges;
        [XmlAttribute("sweetSpotDrivers")]
        public float? sweetSpotDrivers;
        [XmlAttribute("sweetSpotWoods")]
        public float? sweetSpotWoods;
        [XmlAttribute("sweetSpotHybrids")]
        public float? sweetSpotHybrids;
        [XmlAttribute("sweetSpotIrons")]
        public float? sweetSpotIrons;
        [XmlAttribute("spinDrivers")]
        public float? spinDrivers;
        [XmlAttribute("spinWoods")]
        public float? spinWoods;
        [XmlAttribute("spinHybrids")]
        public float? spinHybrids;
        [XmlAttribute("spinIrons")]
        public float? spinIrons;

        /// <summary>
        /// Returning null is the usual answer for IXmlSerializable types that supply no schema.
        /// </summary>
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Because the type implements IXmlSerializable, XmlSerializer calls this instead of
        /// mapping the XmlAttribute fields itself, so filling them is left to
        /// XmlHelper.ReadAttributes.
        /// </summary>
        public void ReadXml(System.Xml.XmlReader reader)
        {
            XmlHelper.ReadAttributes(this, reader);
        }

        /// <summary>
        /// The type only supports reading from XML: serializing a GearStats throws
        /// NotSupportedException.
        /// </summary>
        public void WriteXml(System.Xml.XmlWriter writer)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Leaves every stat null; XmlSerializer needs this parameterless form to create the
        /// instance before ReadXml fills it.
        /// </summary>
        public GearStats()
        {
        }

        /// <summary>
        /// Copies source with a multiplier of 1, so present values carry over unchanged and nulls
        /// stay null.
        /// </summary>
        public GearStats(GearStats source)
            : this(source, 1f)
        {
        }

        /// <summary>
        /// Each stat is handled the same way: a null in source stays null, otherwise the value is
        /// multiplied by statsMultiplier. For example, distanceDrivers 10 with a multiplier of 1.5
        /// gives 15, while a null spinIrons remains null. A null source throws
        /// NullReferenceException on the first field access.
        /// </summary>
        public GearStats(GearStats source, float statsMultiplier)
        {
            this.percentCoinEarnings = ((!source.percentCoinEarnings.HasValue) ? new float?() : new float?(source.percentCoinEarnings.GetValueOrDefault() * statsMultiplier));
            this.percentXp = ((!source.percentXp.HasValue) ? new float?() : new float?(source.percentXp.GetValueOrDefault() * statsMultiplier));
            this.puttForgiveness = ((!source.puttForgiveness.HasValue) ? new float?() : new float?(source.puttForgiveness.GetValueOrDefault() * statsMultiplier));
            this.puttPrecision = ((!source.puttPrecision.HasValue) ? new float?() : new float?(source.puttPrecision.GetValueOrDefault() * statsMultiplier));
            this.sweetSpotPutters = ((!source.sweetSpotPutters.HasValue) ? new float?() : new float?(source.sweetSpotPutters.GetValueOrDefault() * statsMultiplier));
            this.distanceDrivers = ((!source.distanceDrivers.HasValue) ? new float?() : new float?(source.distanceDrivers.GetValueOrDefault() * statsMultiplier));
            this.distanceWoods = ((!source.distanceWoods.HasValue) ? new float?() : new float?(source.distanceWoods.GetValueOrDefault() * statsMultiplier));
            this.distanceHybrids = ((!source.distanceHybrids.HasValue) ? new float?() : new float?(source.distanceHybrids.GetValueOrDefault() * statsMultiplier));
            this.distanceIrons = ((!source.distanceIrons.HasValue) ? new float?() : new float?(source.distanceIrons.GetValueOrDefault() * statsMultiplier));
            this.distanceWedges = ((!source.distanceWedges.HasValue) ? new float?() : new float?(source.distanceWedges.GetValueOrDefault() * statsMultiplier));
            this.surfacePowerRough = ((!source.surfacePowerRough.HasValue) ? new float?() : new float?(source.surfacePowerRough.GetValueOrDefault() * statsMultiplier));
            this.surfacePowerBrush = ((!source.surfacePowerBrush.HasValue) ? new float?() : new float?(source.surfacePowerBrush.GetValueOrDefault() * statsMultiplier));
            this.surfacePowerDirt = ((!source.surfacePowerDirt.HasValue) ? new float?() : new float?(source.surfacePowerDirt.GetValueOrDefault() * statsMultiplier));
            this.surfacePowerBunker = ((!source.surfacePowerBunker.HasValue) ? new float?() : new float?(source.surfacePowerBunker.GetValueOrDefault() * statsMultiplier));
            this.surfacePowerSand = ((!source.surfacePowerSand.HasValue) ? new float?() : new float?(source.surfacePowerSand.GetValueOrDefault() * statsMultiplier));
            this.meterSpeedDrivers = ((!source.meterSpeedDrivers.HasValue) ? new float?() : new float?(source.meterSpeedDrivers.GetValueOrDefault() * statsMultiplier));
            this.meterSpeedHybrids = ((!source.meterSpeedHybrids.HasValue) ? new float?() : new float?(source.meterSpeedHybrids.GetValueOrDefault() * statsMultiplier));
            this.meterSpeedIrons = ((!source.meterSpeedIrons.HasValue) ? new float?() : new float?(source.meterSpeedIrons.GetValueOrDefault() * statsMultiplier));
            this.meterSpeedWedges = ((!source.meterSpeedWedges.HasValue) ? new float?() : new float?(source.meterSpeedWedges.GetValueOrDefault() * statsMultiplier));
            this.sweetSpotDrivers = ((!source.sweetSpotDrivers.HasValue) ? new float?() : new float?(source.sweetSpotDrivers.GetValueOrDefault() * statsMultiplier));
            this.sweetSpotWoods = ((!source.sweetSpotWoods.HasValue) ? new float?() : new float?(source.sweetSpotWoods.GetValueOrDefault() * statsMultiplier));
            this.sweetSpotHybrids = ((!source.sweetSpotHybrids.HasValue) ? new float?() : new float?(source.sweetSpotHybrids.GetValueOrDefault() * statsMultiplier));
            this.sweetSpotIrons = ((!source.sweetSpotIrons.HasValue) ? new float?() : new float?(source.sweetSpotIrons.GetValueOrDefault() * statsMultiplier));
            this.spinDrivers = ((!source.spinDrivers.HasValue) ? new float?() : new float?(source.spinDrivers.GetValueOrDefault() * statsMultiplier));
            this.spinWoods = ((!source.spinWoods.HasValue) ? new float?() : new float?(source.spinWoods.GetValueOrDefault() * statsMultiplier));
            this.spinHybrids = ((!source.spinHybrids.HasValue) ? new float?() : new float?(source.spinHybrids.GetValueOrDefault() * statsMultiplier));
            this.spinIrons = ((!source.spinIrons.HasValue) ? new float?() : new float?(source.spinIrons.GetValueOrDefault() * statsMultiplier));
        }
    }

    /// <summary>
    /// One entry of the levels list: the level number, that level's stat block and the asset ids it
    /// unlocks.
    /// </summary>
    public class GearLevel
    {
        [XmlAttribute("level")]
        public int level;

        [XmlElement("gearStats")]
        public GearStats gearStats;

        [XmlArray("assetUnlocks")]
        [XmlArrayItem("assetId")]
        public List<string> assetUnlocks;
    }

    [XmlAttribute("code")]
    public string code;

    [XmlAttribute("sponsor")]
    public string sponsor;

    [XmlAttribute("brand")]
    public string brand;

    [XmlAttribute("slot")]
    public string slot;

    [XmlAttribute("upgradeable")]
    public bool upgradeable;

    [XmlAttribute("itemRarity")]
    public TORRIFEN.DAO.GameServer.GearRarity itemRarity;

    /// <summary>
    /// Ids of the set bonuses this gear counts toward; IsSetBonusWildcard compares this list
    /// against the configured set bonuses.
    /// </summary>
    [XmlArray("setBonuses")]
    [XmlArrayItem("setBonusId")]
    public List<string> setBonuses;

    [XmlArray("levels")]
    [XmlArrayItem("gearLevel")]
    public List<GearLevel> levels;

    /// <summary>
    /// Resolved from code alone, unlike the shop descriptions below, which pass the whole
    /// definition to GearLogic.
    /// </summary>
    public string DisplayName
    {
        get
        {
            return GearLogic.GearName(code);
        }
    }

    public string ShopItemDescriptionShort
    {
        get
        {
            return GearLogic.GearShopItemDescriptionShort(this);
        }
    }

    public string ShopItemDescriptionLong
    {
        get {
            return GearLogic.GearShopItemDescriptionLong(this);
        }
    }

    /// <summary>
    /// Both a missing attribute (null) and the literal value "None" mean the gear has no sponsor.
    /// </summary>
    public bool HasSponsor
    {
        get
        {
            return sponsor != null && sponsor != "None";
        }
    }

    /// <summary>
    /// Looks up by the raw sponsor string; the lookup itself does not consult HasSponsor.
    /// </summary>
    public SponsorDef SponsorDef
    {
        get {
            return SponsorLogic.FindSponsorDef(sponsor);
        }
    }

    /// <summary>
    /// True only if setBonuses contains the id of every set bonus in the global gear configuration;
    /// extra ids here do not matter. With configured ids A and B, a gear listing A, B and C is a
    /// wildcard, while one listing only A returns false when B is reached. An empty configuration
    /// list yields true, and a null setBonuses throws once the configuration has any entry.
    /// </summary>
    public bool IsSetBonusWildcard
    {
        get
        {
            foreach (GearConfig.SetBonus setBonus in GearConfigRepository.instance.GearConfig.setBonuses)
            {
                if (!this.setBonuses.Contains(setBonus.id))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
