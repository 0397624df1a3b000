/*
 * Reads an ArrayOfBracketListTourney root whose BracketListTourney children map straight into the
 * array, with no wrapper element.
 */
using TORRIFEN.DAO.CallRouter;
using System.Xml.Serialization;

namespace TORRIFEN.DAO.ProShop
{
   [XmlRoot("ArrayOfBracketListTourney")]
   public class BracketTournamentSimpleResult
   {
      // Fields -------------------------------------
      [XmlElement( "BracketListTourney")]
      public ReadyGoTournamentData[] bracketTournamentData;


   }
}
