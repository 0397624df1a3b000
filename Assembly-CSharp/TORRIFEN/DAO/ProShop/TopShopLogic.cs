namespace TORRIFEN.DAO.ProShop
{
	/// <summary>
	/// Links the shop's items to the game's gear.
	/// </summary>
	public static class TopShopLogic
	{
		/// <summary>
		/// The gear a shop item is, at the player's level of it; null when the item is not gear.
		/// </summary>
		public static ApparelItem ApparelItemFor(Item item)
		{
			if (item == null || string.IsNullOrEmpty(item.pathName) || GearLogic.GearDefFor(item.pathName) == null)
				return null;
			return new ApparelItem(item.pathName, string.Empty);
		}
	}
}
