/*
 * Rewards from a set bonus: a bonus sponsor pack, a refunded entry fee, and codes with optional
 * expiry times for an XP boost power-up and a gear stat boost.
 */
using System.Xml.Serialization;
using System;

namespace TORRIFEN.DAO.GameServer
{
   public class SetBonusRewards
   {
      // Properties -----------------------------------------------------------------------

      [XmlAttribute("TriggerXpBoostPowerUpUtcExpired")]
      public string triggerXpBoostPowerUpUtcExpiredString
      {
         // When the time is null, Nullable ToString returns an empty string.
         get { return triggerXpBoostPowerUpUtcExpired.ToString(); }
         // Parses with the current culture. An absent attribute skips the setter and leaves the
         // time null, while empty or malformed text throws.
         set { triggerXpBoostPowerUpUtcExpired = DateTime.Parse(value); }
      }

      [XmlAttribute("UtcGearStatBoostExpired")]
      public string utcGearStatBoostExpiredString
      {
         get { return utcGearStatBoostExpired.ToString(); }
         // Same conversion rules as the XP boost expiry above.
         set { utcGearStatBoostExpired = DateTime.Parse(value); }
      }


      // Fields ---------------------------------------------------------------------------

      [XmlElement]
      public SponsorPackData BonusPack;

      [XmlAttribute]
      public int EntryFeeRefunded; 

      // SetBonusTriggerXPBoostPowerUpComponent
      [XmlAttribute]
      public string TriggerXpBoostPowerUpCode;

      [XmlIgnore]
      public DateTime? triggerXpBoostPowerUpUtcExpired;

      // SetBonusGearStatBoostComponentData
      [XmlAttribute]
      public string GearStatBoostSetBonus;

      [XmlIgnore]
      public DateTime? utcGearStatBoostExpired;
   }
}
