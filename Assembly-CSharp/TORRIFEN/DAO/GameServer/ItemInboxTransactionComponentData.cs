/*
 * Inbox component whose only data is a description attribute on the root element.
 */
using System.Xml.Serialization;

namespace TORRIFEN.DAO.GameServer{
   [XmlRoot( "ItemInboxTransactionComponent" )]
   public class ItemInboxTransactionComponentData {

      // attributes of root element -------------------------------------
      [XmlAttributeAttribute("description")]
      public string Description;

   }
}
