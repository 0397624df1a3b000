/*
 * One player's total score with user id and username, read from the attributes of a TotalScores
 * entry.
 */
using System.Xml.Serialization;

namespace TORRIFEN.DAO.GameServer {
   public class TotalScore {

      // Fields ---------------------------------------------------------

      [XmlAttribute("TotalScore")]
      public int totalScore;

      [XmlAttribute("UserId")]
      public string userId;

      [XmlAttribute("Username")]
      public string username;

   }
}
