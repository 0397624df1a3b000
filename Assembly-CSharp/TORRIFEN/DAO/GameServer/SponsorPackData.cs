/*
 * Contents of a sponsor pack: the sponsor, pack tier, player tier, reputation and a list of
 * apparel items, each with a gear code, a quantity and a coin amount.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

namespace TORRIFEN.DAO.GameServer
{
   public class SponsorPackData
   {
      // Inner Classes ----------------------------------------------------------------------------

      public class ApparelItem
      {

         [XmlAttributeAttribute( "GearCode" )]
         public string gearCode;

         [XmlAttributeAttribute( "Quantity" )]
         public int quantity;

         [XmlAttributeAttribute( "Coins" )]
         public long coins;
      }

      /// <summary>
      /// XmlEnum names equal the member names, so the attribute text must be exactly Bronze,
      /// Silver, Gold or Platinum, and any other text makes deserialization fail.
      /// </summary>
      public enum PackTier
      {

         [XmlEnumAttribute( "Bronze" )]
         Bronze,

         [XmlEnumAttribute( "Silver" )]
         Silver,

         [XmlEnumAttribute( "Gold" )]
         Gold,

         [XmlEnumAttribute( "Platinum" )]
         Platinum
      }

      // Fields -----------------------------------------------------------------------------------
      
      [XmlAttributeAttribute( "SponsorCode" )]
      public string sponsorCode;

      [XmlAttributeAttribute( "PackTier" )]
      public PackTier packTier;

      [XmlAttributeAttribute( "PlayerTier" )]
      public Tier playerTier;

      [XmlAttributeAttribute("Reputation")]
      public int reputation;

      [XmlArrayAttribute( "GearItems" )] [XmlArrayItemAttribute( "e" )]
      public List<ApparelItem> apparelItems;

      /// <summary>
      /// These flags are not read from XML; they stay false unless client code sets them after
      /// deserializing.
      /// </summary>
      [XmlIgnore]
      public bool isBonusAward;

      [XmlIgnore]
      public bool isWeeklyAward;
   }
}
