namespace TORRIFEN.DAO.ProShop
{
	/// <summary>
	/// The shop's view of the player's equipment, by slot.
	/// </summary>
	public static class TopEquipmentInventory
	{
		/// <summary>
		/// The slots of the bag.
		/// </summary>
		public enum DictionaryKey
		{
			Driver,
			WoodHybrid,
			IronSet,
			PW,
			Wedge,
			Putter,
			Ball,
			Bag
		}
	}
}
