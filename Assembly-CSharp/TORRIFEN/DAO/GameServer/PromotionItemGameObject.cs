/*
 * A single game object reference inside a promotion item, identified only by its id attribute.
 */
using System.Xml.Serialization;

namespace TORRIFEN.DAO.GameServer {

   public class PromotionItemGameObject {

      // attributes -----------------------------------------------------
      [XmlAttribute( "id" )]
      public string Id;
   }
}
