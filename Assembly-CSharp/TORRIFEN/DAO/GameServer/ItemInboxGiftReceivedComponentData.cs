/*
 * Describes a gift received in the item inbox: the sender's mini profile as a from element, plus
 * the gifted object's id and a personal message as attributes.
 */
using System.Xml.Serialization;

namespace TORRIFEN.DAO.GameServer {

   [XmlRoot( "ItemInboxGiftReceivedComponent" )]
   public class ItemInboxGiftReceivedComponentData {

      // elements -------------------------------------------------------

      [XmlElementAttribute("from")] 
      public ItemInboxMiniProfile From;

      // attributes -----------------------------------------------------
      [XmlAttributeAttribute("gameObjectId")]
      public string GameObjectId;

      [XmlAttributeAttribute("personalMessage")] 
      public string PersonalMessage;

   }
}
