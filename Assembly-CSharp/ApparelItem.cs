using System.Collections.Generic;
using TORRIFEN.DAO.GameServer;

/// <summary>
/// A piece of gear as the player holds it: its definition, the level the player has it at, the
/// asset worn, the cards collected toward the next level and what that level costs (null at the
/// top level).
/// </summary>
public class ApparelItem
{
	public GearDef Gear;

	public GearDef.GearLevel GearLevel;

	public string AssetId;

	public int CardCount;

	public GearConfig.UpgradeCost UpgradeCost;

	/// <summary>
	/// The gear with the given code at the player's current level of it.
	/// </summary>
	public ApparelItem(string gearCode, string assetId)
	{
		Gear = GearLogic.GearDefFor(gearCode);
		AssetId = assetId;
		int level = GearLogic.CurrentGearLevel(gearCode);
		GearLevel = Gear.levels.Find(l => l.level == level);
		UpgradeCost = UpgradeCostsFor(Gear.itemRarity).Find(c => c.level == level + 1);
	}

	private static List<GearConfig.UpgradeCost> UpgradeCostsFor(GearRarity rarity)
	{
		GearConfig config = GearConfigRepository.instance.GearConfig;
		switch (rarity)
		{
			case GearRarity.Rare:
				return config.upgradeCostsRare;
			case GearRarity.Epic:
				return config.upgradeCostsEpic;
			default:
				return config.upgradeCosts;
		}
	}
}
