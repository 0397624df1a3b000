/*
 * Pro shop avatar item that adds a gender and ten avatar item slots to the base Item, each read
 * from a child element rather than an attribute.
 */
using System.Xml.Serialization;
using System.Xml;

namespace TORRIFEN.DAO.ProShop {
   public class Avatar : Item {
      
      // Fields --------------------------------------------------------------------------

      [XmlElement( "Gender" )]
      public string gender;

      /// <summary>
      /// Each slot is a separate field with its own element name, so another slot needs a new field
      /// and name.
      /// </summary>
      [XmlElement("AvatarItem1")]
      public string avatarItem1;

      [XmlElement("AvatarItem2")]
      public string avatarItem2;

      [XmlElement("AvatarItem3")]
      public string avatarItem3;

      [XmlElement("AvatarItem4")]
      public string avatarItem4;

      [XmlElement("AvatarItem5")]
      public string avatarItem5;

      [XmlElement("AvatarItem6")]
      public string avatarItem6;

      [XmlElement("AvatarItem7")]
      public string avatarItem7;

      [XmlElement("AvatarItem8")]
      public string avatarItem8;

      [XmlElement("AvatarItem9")]
      public string avatarItem9;

      [XmlElement("AvatarItem10")]
      public string avatarItem10;
      
   }
}
