/*
 * One gear item offered in the shop: its code, its price, how many remain and whether its maximum
 * level is reached, all read from attributes.
 */
using System.Xml.Serialization;

namespace TORRIFEN.DAO.GameServer
{
   public class ShopGearItem
   {
      [XmlAttributeAttribute("GearCode")]
      public string gearCode;

      [XmlAttributeAttribute("Price")]
      public int price;

      [XmlAttributeAttribute("ItemsRemaining")]
      public int itemsRemaining;

      [XmlAttributeAttribute("MaxLevelReached")]
      public bool maxLevelReached;
   }
}
