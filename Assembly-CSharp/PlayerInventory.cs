using System.Collections.Generic;

/// <summary>
/// The player's equipment as the equipment screen works with it: every bag, ball set, club and
/// iron set owned, what is equipped, and the tab being shown. Built from the inventory reply, with
/// each item's catalogue entry looked up by its id.
/// </summary>
public class PlayerInventory
{
	public enum EquipmentType
	{
		Club,
		Bag,
		Ball
	}

	/// <summary>
	/// One owned item: its id, whether it is equipped, and the tab it shows under.
	/// </summary>
	public class InventoryData
	{
		public string id;

		public bool isEquipped;

		public EquipmentOption.OptionType optionType;

		public EquipmentType type;
	}

	public class BagData : InventoryData
	{
		public BagDef bagDef;
	}

	public class BallData : InventoryData
	{
		public BallSetDef ballSetDef;
	}

	public class ClubData : InventoryData
	{
		public ClubDef clubDef;
	}

	/// <summary>
	/// An iron set, shown as one item; its clubs are in clubSets under its id.
	/// </summary>
	public class ClubSetData : InventoryData
	{
		public ClubSetDef clubDef;
	}

	/// <summary>
	/// What the bag holds: one bag, one ball set, a putter, an iron set and the other clubs.
	/// </summary>
	public class Equipped
	{
		public BagData equippedBag;

		public BallData equippedBall;

		public ClubData equippedPutter;

		public ClubSetData equippedIronSet;

		public List<ClubData> optionalClubs = new List<ClubData>();
	}

	/// <summary>
	/// Every bag, ball set, iron set and club outside a set, each under its tab's option type.
	/// </summary>
	public List<InventoryData> items = new List<InventoryData>();

	/// <summary>
	/// The clubs of each iron set, by the set's id.
	/// </summary>
	public Dictionary<string, List<ClubData>> clubSets = new Dictionary<string, List<ClubData>>();

	public Equipped equippedClubs { get; set; }

	/// <summary>
	/// True when rented clubs have run out.
	/// </summary>
	public bool ExpiredClubs;

	/// <summary>
	/// The tab shown; the screen opens on the bags.
	/// </summary>
	public EquipmentOption.OptionType selectedTab { get; set; }

	public EquipmentType selectedType { get; set; }

	public PlayerInventory(GetInventoryRequest.Response response)
	{
		equippedClubs = new Equipped();
		ExpiredClubs = response.expiredClubs;
		selectedTab = EquipmentOption.OptionType.Bag;
		selectedType = EquipmentType.Bag;
		foreach (GetInventoryRequest.InventoryItem item in response.items)
			AddItem(item);
	}

	private void AddItem(GetInventoryRequest.InventoryItem item)
	{
		EquipmentDef def = EquipmentDefRepository.instance.Find(item.id);
		if (def is ClubSetDef)
		{
			// A set owned as one club: the set is its own only club.
			AddSetClub(item, item.id, (ClubSetDef)def, null);
			return;
		}
		if (!string.IsNullOrEmpty(item.clubSetId))
		{
			AddSetClub(item, item.clubSetId, EquipmentDefRepository.instance.Find<ClubSetDef>(item.clubSetId), def as ClubDef);
			return;
		}
		if (def is BagDef)
		{
			BagData bag = new BagData { id = item.id, isEquipped = item.isEquipped, optionType = EquipmentOption.OptionType.Bag, type = EquipmentType.Bag, bagDef = (BagDef)def };
			items.Add(bag);
			if (bag.isEquipped)
				equippedClubs.equippedBag = bag;
		}
		else if (def is BallSetDef)
		{
			BallData ball = new BallData { id = item.id, isEquipped = item.isEquipped, optionType = EquipmentOption.OptionType.Ball, type = EquipmentType.Ball, ballSetDef = (BallSetDef)def };
			items.Add(ball);
			if (ball.isEquipped)
				equippedClubs.equippedBall = ball;
		}
		else if (def is ClubDef)
		{
			ClubData club = new ClubData { id = item.id, isEquipped = item.isEquipped, optionType = OptionTypeOf((ClubDef)def), type = EquipmentType.Club, clubDef = (ClubDef)def };
			items.Add(club);
			if (!club.isEquipped)
				return;
			if (club.optionType == EquipmentOption.OptionType.Putter)
				equippedClubs.equippedPutter = club;
			else
				equippedClubs.optionalClubs.Add(club);
		}
	}

	/// <summary>
	/// Adds a club to its iron set, making the set's item the first time the set is seen; the set
	/// is equipped when its clubs are.
	/// </summary>
	private void AddSetClub(GetInventoryRequest.InventoryItem item, string setId, ClubSetDef setDef, ClubDef clubDef)
	{
		List<ClubData> setClubs;
		if (!clubSets.TryGetValue(setId, out setClubs))
		{
			setClubs = new List<ClubData>();
			clubSets[setId] = setClubs;
			items.Add(new ClubSetData { id = setId, optionType = EquipmentOption.OptionType.IronSet, type = EquipmentType.Club, clubDef = setDef });
		}
		setClubs.Add(new ClubData { id = item.id, isEquipped = item.isEquipped, optionType = EquipmentOption.OptionType.IronSet, type = EquipmentType.Club, clubDef = clubDef });
		if (item.isEquipped)
		{
			ClubSetData set = (ClubSetData)items.Find(i => i is ClubSetData && i.id == setId);
			set.isEquipped = true;
			equippedClubs.equippedIronSet = set;
		}
	}

	/// <summary>
	/// The tab a club shows under, by its class.
	/// </summary>
	public static EquipmentOption.OptionType OptionTypeOf(ClubDef clubDef)
	{
		switch (clubDef.clubClass)
		{
			case "Driver":
				return EquipmentOption.OptionType.Driver;
			case "Wood":
			case "Hybrid":
				return EquipmentOption.OptionType.WoodHybrid;
			case "P":
				return EquipmentOption.OptionType.Putter;
			case "PW":
				return EquipmentOption.OptionType.PW;
			case "SW":
			case "LW":
			case "AW":
				return EquipmentOption.OptionType.Wedge;
			default:
				return EquipmentOption.OptionType.IronSet;
		}
	}
}
