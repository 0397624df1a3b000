/*
 * Pro shop ball item that adds spin, distance, feel and durability, each a float read from its own
 * child element.
 */
using System;
using System.Xml.Serialization;
using System.Xml;

namespace TORRIFEN.DAO.ProShop {
   [Serializable()]
   public class Ball : Item {

      // Fields --------------------------------------------------------------------------

      [XmlElement("Spin")]
      public float spin;

      [XmlElement("Distance")]
      public float distance;

      [XmlElement("Feel")]
      public float feel;

      [XmlElement("Durability")]
      public float durability;
   }
}
