using System.Collections.Generic;
using System.Reflection;
using System.Xml.Serialization;
using TORRIFEN.DAO.GameServer;
using UnityEngine;

/// <summary>
/// Apparel gear: the definitions (GearConfigRepository), the player's equipped and appearance
/// gear, the asset each gear level unlocks for the player's gender, and the stats and text shown
/// for it.
/// </summary>
public static class GearLogic
{
	public const string kMaleDefaultIconSuffix = "_male";
	public const string kFemaleDefaultIconSuffix = "_female";

	private static readonly string[] kPercentageStats = { "percentCoinEarnings", "percentXP" };

	/// <summary>
	/// The asset the gear unlocks at that level in the player's gender's version (the one ending
	/// with the gender suffix), else its first asset; null when the level unlocks none.
	/// </summary>
	public static string GenderAssetIdForGearLevel(int level, GearDef gear, Player player)
	{
		GearDef.GearLevel gearLevel = gear.levels == null ? null : gear.levels.Find(l => l.level == level);
		if (gearLevel == null || gearLevel.assetUnlocks == null || gearLevel.assetUnlocks.Count == 0)
			return null;
		string suffix = PlayerLogic.IsMale(player) ? kMaleDefaultIconSuffix : kFemaleDefaultIconSuffix;
		return gearLevel.assetUnlocks.Find(assetId => assetId.EndsWith(suffix)) ?? gearLevel.assetUnlocks[0];
	}

	/// <summary>
	/// The level of that gear the player wears; 0 when they wear none of it. The profile lists worn
	/// gear by code only, so a worn gear is at its first level.
	/// </summary>
	public static int CurrentGearLevel(string code)
	{
		Player player = PlayerLogic.CurrentPlayer;
		bool worn = (player.playerEquippedGear != null && player.playerEquippedGear.Contains(code))
			|| (player.playerAppearanceGear != null && player.playerAppearanceGear.Contains(code));
		GearDef gear = GearDefFor(code);
		if (!worn || gear == null || gear.levels == null || gear.levels.Count == 0)
			return 0;
		return gear.levels[0].level;
	}

	public static GearDef GearDefFor(string code)
	{
		return GearConfigRepository.instance.GearConfig.gearDefs.Find(g => g.code == code);
	}

	public static string WearableIconSmallUrl(string assetId, string suffix)
	{
		return MediaProvider.GetSmallWearableImageUrl(assetId + suffix);
	}

	/// <summary>
	/// The rarity's colour; common gear shows none (transparent).
	/// </summary>
	public static Color RarityColorWithTransparentCommon(GearRarity rarity)
	{
		switch (rarity)
		{
			case GearRarity.Rare:
				return new Color(0.2f, 0.5f, 1f, 1f);
			case GearRarity.Epic:
				return new Color(0.65f, 0.25f, 0.9f, 1f);
			default:
				return Color.clear;
		}
	}

	/// <summary>
	/// Fills the attribute rows with the stats of the item's level, in order; rows left over are
	/// hidden (hideUnused) or emptied.
	/// </summary>
	public static void SetAttributes(ApparelItem item, List<GearAttribute> attributes, bool hideUnused)
	{
		List<KeyValuePair<string, float>> stats = StatList(item.GearLevel == null ? null : item.GearLevel.gearStats);
		for (int i = 0; i < attributes.Count; i++)
		{
			if (i < stats.Count)
			{
				attributes[i].ShowAttribute(true);
				attributes[i].Set(stats[i]);
			}
			else if (hideUnused)
			{
				attributes[i].ShowAttribute(false);
			}
			else
			{
				attributes[i].SetHidden();
			}
		}
	}

	/// <summary>
	/// A copy of the stats of each gear the player has equipped.
	/// </summary>
	public static List<GearDef.GearStats> ComputeEquippedGearStats()
	{
		List<GearDef.GearStats> stats = new List<GearDef.GearStats>();
		if (PlayerLogic.CurrentPlayer.playerEquippedGear == null)
			return stats;
		foreach (string code in PlayerLogic.CurrentPlayer.playerEquippedGear)
		{
			ApparelItem item = new ApparelItem(code, null);
			if (item.GearLevel != null && item.GearLevel.gearStats != null)
				stats.Add(new GearDef.GearStats(item.GearLevel.gearStats));
		}
		return stats;
	}

	public static string GearName(string code)
	{
		return StringTable.GetExpandedString("gear." + code + ".name");
	}

	public static string GearShopItemDescriptionShort(GearDef gearDef)
	{
		return StringTable.GetExpandedString("gear." + gearDef.code + ".descriptionShort");
	}

	public static string GearShopItemDescriptionLong(GearDef gearDef)
	{
		return StringTable.GetExpandedString("gear." + gearDef.code + ".descriptionLong");
	}

	/// <summary>
	/// The coin and XP bonuses are percentages; the attribute is named as SetAttributes shows it.
	/// </summary>
	public static bool IsAttributePercentage(string attributeName)
	{
		foreach (string stat in kPercentageStats)
		{
			if (StatName(stat) == attributeName)
				return true;
		}
		return false;
	}

	/// <summary>
	/// The profile lists worn gear by code only, so switching gender stores nothing here. True when
	/// any worn gear's level unlocks an asset, whose version follows the gender.
	/// </summary>
	public static bool SwitchGearForGender(bool isMale)
	{
		Player player = PlayerLogic.CurrentPlayer;
		bool changed = false;
		foreach (ApparelItem item in WornItems(player))
		{
			if (item.GearLevel != null && GenderAssetIdForGearLevel(item.GearLevel.level, item.Gear, player) != null)
				changed = true;
		}
		return changed;
	}

	private static IEnumerable<ApparelItem> WornItems(Player player)
	{
		if (player.playerEquippedGear != null)
		{
			foreach (string code in player.playerEquippedGear)
				yield return new ApparelItem(code, null);
		}
		if (player.playerAppearanceGear != null)
		{
			foreach (string code in player.playerAppearanceGear)
				yield return new ApparelItem(code, null);
		}
	}

	/// <summary>
	/// The stats that are set, each under its display name.
	/// </summary>
	private static List<KeyValuePair<string, float>> StatList(GearDef.GearStats gearStats)
	{
		List<KeyValuePair<string, float>> stats = new List<KeyValuePair<string, float>>();
		if (gearStats == null)
			return stats;
		foreach (FieldInfo field in typeof(GearDef.GearStats).GetFields())
		{
			float? value = (float?)field.GetValue(gearStats);
			if (value.HasValue)
			{
				XmlAttributeAttribute attribute = (XmlAttributeAttribute)field.GetCustomAttribute(typeof(XmlAttributeAttribute));
				stats.Add(new KeyValuePair<string, float>(StatName(attribute.AttributeName), value.Value));
			}
		}
		return stats;
	}

	private static string StatName(string stat)
	{
		return StringTable.GetExpandedString("gear.stat." + stat);
	}
}
