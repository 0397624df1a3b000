/*
 * Holds the single loaded GearConfig behind a static instance. Init creates an empty repository
 * and Add stores and sorts a config, so GearConfig stays null until Add runs.
 */
using UnityEngine;

public class GearConfigRepository
{
	// Singleton instance
	public static GearConfigRepository instance { get; private set; }

	private GearConfig gearConfigs;

	public static void Init()
	{
		GearConfigRepository.instance = new GearConfigRepository();
	}

	public void Add(GearConfig sourceData)
	{
		// Add replaces any earlier config rather than merging with it.
		this.gearConfigs = sourceData;

		this.SortSetBonuses();
		this.SortSponsorDefs();
	}

	public GearConfigRepository()
	{
	}

	public GearConfig GearConfig
	{
		get
		{
			return this.gearConfigs;
		}
	}

	private void SortSetBonuses()
	{
		foreach (GearConfig.SetBonus setBonus in this.gearConfigs.setBonuses)
		{
			// Orders entries by ascending levelRequirement. List.Sort is not stable, so entries
			// with equal requirements may change order.
			setBonus.setBonusEntries.Sort(delegate(GearConfig.SetBonusEntry x, GearConfig.SetBonusEntry y)
			{
				if (x.levelRequirement > y.levelRequirement)
				{
					return 1;
				}
				else if (x.levelRequirement < y.levelRequirement)
				{
					return -1;
				}
				return 0;
			});
		}
	}

	private void SortSponsorDefs()
	{
		// Sponsors end up in ascending order of reputationRequired.
		this.gearConfigs.sponsorDefs.Sort(delegate(SponsorDef x, SponsorDef y)
		{
			return x.reputationRequired.CompareTo(y.reputationRequired);
		});
	}
}
