/*
 * Carries the outcome of a Hio challenge as XML attributes named after each field; UserId starts
 * as an empty string, not null, when the attribute is absent.
 */
using System.Xml.Serialization;

namespace TORRIFEN.DAO.GameServer
{
   public class HioChallengeResult
   {

      // Attributes -----------------------------------------------------

       [XmlAttribute]
       public bool HasWon;
       [XmlAttribute]
       public int HoleNumber;
       [XmlAttribute]
       public int Payout;
       [XmlAttribute]
       public int Type;
       [XmlAttribute]
       public string UserId = string.Empty;

   }
}
