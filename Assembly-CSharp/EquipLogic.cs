using System.Linq;

/// <summary>
/// Equipment rules shared by the equipment screens.
/// </summary>
public static class EquipLogic
{
	/// <summary>
	/// Bags that save a club setup each keep their setup under a number: the bag's place, from 1,
	/// among the catalogue's setup-saving bags in id order. 0 for any other bag.
	/// </summary>
	public static int GetBagSetNumber(string bagId, PlayerInventory playerInventory)
	{
		BagDef[] bags = EquipmentDefRepository.instance.FindAll<BagDef>().Where(b => b.isSaveSetup).OrderBy(b => b.Id).ToArray();
		int index = System.Array.FindIndex(bags, b => b.Id == bagId);
		return index + 1;
	}
}
