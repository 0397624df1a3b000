/*
 * Maps one player's score and points for a hole from XML. Nested tie-break data for coin games
 * holds the surface, its penalty, the distance to the pin, a score and a list of bonus key/value
 * pairs.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TORRIFEN.DAO.GameServer {

   public class HoleScore {

      // Fields ---------------------------------------------------------
      
      [XmlAttribute("UserId")]
      public string         userId;
      
      [XmlAttribute("HoleScore")]
      public int            holeScore;      
      [XmlAttribute("PointsAwarded")]
      public int            pointsAwarded;

      /// <summary>
      /// Created up front so callers get an empty tie-break object rather than null when the
      /// element is missing.
      /// </summary>
      [XmlElement("CoinGameTieBreakData")]
      public CoinGameTieBreakData coinGameTieBreakData = new CoinGameTieBreakData();

      // --------------inner classes------------------

      public class CoinGameTieBreakData
      {
          [XmlAttribute("Surface")]
          public string surface;
          [XmlAttribute("SurfacePenalty")]
          public int surfacePenalty;

          [XmlAttribute("DistanceToPin")]
          public int distanceToPin;

          [XmlAttribute("Score")]
          public int score; 

          //List of bonuses added or subtracted to the score
          [XmlArray("Bonus"), XmlArrayItem("e")]
          public List<Bonus> bonuses = new List<Bonus>();

      }

      public class Bonus
      {
          /// <summary>
          /// Key and value have no XML attributes, so the serializer reads them as child elements
          /// named key and value inside each e element.
          /// </summary>
          public string key;
          public string value;
      }
   }
}
