using TORRIFEN.DAO.GameServer;
using TORRIFEN.DAO.GameServer.Interfaces;

namespace TORRIFEN.Scripts.Logic
{
	/// <summary>
	/// The picture, name and count shown for an inbox item.
	/// </summary>
	public static class ItemInboxLogic
	{
		/// <summary>
		/// A pack shows its colour's bundle box and its card count; a gift shows the catalogue
		/// item it holds. False for an item with neither.
		/// </summary>
		public static bool TryGetImageUrlForItemInboxItem(ServerGameEntity serverGameEntity, out string imageUrl, out string itemName, out int itemLevel)
		{
			foreach (object component in serverGameEntity.components.Values)
			{
				IItemInboxPackComponentData pack = component as IItemInboxPackComponentData;
				if (pack != null)
				{
					imageUrl = MediaProvider.GetSponsorBundleImageUrl(pack.PackColor);
					itemName = StringTable.GetExpandedString("inbox.pack." + pack.PackColor);
					itemLevel = pack.Count;
					return true;
				}
				ItemInboxGiftReceivedComponentData gift = component as ItemInboxGiftReceivedComponentData;
				if (gift != null)
					return TryGetCatalogueItem(gift.GameObjectId, out imageUrl, out itemName, out itemLevel);
			}
			imageUrl = null;
			itemName = null;
			itemLevel = 0;
			return false;
		}

		public static bool TryGetImageUrlForItemInboxItem(PromotionItemGameObject promotionItemGameObject, out string imageUrl, out string itemName, out int itemLevel)
		{
			return TryGetCatalogueItem(promotionItemGameObject.Id, out imageUrl, out itemName, out itemLevel);
		}

		/// <summary>
		/// The catalogue item's small shop picture and name; gear cards count their level.
		/// </summary>
		private static bool TryGetCatalogueItem(string id, out string imageUrl, out string itemName, out int itemLevel)
		{
			EquipmentDef equipmentDef = EquipmentDefRepository.instance.Find(id);
			if (equipmentDef == null || equipmentDef.proShopData == null)
			{
				imageUrl = null;
				itemName = null;
				itemLevel = 0;
				return false;
			}
			imageUrl = MediaProvider.GetProShopUrl(equipmentDef.proShopData.imageSmall);
			itemName = EquipmentDefRepository.instance.GetEquipmentItemName(id);
			GearItemDef gearItemDef = equipmentDef as GearItemDef;
			itemLevel = gearItemDef == null ? 0 : gearItemDef.level;
			return true;
		}
	}
}
