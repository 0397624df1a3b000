/*
 * Pro shop bag item that adds a bag type child element to Item.
 */
using System.Xml.Serialization;

namespace TORRIFEN.DAO.ProShop {
   public class Bag : Item {

      // Fields --------------------------------------------------------------------------

      [XmlElement("BagType")]
      public string bagType;
      
   }
}
