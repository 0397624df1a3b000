/*
 * A short sender profile embedded in inbox items, read entirely from lowercase XML attributes.
 */
using System.Xml.Serialization;

namespace TORRIFEN.DAO.GameServer {

   public class ItemInboxMiniProfile
   {
      [XmlAttribute ("userName") ]
      public string UserName;

      [XmlAttribute ("userId") ]
      public string UserId;

      [XmlAttribute ("imageUrl")]
      public string ImageUrl;

      [XmlAttribute ("experienceLevel")]
      public int ExperienceLevel;

      /// <summary>
      /// Kept as text, so no number parsing happens while deserializing, and an absent attribute
      /// leaves null.
      /// </summary>
      [XmlAttribute ("averageScore")]
      public string AverageScore;

      [XmlAttribute ("tierCode")]
      public string TierCode;

      [XmlAttribute ("country")   ]
      public string Country;
   }
}
