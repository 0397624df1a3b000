/*
 * One detailedItems entry of a promotion, holding a group of game objects read from e elements
 * under gameObjects.
 */
using System.Xml.Serialization;

namespace TORRIFEN.DAO.GameServer {

   public class PromotionItem {

      // element arrays -------------------------------------------------
      [XmlArray( "gameObjects" ), XmlArrayItem( "e" ) ]
      public PromotionItemGameObject[] GameObjects;
   }
}
