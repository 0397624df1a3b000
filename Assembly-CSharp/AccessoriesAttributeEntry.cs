/*
 * Shows an accessory's long description through the info prefab, using the create-and-show path.
 */
using TORRIFEN.DAO.ProShop;
using UnityEngine;

public class AccessoriesAttributeEntry : ItemAttributesEntry
{
    public override void Init(TopShopData shopData, Item item, GameObject infoPrefab)
    {
        CreateAndShowItemInfo(item.descriptionLong, infoPrefab, true);
    }
}
