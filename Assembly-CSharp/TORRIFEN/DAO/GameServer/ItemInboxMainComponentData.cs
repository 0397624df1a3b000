/*
 * Maps a mainComponent XML element: userId and subject bind directly, while created and expires
 * travel as text through string properties into the ignored DateTime fields Created and Expires.
 */
using System;
using System.Xml.Serialization;

namespace TORRIFEN.DAO.GameServer {
   [XmlRoot( "mainComponent" )]
   public class ItemInboxMainComponentData {

      // Properties -----------------------------------------------------
      [XmlAttribute("created")]
      public string CreatedString {
         get { return Created.ToString(); }
         // A missing attribute leaves Created at DateTime.MinValue; an empty or unparsable one
         // makes DateTime.Parse throw.
         set { Created = DateTime.Parse (value); }
      }

      [XmlAttribute("expires" )]
      public string ExpiresString {
         // A null Expires yields a null string, so no expires attribute is written.
         get { return Expires.HasValue ? Expires.Value.ToString() : null; }
         set {
            // An empty or absent expires attribute leaves Expires unchanged, so it stays null on a
            // freshly deserialized object.
            if( !String.IsNullOrEmpty( value ))
               Expires = DateTime.Parse(value);
         }   
      }

      // attributes -----------------------------------------------------
      [XmlAttributeAttribute("userId")]
      public string UserId;

      [XmlAttributeAttribute("subject")]
      public string Subject;

      [XmlIgnore]
      public DateTime Created;

      [XmlIgnore]
      public DateTime? Expires;

   }
}
