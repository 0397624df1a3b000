/*
 * Wraps an earned promotion for the inbox: the nested promotion element with its name, items and
 * detailed items, plus an exists flag attribute.
 */
using System.Xml.Serialization;

namespace TORRIFEN.DAO.GameServer {

   [XmlRoot ( "ItemInboxPromotionEarnedComponent" ) ]
   public class ItemInboxPromotionEarnedComponentData {

      // elements -------------------------------------------------------
      [XmlElement( "promotion" ) ]
      public Promotion Promotion;

      // attributes -----------------------------------------------------
      [XmlAttributeAttribute( "exists" )]
      public bool Exists;

   }
}
