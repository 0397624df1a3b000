namespace TORRIFEN.DAO.ProShop
{
	/// <summary>
	/// State of the shop screen: the item selected.
	/// </summary>
	public class TopShopData
	{
		public Item selectedItem;
	}
}
