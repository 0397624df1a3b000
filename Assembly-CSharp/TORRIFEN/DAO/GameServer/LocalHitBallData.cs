/*
 * Extends the base hit-ball data with what the server returns for the local player's shot: the Hio
 * challenge outcome, pal shots left, speed-up boost counts and shots left for each tier, a message
 * and the next-shot potential.
 */
using System.Xml.Serialization;

namespace TORRIFEN.DAO.GameServer {
   public class LocalHitBallData : BaseHitBallData
   {
      [XmlElement ("HioChallengeResult") ]
      public HioChallengeResult hioChallengeResult;

      [XmlAttribute]
      public int PutterPalShotsLeft;
      [XmlAttribute]
      public int ShotPalShotsLeft;
      
      [XmlAttribute]
      public int CountSpeedUpBoost;
      [XmlAttribute]
      public int CountSpeedUpBoostPlus;
      [XmlAttribute]
      public int CountSpeedUpBoostUltra;     

      [XmlAttribute]
      public int SpeedUpBoostShotsLeft;
      [XmlAttribute]
      public int SpeedUpBoostPlusShotsLeft;
      [XmlAttribute]
      public int SpeedUpBoostUltraShotsLeft;  
      
      [XmlElement]
      public Message Message;

      [XmlAttribute]
      public string P;

      /// <summary>
      /// Read from an element named NextShotPotential but exposed here as ResultStatus.
      /// </summary>
      [XmlElement("NextShotPotential")]
      public NextShotPotential ResultStatus;
   }
}
