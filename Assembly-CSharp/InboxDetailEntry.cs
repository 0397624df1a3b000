/*
 * Fills an inbox detail view with an item's name, level and image, taken from either a server game
 * entity or a promotion item.
 */
using UnityEngine;
using TORRIFEN.Scripts.Logic;
using TORRIFEN.DAO.GameServer;

public class InboxDetailEntry : MonoBehaviour
{
    public UILabel labelName;
    public UILabel labelLevel;
    public UITexture imageTexture;

    public void SetMessage(ServerGameEntity serverGameEntity)
    {
        // If the lookup fails, the labels and texture keep whatever they showed before.
        if(ItemInboxLogic.TryGetImageUrlForItemInboxItem(serverGameEntity, out var imageUrl, out var itemName, out var itemLevel))
        {
            labelName.text = itemName;
            // Example: a level of 0 shows nothing, and a level of 3 shows x3.
            labelLevel.text = itemLevel == 0 ? string.Empty : "x" + itemLevel;
            ImageLoader.instance.Load(this, imageUrl, imageTexture, ImageLoader.Flags.None);
        }
    }

    public void SetMessage(PromotionItemGameObject promotionItemGameObject)
    {
        if(ItemInboxLogic.TryGetImageUrlForItemInboxItem(promotionItemGameObject, out var imageUrl, out var itemName, out var itemLevel))
        {
            labelName.text = itemName;
            labelLevel.text = itemLevel == 0 ? string.Empty : "x" + itemLevel;
            ImageLoader.instance.Load(this, imageUrl, imageTexture, ImageLoader.Flags.None);
        }
    }

    private void OnDestroy()
    {
        // Unregisters this component from the shared ImageLoader, to which each SetMessage passes
        // it as owner.
        ImageLoader.instance.Remove(this);
    }
}
